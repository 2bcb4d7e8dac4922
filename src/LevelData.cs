/*
 * Holds one level's settings as a Unity-serializable record. It has string identifiers, integer
 * timings with defaults, boolean switches, and nested answer, line, animation and audio objects.
 * The animation and audio objects are created lazily on first read. The result, draw-line and line
 * objects are created with the instance. Every other property passes its field through.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelData{
	
	[SerializeField]
	private string id = string.Empty;

	[SerializeField]
	private string name = string.Empty;

	[SerializeField]
	private string code = string.Empty;

	/// <summary>
	/// A fresh instance reports version "0" rather than an empty string.
	/// </summary>
	[SerializeField]
	private string version = "0";

	/// <summary>
	/// Field initialisers give a new instance delayTime 30, normolTime 15 and maxErrorTime 100.
	/// Serialized data or the setters can override them; nothing here bounds them.
	/// </summary>
	[SerializeField]
	private int delayTime = 30;

	[SerializeField]
	private int normolTime = 15;

	[SerializeField]
	private int maxErrorTime = 100;
	[SerializeField]
	private int ages = 3;

	/// <summary>
	/// No initialiser, so cutdownTime starts at 0, unlike the other timings.
	/// </summary>
	[SerializeField]
	private int cutdownTime;
	[SerializeField]
	private string schoolAges;
	[SerializeField]
	private bool bCanTest;
	[SerializeField]
	private bool bAnswerTip;
	[SerializeField]
	private bool bAudioPlay;
	[SerializeField]
	private bool bResetOption;

	[SerializeField]
	private string label = "0000000";

	[SerializeField]
	private string url = string.Empty;

	[SerializeField]
	private string des = string.Empty;

	/// <summary>
	/// These three start null. Their getters below create an empty object on first read, so those
	/// getters do not return null.
	/// </summary>
	[SerializeField]
	private AnimationClass animationClass;

	[SerializeField]
	private AudioClass audioRightClass;
	[SerializeField]
	private AudioClass audioErrorClass;

	/// <summary>
	/// These three are built with the instance, so their getters return the field directly with no
	/// lazy fallback. A setter can still store null.
	/// </summary>
	[SerializeField]
	private AnswerResultData resultData=new AnswerResultData();
	[SerializeField]
	private AnswerDrawLineResultData resultDrawLineData=new AnswerDrawLineResultData();
	[SerializeField]
	private LineInfo lineInfo=new LineInfo();

	/// <summary>
	/// Rates are held as text; no parsing or range is applied.
	/// </summary>
	[SerializeField]
	private string psychologicalRate;
	[SerializeField]
	private string attentionRate;

	public string Id
	{
		set{
			id = value;
		}
		get{
			return id;
		}
	}

	public string Name
	{
		set{
			name = value;
		}
		get{
			return name;
		}
	}

	public string Code
	{
		set{
			code = value;
		}
		get{
			return code;
		}
	}

	public string Version
	{
		set{
			version = value;
		}
		get{
			return version;
		}
	}

	public int DelayTime
	{
		set{
			delayTime = value;
		}
		get{
			return delayTime;
		}
	}

	public int CutdownTime
	{
		set{
			cutdownTime = value;
		}
		get{
			return cutdownTime;
		}
	}

	public int NormolTime
	{
		set{
			normolTime = value;
		}
		get{
			return normolTime;
		}
	}

	public int MaxErrorTime
	{
		set{
			maxErrorTime = value;
		}
		get{
			return maxErrorTime;
		}
	}

	public int Ages
	{
		set{
			ages = value;
		}
		get{
			return ages;
		}
	}
	public string SchoolAges
	{
		set{
			schoolAges = value;
		}
		get{
			return schoolAges;
		}
	}
	public bool BCanTest{
		set{
			bCanTest = value;
		}
		get{
			return bCanTest;
		}
	}
	public bool BAnswerTip{
		set{
			bAnswerTip = value;
		}
		get{
			return bAnswerTip;
		}
	}
	public bool BAudioPlay{
		set{
			bAudioPlay = value;
		}
		get{
			return bAudioPlay;
		}
	}
	public bool BResetOption{
		set{
			bResetOption = value;
		}
		get{
			return bResetOption;
		}
	}
	public string Label
	{
		set{
			label = value;
		}
		get{
			return label;
		}
	}

	public string Url
	{
		set{
			url = value;
		}
		get{
			return url;
		}
	}

	public string Des
	{
		set{
			des = value;
		}
		get{
			return des;
		}
	}

	public AnimationClass AnimationClass
	{
		set{
			animationClass = value;
		}
		get{
			// A read changes state: the first get stores a new AnimationClass, so later reads
			// return that same object and edits made to it are kept.
			if (animationClass==null)
			{
				animationClass=new AnimationClass();
			}
			return animationClass;
		}
	}


	public AudioClass AudioRightClass{
		set{
			audioRightClass = value;
		}
		get{
			if (audioRightClass == null) {
				audioRightClass = new AudioClass ();
			}
			return audioRightClass;
		}
	}

	public AudioClass AudioErrorClass
	{
		set{
			audioErrorClass = value;
		}
		get{
			if (audioErrorClass == null) {
				audioErrorClass = new AudioClass ();
			}
			return audioErrorClass;
		}
	}

	public AnswerResultData ResultData{
		get{
			return resultData;
		}
		set{
			resultData = value;
		}
	}

	public AnswerDrawLineResultData ResultDrawLineData
	{
		get{
			return resultDrawLineData;
		}
		set{
			resultDrawLineData=value;
		}
	}

	public LineInfo LineInfo{
		get{
			return lineInfo;
		}
		set{
			lineInfo=value;
		}
	}

	public string PsychologicalRate
	{
		get
		{
			return psychologicalRate;
		}
		set
		{
			psychologicalRate = value;
		}
	}

	public string AttentionRate
	{
		get
		{
			return attentionRate;
		}
		set
		{
			attentionRate = value;
		}
	}


}

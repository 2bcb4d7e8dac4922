/*
 * Shows countdown overlays: a start countdown with one sprite per second, a large-digit variant
 * without background for 3D scenes, and an anti-addiction unlock countdown drawn as text. The
 * Instance property returns a scene object if one exists, and otherwise instantiates the prefab
 * under an overlay canvas, creating that canvas if none exists. The timer state is static and
 * shared by all instances. Update advances it each frame, and Reset clears it together with the
 * completion listeners.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class CountDownPage : Page
{

	#region ----静态展示--------
	private static CountDownPage instance;
	public static CountDownPage Instance
	{
		get
		{
			// Every access searches the scene again, so an existing page takes precedence over the
			// cached instance.
			if (FindObjectOfType<CountDownPage>())
			{
				instance = FindObjectOfType<CountDownPage>();

			}

			if (instance == null)
			{
				// 新建Canvas
				Canvas canvas = null;
				Canvas[] canvases = FindObjectsOfType<Canvas>();
				if (canvases == null || canvases.Length < 1)
				{
					GameObject root = new GameObject();
					root.name = "Canvas";
					canvas = root.AddComponent<Canvas>();
					canvas.renderMode = RenderMode.ScreenSpaceOverlay;
					CanvasScaler scaler = root.AddComponent<CanvasScaler>();
					scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
					scaler.referenceResolution = new Vector2(1920, 1080);
					root.AddComponent<GraphicRaycaster>();
				}
				else
				{
					// The first loop picks the last overlay canvas in the array. The second
					// replaces it with any later overlay canvas that has a higher sortingOrder;
					// for example, overlays with orders 0 and 5 resolve to the one with 5. With no
					// overlay canvas, canvases[0] is used whatever its mode.
					canvas = canvases[0];
					for (int i = 0; i < canvases.Length; i++)
					{
						if (canvases[i].renderMode == RenderMode.ScreenSpaceOverlay)
						{
							canvas = canvases[i];
						}
					}

					for (int i = 1; i < canvases.Length; i++)
					{
						if (canvases[i].sortingOrder > canvas.sortingOrder)
						{
							if (canvases[i].renderMode == RenderMode.ScreenSpaceOverlay)
							{
								canvas = canvases[i];
							}
						}
					}
				}

				// 载入并初始化显示组件
				GameObject prefab = Resources.Load<GameObject>("UIPrefabs/CountDownPage");
				GameObject tObj = GameObject.Instantiate(prefab);

				if (tObj)
				{
					tObj.name = "CountDownPage";
					instance = tObj.GetComponent<CountDownPage>();
					if (instance == null)
					{
						instance = tObj.AddComponent<CountDownPage>();
					}
					instance.enabled = true;
					tObj.transform.SetParent(canvas.transform);
					// Anchors 0..1 with a zero sizeDelta stretch the page over the whole parent
					// canvas.
					tObj.GetComponent<RectTransform>().anchorMin = Vector2.zero;
					tObj.GetComponent<RectTransform>().anchorMax = Vector2.one;
					tObj.GetComponent<RectTransform>().pivot = Vector2.one * 0.5f;
					tObj.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
					tObj.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
					tObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
					tObj.transform.localScale = Vector3.one;
				}
				else
				{
					Debug.LogError("消息框组件丢失!");
				}
			}
			return instance;
		}
		set
		{
			instance = value;
		}
	}
	#endregion

	/// <summary>
	/// Only arms the timer and adds a listener; it neither shows the page nor enables any image.
	/// Listeners accumulate until Reset removes them all.
	/// </summary>
	public void DisPlayTimeAsyn(float time, UnityAction eventOver)
	{
		countDownTime = time;
		eventTimeOver.AddListener(eventOver);
		bShow = true;
	}

	//防沉迷倒计时显示
	private float m_Timer;
	public void DisPlayText(string str0)
	{
		string mStr = "剩余解锁时长:" + str0 + "秒";

		// str0 must be a whole number of seconds; int.Parse throws on anything else.
		countDownTime = int.Parse(str0);

		if (!image_BG.enabled)
		{
			image_BG.enabled = true;
		}

		if (!text_Show.enabled)
		{
			text_Show.enabled = true;
			text_Show.alignment = TextAnchor.MiddleCenter;
		}

		text_Show.text = mStr;

		bFanChenMiShow = true;
		Display(true);
	}

	public void DisPlayNoTime()
	{
		image_BG.enabled = true;
		text_Show.enabled = true;
		text_Show.text = "小朋友，注意了，游戏马上开始咯，你要坚持做完所有的游戏关卡才能得分哦，加油加油！";
		image_Show.enabled = true;

		Display(true);
	}

	public void DisPlayTime(float time)
	{

		AudioManager.Instance.PlayClickAudio(AudioClickType.CutdownTime);

		image_BG.enabled = true;
		text_Show.enabled = true;
		text_Show.text = "小朋友，注意了，游戏马上开始咯，你要坚持做完所有的游戏关卡才能得分哦，加油加油！";

		image_Show.enabled = true;

		countDownTime = time;
		bShow = true;

		Display(true);
	}

	//3D场景不需要显示背景图片
	public void DisPlayImage(float time)
	{
		text_Show.enabled = false;
		image_Show.enabled = false;

		AudioManager.Instance.PlayClickAudio(AudioClickType.CutdownTime);

		image_BG.enabled = false; ;
		image_bigTime.enabled = true;

		countDownTime = time;
		bShow = true;

		Display(true);
	}

	/// <summary>
	/// Returns every widget to its default state: the background is on and the text is aligned
	/// UpperCenter again. DisPlayText switches the alignment only when the text was disabled.
	/// </summary>
	public void Reset()
	{
		bShow = false;

		Display(false);

		image_Show.enabled = false;
		text_Show.enabled = false;
		image_BG.enabled = true;

		image_bigTime.enabled = false;

		bFanChenMiShow = false;

		countDownTime = 0;

		eventTimeOver.RemoveAllListeners();

		text_Show.alignment = TextAnchor.UpperCenter;
	}

	/// <summary>
	/// Static, so every CountDownPage instance reads and writes the same timer and flags.
	/// </summary>
	private static float countDownTime = 0f;
	private static bool bShow = false;
	//防沉迷时间显示
	private static bool bFanChenMiShow = false;
	[SerializeField]
	private Text text_Show;
	[SerializeField]
	private Image image_Show;
	[SerializeField]
	private Image image_BG;
	[SerializeField]
	private Image image_bigTime;
	
	[SerializeField]
	private List<Sprite> timeList;
	[SerializeField]
	private List<Sprite> bigTimeList;

	/// <summary>
	/// Static as well; listeners added through any instance are invoked by whichever instance
	/// reaches the end of the countdown.
	/// </summary>
	private static UnityEvent eventTimeOver = new UnityEvent();

	

	private void Update()
	{

		if (bShow)
		{
			countDownTime -= Time.deltaTime;

			// The sprite index is the whole seconds left; for example, 2.7 selects timeList[2].
			// Once the time drops below zero, the last sprite stays on screen.
			if (image_Show != null && image_Show.enabled && (int)countDownTime < timeList.Count && countDownTime >=0)
			{
				image_Show.sprite = timeList[(int)countDownTime];
			}
			if (image_bigTime!=null && image_bigTime.enabled && (int)countDownTime < timeList.Count && countDownTime >= 0)
			{
				image_bigTime.sprite = bigTimeList[(int)countDownTime];
			}

			// 结束触发 
			if (countDownTime <= -0.5f)
			{
				eventTimeOver.Invoke();
				// 重置
				Reset();
			}
			// While the start countdown is at or below zero, the anti-addiction branch is skipped
			// for that frame.
			if (countDownTime <= 0)
				return;
		}

		//防沉迷时间计时功能
		if (bFanChenMiShow)
		{
			countDownTime -= Time.deltaTime;

			//统计UI总时间
			m_Timer += Time.deltaTime;
			// Each full second of accumulated frame time adds 1 to FangChenMiTime. The timer then
			// restarts at 0, and any fraction beyond the second is dropped.
			if (m_Timer>=1)
			{
				UserModel.Instance.FangChenMiTime += 1;
				m_Timer = 0;
			}

			if (countDownTime<=0)
			{
				countDownTime = 0;
				// UnlockTime is read as minutes; for example, "5" gives 5 * 60 + 30 = 330.
				UserModel.Instance.FangChenMiTime = int.Parse(UserModel.Instance.UserAntiAddictionInfo.UnlockTime) * 60 + 30;
				bFanChenMiShow = false;
			}

			string mStr = "剩余解锁时长：" + ((int)countDownTime).ToString()+"秒";

			text_Show.text = mStr;
		}

	}
}

/*
 * Serializable scene object holding a video's URL, preview flag and loop flag; loop defaults to
 * true, the URL to null and preview to false.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VideoObject : EObject {
   [SerializeField]
   private string sourceUrl;
	[SerializeField]
	private bool isPreview;

	[SerializeField]
	private bool loop = true;

	public string SourceUrl
	{
		get { return sourceUrl; }
		set { sourceUrl = value; }
	}
	public bool IsPreview
	{
		get { return isPreview; }
		set { isPreview = value; }
	}
  public bool Loop
  {
        get { return loop; }
        set {loop=value;}
  }
	
	public override void CopyValue(EObject e,bool copyall=false)
	{
		// Base fields are copied first; for an argument that is not a VideoObject, only those are
		// copied and the mismatch is logged.
		base.CopyValue(e,copyall);
		if (e is VideoObject)
		{
            VideoObject pe = (VideoObject)e;
            SourceUrl = pe.SourceUrl;
			IsPreview = pe.IsPreview;
            Loop = pe.Loop;
		}
		else
		{
			EditorDebug.Log("类型不对!");
		}
	}
}

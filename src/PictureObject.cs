/*
 * Serializable scene object holding a picture's source URL and preview flag, which default to
 * empty and true.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PictureObject : EObject
{
    [SerializeField]
    private string sourceUrl = string.Empty;
    [SerializeField]
    private bool isPreview = true;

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
    public override void CopyValue(EObject e,bool copyall=false)
    {
        // Base fields are copied first; if e is not a PictureObject, only those are copied and the
        // mismatch is logged.
        base.CopyValue(e,copyall);
        if (e is PictureObject)
        {
            PictureObject pe = (PictureObject)e;
            SourceUrl = pe.SourceUrl;
            IsPreview = pe.IsPreview;
        }
        else
        {
            EditorDebug.Log("类型不对!");
        }
    }
}

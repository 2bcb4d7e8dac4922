using System;
using UnityEngine;

/// <summary>
/// A sound of a level: its file is RefPrefabPath; it plays while previewed, looping or once.
/// </summary>
[Serializable]
public class AudioObject : EObject
{
    [SerializeField]
    private bool isPreview;
    [SerializeField]
    private bool loop;

    public bool IsPreview
    {
        get { return isPreview; }
        set { isPreview = value; }
    }

    public bool Loop
    {
        get { return loop; }
        set { loop = value; }
    }

    /// <summary>
    /// Copies the sound's fields only from another AudioObject; any other type keeps just the base
    /// fields and logs.
    /// </summary>
    public override void CopyValue(EObject e, bool copyall = false)
    {
        base.CopyValue(e, copyall);
        if (e is AudioObject)
        {
            AudioObject ae = (AudioObject)e;
            IsPreview = ae.IsPreview;
            Loop = ae.Loop;
        }
        else
        {
            EditorDebug.Log("类型不对!");
        }
    }
}

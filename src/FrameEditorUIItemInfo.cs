/*
 * Serializable data for one frame entry: a path to its image and an optional texture held only in
 * memory.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FrameEditorUIItemInfo : ScrollItemInfo
{
    [SerializeField]
    private string path;

    /// <summary>
    /// Not marked for serialization, unlike path, so it exists only at runtime.
    /// </summary>
    private Texture2D tex;

    public string Path
    {
        get
        {
            // The getter rewrites the stored path in place when it contains the old host prefix,
            // so later reads return the replaced value.
            if (path.Contains("203.0.113.10:8082/oss_ali"))
            {
                path = path.Replace("203.0.113.10:8082/oss_ali", "assets.example");
            }
            return path;
        }
        set
        {
            path = value;
        }
    }

    public Texture2D Tex
    {
        get
        {
            return tex;
        }
        set
        {
            tex = value;
        }
    }
}

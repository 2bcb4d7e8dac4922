/*
 * Data for one detail entry: the option's ID, a prefab or image path, an optional texture, and
 * ParentIndex, the 0-based position of the owning answer. The texture is not serialized, so after
 * a reload only Path can bring the icon back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ReusltDetailItemInfo : ScrollItemInfo
{
    [SerializeField]
    private string path;
    private Texture2D tex;

    [SerializeField]
    private int parentIndex;
    [SerializeField]
    private string optionId;
    public string Path
    {
        get
        {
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

    public string OptionId
    {
        get
        {
            return optionId;
        }

        set
        {
            optionId = value;
        }
    }

    public int ParentIndex
    {
        get
        {
            return parentIndex;
        }

        set
        {
            parentIndex = value;
        }
    }
}

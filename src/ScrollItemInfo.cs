/*
 * Serializable record of an entry's index, ID, name and description, editable in the inspector and
 * read by ScrollItem to fill its texts.
 */
using UnityEngine;
using System;

[Serializable]
public class ScrollItemInfo
{
    /// <summary>
    /// Defaults to -1 until assigned; OnSelect compares this value with broadcast indices.
    /// </summary>
    [SerializeField]
    int index = -1;
    [SerializeField]
    string id = string.Empty;
    [SerializeField]
    string name = string.Empty;
    [SerializeField]
    string description = string.Empty;

    public int Index
    {
        get
        {
            return index;
        }

        set
        {
            index = value;
        }
    }

    public string ID
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public string Description
    {
        get
        {
            return description;
        }

        set
        {
            description = value;
        }
    }

    /// <summary>
    /// Empty hook that subclasses may override.
    /// </summary>
    public virtual void SetItemInfo()
    {

    }
}

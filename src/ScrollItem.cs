/*
 * Generic list entry that shows a ScrollItemInfo in optional Text fields and reports selection by
 * index. SetItemInfo stores the info, subscribes the caller's int callback, activates and renames
 * the object, then fills the texts through InitItem. A pointer click or a subclass calls
 * ActiveSelect, which raises this entry's event with its Index. OnSelect lets each entry compare a
 * broadcast index with its own to set Selected. Dispose drops every subscribed callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ScrollItem<T> : MonoBehaviour , IPointerClickHandler where T : ScrollItemInfo, new() 
{
    [SerializeField]
    T itemInfo = new T();
    [SerializeField]
    bool resetIndex = false;
    [SerializeField]
    Text text_Index;
    [SerializeField]
    Text text_ID;
    [SerializeField]
    int isResult;
    [SerializeField]
    Text text_Name;
    [SerializeField]
    Text text_Description;
    [SerializeField]
    bool selected;
    /// <summary>
    /// Per-entry event; each SetItemInfo call with a non-null callback adds one more listener, and
    /// all of them fire on ActiveSelect until Dispose runs.
    /// </summary>
    ScrollValueEvent scrollValueEvent = new ScrollValueEvent();

    internal T ItemInfo
    {
        get
        {
            return itemInfo;
        }
        set
        {
            itemInfo = value;
        }
    }

    public bool ResetIndex
    {
        get
        {
            return resetIndex;
        }
        set
        {
            resetIndex = value;
        }
    }

    public Text Text_Index
    {
        get
        {
            return text_Index;
        }

        internal set
        {
            text_Index = value;
        }
    }

    public Text Text_ID
    {
        get
        {
            return text_ID;
        }

        internal set
        {
            text_ID = value;
        }
    }

    public int IsResult
    {
        get
        {
            return isResult;
        }

        set
        {
            isResult = value;
        }
    }

    public Text Text_Name
    {
        get
        {
            return text_Name;
        }

        internal set
        {
            text_Name = value;
        }
    }

    public Text Text_Description
    {
        get
        {
            return text_Description;
        }

        internal set
        {
            text_Description = value;
        }
    }

    public virtual bool Selected
    {
        get
        {
            return selected;
        }

        set
        {
            selected = value;
        }
    }

    public virtual void Start()
    {
    }

    public virtual void SetItemInfo(T scrolliteminfo, UnityAction<int> ua)
    {
        ItemInfo = scrolliteminfo;
        if (ua != null)
        {
            scrollValueEvent.AddListener(ua);
        }

        this.gameObject.SetActive(true);
        // Swaps the suffix Unity gives instantiated copies for the index, so "Item(Clone)" with
        // Index 3 becomes "Item_3"; a name without that suffix stays unchanged.
        gameObject.name = gameObject.name.Replace("(Clone)", "_" + ItemInfo.Index);
        InitItem();
    }

    public virtual void InitItem()
    {
        // Each text is optional, and a null reference just leaves that field unfilled instead of
        // failing.
        if (Text_Index != null)
        {
            Text_Index.text = itemInfo.Index.ToString();
        }

        if (Text_ID != null)
        {
            Text_ID.text = itemInfo.ID;
        }

        if (Text_Name != null)
        {
            Text_Name.text = itemInfo.Name;
        }
        if (Text_Description != null)
        {
            Text_Description.text = itemInfo.Description;
        }
    }

    public virtual void ActiveSelect()
    {
        scrollValueEvent.Invoke(ItemInfo.Index);
    }

    public virtual void OnSelect(int index)
    {
        // The incoming index is raised by one before the comparison, so index 2 selects the entry
        // whose Index is 3.
        if (ResetIndex)
        {
            index++;
        }

        if (index == ItemInfo.Index)
        {
            Selected = true;
        }
        else
        {
            Selected = false;
        }
    }

    public virtual void Dispose()
    {
        scrollValueEvent.RemoveAllListeners();
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        ActiveSelect();
    }
}

[Serializable]
public class ScrollValueEvent : UnityEvent<int>
{

}

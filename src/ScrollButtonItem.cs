/*
 * List entry whose optional Button, like a pointer click on the entry, reports the entry's index
 * through ActiveSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ScrollButtonItem : ScrollItem<ScrollButtonItemInfo>
{
    [SerializeField]
    Button button;
    public override void InitItem()
    {
        base.InitItem();

        if (button != null)
        {
            button.onClick.AddListener(ActiveSelect);
        }
    }
}

[Serializable]
public class ScrollButtonItemInfo : ScrollItemInfo
{
}

/*
 * Toggle-based list entry: turning its Toggle on reports the entry's index, and setting Selected
 * copies the state onto the Toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class ScrollToggleItem : ScrollItem<ScrollToggleItemInfo> 
{
    [SerializeField]
    Toggle toggle;

    public override bool Selected
    {
        get
        {
            return base.Selected;
        }

        set
        {
            base.Selected = value;
            toggle.isOn = Selected;
        }
    }

    public override void InitItem()
    {
        base.InitItem();
        toggle.onValueChanged.AddListener(OnValueChange);

        // Only the entry with Index 0 starts checked; when this turns its toggle on, the listener
        // added above sees the change and reports index 0.
        if (ItemInfo.Index == 0)
        {
            toggle.isOn = true;
        }
        else
        {
            toggle.isOn = false;
        }
    }

    public void OnValueChange(bool arg0)
    {
        if (arg0)
        {
            ActiveSelect();
        }
    }
}

[Serializable]
public class ScrollToggleItemInfo : ScrollItemInfo
{
}

/*
 * Holds the data for one day entry and defines its list item, whose optional button calls
 * ActiveSelect once the base item is set up.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CalendarItemInfo:ScrollItemInfo
{
    public int day;
}

public class CalendarItem : ScrollItem<CalendarItemInfo>
{
    [SerializeField] Button button;

    public override void InitItem()
    {
        base.InitItem();
        if(button != null)
        {
            button.onClick.AddListener(ActiveSelect);
        }
    }
}

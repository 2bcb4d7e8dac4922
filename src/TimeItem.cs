using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 子项，继承自ScrollItem
/// </summary>
public class TimeItem : ScrollItem<TimeItemInfo>
{
}

using UnityEngine;

/// <summary>
/// 子项的数据类
/// </summary>
public class TimeItemInfo : ScrollItemInfo
{
}

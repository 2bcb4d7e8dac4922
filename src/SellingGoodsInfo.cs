/*
 * Holds the data for one entry in the goods scroll view: a price, a duration with a numeric unit
 * and its display text, and a texture. The texture field is private and has no SerializeField, so
 * unlike the other values Unity does not serialize it.
 */
using System;
using UnityEngine;

/// <summary>
/// 子项的数据类
/// </summary>
[Serializable]
public class SellingGoodsInfo : ScrollItemInfo
{
    [SerializeField]
    private float price;
    [SerializeField]
    private int timeLength;
    [SerializeField]
    private int timeLengthUnit;
    [SerializeField]
    private string timeLengthUnitText;

    private Texture itemTex;
    /// <summary>
    /// 金额
    /// </summary>
    public float Price { set { price = value; } get { return price; } }
    /// <summary>
    /// 时长
    /// </summary>
    public int TimeLength { set { timeLength = value; } get { return timeLength; } }
    /// <summary>
    /// 时长单位
    /// </summary>
    public int TimeLengthUnit { set { timeLengthUnit = value; } get { return timeLengthUnit; } }
    /// <summary>
    /// 时长单位文本
    /// </summary>
    public string PritimeLengthUnitText { set { timeLengthUnitText = value; } get { return timeLengthUnitText; } }

    /// <summary>
    /// 贴图
    /// </summary>
    public Texture ItemTex { set { itemTex = value; } get { return itemTex; } }
}

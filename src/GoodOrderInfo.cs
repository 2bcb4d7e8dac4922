using System;
using UnityEngine;

/// <summary>
/// The order that /goods/buy makes: its number and its total, in yuan.
/// </summary>
[Serializable]
public class GoodOrderInfo
{
    [SerializeField]
    private float totalFee;
    [SerializeField]
    private string outTradeNo = string.Empty;

    public float TotalFee
    {
        get { return totalFee; }
    }

    public string OutTradeNo
    {
        get { return outTradeNo; }
    }
}

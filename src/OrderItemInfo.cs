/*
 * Data for one order row shown by OrderItem. Every value is a string, including time, price and
 * state, so they are displayed exactly as received. The private fields carry SerializeField so
 * Unity serialization fills them, and the properties just expose them.
 */
using System;
using UnityEngine;

[Serializable]
public class OrderItemInfo : ScrollItemInfo
{
    [SerializeField]
    private string ordertime;
    [SerializeField]
    private string orderNum;
    [SerializeField]
    private string orderState;
    [SerializeField]
    private string orderPrice;
    [SerializeField]
    private string salesStaff;


    public string Ordertime
    {
        get { return ordertime; }
        set { ordertime = value; }
    }
    public string OrderNum
    {
        get { return orderNum; }
        set { orderNum = value; }
    }
    public string OrderState
    {
        get { return orderState; }
        set { orderState = value; }
    }
    public string OrderPrice
    {
        get { return orderPrice; }
        set { orderPrice = value; }
    }
    public string SalesStaff
    {
        get { return salesStaff; }
        set { salesStaff = value; }
    }
}

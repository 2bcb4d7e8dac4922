/*
 * A row in a scrolling order list that fills its texts from the OrderItemInfo held by the
 * ScrollItem base and wires its delete and detail buttons when they are assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderItem : ScrollItem<OrderItemInfo>
{


    [SerializeField]
    public Button Btn_delete;

    [SerializeField]
    public Button Btn_OrderDetail;

    [SerializeField]
    Text Text_time;
    [SerializeField]
    Text Text_OrderNum;
    [SerializeField]
    Text Text_MarryMember;

    public override void InitItem()
    {
        base.InitItem();

        if (Btn_delete != null)
        {
            Btn_delete.onClick.AddListener(OnDeleteBtn);
        }
        if (Btn_OrderDetail != null)
        {
            Btn_OrderDetail.onClick.AddListener(OnOrderDetail);
        }
        // Text_Name and ItemInfo come from the ScrollItem base, and ItemInfo must be set before
        // InitItem runs.
        Text_Name.text = "销售人员:" + ItemInfo.SalesStaff;
        Text_time.text = ItemInfo.Ordertime;
        Text_OrderNum.text = "订单编号:" + ItemInfo.OrderNum;
        Text_MarryMember.text = "订单状态:" + ItemInfo.OrderState;
    }

    public void OnDeleteBtn()
    {

    }

    public void OnOrderDetail()
    {
    }
}

/*
 * Scroll view of order rows. After building its items, it hooks each row's delete and detail
 * buttons to events that carry the row's Index.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.UI;

public class OrderView : ScrollView<OrderItemInfo> {

    public ScrollValueEvent OnDeleteItemInfo = new ScrollValueEvent();

    public ScrollValueEvent OnClickOrderDetail = new ScrollValueEvent();

    public override void InitScrollView()
    {
        base.InitScrollView();
        for (int i = 0; i < AllScrollItemList.Count; i++)
        {
            OrderItem texItem = AllScrollItemList[i].GetComponent<OrderItem>();
            // texItem is declared inside the loop, so each closure keeps its own row; Index is
            // read when the button is clicked.
            texItem.Btn_delete.onClick.AddListener(delegate { OnDeleteBtn(texItem); });
            texItem.Btn_OrderDetail.onClick.AddListener(delegate { OnOrderDetail(texItem); });
        }
    }

    public void OnDeleteBtn(OrderItem orderItem)
    {
        if (OnDeleteItemInfo != null)
        {
            OnDeleteItemInfo.Invoke(orderItem.ItemInfo.Index);
        }
    }

    public void OnOrderDetail(OrderItem orderItem)
    {
        if(OnClickOrderDetail != null)
        {
            OnClickOrderDetail.Invoke(orderItem.ItemInfo.Index);
        }
    }
}

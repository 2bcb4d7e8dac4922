/*
 * Draws one centered 200 by 100 button that sends a sample order of amount 1 through the WXPAY
 * channel using the PaySDKHelper on the same GameObject, and has an onPayEnd method that prints
 * each result status.
 */
using System;
using UnityEngine;
using cn.paysdk.unity;

public class Test : MonoBehaviour
{

    void Update()
    {

    }

    void OnGUI()
    {
        // The button is centered by offsetting half the leftover space: on a 1920 by 1080 screen
        // it starts at 860, 490.
        if (GUI.Button(new Rect((Screen.width - 200) / 2, (Screen.height - 100) / 2, 200, 100), "微信支付测试"))
        {
            Debug.Log("准备进入微信支付测试...");
            PaySDKOrder order = new PaySDKOrder();
            // Uses the current time in file-time ticks as the order id, so each click gets a new
            // id.
            order.orderId = DateTime.Now.ToFileTime().ToString();
            order.amount = 1; // 支付金额
            order.subject = "微信支付测试";
            order.userId = "100001";
            order.nickName = "王二麻子";
            // Results go to PaySDKHelper.onPayEnd, since the helper passes itself as the handler;
            // this class's onPayEnd is not wired by this call.
            gameObject.GetComponent<PaySDKHelper>().PayWithOrder(order, PaySDKChannel.Channel_WXPAY);
        }
    }
    public void onPayEnd(PaySDKStatus status, string ticketId, long errorCode, string errorDes)
    {
        Debug.Log("Status:" + status + "  ticketId:" + ticketId + "  errorCode:" + errorCode + "errorDes:" + errorDes);
        print("Status:" + status + "  ticketId:" + ticketId + "  errorCode:" + errorCode + "errorDes:" + errorDes);
        if (status == PaySDKStatus.Status_Cancel)
        {
            print("Pay Cancel");
        }
        else if (status == PaySDKStatus.Status_Success)
        {
            print("Pay Success");
        }
        else if (status == PaySDKStatus.Status_FailWithError)
        {
            print("Pay Fail Error:" + errorCode + "  Des:" + errorDes);
        }
        else
        {
            print("Pay Result Unknown  Error:" + errorCode + "  Des:" + errorDes);
        }
    }
}

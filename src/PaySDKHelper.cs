/*
 * Bridges a PaySDK payment plugin to game code: it adds the PaySDK component to its own object in
 * Awake, builds orders for the WXPAY channel, and acts as the result handler that maps each PaySDK
 * status to a string code passed to _OnPayEnd. Results reach onPayEnd because this object passes
 * itself as the handler to payWithOrder and payWithTicketId.
 */
using UnityEngine;
using UnityEngine.Events;

using cn.paysdk.unity;

/// <summary>
///  微信支付接口
/// </summary>
public class PaySDKHelper : MonoBehaviour, cn.paysdk.unity.PaySDKHandler
{

    /// <summary>
    /// Receives a status code string, the ticket id, the error code as a double and the error
    /// description; cancel and success pass 0 and null for the last two.
    /// </summary>
    public UnityAction<string, string, double, string> _OnPayEnd = null;

    public void Awake()
    {
        base.gameObject.AddComponent<PaySDK>();
    }

    public bool onWillPay(string ticketId)
    {
        Debug.Log("-----------> WillPay:" + ticketId);
        return false;
    }
    public void onPayEnd(PaySDKStatus status, string ticketId, long errorCode, string errorDes)
    {
        LogModel.Log("Status:" + status + "  ticketId:" + ticketId + "  errorCode:" + errorCode + "errorDes:" + errorDes);
        string stationText = "Status:" + status + "  ticketId:" + ticketId + "  errorCode:" + errorCode + "errorDes:" + errorDes; ;
        // With no listener assigned, the result is only logged.
        if (_OnPayEnd == null)
        {
            return;
        }
        if (status == PaySDKStatus.Status_Cancel)
        {
            _OnPayEnd("PAY_CANCEL", ticketId, 0, null);
        }
        else if (status == PaySDKStatus.Status_Success)
        {
            _OnPayEnd("PAY_SUCCESS", ticketId, 0, null);
        }
        else if (status == PaySDKStatus.Status_FailWithError)
        {
            _OnPayEnd("PAY_FAIL_ERROR", ticketId, errorCode, errorDes);
        }
        else
        {
            // Any status other than cancel, success or fail-with-error lands here with its error
            // details.
            _OnPayEnd("PAY_FAIL_UNKNOWN_ERROR", ticketId, errorCode, errorDes);
        }
    }

    /// <summary>
    /// The int price goes into order.amount unchanged; body and des are accepted but not put on the
    /// order.
    /// </summary>
    public void onPayClick(string orderid, int price, string subject, string userid, string nickName, string body = "", string des = "")
    {
        PaySDKOrder order = new PaySDKOrder();
        order.orderId = orderid;
        LogModel.Log("创建微信支付orderId:"+order.orderId);
        order.amount = price; // 支付超金额
        order.subject = subject;
        order.userId = userid;
        order.nickName = nickName;
        this.PayWithOrder(order, PaySDKChannel.Channel_WXPAY);//跳转微信支付界面
    }


    public void PayWithOrder(PaySDKOrder order, PaySDKChannel channel)
    {
        PaySDK.payWithOrder(order, channel, this);
    }

    public void PayWithTicketId(string ticketId, PaySDKChannel channel)
    {
        PaySDK.payWithTicketId(ticketId, channel, this);
    }
}

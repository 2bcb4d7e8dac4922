/*
 * Shows the membership goods for sale and runs a purchase. The goods list is fetched in Start,
 * sorted by price and shown in sellingGoodsView, and scrolling sets currentIndex and the displayed
 * sum. Confirming requests an order for the selected goods and hands its trade number and amount
 * in fen to the PaySDKHelper on the PaySDK object; the iOS path goes through IOSShopPay and
 * reports its result to the server first. Each result ends in PayShopSuccess, which after a short
 * delay hides the waiting tip, adds the bought days to the user's remaining VIP days and fires
 * EventPaySuccessCallBack.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

/// <summary>
/// 商品购买界面
/// </summary>
public class ShopPayPage : Page
{
    /// <summary>
    /// Waiting overlay, shown from the moment the user confirms until the order fails, the app is
    /// paused, or the result is shown.
    /// </summary>
    [SerializeField]
    private Transform tranPayTip;
    [SerializeField]
    private Text text_Account;
    [SerializeField]
    private Text text_Time;
    [SerializeField]
    private List<Toggle> toggleList;
    [SerializeField]
    private Toggle toggle_WX;
    [SerializeField]
    private Toggle toggle_IOSPay;
    [SerializeField]
    private Toggle toggle_ZFB;
    [SerializeField]
    private Text text_Sum;
    [SerializeField]
    private Button button_Sure;
    [SerializeField]
    private Button button_PageClose;

    [SerializeField]
    private SellingGoodsView sellingGoodsView;
    /// <summary>
    /// Replaced by the server list when the goods reply succeeds, then sorted by ascending price;
    /// currentIndex indexes into it.
    /// </summary>
    private List<SellingGoodsInfo> sellingGoodsInfoList = new List<SellingGoodsInfo>();

    private UnityEvent eventPaySuccessCallBack = new UnityEvent();

    /// <summary>
    /// Index of the selected goods, set by OnPriceShow from the scroll view; order and result code
    /// use it as an index into sellingGoodsInfoList.
    /// </summary>
    [SerializeField]
    private int currentIndex = 0;
    /// <summary>
    /// Images are assigned by position to the sorted goods, so texList[0] goes to the cheapest
    /// item.
    /// </summary>
    [SerializeField]
    private Texture2D[] texList;

    public UnityEvent EventPaySuccessCallBack
    {
        get { return eventPaySuccessCallBack; }
        set { eventPaySuccessCallBack = value; }
    }
    public override void Awake()
    {
        // Subscribed in Awake, so payment results posted through Messenger reach this page even
        // before Start runs.
        Messenger.AddListener<bool>(Events.HomeEvent.PayShopSuccess, PayShopSuccess);
    }
    public override void Start()
    {
        base.Start();
        button_Sure.onClick.AddListener(EventSure);
        button_PageClose.onClick.AddListener(OnCloseClick);
        toggle_WX.onValueChanged.AddListener((bool b) => EventPay(0, b));
        toggle_ZFB.onValueChanged.AddListener((bool b) => EventPay(1, b));
        toggle_IOSPay.onValueChanged.AddListener((bool b) => EventPay(2, b));

        // Only toggle_WX is shown. toggle_ZFB and toggle_IOSPay are hidden, and EventPay does
        // nothing when any toggle changes.
        toggle_WX.SetGameObjectActive(true);
        toggle_ZFB.SetGameObjectActive(false);
        toggle_IOSPay.SetGameObjectActive(false);
        sellingGoodsView.ResetIndex = true;
        sellingGoodsView.OnScrollValueChanged.AddListener(OnPriceShow);
        // The goods request is asynchronous, so currentIndex is 0 until the view reports a
        // selection through OnPriceShow.
        ResquestGetSellingGoods();
        currentIndex = 0;
    }
    public override void Display(bool state)
    {
        base.Display(state);
        if (state)
        {
            if (!string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.Name))
            {
                text_Account.text = "用户名：" + UserModel.Instance.LoginUserInfo.Name;
            }
            else
            {
                text_Account.text = "用户名：" + UserModel.Instance.LoginUserInfo.MobileNumber;
            }
            // VipRemainingDate is a string of days from the login info and is shown as it is.
            text_Time.text = "会员剩余天数：" + UserModel.Instance.LoginUserInfo.VipRemainingDate + "天";
            tranPayTip.SetGameObjectActive(false);
        }
    }

    void EventSure()
    {
        tranPayTip.SetGameObjectActive(true);
        ResquestGetOrderInfo();
    }
    private void OnCloseClick()
    {
        transform.SetGameObjectActive(false);
    }

    /// <summary>
    /// Unity passes true here when the application is paused, so the waiting tip is hidden when the
    /// app leaves the foreground.
    /// </summary>
    private void OnApplicationPause(bool focus)
    {
        if (focus)
        {
            LogModel.Log("OnApplicationPause 进入程序状态更改为前台");
            if (tranPayTip.gameObject.activeSelf)
            {
                tranPayTip.SetGameObjectActive(false);
            }
        }

    }
    void EventPay(int index, bool b)
    {
    }
    void ResquestGetSellingGoods()
    {
        WWWForm form = new WWWForm();
        WwwRequest.SourceUrl = WebPath.GetSellingGoods();
        WwwUpload.Post(WwwRequest, form, null, OnHandleGetSellingGoods);
    }

    void ResquestIOSPay()
    {
        // The PaySDK object is looked up by name on each call, and nothing happens if it is
        // absent. The old _OnPayEnd handler is cleared before onIOSPayEnd is added, so repeated
        // purchases don't stack handlers.
        GameObject go = GameObject.Find("PaySDK");
        if (go)
        {
            go.transform.GetComponent<IOSShopPay>().PurchaseButtonClick(currentIndex);

            go.transform.GetComponent<IOSShopPay>()._OnPayEnd = null;
            go.transform.GetComponent<IOSShopPay>()._OnPayEnd += onIOSPayEnd;
        }
    }
    void ResquestGetOrderInfo()
    {
        // An index out of range, including any index while the list is still empty before the
        // goods reply, hides the tip and sends nothing.
        if (currentIndex < 0 || currentIndex >= sellingGoodsInfoList.Count)
        {
            tranPayTip.SetGameObjectActive(false);
            return;
        }
        WWWForm form = new WWWForm();
        WwwRequest.SourceUrl = WebPath.GetGoodOrder();
        // The client IP from Unity's legacy Network API is sent along with the goods id.
        form.AddField("ip", Network.player.ipAddress);
        form.AddField("goodsId", sellingGoodsInfoList[currentIndex].ID);
        WwwUpload.Post(WwwRequest, form, null, OnHandleGetOrder);
    }

    void IOSPayResultToServer(bool result, string orderid)
    {
        WWWForm form = new WWWForm();
        WwwRequest.SourceUrl = WebPath.GetIOSPayResult();
        form.AddField("orderId", orderid);
        form.AddField("goodsId", sellingGoodsInfoList[currentIndex].ID);
        form.AddField("memberId", UserModel.Instance.LoginUserInfo.Id);
        // payResult is "2" for a successful purchase and "3" otherwise.
        form.AddField("payResult", result == false ? "3" : "2");
        // Price is multiplied by 100 to give fen; for example, a Price of 30 is sent as "3000".
        form.AddField("amount", Convert.ToString(sellingGoodsInfoList[currentIndex].Price * 100));  //金额，单位分
        WwwUpload.Post(WwwRequest, form, null, OnHandleIOSPayResult);
    }

    void OnHandleIOSPayResult(WwwObject arg0)
    {
        WwwText wwwText = new WwwText();
        // Unlike the other handlers, this one reads the reply from its argument cast to WwwText,
        // and uses a new WwwText if the argument is another type.
        if (arg0 is WwwText) wwwText = (WwwText)arg0;
        if (wwwText.NoneError)
        {
            RegisterAnalysis respondObject = JsonAnalysis.FromJson<RegisterAnalysis>(wwwText.TextContent);
            if (respondObject != null && respondObject.Success())
            {
                LogModel.Log("支付成功");
                PayShopSuccess(true);
            }
            else
            {
                LogModel.Log("OnHandleIOSPayResult操作失败");
                MessageBox.DisplayBox("提示", "支付失败，请稍后再试");
            }
        }
        else
        {
            LogModel.Log("OnHandleIOSPayResult操作失败");
            MessageBox.DisplayBox("提示", "支付失败，请稍后再试");
        }

    }
    void OnHandleGetOrder(WwwObject arg0)
    {
        Debug.Log(WwwRequest.TextContent);
        if (WwwRequest.NoneError)
        {
            GoodOrderInfoAnalysis goodOrderInfoAnalysis = JsonAnalysis.FromJson<GoodOrderInfoAnalysis>(WwwRequest.TextContent);
            if (goodOrderInfoAnalysis != null && goodOrderInfoAnalysis.Success() && goodOrderInfoAnalysis.Data != null)
            {
                LogModel.Log("创建微信支付: " + UserModel.Instance.LoginUserInfo.Name);
                string memId = string.Empty;
                // Placeholder id and name values are sent to the payment SDK when the login info
                // lacks them.
                if (string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.Id))
                {
                    memId = "nogetid";
                }
                else memId = UserModel.Instance.LoginUserInfo.Id;

                string nickName = string.Empty;
                if (string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.Name))
                {
                    nickName = "nogetName";
                }
                else nickName = UserModel.Instance.LoginUserInfo.Name;

                // TotalFee becomes whole fen by multiplying by 100 and rounding with
                // Convert.ToInt32. For example, 19.9 gives 1990 even if the float product comes
                // out as 1989.9999.
                float yuan = goodOrderInfoAnalysis.Data.TotalFee * 100;

                int fen = System.Convert.ToInt32(yuan);

                Debug.Log("OnHandleGetOrder   value:  " + fen);

                GameObject go = GameObject.Find("PaySDK");
                if (go)
                {
                    go.transform.GetComponent<PaySDKHelper>().onPayClick(goodOrderInfoAnalysis.Data.OutTradeNo, fen, "商品支付", memId, nickName, string.Empty, string.Empty);

                    // As on the iOS path, the previous handler is dropped so that only onPayEnd
                    // receives this payment's result.
                    go.transform.GetComponent<PaySDKHelper>()._OnPayEnd = null;
                    go.transform.GetComponent<PaySDKHelper>()._OnPayEnd += onPayEnd;
                }


            }
            else
            {
                // A failed order reply hides the tip. Token codes recognised by WwwCode send the
                // user to login through Common.EnterLogon, and any other failure shows the server
                // message.
                tranPayTip.SetGameObjectActive(false);
                if (goodOrderInfoAnalysis == null)
                    MessageBox.DisplayBoxDelay("网络异常，请稍后再试", 1.5f);
                else if (WwwCode.IsTokenLose(goodOrderInfoAnalysis.Code))
                {
                    string text = "token失效,请重新登录";
                    MessageBox.DisplayBox(text, Common.EnterLogon);
                }
                else if (WwwCode.IsTokenLoseRefresh(goodOrderInfoAnalysis.Code))
                {
                    string text = "token失效,请重新登录";
                    MessageBox.DisplayBox(text, Common.EnterLogon);
                }
                else
                    MessageBox.DisplayBoxDelay(goodOrderInfoAnalysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
            tranPayTip.SetGameObjectActive(false);
            MessageBox.DisplayBoxDelay("网络异常，请稍后再试", 1.5f);
        }
    }
    void OnHandleGetSellingGoods(WwwObject arg0)
    {
        Debug.Log(WwwRequest.TextContent);
        if (WwwRequest.NoneError)
        {
            SellingGoodsInfoAnalysis sellingGoodsInfoAnalysis = JsonAnalysis.FromJson<SellingGoodsInfoAnalysis>(WwwRequest.TextContent);
            if (sellingGoodsInfoAnalysis != null && sellingGoodsInfoAnalysis.Success() && sellingGoodsInfoAnalysis.Data != null)
            {
                sellingGoodsInfoList = sellingGoodsInfoAnalysis.Data;
                // Sorts by ascending price. Equal prices compare as 0, and List.Sort is not
                // stable, so their relative order may change.
                sellingGoodsInfoList.Sort((left, right) =>
                {
                    if (left.Price > right.Price) return 1;
                    if (left.Price == right.Price) return 0;
                    return -1;
                });

                if (texList != null)
                {
                    // Pairing stops at the shorter of the two lists, so goods beyond
                    // texList.Length get no image.
                    for (int i = 0; i < sellingGoodsInfoList.Count && i < texList.Length; i++)
                    {
                        sellingGoodsInfoList[i].ItemTex = texList[i];
                    }
                }
                sellingGoodsView.ViewContent = sellingGoodsInfoList;
                // InitScrollView receives Data, which is the same list object as
                // sellingGoodsInfoList, now sorted.
                sellingGoodsView.InitScrollView(sellingGoodsInfoAnalysis.Data);
                if (sellingGoodsView.AllScrollItemList.Count > 0)
                {
                    // Turning on the first item's toggle makes the cheapest goods the default
                    // selection.
                    sellingGoodsView.AllScrollItemList[0].GetComponent<Toggle>().isOn = true;
                }
            }
            else
            {
                if (sellingGoodsInfoAnalysis == null)
                    MessageBox.DisplayBoxDelay("网络异常，请稍后再试", 1.5f);
                else if (WwwCode.IsTokenLose(sellingGoodsInfoAnalysis.Code))
                {
                    string text = "token失效,请重新登录";
                    MessageBox.DisplayBox(text, Common.EnterLogon);
                }
                else if (WwwCode.IsTokenLoseRefresh(sellingGoodsInfoAnalysis.Code))
                {
                    string text = "token失效,请重新登录";
                    MessageBox.DisplayBox(text, Common.EnterLogon);
                }
                else
                    MessageBox.DisplayBoxDelay("网络异常，请稍后再试", 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }
    /// <summary>
    /// The scroll view calls this with the selected item index, which must be within
    /// sellingGoodsInfoList.
    /// </summary>
    void OnPriceShow(int index)
    {
        text_Sum.text = sellingGoodsInfoList[index].Price.ToString() + "元";
        currentIndex = index;
    }
    /// <summary>
    /// PAY_CANCEL 用户取消支付
    /// PAY_SUCCESS 支付成功
    /// PAY_FAIL_ERROR 支付失败
    /// 其他 支付结果未知
    /// </summary>
    public void onPayEnd(string status, string ticketId, double errorCode, string errorDes)
    {
        // Only PAY_SUCCESS counts as paid. Cancel, failure and any unknown status all go to
        // PayShopSuccess(false).
        if (status == "PAY_CANCEL")
        {
            LogModel.Log("Pay Cancel");
            PayShopSuccess(false);
        }
        else if (status == "PAY_SUCCESS")
        {
            LogModel.Log("Pay Success");
            PayShopSuccess(true);
        }
        else if (status == "PAY_FAIL_ERROR")
        {
            LogModel.Log("Pay Fail Error:" + errorCode + "  Des:" + errorDes);
            PayShopSuccess(false);
        }
        else
        {
            LogModel.Log("Pay Result Unknown  Error:" + errorCode + "  Des:" + errorDes);
            PayShopSuccess(false);
        }
    }

    public void onIOSPayEnd(bool result, string orderid, string errorDes)
    {
        if (result)   //支付成功，则像服务器报告，否则直接支付失败
        {
            IOSPayResultToServer(result, orderid);
        }
        else PayShopSuccess(result);
    }

    public bool onWillPay(string ticketId)
    {
        // Returns true for every ticket, so each payment goes ahead.
        return true;
    }

    void OnBoxCallBack(MessageResult arg0)
    {
        // Only the OK button hides this page and opens the TrainCenter page; any other result
        // leaves the page open.
        if (arg0 == MessageResult.OK)
        {
            Display(false);
            PageManagement.DisplayPage(PageIdentify.TrainCenter, true, this);
        }
    }
    IEnumerator ShowPayResult(bool paySccess)
    {
        // The half-second wait runs before the tip is hidden and the result box is shown.
        yield return new WaitForSeconds(0.5f);

        tranPayTip.SetGameObjectActive(false);

        try
        {
            if (paySccess)
            {
                int value = 0;
                // Bought time is converted to days: 日 counts 1, 月 counts 30 and 年 counts 365. For
                // example, TimeLength 3 with 月 adds 90 days; any other unit text adds 0.
                if (sellingGoodsInfoList[currentIndex].PritimeLengthUnitText == "日")
                {
                    value = sellingGoodsInfoList[currentIndex].TimeLength;
                }
                else if (sellingGoodsInfoList[currentIndex].PritimeLengthUnitText == "月")
                {
                    value = sellingGoodsInfoList[currentIndex].TimeLength * 30;
                }
                else if (sellingGoodsInfoList[currentIndex].PritimeLengthUnitText == "年")
                {
                    value = sellingGoodsInfoList[currentIndex].TimeLength * 365;
                }

                int remain;
                // A remaining-days value that doesn't parse counts as 0; "12" plus 90 gives "102".
                int.TryParse(UserModel.Instance.LoginUserInfo.VipRemainingDate, out remain);
                int day = remain + value;

                UserModel.Instance.LoginUserInfo.VipRemainingDate = day.ToString();
                text_Time.text = "会员到期时间：" + UserModel.Instance.LoginUserInfo.VipRemainingDate + "天";
                MessageBox.DisplayBox("提示", "开始提升注意力吧！", new string[] { "前往课程中心", "取消" }, OnBoxCallBack);
                // Subscribers added through EventPaySuccessCallBack run after the result box is
                // shown, and only on success.
                if (EventPaySuccessCallBack != null)
                {
                    EventPaySuccessCallBack.Invoke();
                }
            }
            else
            {
                MessageBox.DisplayBox("提示", "支付失败，请稍后再试");
            }
        }
        catch (Exception)
        {
            MessageBox.DisplayBox("提示", "支付失败，请稍后再试");
        }
        yield return null;
    }

    void PayShopSuccess(bool paySccess)
    {
        // Every payment path ends here. The result runs in a coroutine, so this component's
        // GameObject must be active for StartCoroutine to succeed.
        StartCoroutine(ShowPayResult(paySccess));
    }
}

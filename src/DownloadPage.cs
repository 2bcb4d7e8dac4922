/*
 * Presents a page where the user unlocks a report, either by opening it straight away or by
 * sharing or paying first. initData stores the report, its code and six scores. When either the
 * share flag or the payment flag is 1, Display opens the report URL and hides itself. Otherwise
 * the toggles route through EventPayWay to a share page, the iOS store, or a server-created order
 * paid through PaySDKHelper. Results from both payment SDKs converge on PayShopSuccess, which
 * marks the report paid, opens it, closes the page and posts the outcome with strPayOrderid.
 * Network requests run as coroutines started on App.Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Networking;

/// <summary>
/// 分享页面
/// </summary>
public class DownloadPage : Page
{
    [SerializeField] private Button button_Sure;
    [SerializeField] private Image imageZhekou_ar;
    [SerializeField] private Image imageZhekou_ios;
    /// <summary>
    /// Start and EventPayWay use indices 0 to 4, so the list must hold at least five toggles;
    /// Display resets every entry in it.
    /// </summary>
    [SerializeField] private List<Toggle> toggleList;
    [SerializeField] private Button button_ClosePage;
    [SerializeField] private ReportAnalysisBaseClass reportData;
    [SerializeField] private string reportCode;
    [SerializeField] private SharePage sharePage;
    [SerializeField] private SharePage phonePage;
    /// <summary>
    /// Set in the inspector but replaced in Start by the child found under PayTipImage; shown while
    /// a payment is pending and hidden when a result arrives or the app pauses.
    /// </summary>
    [SerializeField] private Transform tranPayTip;
    /// <summary>
    /// Raised after a successful share or payment, just before the report opens, so whoever holds
    /// the page can update its own view of the report.
    /// </summary>
    private UnityEvent eventClickShareBackCallBack = new UnityEvent();
    private WwwText wt = new WwwText();
    /// <summary>
    /// Parallel to TargetCodeList: slot i holds the score whose code is TargetCodeList[i], in the
    /// order initData fills it.
    /// </summary>
    private float[] TargetScoreList = new float[6];
    private string[] TargetCodeList = new string[] { "C", "I", "T", "L", "M", "O" };

    public ReportAnalysisBaseClass ReportData
    {
        get { return reportData; }
        set { reportData = value; }
    }

    public string ReportCode
    {
        get { return reportCode; }
        set { reportCode = value; }
    }

    public UnityEvent EventClickShareBackCallBack
    {
        get { return eventClickShareBackCallBack; }
        set { eventClickShareBackCallBack = value; }
    }

    /// <summary>
    /// Order id of the payment in progress, taken from the server order or the iOS result and sent
    /// back by PaySucessCallBack.
    /// </summary>
    private string strPayOrderid = string.Empty;

    /// <summary>
    /// Wires every listener once, so the buttons, toggles and both share pages must be assigned
    /// before the page starts.
    /// </summary>
    public override void Start()
    {
        base.Start();
        // Share pages are wired only in the Home2 scene; clearing their listeners first keeps this
        // page's handlers from being added twice.
        if (SceneController.IsScene("Home2"))
        {
            sharePage.EventClickShareCallBack.RemoveAllListeners();
            sharePage.EventClickShareBackCallBack.RemoveAllListeners();
            sharePage.EventClickShareCallBack.AddListener(ClickShareBtnCallBack);
            sharePage.EventClickShareBackCallBack.AddListener(ShareSuccess);

            phonePage.EventClickShareCallBack.RemoveAllListeners();
            phonePage.EventClickShareBackCallBack.RemoveAllListeners();
            phonePage.EventClickShareCallBack.AddListener(ClickShareBtnCallBack);
            phonePage.EventClickShareBackCallBack.AddListener(ShareSuccess);
        }

        // Replaces the inspector value with whatever ExtendTools finds under this child name.
        tranPayTip = ExtendTools.GetChild(this.gameObject, "PayTipImage");
        button_Sure.onClick.AddListener(EventSure);
        button_ClosePage.onClick.AddListener(EventClosePage);
        // Each lambda captures a literal index rather than a loop variable, so toggle n always
        // reports n to EventPayWay.
        toggleList[0].onValueChanged.AddListener((bool b) =>
        {
            EventPayWay(0, b);
        });
        toggleList[1].onValueChanged.AddListener((bool b) =>
        {
            EventPayWay(1, b);
        });
        toggleList[2].onValueChanged.AddListener((bool b) =>
        {
            EventPayWay(2, b);
        });
        toggleList[3].onValueChanged.AddListener((bool b) =>
        {
            EventPayWay(3, b);
        });
        toggleList[4].onValueChanged.AddListener((bool b) =>
        {
            EventPayWay(4, b);
        });
        // Initial layout: only toggles 0 and 4 are visible, with imageZhekou_ar shown and
        // imageZhekou_ios hidden.
        ExtendTools.SetGameObjectActive(imageZhekou_ar, true);
        ExtendTools.SetGameObjectActive(imageZhekou_ios, false);
        ExtendTools.SetGameObjectActive(toggleList[0], true);
        ExtendTools.SetGameObjectActive(toggleList[1], false);
        ExtendTools.SetGameObjectActive(toggleList[2], false);
        ExtendTools.SetGameObjectActive(toggleList[3], false);
        ExtendTools.SetGameObjectActive(toggleList[4], true);
    }

    //接受报告数据
    public void initData(ReportAnalysisBaseClass data, string code = "")
    {
        reportCode = code;
        reportData = data;
        // Slots follow TargetCodeList, so slot 0 pairs with C and slot 5 with O; GetTargetCode
        // depends on this order.
        TargetScoreList[0] = data.Info.JslScore;
        TargetScoreList[1] = data.Info.XxlScore;
        TargetScoreList[2] = data.Info.SwlScore;
        TargetScoreList[3] = data.Info.YylScore;
        TargetScoreList[4] = data.Info.JylScore;
        TargetScoreList[5] = data.Info.GclScore;
    }

    /// <summary>
    /// 显示页面
    /// </summary>
    /// <param name="state"></param>
    public override void Display(bool state)
    {
        if (state)
        {
            // Turning a toggle off fires EventPayWay with false, which returns at once, so
            // reopening the page starts no payment.
            for (int i = 0; i < toggleList.Count; i++)
            {
                toggleList[i].isOn = false;
            }

            if (sharePage)
            {
                sharePage.Display(false);
            }

            if (tranPayTip)
            {
                ExtendTools.SetGameObjectActive(tranPayTip, false);
            }

            // A report that is already shared or paid skips the page: it opens directly, and the
            // recursive Display(false) takes the else branch to hide the page.
            if (ReportData.Info.ShareStatus == 1 || ReportData.Info.PaymentStatus == 1)
            {
                RequestDownLoadReport(ReportCode);
                Display(false);
            }
            else
            {
                base.Display(state);
            }
        }
        else
        {
            base.Display(state);
        }
    }

    /// <summary>
    /// 分享回调
    /// </summary>
    private void ShareSuccess()
    {
        LogModel.Log("ShareSuccess分享成功回调：");
        // Acts only for a share started from a report; any other share state only logs.
        if (SDKManager.Instance.shareState == ShareState.ReportShare)
        {
            // With no code there is nothing to open, so the share state is left unchanged and an
            // error shows for two seconds.
            if (string.IsNullOrEmpty(ReportCode))
            {
                MessageBox.DisplayBoxDelay("分享失败,请稍后再试", 2f, null);
                return;
            }

            // Resetting the state first makes a repeated success callback fail the check above, so
            // the report is not opened twice.
            SDKManager.Instance.shareState = ShareState.Normol;
            if (EventClickShareBackCallBack != null)
            {
                EventClickShareBackCallBack.Invoke();
            }

            RequestDownLoadReport(ReportCode);
            // Opening and then hiding matches Display's own path for an already unlocked report.
            Display(false);
        }
    }

    /// <summary>
    /// 分享
    /// </summary>
    private void ClickShareBtnCallBack()
    {
        // The coroutine is started on App.Instance, so it belongs to that object rather than to
        // this page.
        App.Instance.StartCoroutine(ShareReportSuccess(ReportCode));
    }

    /// <summary>
    /// 支付方式选择回调
    /// </summary>
    private void EventPayWay(int i, bool b)
    {
        // Only a way being chosen starts it; Display turns every toggle off first.
        if (!b) return;
        // Indices 2 and 4 pass the code of the highest score, with 1, to the share page or the
        // phone page; 3 starts an iOS store purchase; 0 and 1 both fall to the else branch and
        // create a server order.
        if (i == 2)
        {
            int code = GetTargetCode();
            sharePage.InitData(TargetCodeList[code], 1);
        }
        else if (i == 3)
        {
            if (tranPayTip)
            {
                ExtendTools.SetGameObjectActive(tranPayTip, true);
            }
            // The tip is shown before the purchase call so that it covers the wait for the store
            // result.
            ResquestIOSPay();
        }
        else if (i == 4)
        {
            int code = GetTargetCode();
            phonePage.InitData(TargetCodeList[code], 1);
        }
        else
        {
            if (tranPayTip)
            {
                ExtendTools.SetGameObjectActive(tranPayTip, true);
            }
            // The pay SDK needs an order id, so payment continues inside CreateOrderNum once the
            // server has answered.
            App.Instance.StartCoroutine(CreateOrderNum(ReportCode));
        }
    }

    /// <summary>
    /// Unity passes true when the app is paused, so any tip still visible is hidden at that point.
    /// </summary>
    private void OnApplicationPause(bool focus)
    {
        if (focus)
        {
            if (tranPayTip.gameObject.activeSelf)
            {
                ExtendTools.SetGameObjectActive(tranPayTip, false);
            }
        }
    }

    /// <summary>
    /// 请求iOS支付
    /// </summary>
    private void ResquestIOSPay()
    {
        // The pay object is looked up by name on every call; if it is missing nothing starts, and
        // the tip shown by EventPayWay stays until the app pauses.
        GameObject payObj = GameObject.Find("PaySDK");
        if (payObj)
        {
            payObj.transform.GetComponent<IOSShopPay>().PurchaseButtonClick(4);
            // Setting the delegate to null before adding drops handlers from earlier purchases, so
            // onIOSPayEnd is the only receiver.
            payObj.transform.GetComponent<IOSShopPay>()._OnPayEnd = null;
            payObj.transform.GetComponent<IOSShopPay>()._OnPayEnd += onIOSPayEnd;
        }
    }

    /// <summary>
    /// 获取得分最高费用对应code
    /// </summary>
    /// <returns></returns>
    private int GetTargetCode()
    {
        // Strict greater-than keeps the first of equal highest scores and never picks a score at
        // or below 0; scores 3, 8, 8, 1, 0, 2 give 1, and all-zero scores give 0.
        int number = 0;
        float score = 0f;
        for (int i = 0; i < 6; i++)
        {
            if (TargetScoreList[i] > score)
            {
                number = i;
                score = TargetScoreList[i];
            }
        }

        return number;
    }

    /// <summary>
    /// 请求下载报告
    /// </summary>
    public void RequestDownLoadReport(string code)
    {
        // string.Format inserts the code exactly as given, and UniWebView then opens the resulting
        // page.
        string url = string.Format("http://www.reports.example/src/evaluateView.html?code={0}", code);
        Debug.Log("评价报告下载接口：" + url);
        UniWebViewManager.Instance.OpenURL(url);
    }

    /// <summary>
    /// 请求分享报告成功网络请求
    /// </summary>
    public IEnumerator ShareReportSuccess(string code)
    {
        yield return new WaitForSeconds(0.05f);

        //设置分享状态
        ReportData.Info.ShareStatus = 1;
        // The local share flag is set to 1 before this POST is sent, so Display treats the report
        // as shared even if the request then fails.
        UnityWebRequest request = new UnityWebRequest(WebPath.GetSetShareReportState(), "POST");
        SetShareReportResult data = new SetShareReportResult();
        data.Code = code;
        data.ShareStatus = ReportData.Info.ShareStatus;
        string jsonData = JsonUtility.ToJson(data);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("Token", UserModel.Instance.reportToken);
        yield return request.Send();
        Debug.Log("Status Code: " + request.downloadHandler.text);
        // Only HTTP 200 counts as success; any other code shows a generic network message.
        if (request.responseCode == 200)
        {
            string result = request.downloadHandler.text;
            ReportCreateBackAnalysisBaseClass value = JsonAnalysis.FromJson<ReportCreateBackAnalysisBaseClass>(result);
            Debug.Log("分享报告设置状态 成功：" + result);
        }
        else
        {
            //分享失败
            MessageBox.DisplayBox("网络异常, 请稍后再试");
        }

        yield return null;
    }

    public IEnumerator CreateOrderNum(string code)
    {
        yield return new WaitForSeconds(0.05f);
        UnityWebRequest request = new UnityWebRequest(WebPath.GetCreateOrderNum(), "POST");
        CreateOrderNumPut data = new CreateOrderNumPut();
        data.Code = code;
        string jsonData = JsonUtility.ToJson(data);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("Token", UserModel.Instance.reportToken);
        // Send suspends the coroutine until the response arrives, so responseCode and the body are
        // read only after it completes.
        yield return request.Send();
        Debug.Log("生成订单号回调: " + request.downloadHandler.text);
        if (request.responseCode == 200)
        {
            string result = request.downloadHandler.text;
            CreateOrderNumOut value = JsonAnalysis.FromJson<CreateOrderNumOut>(result);

            LogModel.Log("创建微信支付: " + UserModel.Instance.LoginUserInfo.Name);

            string ids = string.Empty;
            // A missing user id or name falls back to a fixed placeholder string rather than an
            // empty value.
            if (string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.Id))
            {
                ids = "nogetid";
            }
            else
            {
                ids = UserModel.Instance.LoginUserInfo.Id;
            }

            string names = string.Empty;
            if (string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.Name))
            {
                names = "nogetName";
            }
            else
            {
                names = UserModel.Instance.LoginUserInfo.Name;
            }

            // Kept so that PayShopSuccess can report the result for this order when the SDK calls
            // back.
            strPayOrderid = value.Info.OrderId;
            // The server sends the price as text; int.Parse throws on anything but a whole number,
            // which ends the coroutine before payment starts.
            int price = int.Parse(value.Info.Price);
            Debug.Log("OnHandleGetOrder   value:  " + price);
            GameObject payObj = GameObject.Find("PaySDK");
            if (payObj)
            {
                payObj.transform.GetComponent<PaySDKHelper>().onPayClick(value.Info.OrderId, price, "评价报告支付", ids, "nickName", string.Empty, string.Empty);
                // Clearing and then adding the delegate leaves onPayEnd as the only receiver of
                // this payment's result.
                payObj.transform.GetComponent<PaySDKHelper>()._OnPayEnd = null;
                payObj.transform.GetComponent<PaySDKHelper>()._OnPayEnd += onPayEnd;
            }

            LogModel.Log("生成订单号 成功：" + result);
        }
        else
        {
            MessageBox.DisplayBox("网络异常, 请稍后再试");
        }

        yield return null;
    }

    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="status"></param>
    /// <param name="ticketId"></param>
    /// <param name="errorCode"></param>
    /// <param name="errorDes"></param>
    public void onPayEnd(string status, string ticketId, double errorCode, string errorDes)
    {
        // Only PAY_SUCCESS counts as paid; cancel, error and any unrecognised status are all
        // treated as failure.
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

    /// <summary>
    /// 苹果支付回调
    /// </summary>
    /// <param name="result"></param>
    /// <param name="orderid"></param>
    /// <param name="errorDes"></param>
    public void onIOSPayEnd(bool result, string orderid, string errorDes)
    {
        // The iOS result brings its own order id, which replaces any id left over from a server
        // order.
        strPayOrderid = orderid;
        PayShopSuccess(result);
    }

    /// <summary>
    /// 支付成功状态更改
    /// </summary>
    private void PayShopSuccess(bool paySccess)
    {
        // Runs for both success and failure: the tip is hidden, the page closed and the outcome
        // posted.
        if (tranPayTip)
        {
            ExtendTools.SetGameObjectActive(tranPayTip, false);
        }

        if (paySccess)
        {
            // Setting PaymentStatus to 1 makes the next Display open the report directly.
            ReportData.Info.PaymentStatus = 1;
            if (EventClickShareBackCallBack != null)
            {
                EventClickShareBackCallBack.Invoke();
            }

            RequestDownLoadReport(ReportCode);
        }

        EventClosePage();
        // The server is told status 1 for success and 2 for failure, together with the stored
        // order id.
        App.Instance.StartCoroutine(PaySucessCallBack(strPayOrderid, paySccess ? 1 : 2));
    }

    /// <summary>
    /// 支付回调请求
    /// </summary>
    public IEnumerator PaySucessCallBack(string Orderid, int status)
    {
        yield return new WaitForSeconds(0.05f);
        UnityWebRequest request = new UnityWebRequest(WebPath.GetPaySucessCallBack(), "POST");
        PaySucessCallBackPut data = new PaySucessCallBackPut();
        data.Orderid = Orderid;
        data.PaymentStatus = status;
        string jsonData = JsonUtility.ToJson(data);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("Token", UserModel.Instance.reportToken);
        yield return request.Send();
        LogModel.Log("Status Code: " + request.downloadHandler.text);
        // A non-200 reply only shows a network message; the outcome is not sent again.
        if (request.responseCode == 200)
        {
            string result = request.downloadHandler.text;
            PaySucessCallBackOut value = JsonAnalysis.FromJson<PaySucessCallBackOut>(result);
            LogModel.Log("支付成功回调：" + result);
        }
        else
        {
            MessageBox.DisplayBox("网络异常, 请稍后再试");
        }

        yield return null;
    }

    private void EventClosePage()
    {
        Display(false);
    }

    private void EventSure()
    {
    }
}

/// <summary>
/// Body of the share-state POST; JsonUtility writes the private serialized fields, so the JSON keys
/// are code and shareStatus.
/// </summary>
[System.Serializable]
public class SetShareReportResult
{
    [SerializeField] private string code;
    [SerializeField] private int shareStatus;

    public string Code
    {
        get { return code; }
        set { code = value; }
    }

    public int ShareStatus
    {
        get { return shareStatus; }
        set { shareStatus = value; }
    }
}

/// <summary>
/// Body of the order-creation POST, serialized by JsonUtility as a single code key.
/// </summary>
[System.Serializable]
public class CreateOrderNumPut
{
    [SerializeField] private string code;

    public string Code
    {
        get { return code; }
        set { code = value; }
    }
}

/// <summary>
/// Reply to order creation, read through JsonAnalysis; CreateOrderNum reads only Info from it.
/// </summary>
[System.Serializable]
public class CreateOrderNumOut
{
    [SerializeField] private string code;
    [SerializeField] private CreateOrderNumOutInfo info;
    [SerializeField] private string msg;

    public string Code
    {
        get { return code; }
        set { code = value; }
    }

    public CreateOrderNumOutInfo Info
    {
        get { return info; }
        set { info = value; }
    }

    public string Msg
    {
        get { return msg; }
        set { msg = value; }
    }
}

/// <summary>
/// Price stays a string here and is parsed to an integer by CreateOrderNum.
/// </summary>
[System.Serializable]
public class CreateOrderNumOutInfo
{
    [SerializeField] private string orderId;
    [SerializeField] private string price;

    public string OrderId
    {
        get { return orderId; }
        set { orderId = value; }
    }

    public string Price
    {
        get { return price; }
        set { price = value; }
    }
}

/// <summary>
/// Body of the payment-result POST, where paymentStatus is 1 for success and 2 for failure, as
/// PayShopSuccess sets it.
/// </summary>
[System.Serializable]
public class PaySucessCallBackPut
{
    [SerializeField] private string orderid;
    [SerializeField] private int paymentStatus;

    public string Orderid
    {
        get { return orderid; }
        set { orderid = value; }
    }

    public int PaymentStatus
    {
        get { return paymentStatus; }
        set { paymentStatus = value; }
    }
}

[System.Serializable]
public class IOSPaySucessCallBackPut
{
    [SerializeField] private string orderid;      //订单号
    [SerializeField] private int paymentStatus;   //支付状态
    [SerializeField] private string code;         //报告code
    [SerializeField] private int paymentMethod;   //支付方式

    public string Orderid
    {
        get { return orderid; }
        set { orderid = value; }
    }

    public int PaymentStatus
    {
        get { return paymentStatus; }
        set { paymentStatus = value; }
    }

    public string Code
    {
        get { return code; }
        set { code = value; }
    }

    public int PaymentMethod
    {
        get { return paymentMethod; }
        set { paymentMethod = value; }
    }
}

/// <summary>
/// Reply to the payment-result POST; info starts as an empty list rather than null.
/// </summary>
[System.Serializable]
public class PaySucessCallBackOut
{
    [SerializeField] private string code;
    [SerializeField] private string msg;
    [SerializeField] private List<string> info = new List<string>();

    public string Code
    {
        get { return code; }
        set { code = value; }
    }

    public List<string> Info
    {
        get { return info; }
        set { info = value; }
    }

    public string Msg
    {
        get { return msg; }
        set { msg = value; }
    }
}

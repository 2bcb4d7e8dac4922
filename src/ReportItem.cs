/*
 * Lists the user's generated reports and loads the one chosen for checking. When ReportPage is
 * shown, it starts ReportView.RequestAchieveReport, which waits for a report token and fetches up
 * to 100 reports. The results are turned into ReportItemInfo rows, and RequestCheckReport is bound
 * to the scroll view's OnScrollValueChanged event. When that event fires with an index, the
 * matching report is fetched by its code and passed to CheckPage.initData together with that code.
 * ReportItem also keeps a static start time and a school-age flag, recomputed from the child's
 * birthday whenever its check button is pressed.
 */
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using System.Collections;
using System.Collections.Generic;
public class ReportItem : ScrollItem<ReportItemInfo>
{
    [SerializeField] private Text text_Code;
    [SerializeField] private Text text_Type;
    [SerializeField] private Text text_Time;
    [SerializeField] private Button button_Check;

    /// <summary>
    /// Shared by every row; SetItemInfo overwrites it for each row it binds, so EventCheck restores
    /// the row's own value before isSchoolAge reads it.
    /// </summary>
    public static string startTime;
    /// <summary>
    /// Result of the last isSchoolAge run; left unchanged while startTime is null.
    /// </summary>
    public static bool isBelowSchoolAge;
    private string itemStartTime;

    public override void Start()
    {
        base.Start();
        button_Check.onClick.AddListener(EventCheck);
    }

    public override void SetItemInfo(ReportItemInfo scrolliteminfo, UnityAction<int> ua)
    {
        base.SetItemInfo(scrolliteminfo, ua);
        text_Code.text = "编号："+ scrolliteminfo.Code;
        text_Type.text = "类型："+ scrolliteminfo.Type;


        // Drops the last 8 characters of InsertTime, for both the label and the start time; a
        // string shorter than 8 characters throws.
        text_Time.text = "时间："+ scrolliteminfo.InsertTime.Substring(0,scrolliteminfo.InsertTime.Length-8);
        startTime = scrolliteminfo.InsertTime.Substring(0, scrolliteminfo.InsertTime.Length - 8);
        itemStartTime = startTime;
    }

    private void EventCheck()
    {
        ActiveSelect();
        startTime = itemStartTime;
        isSchoolAge();
    }

    /// <summary>
    /// Overridden with an empty body, so a pointer click on the row does nothing here; the check
    /// button is what acts.
    /// </summary>
    public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
    }

    public static void isSchoolAge() 
    {
        if (startTime != null)
        {
            string BirthDay = UserModel.Instance.UserChildInfo.Birthday;
            string StartDay = startTime;
            // After the hyphens are removed, the last four characters are cut, the fixed suffix
            // 0901 is appended, and the birthday digits are subtracted as one integer.
            StartDay = StartDay.Replace("-", "");
            int spanDay = int.Parse(StartDay.Substring(0, StartDay.Length - 4) + "0901") - int.Parse(BirthDay.Replace("-", ""));
            string age = spanDay.ToString();
            // The digits before the last four of the difference form the age: 70586 gives 7, which
            // clears the flag; 65000 gives 6, which sets it; a difference of four digits or fewer
            // leaves 0, which also sets it.
            int agesub = 0;
            if (age.Length > 4)
            {
                agesub = int.Parse(age.Substring(0, age.Length - 4));
            }
            if (agesub < 7)
            {
                isBelowSchoolAge = true;
            }
            else 
            {
                isBelowSchoolAge = false;
            }

        }
    }
}



/// <summary>
/// Row data for the report list; InsertTime must hold at least 8 characters for ReportItem's
/// trimming to work.
/// </summary>
[System.Serializable]
public class ReportItemInfo : ScrollItemInfo
{
    [SerializeField] private string code;
    [SerializeField] private string insertTime;
    [SerializeField] private string type;

    public string Code
    {
        get { return code; }
        set { code = value; }
    }

    public string InsertTime
    {
        get { return insertTime; }
        set { insertTime = value; }
    }

    public string Type
    {
        get { return type; }
        set { type = value; }
    }

}



public class ReportPage : Page
{
    private ReportView reportview;
    public override void Awake()
    {
        base.Awake();
        reportview = GetComponent<ReportView>();
    }

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// The list is fetched again every time the page is shown, on App.Instance's coroutine runner.
    /// </summary>
    public override void Display(bool state)
    {
        base.Display(state);
        if (state)
        {
            App.Instance.StartCoroutine(reportview.RequestAchieveReport());
        }
    }
}

public class ReportView : ScrollView<ReportItemInfo>
{
    [SerializeField] private CheckPage checkPage;

    /// <summary>
    /// Login handler shared by all instances and created on the first token failure.
    /// </summary>
    private static UnityAction<MessageResult> enterLogonAction;
    private WwwText wt = new WwwText();
    private AssessmentReport da = new AssessmentReport();
    /// <summary>
    /// Code of the report last requested; OnHandleGetReportInfo reads it because its callback
    /// argument does not carry the code.
    /// </summary>
    private string reportCode = string.Empty;

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 请求已经生成的报告列表
    /// </summary>
    /// <returns></returns>
    public IEnumerator RequestAchieveReport()
    {
        UnityWebRequest request = new UnityWebRequest(WebPath.GetRequestAchieveReport(), "POST");
        AchieveReportInfo data = new AchieveReportInfo();
        // Asks for page 0 with up to 100 reports for the logged-in user.
        data.PageNumber = 0;
        data.PageSize = 100;
        data.UserId = UserModel.Instance.LoginUserInfo.Id;
        string jsonData = JsonUtility.ToJson(data);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);
        request.uploadHandler = new UploadHandlerRaw(postBytes);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        // The request is built first, then the coroutine polls every 0.1 seconds until a report
        // token exists, with no time limit.
        while (string.IsNullOrEmpty(UserModel.Instance.reportToken))
		{
            yield return new WaitForSeconds(0.1f);
        }
        request.SetRequestHeader("Token", UserModel.Instance.reportToken);
        yield return request.Send();
        Debug.Log("Status Text: " + request.downloadHandler.text);
        if (request.responseCode == 200)
        {
            string result = request.downloadHandler.text;
            da = JsonAnalysis.FromJson<AssessmentReport>(result);
            List<ReportItemInfo> list = new List<ReportItemInfo>();
            // Row i copies report i, so a row index is also an index into da.Info.List, which
            // RequestCheckReport relies on.
            for (int i = 0; i < da.Info.List.Count; i++)
            {
                ReportItemInfo rii = new ReportItemInfo();
                rii.Code = da.Info.List[i].Code;
                rii.Type = da.Info.List[i].Type;
                rii.InsertTime = da.Info.List[i].InsertTime;
                list.Add(rii);
            }

            ClearContent();
            ViewContent = list;
            ResetIndex = true;
            InitScrollView();
            // Removing before adding keeps a single listener, since the list is fetched again on
            // each display.
            OnScrollValueChanged.RemoveListener(RequestCheckReport);
            OnScrollValueChanged.AddListener(RequestCheckReport);    //item点击回调
            // When arriving from a report operation, the last row opens automatically and the type
            // is reset, so this happens only once.
            if(ParentOperateData.Instance.CurrentOpeType == ParentOperateType.Report)
			{
                OnScrollValueChanged.Invoke(ViewContent.Count - 1);
                ParentOperateData.Instance.CurrentOpeType = ParentOperateType.Normal;
            }
        }
        else
        {
            // A lost token offers a way back to login and stops the coroutine; any other failure
            // shows the raw response text.
            if (WwwCode.IsTokenLose(request.responseCode.ToString()))
            {
                string errTip = "token失效,请重新登录";
                if (enterLogonAction == null)
                {
                    enterLogonAction = Common.EnterLogon;
                }
                MessageBox.DisplayBox(errTip, enterLogonAction);
                yield break;
            }

            MessageBox.DisplayBox(request.downloadHandler.text);
        }
    }

    /// <summary>
    /// 请求拉取报告数据
    /// </summary>
    /// <param name="index"></param>
    private void RequestCheckReport(int index)
    {
        reportCode = da.Info.List[index].Code;
        // Builds a GET URL with the code as its query value; the reply arrives in
        // OnHandleGetReportInfo.
        wt.SourceUrl = string.Format(WebPath.GetCheckReport() + "?code={0}", da.Info.List[index].Code);
        WwwUpload.Get(wt, null, OnHandleGetReportInfo);
    }

    private void OnHandleGetReportInfo(WwwObject arg0)
    {
        if (wt.NoneError)
        {
            LogModel.Log("预览报告接口" + wt.TextContent);
            ReportAnalysisBaseClass value = JsonUtility.FromJson<ReportAnalysisBaseClass>(wt.TextContent);
            // Only a parsed reply whose Code is the string 0 is accepted; a null or other reply
            // shows a network message for two seconds.
            if (value == null || value.Code != "0")
            {
                MessageBox.DisplayBoxDelay("网络异常，请稍后再试", 2f, null);
                return;
            }
            checkPage.initData(value,reportCode);
        }
        else
        {
            Debug.Log("操作失败");
        }
    }

}
/// <summary>
/// Reply from the check endpoint; Info starts as an empty instance rather than null.
/// </summary>
[System.Serializable]
public class ReportAnalysisBaseClass
{
    [SerializeField] private string code;
    [SerializeField] private string msg;
    [SerializeField] private ReportAnalysisClass info = new ReportAnalysisClass();

    public string Code
    {
        get { return code; }
        set { code = value; }
    }

    public ReportAnalysisClass Info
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
/// Six of these scores fill DownloadPage's TargetScoreList, and a shareStatus or paymentStatus of 1
/// makes that page open the report directly.
/// </summary>
[System.Serializable]
public class ReportAnalysisClass
{
    [SerializeField] private string previewInfo;
    [SerializeField] private string title;
    [SerializeField] private float gclScore;
    [SerializeField] private float jylScore;
    [SerializeField] private float swlScore;
    [SerializeField] private float xxlScore;
    [SerializeField] private float yylScore;
    [SerializeField] private float jslScore;
    [SerializeField] private float czScore;
    [SerializeField] private float qxScore;
    [SerializeField] private float zywdxScore;
    [SerializeField] private float zygdScore;
    [SerializeField] private float zyfpScore;
    [SerializeField] private float zyzyScore;
    [SerializeField] private int shareStatus;
    [SerializeField] private int paymentStatus;
    [SerializeField] private int validation;

    public string PreviewInfo
    {
        get { return previewInfo; }
        set { previewInfo = value; }
    }

    public string Title
    {
        get { return title; }
        set { title = value; }
    }

    public float GclScore
    {
        get { return gclScore; }
        set { gclScore = value; }
    }

    public float JylScore
    {
        get { return jylScore; }
        set { jylScore = value; }
    }

    public float SwlScore
    {
        get { return swlScore; }
        set { swlScore = value; }
    }

    public float XxlScore
    {
        get { return xxlScore; }
        set { xxlScore = value; }
    }

    public float YylScore
    {
        get { return yylScore; }
        set { yylScore = value; }
    }

    public float JslScore
    {
        get { return jslScore; }
        set { jslScore = value; }
    }

    public float CzScore
    {
        get { return czScore; }
        set { czScore = value; }
    }

    public float QxScore
    {
        get { return qxScore; }
        set { qxScore = value; }
    }

    public float ZywdxScore
    {
        get { return zywdxScore; }
        set { zywdxScore = value; }
    }

    public float ZygdScore
    {
        get { return zygdScore; }
        set { zygdScore = value; }
    }

    public float ZyfpScore
    {
        get { return zyfpScore; }
        set { zyfpScore = value; }
    }

    public float ZyzyScore
    {
        get { return zyzyScore; }
        set { zyzyScore = value; }
    }

    public int ShareStatus
    {
        get { return shareStatus; }
        set { shareStatus = value; }
    }

    public int PaymentStatus
    {
        get { return paymentStatus; }
        set { paymentStatus = value; }
    }

    public int Validation
    {
        get { return validation; }
        set { validation = value; }
    }
}

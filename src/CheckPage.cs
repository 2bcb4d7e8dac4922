/*
 * Describes a child's assessment report and shows it as radar charts on a page. The serializable
 * classes hold report rows, user, paging and result data. CheckItem formats one stage row for a
 * list, and CheckView is the typed scroll view for those rows. initData stores the report and
 * code, copies its scores into three fixed arrays, then calls Display(true). Display resets the
 * sub-pages, lets UpdateDisplay work out the child's age, pick the six-point or four-point chart
 * and place the vertex handles, then shows the download button or the download panel depending on
 * share and payment status. reportCode and surePage are static, so every CheckPage instance shares
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stage row of a report, with every value kept as a string. Unity serialization fills the
/// private fields marked SerializeField, and the properties only wrap them; CheckItem reads
/// DimensionOne, Level, Score, Evaluate and Suggest.
/// </summary>
[Serializable]
public class ReportStageInfo : ScrollItemInfo
{
    [SerializeField]
    private string code;
    [SerializeField]
    private string dimensionOne;
    [SerializeField]
    private string evaluate;
    [SerializeField]
    private string insertTime;
    [SerializeField]
    private string isDel;
    [SerializeField]
    private string level;
    [SerializeField]
    private string remark;
    [SerializeField]
    private string ruleId;
    [SerializeField]
    private string score;
    [SerializeField]
    private string sort;
    [SerializeField]
    private string suggest;
    [SerializeField]
    private string updateTime;

    public string Code
    {
        get { return code; }
        set { code = value; }
    }

    public string DimensionOne
    {
        get { return dimensionOne; }
        set { dimensionOne = value; }
    }

    public string Evaluate
    {
        get { return evaluate; }
        set { evaluate = value; }
    }

    public string InsertTime
    {
        get { return insertTime; }
        set { insertTime = value; }
    }

    public string IsDel
    {
        get { return isDel; }
        set { isDel = value; }
    }

    public string Level
    {
        get { return level; }
        set { level = value; }
    }

    public string Remark
    {
        get { return remark; }
        set { remark = value; }
    }

    public string RuleId
    {
        get { return ruleId; }
        set { ruleId = value; }
    }

    public string Score
    {
        get { return score; }
        set { score = value; }
    }

    public string Sort
    {
        get { return sort; }
        set { sort = value; }
    }

    public string Suggest
    {
        get { return suggest; }
        set { suggest = value; }
    }

    public string UpdateTime
    {
        get { return updateTime; }
        set { updateTime = value; }
    }
}

/// <summary>
/// User record in the same serializable shape, with Id and IsDel as ints and every other field as a
/// string.
/// </summary>
[Serializable]
public class ReportUserInfo
{
    [SerializeField]
    private string headPortrait;
    [SerializeField]
    private int id;
    [SerializeField]
    private string insertTime;
    [SerializeField]
    private int isDel;
    [SerializeField]
    private string nickName;
    [SerializeField]
    private string password;
    [SerializeField]
    private string phone;
    [SerializeField]
    private string remark;
    [SerializeField]
    private string roleCode;
    [SerializeField]
    private string salt;
    [SerializeField]
    private string updateTime;

    public string HeadPortrait
    {
        get { return headPortrait; }
        set { headPortrait = value; }
    }

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public string InsertTime
    {
        get { return insertTime; }
        set { insertTime = value; }
    }

    public int IsDel
    {
        get { return isDel; }
        set { isDel = value; }
    }

    public string NickName
    {
        get { return nickName; }
        set { nickName = value; }
    }

    public string Password
    {
        get { return password; }
        set { password = value; }
    }

    public string Phone
    {
        get { return phone; }
        set { phone = value; }
    }

    public string Remark
    {
        get { return remark; }
        set { remark = value; }
    }

    public string RoleCode
    {
        get { return roleCode; }
        set { roleCode = value; }
    }

    public string Salt
    {
        get { return salt; }
        set { salt = value; }
    }

    public string UpdateTime
    {
        get { return updateTime; }
        set { updateTime = value; }
    }
}

/// <summary>
/// Paging metadata for a list of records: page number and size, total page and record counts, start
/// offset and first/last flags.
/// </summary>
[Serializable]
public class ReportPageInfo
{
    [SerializeField]
    private bool first;
    [SerializeField]
    private bool last;
    [SerializeField]
    private int pageCount;
    [SerializeField]
    private int pageNumber;
    [SerializeField]
    private int pageSize;
    [SerializeField]
    private int recordCount;
    [SerializeField]
    private int start;

    public bool First
    {
        get { return first; }
        set { first = value; }
    }

    public bool Last
    {
        get { return last; }
        set { last = value; }
    }

    public int PageCount
    {
        get { return pageCount; }
        set { pageCount = value; }
    }

    public int PageNumber
    {
        get { return pageNumber; }
        set { pageNumber = value; }
    }

    public int PageSize
    {
        get { return pageSize; }
        set { pageSize = value; }
    }

    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    public int Start
    {
        get { return start; }
        set { start = value; }
    }
}
/// <summary>
/// Both lists start empty, so reading them before any assignment gives an empty list rather than
/// null.
/// </summary>
[Serializable]
public class ReportResult
{
    [SerializeField]
    private string dimensionalityAverage;
    [SerializeField]
    private List<string> labelAverage = new List<string>();
    [SerializeField]
    private List<Target> targets = new List<Target>();
    public string DimensionalityAverage
    {
        get
        {
            return dimensionalityAverage;
        }
        set
        {
            dimensionalityAverage = value;
        }
    }
    public List<string> LabelAverage
    {
        get
        {
            return labelAverage;
        }
        set
        {
            labelAverage = value;
        }
    }
    // 指标集;
    public List<Target> Targets
    {
        get
        {
            return targets;
        }
        set
        {
            targets = value;
        }
    }
}
[Serializable]
public class Target
{
    [SerializeField]
    private string targetCode;
    [SerializeField]
    private List<string> labelAvg = new List<string>();
    /// <summary>
    /// Defaults to the string "0", so a target whose average was never set still reads as zero.
    /// </summary>
    [SerializeField]
    private string stageAvg = "0";
    // 指标集.指标编码
    public string TargetCode
    {
        get
        {
            return targetCode;
        }
        set
        {
            targetCode = value;
        }
    }
    // 指标集.标签平均分集合
    public List<string> LabelAvg
    {
        get
        {
            return labelAvg;
        }
        set
        {
            labelAvg = value;
        }
    }
    // 指标集.指标均分
    public string StageAvg
    {
        get
        {
            return stageAvg;
        }
        set
        {
            stageAvg = value;
        }
    }
}
public class CheckItem : ScrollItem<ReportStageInfo>
{
    [SerializeField]
    private Text text_DimensionOne;
    [SerializeField]
    private Text text_Level;
    [SerializeField]
    private Text text_Score;
    [SerializeField]
    private Text text_Evaluate;
    [SerializeField]
    private Text text_Suggest;


    /// <summary>
    /// Calls base first so the item keeps its info and click callback, then fills the labels with
    /// their Chinese prefixes. Score is cut to its first four characters without rounding: "87.654"
    /// becomes "87.6", while "100.00" becomes "100.". A score of four characters or fewer is shown
    /// unchanged.
    /// </summary>
    public override void SetItemInfo(ReportStageInfo scrolliteminfo, UnityEngine.Events.UnityAction<int> ua)
    {
        base.SetItemInfo(scrolliteminfo, ua);

        text_DimensionOne.text = scrolliteminfo.DimensionOne;
        text_Level.text = "等级：" + scrolliteminfo.Level;
        text_Score.text = "分数：" + (scrolliteminfo.Score.Length > 4 ? scrolliteminfo.Score.Substring(0,4) : scrolliteminfo.Score);
        text_Evaluate.text = "评价：" + scrolliteminfo.Evaluate ;
        text_Suggest.text = "建议：" + scrolliteminfo.Suggest ;
    }
}

public class CheckPage : Page
{

    [SerializeField]
    private Button button_LookReport;
    [SerializeField]
    private Button button_SendEmail;
    [SerializeField]
    private Button button_DownLoad;
    [SerializeField]
    private Button button_ClosePage;
    [SerializeField]
    private Button button_OrderClass;

    [SerializeField]
    private DownloadPage downloadPage;
    [SerializeField]
    private SendEmailPage sendEmailPage;

    [SerializeField]
    private Transform tranReportLoadPlane;
    [SerializeField]
    private Scrollbar scrollbar;

    /// <summary>
    /// Static and shared by all instances, so it holds the code from the most recent initData; the
    /// download and email actions pass it on.
    /// </summary>
    [SerializeField]
    public static string reportCode;
    [SerializeField]
    private ReportAnalysisBaseClass reportData;

    [SerializeField]
    private Text textContent;
    [SerializeField]
    private RectTransform rectTransform;
    [SerializeField]
    private Image image;
    [SerializeField]
    private Sprite sprite_1;
    [SerializeField]
    private Sprite sprite_2;
    /// <summary>
    /// Six scores for the under-7 hexagon chart, in the same order as vecList and tranPosList.
    /// </summary>
    private float[] scoreList = new float[6];
    /// <summary>
    /// Four scores for the 7-and-over chart, matched by index to vecList2s and tranPosList2.
    /// </summary>
    private float[] scoreList2 = new float[4];
    /// <summary>
    /// Four career-interest scores, matched by index to vecList4Wei and tranPosList4Wei.
    /// </summary>
    private float[] scoreList4Wei = new float[4];

    [SerializeField]
    private List<RectTransform> tranPosList = new List<RectTransform>();
    [SerializeField]
    private List<UIDrawMesh> uiMeshList = new List<UIDrawMesh>();

    [SerializeField]
    private List<RectTransform> tranPosList2 = new List<RectTransform>();
    [SerializeField]
    private List<UIDrawMesh> uiMeshList2 = new List<UIDrawMesh>();
    /// <summary>
    /// Anchored offsets of each hexagon vertex at a full score of 100; a vertex sits at this offset
    /// times score/100. For example, a score of 50 puts index 1 at (72.5, 42.5).
    /// </summary>
    private Vector3[] vecList = new Vector3[]{ new Vector3(0f, 168f, 0), new Vector3(145, 85, 0), new Vector3(145, -82, 0), new Vector3(0, -165, 0), new Vector3(-145, -82, 0), new Vector3(-145, 85, 0) };
    private Vector3[] vecList2s = new Vector3[]{ new Vector3(0f, 168f, 0), new Vector3(165, 0, 0), new Vector3(0, -165, 0), new Vector3(-165, 0, 0) };

    [SerializeField]
    private List<RectTransform> tranPosList4Wei = new List<RectTransform>();
    [SerializeField]
    private List<UIDrawMesh> uiMeshList4Wei = new List<UIDrawMesh>();
    private Vector3[] vecList4Wei = new Vector3[]{ new Vector3(0f, 168f, 0), new Vector3(165, 0, 0), new Vector3(0, -165, 0), new Vector3(-165, 0, 0) };
    private ReportResult reportResult = new ReportResult();
    /// <summary>
    /// Starts true and is set to false by ClearSurePage each time the download button is pressed.
    /// </summary>
    public static bool surePage = true;

    /// <summary>
    /// Subscribes ShareSuccess to the messenger and wires the buttons. The email and look-report
    /// buttons are optional, so they are null-checked. In Home2 the download page's share-back
    /// event is cleared first, so ShareSuccess is its only listener.
    /// </summary>
    public override void Start()
    {
        base.Start();
        Messenger.AddListener(Events.HomeEvent.ShareSuccess, ShareSuccess);
        this.button_DownLoad.onClick.AddListener(DownLoadPage);
        this.button_ClosePage.onClick.AddListener(ClickClose);

        if (button_SendEmail) {
            this.button_SendEmail.onClick.AddListener(OnClickSendEmail);
        }
        if (button_LookReport) {
            this.button_LookReport.onClick.AddListener(OnClickLookReport);
        }
        if (SceneController.IsScene("Home2")) {
            this.downloadPage.EventClickShareBackCallBack.RemoveAllListeners();
            this.downloadPage.EventClickShareBackCallBack.AddListener(ShareSuccess);
        }

    }

    void Update()
    {
        ReportItem.isSchoolAge();
    }

    /// <summary>
    /// Showing the page first hides the download and email sub-pages. The download page reopens
    /// only when the operation type is Report, which DownLoadPage sets before jumping from
    /// LevelScene to Home2. Charts are redrawn before the Info check, so stored scores are drawn
    /// even when Info is null.
    /// </summary>
    public override void Display(bool state)
    {
        base.Display(state);
        if (state) {
            downloadPage.Display(false);
            if (sendEmailPage) {
                sendEmailPage.Display(false);
            }
            if (ParentOperateData.Instance.CurrentOpeType == ParentOperateType.Report) {
                downloadPage.initData(reportData, reportCode);
                downloadPage.Display(true);
            }
            scrollbar.value = 1f;
            UpdateDisplay();
            // Without Info there are no share or payment flags, so the download button and panel
            // keep their previous visibility.
            if (reportData.Info == null) return;

            // 已分享或已支付时显示报告下载区域
            if (reportData.Info.ShareStatus == 1 || reportData.Info.PaymentStatus == 1) {
                ExtendTools.SetGameObjectActive(button_DownLoad.transform, false);
                if (tranReportLoadPlane) {
                    ExtendTools.SetGameObjectActive(tranReportLoadPlane, true);
                }
            } else {
                ExtendTools.SetGameObjectActive(button_DownLoad.transform, true);
                if (tranReportLoadPlane) {
                    ExtendTools.SetGameObjectActive(tranReportLoadPlane, false);
                }
            }
        }
    }

    /// <summary>
    /// Gives the same result as the shared-or-paid branch of Display: it hides the download button
    /// and shows the download panel if one is assigned.
    /// </summary>
    private void ShareSuccess()
    {
        ExtendTools.SetGameObjectActive(button_DownLoad.transform, false);
        if (tranReportLoadPlane) {
            ExtendTools.SetGameObjectActive(tranReportLoadPlane, true);
        }
    }

    /// <summary>
    /// 初始化报告信息
    /// </summary>
    /// <param name="data">Data.</param>
    public void initData(ReportAnalysisBaseClass data, string code = "")
    {
        reportCode = code;
        reportData = data;
        if (data.Info == null) return;

        scoreList [0] = data.Info.JslScore;
        scoreList [1] = data.Info.XxlScore;
        scoreList [2] = data.Info.SwlScore;
        scoreList [3] = data.Info.YylScore;
        scoreList [4] = data.Info.JylScore;
        scoreList [5] = data.Info.GclScore;

        scoreList2 [0] = data.Info.XxlScore;
        scoreList2 [1] = data.Info.JylScore;
        scoreList2 [2] = data.Info.GclScore;
        scoreList2 [3] = data.Info.SwlScore;

        scoreList4Wei [0] = data.Info.ZywdxScore;
        scoreList4Wei [1] = data.Info.ZygdScore;
        scoreList4Wei [2] = data.Info.ZyfpScore;
        scoreList4Wei [3] = data.Info.ZyzyScore;

        Display(true);
    }


    /// <summary>
    /// Age comes from two yyyyMMdd integers: the birthday has its dashes removed, and the
    /// difference has its last four digits dropped. A difference of 59795 gives 5 years. A
    /// difference under 10000 has four digits or fewer and leaves the age at 0.
    /// </summary>
    private void UpdateDisplay()
    {
        // 调整雷达图位置  0-6岁与7-15岁不同比例, 显示将不同的UI
        #region
        DateTime currentTime = new DateTime ();
        currentTime = System.DateTime.Now;

        int year = currentTime.Year;
        int month = currentTime.Month;
        int day = currentTime.Day;

        string currentDate = year.ToString () + month.ToString ("D2") + day.ToString ("D2");
        string birthday = UserModel.Instance.UserChildInfo.Birthday;

        int current = int.Parse (currentDate);
        int birth = int.Parse (birthday.Replace ("-", string.Empty));

        int result =  current - birth;

        string resultStr = result.ToString ();
        int age = 0;
        if(resultStr.Length > 4)
        {   
            age = int.Parse(resultStr.Substring(0, resultStr.Length - 4));
        }
        #endregion

        // Age below 7 and age above 6 cover every integer, so exactly one of the two branches
        // runs. Each branch collapses the other chart's handles to the origin, which hides that
        // chart.
        if (age < 7) {
            image.sprite = sprite_1;
            rectTransform.position = new Vector3 (2.425926f, 1.879630f, 0f);
            // 不显示第二层
            for(int i = 0; i < scoreList2.Length; i++)
            {
                tranPosList2[i].anchoredPosition3D = new Vector3(0f, 0f, 0f);
            }
            for (int i = 0; i < scoreList.Length; i++) {

                float score = scoreList[i];
                // 为显示正常最小分数定为为5；
                if(score < 5) { score = 5; }
                score /= 100;
                tranPosList[i].anchoredPosition3D = new Vector3(vecList[i].x * score, vecList[i].y * score, 0f);
            }
        }
        if (age > 6) {
            image.sprite = sprite_2;
            rectTransform.position = new Vector3 (2.351852f, 1.879630f, 0f);
            // 不显示第一层
            for(int i = 0; i < scoreList.Length; i++)
            {
                tranPosList[i].anchoredPosition3D = new Vector3(0f, 0f, 0f);
            }

            for (int i = 0; i < scoreList2.Length; i++) {
                float score = scoreList2[i];

                // 为显示正常最小分数定为为5；
                if(score < 5) { score = 5; }
                score /= 100;
                tranPosList2[i].anchoredPosition3D = new Vector3(vecList2s[i].x * score, vecList2s[i].y * score, 0f);
            }
        }

        // 职业趣向
        for(int i = 0; i < scoreList4Wei.Length; i++)
        {
            float score = scoreList4Wei[i];
            // 为显示正常最小分数定为为5；
            if(score < 5) { score = 5; }
            score /= 100;
            tranPosList4Wei[i].anchoredPosition3D = new Vector3(vecList4Wei[i].x * score, vecList4Wei[i].y * score, 0f);
        }

        // StartCoroutine cannot run on an inactive object, so the mesh refresh is skipped while
        // the page is hidden.
        if (this.gameObject.activeSelf) {
            StartCoroutine(WaitDisplayDrawUI());
        }
    }
    /// <summary>
    /// Disables every chart mesh, waits 0.2 seconds, then enables them all again, so each
    /// UIDrawMesh goes through its enable step after the handle positions have changed.
    /// </summary>
    private IEnumerator WaitDisplayDrawUI()
    {
        for (int i = 0; i < uiMeshList.Count; i++) {
            uiMeshList [i].enabled = false;
        }
        for (int i = 0; i < uiMeshList2.Count; i++) {
            uiMeshList2 [i].enabled = false;
        }
        for (int i = 0; i < uiMeshList4Wei.Count; i++) {
            uiMeshList4Wei [i].enabled = false;
        }
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < uiMeshList.Count; i++) {
            uiMeshList [i].enabled = true;
        }
        for (int i = 0; i < uiMeshList2.Count; i++) {
            uiMeshList2 [i].enabled = true;
        }
        for (int i = 0; i < uiMeshList4Wei.Count; i++) {
            uiMeshList4Wei [i].enabled = true;
        }
        yield return new WaitForSeconds(0.2f);

        yield return null;
    }

    #region 页面按钮点击事件

    // 下载报告
    private void DownLoadPage()
    {
        ClearSurePage();
        if (SceneController.IsScene("LevelScene")) {

            // 添加滑动到报告marking
            ParentOperateData.Instance.CurrentOpeType = ParentOperateType.Report;
            SceneController.JumpToScene("Home2");
        } else {
            downloadPage.initData(reportData, reportCode);
            downloadPage.Display(true);
        }
    }

    private void ClearSurePage()
    {
        surePage = false;
    }
    // 报告说明
    public void OnClickLookReport()
    {
        downloadPage.RequestDownLoadReport(reportCode);
    }
    // 发送至邮箱
    private void OnClickSendEmail()
    {
        if (sendEmailPage) {
            sendEmailPage.initData(reportCode);
            sendEmailPage.Display(true);
        } else {
            MessageBox.DisplayBoxDelay("正在开发中\n请明天再来", 3f,null);
        }
    }

    /// <summary>
    /// 关闭CheckPage
    /// </summary>
    public void ClickClose()
    {
        Display(false);
        if (SceneController.IsScene("LevelScene")) {
            SceneController.JumpToScene("Home2");
        }
    }

    /// <summary>
    /// Expects a PlayerCenterPage on the transform three levels up. It turns on toggle 6, closes
    /// this page, then calls OnClickToggle(1, false). Any exception, such as a missing parent or an
    /// index outside ToggleList, is caught and only logs a network-error message.
    /// </summary>
    public void OnOrderClassClick()
    {

        try {
            Transform t = this.transform.parent.parent.parent;
            if (t.GetComponent<PlayerCenterPage>() != null) {
                t.GetComponent<PlayerCenterPage>().ToggleList [6].isOn = true;
                t.GetComponent<PlayerCenterPage>().OnClickToggle(6, true);
                ClickClose();

                t.GetComponent<PlayerCenterPage>().OnClickToggle(1, false);
            }
        } catch (Exception) {
            Debug.Log("网络异常，请稍后再试");
        }

    }
    #endregion
}

/// <summary>
/// Scroll view typed to ReportStageInfo rows, with an empty constructor.
/// </summary>
public class CheckView : ScrollView<ReportStageInfo>
{
    public CheckView()
    {

    }
}

/*
 * Runs the login screen: phone login, third-party login, two-step registration behind an agreement
 * panel, and password recovery by SMS code. Each action is a form post whose JSON reply is parsed
 * in a callback. A successful login starts a fixed chain of requests: logon, account info by
 * token, child info, then anti-addiction limits. Each step starts the next from its success
 * branch, and only the last step shows Home and hides this page. Most requests reuse the single wt
 * object and read their reply from it, while the child-info and anti-addiction steps use
 * WwwRequest. One countdown in Update throttles both SMS-code buttons.
 */
using UnityEngine.UI;
using UnityEngine;
using LitJson;
using System.Collections;
using System;

/// <summary>
/// The static Instance is set in Awake, so other code can reach this page's public methods, such as
/// WeiXinOrQQLogon and OnAccountLogin.
/// </summary>
public class LoginPage : Page
{

    //账号登录/注册切换
    [SerializeField]
    Toggle toggleAccountLogin;
    [SerializeField]
    Toggle toggleAccountRegister;

    [SerializeField]
    Button buttonClose;
    /// <summary>
    /// Loading overlay shown while a login is in progress. The login chain's handlers hide it again
    /// when they finish or fail.
    /// </summary>
    [SerializeField]
    GameObject go_LogonBG;

    //手机账号登录
    [SerializeField]
    Button buttonLogin;
    [SerializeField]
    Button buttonQQLogin;
    [SerializeField]
    Button buttonWeixinLogin;
    [SerializeField]
    GameObject gameObjectAccountPanel;
    [SerializeField]
    InputField inputLoginAccount;
    [SerializeField]
    InputField inputLoginPassword;

    //手机账号注册
    //协议toggle
    [SerializeField]
    Toggle ToggleSelect;

    [SerializeField]
    Button button_XieYi;

    //下一步
    [SerializeField]
    Button buttonNext;
    [SerializeField]
    Button buttonRegister;

    //说明按钮.
    [SerializeField]
    Button buttonDes;

    //获取验证码
    [SerializeField]
    Button buttonHuoQuMa;

    //账号注册面板根节点
    [SerializeField]
    GameObject gameObjectRegisterPanelRoot;

    [SerializeField]
    GameObject gameObjectDes;

    [SerializeField]
    Button button_DesClose;

    //注册第一步panel
    [SerializeField]
    GameObject gameObjectRegisterPanel1;
    //注册第二步panel
    [SerializeField]
    GameObject gameObjectRegisterPanel2;

    [SerializeField]
    ChildMessagePage childMessagePage;

    [SerializeField]
    InputField inputRegisterAccount;
    [SerializeField]
    InputField inputRegisterYanZhengma;
    [SerializeField]
    InputField inputRegisterPassword;
    [SerializeField]
    InputField inputSureRegisterPassword;
    //性别Toggle
    Toggle[] toggleSex = new Toggle[2];
    //儿童姓名InputField
    [SerializeField]
    InputField inputRegisterName;


    //出生年下拉
    [SerializeField]
    Dropdown dropdownYear;

    //出生月下拉
    [SerializeField]
    Dropdown dropdownMonth;

    //出生日下拉
    [SerializeField]
    Dropdown dropdownDay;

    //协议
    [SerializeField]
    GameObject gameObjectXieyi;

    /// <summary>
    /// 协议确认按钮
    /// </summary>
    [SerializeField]
    Button buttonSure;

    /// <summary>
    /// 协议取消按钮
    /// </summary>
    [SerializeField]
    Button buttonCloseXieyi;
    /// <summary>
    /// 协议文本
    /// </summary>
    [SerializeField]
    Text textXieYi;
    //是否说阅读过协议
    bool bXieYiReaded = false;

    string templateCode = string.Empty;

    //忘记密码按钮
    [SerializeField]
    Button buttonForgetPass;

    //忘记密码界面
    [SerializeField]
    GameObject gameObjectForgetPass;
    //忘记密码确认按钮
    [SerializeField]
    Button buttonForgetPassSure;

    [SerializeField]
    Button buttonCloseForgetPass;

    /// <summary>
    /// Countdown label in the forgot-password panel. Update rewrites it from CountDownR only while
    /// the label itself is active.
    /// </summary>
    Text textForgetPassMacount;

    [SerializeField]
    InputField inputForgetPassAccount;
    [SerializeField]
    InputField inputForgetPassYanZhengma;
    [SerializeField]
    InputField inputForgetPassPassword;
    [SerializeField]
    Button buttonForgetPassHuoQuMa;
    /// <summary>
    /// Set when either panel requests a code. While it is false, Update leaves the timer alone.
    /// </summary>
    bool bHaveSendMa = false;
    /// <summary>
    /// Seconds left before a code can be requested again, shared by both panels. The request
    /// handlers never reset it; only Update does, when it reaches zero. A second request made
    /// during a countdown therefore continues the time that remains.
    /// </summary>
    float CountDownR = 60;
    /// <summary>
    /// Countdown label in the first registration step. ResetUI hides it whenever the page is
    /// enabled.
    /// </summary>
    Text textMacount;

    /// <summary>
    /// Shared request object for logon, account info, registration, the agreement text, SMS codes
    /// and password recovery. Its handlers read wt.TextContent rather than their callback argument,
    /// so the reply they see is whatever wt last received.
    /// </summary>
    WwwText wt = new WwwText();


    /// <summary>
    /// Backing field for Instance. It holds the LoginPage whose Awake ran most recently.
    /// </summary>
    static LoginPage instance;
    public static LoginPage Instance
    {
        set { instance = value; }
        get { return instance; }
    }
    /// <summary>
    /// Unity runs Awake before OnEnable and Start. All lookups and listener wiring here are
    /// therefore in place before OnEnable's ResetUI and Start's dropdown setup touch these
    /// controls.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        Instance = this;
        //get 登录toggle
        toggleAccountLogin = ExtendTools.GetChildComponent<Toggle>(gameObject, "AccountLogin");
        //get 注册toggle
        toggleAccountRegister = ExtendTools.GetChildComponent<Toggle>(gameObject, "AccountRegister");

        buttonClose = ExtendTools.GetChildComponent<Button>(gameObject, "CloseButton");

        //获取登录panel
        gameObjectAccountPanel = ExtendTools.GetChild(gameObject, "PanelLoginContent").gameObject;
        buttonLogin = ExtendTools.GetChildComponent<Button>(gameObjectAccountPanel, "ButtonLogin");
        buttonQQLogin = ExtendTools.GetChildComponent<Button>(gameObjectAccountPanel, "ButtonQQ");
        buttonWeixinLogin = ExtendTools.GetChildComponent<Button>(gameObjectAccountPanel, "Buttonweixin");
        inputLoginAccount = ExtendTools.GetChildComponent<InputField>(gameObjectAccountPanel, "InputPhone");
        inputLoginPassword = ExtendTools.GetChildComponent<InputField>(gameObjectAccountPanel, "InputPassword");

        //注册panel根节点
        gameObjectRegisterPanelRoot = ExtendTools.GetChild(gameObject, "PanelRegisterContent").gameObject;


        gameObjectDes = ExtendTools.GetChild(gameObject, "PanelDes").gameObject;
        button_DesClose = ExtendTools.GetChildComponent<Button>(gameObjectDes, "Button_CloseDes");

        childMessagePage = ExtendTools.GetChildComponent<ChildMessagePage>(gameObject, "ChildMessagePage");

        gameObjectRegisterPanel1 = ExtendTools.GetChild(gameObjectRegisterPanelRoot, "RegisterBack1").gameObject;
        gameObjectRegisterPanel2 = ExtendTools.GetChild(gameObjectRegisterPanelRoot, "RegisterBack2").gameObject;

        buttonDes = ExtendTools.GetChildComponent<Button>(gameObjectRegisterPanelRoot, "ButtonDes");

        //获取注册panel上控件
        buttonNext = ExtendTools.GetChildComponent<Button>(gameObjectRegisterPanel1, "ButtonNext");
        buttonHuoQuMa = ExtendTools.GetChildComponent<Button>(gameObjectRegisterPanel1, "HuoquoMa");
        buttonRegister = ExtendTools.GetChildComponent<Button>(gameObjectRegisterPanel2, "ButtonRegister");
        inputRegisterAccount = ExtendTools.GetChildComponent<InputField>(gameObjectRegisterPanel1, "InputPhone");
        inputRegisterYanZhengma = ExtendTools.GetChildComponent<InputField>(gameObjectRegisterPanel1, "Inputyanzhengma");
        inputRegisterPassword = ExtendTools.GetChildComponent<InputField>(gameObjectRegisterPanel1, "Inputpassword");
        inputSureRegisterPassword = ExtendTools.GetChildComponent<InputField>(gameObjectRegisterPanel1, "Inpusurepassword");
        ToggleSelect = ExtendTools.GetChildComponent<Toggle>(gameObjectRegisterPanel1, "xieyiToggle");
        button_XieYi = ExtendTools.GetChildComponent<Button>(gameObjectRegisterPanel1, "Button_XieYiRead");
        textMacount = ExtendTools.GetChildComponent<Text>(gameObjectRegisterPanel1, "maCount");

        inputRegisterName = ExtendTools.GetChildComponent<InputField>(gameObjectRegisterPanel2, "InputName");
        //性别toggle
        toggleSex[0] = ExtendTools.GetChildComponent<Toggle>(gameObjectRegisterPanel2, "ToggleMan");
        toggleSex[1] = ExtendTools.GetChildComponent<Toggle>(gameObjectRegisterPanel2, "ToggleWomam");
        dropdownYear = ExtendTools.GetChildComponent<Dropdown>(gameObjectRegisterPanel2, "DropdownYear");
        dropdownMonth = ExtendTools.GetChildComponent<Dropdown>(gameObjectRegisterPanel2, "DropdownMonth");
        dropdownDay = ExtendTools.GetChildComponent<Dropdown>(gameObjectRegisterPanel2, "DropdownDate");

        gameObjectXieyi = ExtendTools.GetChild(gameObject, "ImageXieYi").gameObject;
        buttonSure = ExtendTools.GetChildComponent<Button>(gameObjectXieyi, "SureButton");
        buttonCloseXieyi = ExtendTools.GetChildComponent<Button>(gameObjectXieyi, "ButtonClose");
        textXieYi = ExtendTools.GetChildComponent<Text>(gameObjectXieyi, "TextXieyi");
        buttonForgetPass = ExtendTools.GetChildComponent<Button>(gameObjectAccountPanel, "ButtonFindPassword");
        gameObjectForgetPass = ExtendTools.GetChild(gameObject, "ImageRemembepass").gameObject;
        buttonCloseForgetPass = ExtendTools.GetChildComponent<Button>(gameObjectForgetPass, "CloseButton");
        buttonForgetPassHuoQuMa = ExtendTools.GetChildComponent<Button>(gameObjectForgetPass, "HuoquoMa");
        buttonForgetPassSure = ExtendTools.GetChildComponent<Button>(gameObjectForgetPass, "ButtonSure");
        textForgetPassMacount = ExtendTools.GetChildComponent<Text>(gameObjectForgetPass, "maCount");
        inputForgetPassAccount = ExtendTools.GetChildComponent<InputField>(gameObjectForgetPass, "InputPhone");
        inputForgetPassYanZhengma = ExtendTools.GetChildComponent<InputField>(gameObjectForgetPass, "Inputyanzhengma");
        inputForgetPassPassword = ExtendTools.GetChildComponent<InputField>(gameObjectForgetPass, "Inputpassword");

        go_LogonBG = ExtendTools.GetChild(gameObject, "BG_Logon").gameObject;
        // These listeners are added before Start calls InitDropDownOption. Setting the year's
        // value there then rebuilds the day list through OnvalueChanged. The day dropdown gets no
        // listener because no other list depends on it.
        dropdownYear.onValueChanged.AddListener(OnvalueChanged);
        dropdownMonth.onValueChanged.AddListener(OnvalueChanged);

        toggleSex[0].onValueChanged.AddListener(OnToggleSexMan);
        toggleSex[1].onValueChanged.AddListener(OnToggleSexWoman);
        // The male toggle is checked after its listener is attached. Its handler is empty, so this
        // only sets the default shown to the user.
        toggleSex[0].isOn = true;

        buttonLogin.onClick.AddListener(OnClickAccountLogin);
        buttonQQLogin.onClick.AddListener(OnClickQQLogin);
        buttonWeixinLogin.onClick.AddListener(OnClickWeiXinLogin);

        // Both buttons share OnClickDes; the flag decides whether the description panel is shown
        // or hidden.
        buttonDes.onClick.AddListener(() => OnClickDes(true));
        button_DesClose.onClick.AddListener(() => OnClickDes(false));


        // With the agreement box ticked, Next submits the registration form at once through
        // OnClickXieyiSureBtn. Without it, Next opens the agreement panel through
        // OnClickAccountRegister.
        buttonNext.onClick.AddListener(() => { if (bXieYiReaded) OnClickXieyiSureBtn(); else OnClickAccountRegister(); });
        buttonHuoQuMa.onClick.AddListener(OnClickAchieveCode);
        buttonRegister.onClick.AddListener(OnClickAccountRegister);


        toggleAccountLogin.onValueChanged.AddListener(OnToggleLogin);
        toggleAccountRegister.onValueChanged.AddListener(OnToggleRegister);
        // Toggle.isOn fires onValueChanged only when the value changes. If the toggle was off,
        // this runs OnToggleLogin and shows the account panel.
        toggleAccountLogin.isOn = true;
        buttonClose.onClick.AddListener(OnClickCloseBtn);

        // Confirming the agreement goes straight to OnClickXieyiSureBtn. That method validates the
        // first-step fields and posts the registration.
        buttonSure.onClick.AddListener(OnClickXieyiSureBtn);
        buttonCloseXieyi.onClick.AddListener(OnClickXieyiCloseBtn);
        ToggleSelect.onValueChanged.AddListener(OnToggleYixie);
        // The read-agreement button shares OnClickAccountRegister. Once the agreement box is
        // ticked, that handler does nothing.
        button_XieYi.onClick.AddListener(OnClickAccountRegister);

        buttonForgetPass.onClick.AddListener(OnClickForgetPassBtn);
        buttonCloseForgetPass.onClick.AddListener(OnClickCloseForgetPassBtn);
        buttonForgetPassHuoQuMa.onClick.AddListener(OnClickForgetPassHuoQuMaBtn);
        buttonForgetPassSure.onClick.AddListener(OnClickForgetPassSureBtn);
    }




    /// <summary>
    /// Sets a number pad for the login phone, registration phone and registration code fields. The
    /// forgot-password fields keep their default keyboard. The dropdowns are filled here, after
    /// Awake has wired their listeners.
    /// </summary>
    public override void Start()
    {
        base.Start();

        inputLoginAccount.keyboardType = TouchScreenKeyboardType.NumberPad;
        inputRegisterAccount.keyboardType = TouchScreenKeyboardType.NumberPad;
        inputRegisterYanZhengma.keyboardType = TouchScreenKeyboardType.NumberPad;
        InitDropDownOption();
    }

    //设置页面状态
    public override void Display(bool state, Page fromPage = null)
    {
        base.Display(state, fromPage);
        // IsLogOff is cleared each time the page is shown. Hiding it leaves the flag as it was.
        if (state)
        {
            HallLogicData.Instance.IsLogOff = false;
        }
    }

    /// <summary>
    /// Calls with a single argument, such as Display(false) in the close and success paths, resolve
    /// to this overload. It only forwards to the base and leaves IsLogOff untouched.
    /// </summary>
    public override void Display(bool state)
    {
        base.Display(state);
    }

    /// <summary>
    /// Each time the page becomes active, the login fields are cleared and only the account panel
    /// is left visible. The registration, agreement and forgot-password panels are hidden.
    /// </summary>
    void OnEnable()
    {
        ResetUI();
        ExtendTools.SetGameObjectActive(gameObjectAccountPanel.transform, true);
        ExtendTools.SetGameObjectActive(gameObjectRegisterPanelRoot.transform, false);
        ExtendTools.SetGameObjectActive(gameObjectXieyi.transform, false);
        ExtendTools.SetGameObjectActive(gameObjectForgetPass.transform, false);
    }
    void ResetUI()
    {
        toggleAccountLogin.isOn = true;
        inputLoginAccount.text = string.Empty;
        inputLoginPassword.text = string.Empty;
        // Only the registration countdown label is hidden. The shared timer keeps counting in
        // Update if bHaveSendMa is set, and its final branch still re-enables the code buttons.
        textMacount.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides this page, shows Home, and broadcasts the close event so listeners can react to a
    /// dismissed login.
    /// </summary>
    void OnClickCloseBtn()
    {
        Display(false);

        PageManagement.DisplayPage(PageIdentify.Home, true);

        Messenger.Broadcast(Events.HomeEvent.CloseLoginPage);
    }
    void OnClickForgetPassBtn()
    {
        ExtendTools.SetGameObjectActive(gameObjectForgetPass.transform, true);
        // The label is hidden every time the panel opens, even during a countdown. Update then
        // stops writing it, and the button comes back through the coroutine or Update's final
        // branch.
        ExtendTools.SetGameObjectActive(textForgetPassMacount.transform, false);
    }
    void OnClickCloseForgetPassBtn()
    {
        ExtendTools.SetGameObjectActive(gameObjectForgetPass.transform, false);
    }

    void OnClickForgetPassHuoQuMaBtn()
    {
        // An empty account stops here. A non-empty value must also be exactly 11 characters and
        // must not contain the placeholder text; for example, a 10-digit entry is rejected by the
        // next check.
        if (string.IsNullOrEmpty(inputForgetPassAccount.text))
        {
            MessageBox.DisplaySimpleMessage("账号不能为空", 1.5f);
            return;
        }
        if (inputForgetPassAccount.text.Contains("手机号") || inputForgetPassAccount.text.Length != 11)
        {
            MessageBox.DisplaySimpleMessage("账号输入有误", 1.5f);
            return;
        }
        WWWForm wf = new WWWForm();
        //发送手机号
        wf.AddField("mobileNumber", inputForgetPassAccount.text);
        //发送模板ID
        wf.AddField("templateCode", "SMS_150171443");

        // Uses the same SMS endpoint as registration. The two requests differ only in the template
        // field.
        wt.SourceUrl = WebPath.SMSToRegister();
        WwwUpload.Post(wt, wf, null, OnHandleAchieveCode);

        // This message appears as soon as the post is queued, before any reply arrives. A
        // server-side failure shows up later through OnHandleAchieveCode.
        MessageBox.DisplaySimpleMessage("验证码已发送", 1.5f);
        buttonForgetPassHuoQuMa.interactable = false;
        bHaveSendMa = true;
        textForgetPassMacount.gameObject.SetActive(true);
        // The coroutine runs on App.Instance, so it keeps going when this page's object is
        // deactivated, which would stop a coroutine started here. After 60 s it re-enables the
        // button independently of the Update countdown.
        App.Instance.StartCoroutine(SendYanZhengMa());
    }

    /// <summary>
    /// Waits 60 seconds and then re-enables only the forgot-password code button.
    /// </summary>
    IEnumerator SendYanZhengMa()
    {
        yield return new WaitForSeconds(60);
        buttonForgetPassHuoQuMa.interactable = true;
    }

    /// <summary>
    /// Checks the account, new password and code in that order. A value equal to its placeholder
    /// text counts as empty. Unlike the code request, there is no 11-character check on the account
    /// here.
    /// </summary>
    void OnClickForgetPassSureBtn()
    {
        if (string.IsNullOrEmpty(inputForgetPassAccount.text) || inputForgetPassAccount.text == "手机号")
        {
            MessageBox.DisplaySimpleMessage("账号不能为空", 1.5f);
            return;
        }
        if (string.IsNullOrEmpty(inputForgetPassPassword.text) || inputForgetPassPassword.text == "密码")
        {
            MessageBox.DisplaySimpleMessage("密码不能为空", 1.5f);
            return;
        }
        if (string.IsNullOrEmpty(inputForgetPassYanZhengma.text) || inputForgetPassYanZhengma.text == "验证码")
        {
            MessageBox.DisplaySimpleMessage("验证码不能为空", 1.5f);
            return;
        }
        WWWForm wf = new WWWForm();
        //发送手机号
        wf.AddField("mobileNumber", inputForgetPassAccount.text);
        //发送密码
        wf.AddField("password", inputForgetPassPassword.text);
        //发送验证码   
        wf.AddField("verifyCode", inputForgetPassYanZhengma.text);
        wt.SourceUrl = WebPath.FindBackPassword();
        WwwUpload.Post(wt, wf, null, OnHandleFindBackPassword);
    }

    /// <summary>
    /// On success, reports the change and closes the panel. A server refusal shows the server's
    /// message. A transport error is only logged, so the user sees nothing.
    /// </summary>
    void OnHandleFindBackPassword(WwwObject arg0)
    {
        Debug.Log("wt.TextContent:" + wt.TextContent);
        if (wt.NoneError)
        {
            RegisterAnalysis analysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (analysis != null && analysis.Success())
            {

                MessageBox.DisplaySimpleMessage("密码修改成功", 1.5f);
                OnClickCloseForgetPassBtn();
            }
            else if (analysis != null)
            {
                MessageBox.DisplaySimpleMessage(analysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }

    /// <summary>
    /// The agreement endpoint is called with an empty form; only the URL selects the content.
    /// </summary>
    void RequestXieYiContent()
    {
        WWWForm wf = new WWWForm();
        wt.SourceUrl = WebPath.GetAppregisterargeement();
        Debug.Log("RequestXieYiContent:" + wt.SourceUrl);
        WwwUpload.Post(wt, wf, null, OnHandleXieYiContent);
    }

    void OnHandleXieYiContent(WwwObject arg0)
    {
        Debug.Log("wt.TextContent:" + wt.TextContent);
        if (wt.NoneError)
        {
            RegisterArgeementAnalysis analysis = JsonAnalysis.FromJson<RegisterArgeementAnalysis>(wt.TextContent);

            if (analysis != null && analysis.Success())
            {
                string content = analysis.Data.Content;
                // The text arrives with escaped line breaks. For example, the two characters
                // backslash and n become a real newline before the text is shown.
                content = content.Replace("\\n", "\n");
                content = content.Replace("\\r", "\r");
                textXieYi.text = content;
            }
            else if (analysis != null)
            {
                MessageBox.DisplaySimpleMessage(analysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }

    void OnClickXieyiCloseBtn()
    {
        ExtendTools.SetGameObjectActive(gameObjectXieyi.transform, false);
    }

    /// <summary>
    /// Submits the first registration step. It is reached from the agreement's confirm button and
    /// from Next when the box is ticked. The first failing check shows its message and stops:
    /// account, password, confirmation, match, then code. The agreement panel is left open.
    /// </summary>
    void OnClickXieyiSureBtn()
    {
        if (string.IsNullOrEmpty(inputRegisterAccount.text) || inputRegisterAccount.text == "手机号")
        {
            MessageBox.DisplaySimpleMessage("账号不能为空", 1.5f);
            return;
        }
        if (string.IsNullOrEmpty(inputRegisterPassword.text) || inputRegisterPassword.text == "密码")
        {
            MessageBox.DisplaySimpleMessage("密码不能为空", 1.5f);
            return;
        }
        if (string.IsNullOrEmpty(inputSureRegisterPassword.text) || inputSureRegisterPassword.text == "密码")
        {
            MessageBox.DisplaySimpleMessage("密码不能为空", 1.5f);
            return;
        }

        // The two passwords are compared as exact strings, so case and trailing spaces count.
        if (inputRegisterPassword.text != inputSureRegisterPassword.text)
        {
            MessageBox.DisplaySimpleMessage("2次密码不一致", 1.5f);
            return;
        }

        if (string.IsNullOrEmpty(inputRegisterYanZhengma.text) || inputRegisterYanZhengma.text == "验证码")
        {
            MessageBox.DisplaySimpleMessage("验证码不能为空", 1.5f);
            return;
        }

        WWWForm wf = new WWWForm();
        //发送手机号
        wf.AddField("mobileNumber", inputRegisterAccount.text);
        //发送密码
        wf.AddField("password", inputRegisterPassword.text);
        //发送2次密码
        wf.AddField("confirmPassword", inputSureRegisterPassword.text);
        //发送验证码   
        wf.AddField("verifyCode", inputRegisterYanZhengma.text);

        wt.SourceUrl = WebPath.Register();
        WwwUpload.Post(wt, wf, null, OnHandleRegister);
    }

    //下拉菜单改变出生年月
    void OnvalueChanged(int arg0)
    {
        Debug.Log("argo:" + arg0);
        UpdateDropdownDay();
    }
    /// <summary>
    /// Years run from 2001 up to and including the current year; in 2024 that is 24 options, and
    /// index 23 is selected below. Months run from 1 to 12. The day list is sized from the current
    /// year and month.
    /// </summary>
    void InitDropDownOption()
    {
        DateTime date = DateTime.Now;

        //初始化出生年
        dropdownYear.options.Clear();
        for (int i = 2001; i <= date.Year; i++)
        {
            Dropdown.OptionData op1 = new Dropdown.OptionData();
            op1.text = i.ToString();

            dropdownYear.options.Add(op1);
        }
        dropdownYear.captionText.text = date.Year.ToString();

        //初始化出生月
        dropdownMonth.options.Clear();
        for (int i = 1; i < 13; i++)
        {
            Dropdown.OptionData op2 = new Dropdown.OptionData();
            op2.text = i.ToString();

            dropdownMonth.options.Add(op2);
        }
        // Only the month caption text is set to the current month. The month dropdown's value
        // index is not changed here.
        dropdownMonth.captionText.text = date.Month.ToString();
        // Selecting the last index puts the current year in the caption. If this changes the
        // value, it fires OnvalueChanged, which rebuilds the days and sets the day to 1. The
        // rebuild below then replaces that list.
        dropdownYear.value = dropdownYear.options.Count - 1;
        int year = int.Parse(dropdownYear.captionText.text);
        int month = int.Parse(dropdownMonth.captionText.text);

        //计算天数
        int dayNum = System.DateTime.DaysInMonth(year, month);
        //初始化 出生日 
        dropdownDay.options.Clear();
        for (int k = 0; k < dayNum; k++)
        {
            Dropdown.OptionData op2 = new Dropdown.OptionData();
            op2.text = (k + 1).ToString();
            dropdownDay.options.Add(op2);

        }
        // Today's day is shown in the caption, while the day dropdown's value index stays where it
        // was.
        dropdownDay.captionText.text = date.Day.ToString();
    }

    /// <summary>
    /// 出生年月改变 改变出生日
    /// </summary>
    public void UpdateDropdownDay()
    {
        dropdownDay.options.Clear();
        //年
        int year = int.Parse(dropdownYear.captionText.text);
        //月
        int month = int.Parse(dropdownMonth.captionText.text);
        //计算天数
        int dayNum = System.DateTime.DaysInMonth(year, month);
        for (int k = 0; k < dayNum; k++)
        {
            Dropdown.OptionData op2 = new Dropdown.OptionData();
            if (k < 9)
            {
                op2.text = (k + 1).ToString();
            }
            else
            {
                op2.text = (k + 1).ToString();
            }
            dropdownDay.options.Add(op2);
        }
        dropdownDay.captionText.text = "1";
        dropdownDay.value = 0;
    }
    void OnToggleSexMan(bool value)
    {

    }
    void OnToggleSexWoman(bool value)
    {

    }
    /// <summary>
    /// The agreement checkbox alone sets bXieYiReaded, which decides what Next, the read-agreement
    /// button and the register button do.
    /// </summary>
    void OnToggleYixie(bool value)
    {
        bXieYiReaded = value;
    }

    /// <summary>
    /// The value is ignored, so any change of the login toggle, on or off, shows the account panel
    /// and hides registration.
    /// </summary>
    void OnToggleLogin(bool value)
    {
        ExtendTools.SetGameObjectActive(gameObjectAccountPanel.transform, true);
        ExtendTools.SetGameObjectActive(gameObjectRegisterPanelRoot.transform, false);
    }

    /// <summary>
    /// The value is ignored. Each change returns registration to step one with the agreement panel
    /// hidden.
    /// </summary>
    void OnToggleRegister(bool value)
    {
        ExtendTools.SetGameObjectActive(gameObjectAccountPanel.transform, false);
        ExtendTools.SetGameObjectActive(gameObjectRegisterPanelRoot.transform, true);

        ExtendTools.SetGameObjectActive(gameObjectXieyi.transform, false);
        ExtendTools.SetGameObjectActive(gameObjectRegisterPanel1.transform, true);
        ExtendTools.SetGameObjectActive(gameObjectRegisterPanel2.transform, false);
    }
    void OnClickRegisterNext()
    {
        ExtendTools.SetGameObjectActive(gameObjectRegisterPanel1.transform, false);
        ExtendTools.SetGameObjectActive(gameObjectRegisterPanel2.transform, true);
    }
    /// <summary>
    /// When the agreement box is not ticked, fetches the agreement text and opens its panel; the
    /// text fills in when the reply arrives. When the box is ticked, it does nothing.
    /// </summary>
    void OnClickAccountRegister()
    {
        if (bXieYiReaded == false)
        {
            RequestXieYiContent();
            ExtendTools.SetGameObjectActive(gameObjectXieyi.transform, true);
            return;
        }
    }
    /// <summary>
    /// A successful registration logs straight in with the phone and password just entered,
    /// starting the same login chain as the login button.
    /// </summary>
    void OnHandleRegister(WwwObject arg0)
    {
        Debug.Log("wt.TextContent:" + wt.TextContent);
        if (wt.NoneError)
        {
            RegisterAnalysis analysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (analysis != null && analysis.Success())
            {

                MessageBox.DisplaySimpleMessage("注册成功！", 1.5f);
                OnAccountLogin(inputRegisterAccount.text, inputRegisterPassword.text);

            }
            else if (analysis != null)
            {
                MessageBox.DisplaySimpleMessage(analysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }

    //账户登录按钮响应
    void OnClickAccountLogin()
    {
        OnAccountLogin(inputLoginAccount.text, inputLoginPassword.text);
    }
    /// <summary>
    /// Placeholder texts count as empty. The account and password are written to PlayerPrefs before
    /// the request is sent, so they are stored even if the login then fails.
    /// </summary>
    public void OnAccountLogin(string account, string password)
    {
        if (string.IsNullOrEmpty(account) || account == "手机号")
        {
            MessageBox.DisplaySimpleMessage("账号不能为空", 1.5f);
            return;
        }
        if (string.IsNullOrEmpty(password) || password == "密码")
        {
            MessageBox.DisplaySimpleMessage("密码不能为空", 1.5f);
            return;
        }

        // Disposes the shared wt before reuse, because another request may have been the last to
        // use it.
        wt.Dispose();

        WWWForm wf = new WWWForm();

        //发送手机号
        wf.AddField("mobileNumber", account);
        //发送密码
        wf.AddField("password", password);

        //保存手机账户登录信息
        if (!string.IsNullOrEmpty(account))
        {
            PlayerPrefs.SetString("mobileNumber", account);
        }
        if (!string.IsNullOrEmpty(password))
        {
            PlayerPrefs.SetString("password", password);
        }

        // LoginType 1 marks a phone login. OnHandleGetChildInfo reads this key, and only the value
        // 2 changes what it does.
        PlayerPrefs.SetInt("LoginType", 1);
        wt.SourceUrl = WebPath.Logon();
        WwwUpload.Post(wt, wf, null, OnHandleLogon, false, true);
    }

    //微信和qq登录响应
    void OnClickLogin(string account, string nickname, int sex)
    {
        LogModel.Log("---OnClickLogin---");
        go_LogonBG.SetActive(true);
        LogModel.Log("OnClickLogin:");

        if (string.IsNullOrEmpty(account))
        {
            MessageBox.DisplaySimpleMessage("账号不能为空", 1.5f);
            go_LogonBG.SetActive(false);
            return;
        }
        wt.Dispose();
        WWWForm wf = new WWWForm();
        wf.AddField("account", account);
        wf.AddField("nickName", nickname);
        wf.AddField("sex", sex);
        wt.SourceUrl = WebPath.Authorization();
        WwwUpload.Post(wt, wf, null, OnHandleLogon, false, true);
    }

    //账户登录响应
    void OnHandleLogon(WwwObject wo)
    {
        if (wt.NoneError)
        {
            RegisterAnalysis analysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (analysis != null && analysis.Success())
            {
                if (analysis.Data != null)
                {
                    UserModel.Instance.LoginUserInfo.Token = analysis.Data;
                    WwwUpload.Token = analysis.Data;
                    Debug.Log(" WwwUpload.Token set");
                }
                // wt is disposed and reused for the account-info request; OnHandleGetByToken reads
                // its reply from wt.
                wt.Dispose();

                WWWForm wf = new WWWForm();
                wt.SourceUrl = WebPath.GetByToken();

                WwwUpload.Post(wt, wf, null, OnHandleGetByToken);
            }
            else
            {
                if (analysis != null) MessageBox.DisplaySimpleMessage(analysis.Message, 1.5f);

                go_LogonBG.SetActive(false);
            }
        }
        else
        {
            Debug.Log("操作失败");

            go_LogonBG.SetActive(false);
        }
    }

    /// <summary>
    /// Copies the account fields into the user model and then requests the child info. A server
    /// refusal hides the overlay.
    /// </summary>
    void OnHandleGetByToken(WwwObject wo)
    {
        if (wt.NoneError)
        {
            AccountInfoAnalysis analysis = JsonAnalysis.FromJson<AccountInfoAnalysis>(wt.TextContent);
            if (analysis != null && analysis.Success())
            {
                UserModel.Instance.LoginUserInfo.Account = analysis.Data.Account;
                UserModel.Instance.LoginUserInfo.Id = analysis.Data.Id;
                UserModel.Instance.LoginUserInfo.Name = analysis.Data.NickName;
                UserModel.Instance.LoginUserInfo.MobileNumber = analysis.Data.MobileNumber;
                UserModel.Instance.LoginUserInfo.AccountState = analysis.Data.AccountState;
                UserModel.Instance.LoginUserInfo.AccountStateText = analysis.Data.AccountStateText;
                UserModel.Instance.LoginUserInfo.RegisterTime = analysis.Data.RegisterTime;
                // An empty sex string maps to 0. Otherwise it is parsed as an integer, so "2"
                // gives 2 and non-numeric text throws.
                if (string.IsNullOrEmpty(analysis.Data.Sex))
                {
                    UserModel.Instance.LoginUserInfo.Sex = 0;
                }
                else
                {
                    UserModel.Instance.LoginUserInfo.Sex = int.Parse(analysis.Data.Sex);
                }

                UserModel.Instance.LoginUserInfo.SexText = analysis.Data.SexText;
                UserModel.Instance.LoginUserInfo.VipRemainingDate = analysis.Data.VipRemainingDate;
                RequestGetChildInfo();
            }
            else
            {
                Debug.Log("操作失败");

                go_LogonBG.SetActive(false);
            }
        }
    }

    //请求获取儿童信息.
    public void RequestGetChildInfo()
    {
        WWWForm wf = new WWWForm();

        WwwRequest.SourceUrl = WebPath.GetChildrenInfo();

        WwwUpload.Post(WwwRequest, wf, null, OnHandleGetChildInfo);

    }

    void OnHandleGetChildInfo(WwwObject arg0)
    {
        if (WwwRequest.NoneError)
        {
            LogModel.Log("获取儿童信息:" + WwwRequest.TextContent);

            // All square brackets are removed, so a one-element array such as [{...}] parses as
            // the single object {...}.
            WwwRequest.TextContent = WwwRequest.TextContent.Replace("[", string.Empty);
            WwwRequest.TextContent = WwwRequest.TextContent.Replace("]", string.Empty);
            GetChildrenInfoAnalysis analysis = JsonAnalysis.FromJson<GetChildrenInfoAnalysis>(WwwRequest.TextContent);
            // The chain continues only when a child with a non-empty Id is returned.
            if (analysis != null && analysis.Success() && analysis.Data != null && !string.IsNullOrEmpty(analysis.Data.Id))
            {
                LogModel.Log("获取儿童ID:" + analysis.Data.Id);
                UserModel.Instance.UserChildInfo = analysis.Data;

                int loginType = PlayerPrefs.GetInt("LoginType", 0);
                //第三方登录默认头像
                if (loginType == 2)
                {
                    if (string.IsNullOrEmpty(UserModel.Instance.UserChildInfo.HeadPortrait))
                    {
                        UserModel.Instance.UserChildInfo.HeadPortrait = UserModel.Instance.LoginUserInfo.HeadUrl;
                    }

                }
                //请求获取防沉迷数据.
                ResquestGetAntiAddiction();
            }
            else
            {
                // With no child on record, the child-info page opens and receives this page. The
                // overlay is hidden so the user can fill in the form.
                childMessagePage.Display(true);
                childMessagePage.SetLoginPage(this);
                //登录过程转圈停止
                go_LogonBG.SetActive(false);

            }
        }
        else
        {
            LogModel.Log("获取儿童信息失败");

            //登录过程转圈停止
            go_LogonBG.SetActive(false);

        }
    }

    //请求防沉迷时间
    //防沉迷约束时间
    public void ResquestGetAntiAddiction()
    {
        WWWForm wf = new WWWForm();

        WwwRequest.SourceUrl = WebPath.GetAntiAddiction();

        WwwUpload.Post(WwwRequest, wf, null, OnHandleGetAntiAddiction);
    }

    void OnHandleGetAntiAddiction(WwwObject arg0)
    {
        Debug.Log(WwwRequest.TextContent);

        if (WwwRequest.NoneError)
        {
            GetAntiAddictionAnalysis analysis = JsonAnalysis.FromJson<GetAntiAddictionAnalysis>(WwwRequest.TextContent);

            if (analysis != null && analysis.Success() && analysis.Data != null)
            {
                UserModel.Instance.UserAntiAddictionInfo = analysis.Data;
                // On success, the overlay is hidden, Home is shown, LoginSuccess is broadcast and
                // this page is hidden, all before the play-time counters are adjusted below.
                go_LogonBG.SetActive(false);

                PageManagement.DisplayPage(PageIdentify.Home, true);

                Messenger.Broadcast(Events.HomeEvent.LoginSuccess);

                Display(false);

                // With no recorded date, both counters keep their current values.
                if (!string.IsNullOrEmpty(UserModel.Instance.RecordDate))
                {
                    DateTime timePass = Convert.ToDateTime(UserModel.Instance.RecordDate);
                    // Only the day-of-month fields are compared. A different day clears the game
                    // time but leaves FangChenMiTime.
                    if (timePass.Day != DateTime.Now.Day)
                    {
                        UserModel.Instance.UserGameTime = 0;
                    }
                    else
                    {
                        TimeSpan ts = DateTime.Now.Subtract(timePass);
                        double totalSeconds = ts.TotalSeconds;
                        // UnlockTime is in minutes. For example, "30" means 1800 s; if 1900 s have
                        // passed since the record, both counters are cleared.
                        if (!string.IsNullOrEmpty(UserModel.Instance.UserAntiAddictionInfo.UnlockTime) &&
                            totalSeconds >= int.Parse(UserModel.Instance.UserAntiAddictionInfo.UnlockTime) * 60)
                        {
                            UserModel.Instance.UserGameTime = 0;
                            UserModel.Instance.FangChenMiTime = 0;
                        }
                    }
                }

                // A remaining lock time is computed in seconds. With UnlockTime "30" and
                // FangChenMiTime 600, 1800 − 600 = 1200, so the countdown page shows "1200". A
                // result of zero or less starts no countdown.
                if (HallLogicData.Instance != null && UserModel.Instance.FangChenMiTime != 0)
                {
                    int time = int.Parse(UserModel.Instance.UserAntiAddictionInfo.UnlockTime) * 60 - UserModel.Instance.FangChenMiTime;
                    if (time > 0)
                    {
                        CountDownPage.Instance.DisPlayText(time.ToString());
                        ParentOperateData.Instance.BCountTimeCount = true;
                    }
                }
                // Stage preloading starts only after a complete, successful login chain.
                StageLoadManager.Instance.StagePreLoad();

            }
            else
            {
                // A refusal shows the server's message, if there is one, and hides the overlay.
                if (analysis != null) MessageBox.DisplaySimpleMessage(analysis.Message, 1.5f);

                go_LogonBG.SetActive(false);
            }
        }
        else
        {
            Debug.Log("操作失败");
            go_LogonBG.SetActive(false);

        }
    }

    /// <summary>
    /// Shows the overlay for up to 5 seconds and starts the SDK's QQ login. The result is expected
    /// back through WeiXinOrQQLogon.
    /// </summary>
    void OnClickQQLogin()
    {
        StartCoroutine(LogonBGShow());
        SDKManager.Instance.SdkLogin(cn.sharesdk.unity3d.PlatformType.QQ);
    }

    void OnClickWeiXinLogin()
    {
        StartCoroutine(LogonBGShow());
        SDKManager.Instance.SdkLogin(cn.sharesdk.unity3d.PlatformType.WeChat);
    }

    /// <summary>
    /// The overlay is hidden after 5 seconds if it is still active. A later SetActive(true) in that
    /// window does not extend the time.
    /// </summary>
    IEnumerator LogonBGShow()
    {
        go_LogonBG.SetActive(true);
        yield return new WaitForSeconds(5);
        if (go_LogonBG.activeSelf)
        {
            go_LogonBG.SetActive(false);
        }

    }

    /// <summary>
    /// Public entry for a third-party login result. The head URL is stored before OnClickLogin
    /// posts. The profile and LoginType 2 are saved to PlayerPrefs after the post is queued;
    /// OnHandleGetChildInfo reads that type when it fills in a default portrait.
    /// </summary>
    public void WeiXinOrQQLogon(string account, string nickname, int sex = 0, string headUrl = "")
    {
        LogModel.Log("---WeiXinOrQQLogon---");
        UserModel.Instance.LoginUserInfo.HeadUrl = headUrl;
        OnClickLogin(account, nickname, sex);
        PlayerPrefs.SetString("HeadUrl", headUrl);
        PlayerPrefs.SetString("Account", account);
        PlayerPrefs.SetString("NickName", nickname);
        PlayerPrefs.SetInt("Sex", sex);
        PlayerPrefs.SetInt("LoginType", 2);
    }

    /// <summary>
    /// 获取验证码.
    /// </summary>
    void OnClickAchieveCode()
    {

        if (string.IsNullOrEmpty(inputRegisterAccount.text) || inputRegisterAccount.text == "手机号")
        {
            MessageBox.DisplaySimpleMessage("账号不能为空", 1.5f);
            return;
        }
        if (inputRegisterAccount.text.Contains("手机号") || inputRegisterAccount.text.Length != 11)
        {
            MessageBox.DisplaySimpleMessage("账号输入有误", 1.5f);
            return;
        }

        WWWForm wf = new WWWForm();
        //发送手机号
        wf.AddField("mobileNumber", inputRegisterAccount.text);
        //发送模板ID
        wf.AddField("templateCode", "SMS_150171442");

        wt.SourceUrl = WebPath.SMSToRegister();
        WwwUpload.Post(wt, wf, null, OnHandleAchieveCode);
        MessageBox.DisplaySimpleMessage("验证码已发送", 1.5f);
        buttonHuoQuMa.interactable = false;
        bHaveSendMa = true;
        textMacount.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shared by both code requests. A server refusal shows its message, and a transport error
    /// shows a generic failure notice.
    /// </summary>
    void OnHandleAchieveCode(WwwObject wo)
    {
        if (wt.NoneError)
        {
            RegisterAnalysis analysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (!analysis.Success())
            {
                MessageBox.DisplaySimpleMessage(analysis.Message, 1.5f);
            }
        }
        else
        {
            MessageBox.DisplaySimpleMessage("获取验证码失败！", 1.5f);
        }
    }

    void OnClickDes(bool bShow)
    {
        gameObjectDes.SetActive(bShow);
    }

    /// <summary>
    /// While a countdown runs, the shared timer loses one frame's time. Each active label shows the
    /// whole seconds left, and the branch that sees zero resets the timer, clears the flag and
    /// re-enables its button.
    /// </summary>
    void Update()
    {


        if (bHaveSendMa == true)
        {
            CountDownR -= Time.deltaTime;
            if (textMacount.gameObject.activeSelf)
            {
                // The cast truncates; for example, 42.7 s left shows "(42)".
                textMacount.text = "(" + (int)CountDownR + ")" + "秒重发";
                if (CountDownR <= 0)
                {
                    CountDownR = 60;
                    bHaveSendMa = false;
                    buttonHuoQuMa.interactable = true;
                    textMacount.gameObject.SetActive(false);
                }
            }
            if (textForgetPassMacount.gameObject.activeSelf)
            {
                textForgetPassMacount.text = "(" + (int)CountDownR + ")" + "秒重发";
                if (CountDownR <= 0)
                {
                    CountDownR = 60;
                    bHaveSendMa = false;
                    buttonForgetPassHuoQuMa.interactable = true;
                    textForgetPassMacount.gameObject.SetActive(false);
                }
            }
            // Handles the case where neither label is active when time runs out. Both buttons are
            // re-enabled and the timer resets to 60.
            if (CountDownR <= 0)
            {
                CountDownR = 60;
                bHaveSendMa = false;
                buttonHuoQuMa.interactable = true;
                buttonForgetPassHuoQuMa.interactable = true;
            }
        }
    }
}

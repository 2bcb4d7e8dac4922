/*
 * Drives a login screen with four pages: a home button bar, register, log-on and a three-step
 * forgot-password flow, switched by toggling their GameObjects and tracked through m_currentPage.
 * Button handlers check the input fields and post forms through the single shared wt object, and
 * each response handler reads wt to either show a message or start the next request. A successful
 * log-on leads to fetching account info by token, then binding the first network interface's MAC
 * address, and only then loads the Home scene. Update runs the two 60-second SMS resend countdowns
 * that the code-request handlers start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class LogonControll : MonoBehaviour
{
    private Transform m_BodyTrans;
    private Transform m_RegisterTrans;
    private Transform m_LogonTrans;
    private Transform m_ForGetPWTrans;
    private bool m_rememberAccount;
    /// <summary>
    /// The page treated as on top; BackLastPage and ReFreshPage act on it.
    /// </summary>
    private Transform m_currentPage;
    /// <summary>
    /// Register fields in the order account, password, verification code, which is the order
    /// OnClickRegister posts them in.
    /// </summary>
    private List<InputField> m_RegisterTextList = new List<InputField>();
    /// <summary>
    /// Log-on fields: account, password, then a null entry added by InitLogonText so JudgeForm
    /// skips its verification-code checks.
    /// </summary>
    private List<InputField> m_LogonTextList = new List<InputField>();
    /// <summary>
    /// The three forgot-password step panels, which are children 1 to 3 of that page.
    /// </summary>
    private List<Transform> m_FPList = new List<Transform>();
    /// <summary>
    /// Pages by index: 0 home buttons, 1 register, 2 log-on, 3 forgot password. InitTitleEvent
    /// fills this list.
    /// </summary>
    private List<Transform> m_WindList = new List<Transform>();
    /// <summary>
    /// Step indicator images, one per forgot-password step; each is enabled only for the step that
    /// StepShow shows.
    /// </summary>
    private List<Image> m_StepList = new List<Image>();
    /// <summary>
    /// Seconds left before the register and forgot-password pages may request another SMS code;
    /// each resets to 60 when it reaches zero.
    /// </summary>
    private float CountDownR = 60f;
    private float CountDownF = 60f;
    private string macAdd;
    /// <summary>
    /// Set by a successful code request; while it is true, Update counts down the matching timer.
    /// </summary>
    private bool RegisterResend = false;
    private bool FGPageResend = false;
    private Text registerPageRendSMS;
    private Text FPPageRendSMS;
    /// <summary>
    /// Request object reused by every post; the handlers read its error state and response text
    /// from here.
    /// </summary>
    private WwwText wt = new WwwText();

    /// <summary>
    /// Runs before any button can fire: it finds the four pages and wires the buttons.
    /// InitTitleEvent must run before m_WindList[0] is read, because the list is empty until then.
    /// </summary>
    void Start()
    {

        m_BodyTrans = ExtendTools.GetChildComponent<Transform>(transform, "Panel_Body");
        m_RegisterTrans = ExtendTools.GetChildComponent<Transform>(transform, "Panel_Register");
        m_LogonTrans = ExtendTools.GetChildComponent<Transform>(transform, "Panel_LogonMain");
        m_ForGetPWTrans = ExtendTools.GetChildComponent<Transform>(transform, "Panel_ForgetPW");
        ExtendTools.GetChildComponent<Button>(transform, "RegisterBtn").onClick.AddListener(OnClickRegsiterUI);
        ExtendTools.GetChildComponent<Button>(transform, "LogonBtn").onClick.AddListener(OnClickLogonUI);
        ExtendTools.GetChildComponent<Button>(transform, "btnWeiXin").onClick.AddListener(OnClickWeiXin);
        ExtendTools.GetChildComponent<Button>(transform, "btnQQ").onClick.AddListener(OnClickQQ);
        ExtendTools.GetChildComponent<Button>(m_LogonTrans, "ForgetPWBtn").onClick.AddListener(OnClickForgetPW);
        ExtendTools.GetChildComponent<Button>(m_LogonTrans, "LogonBtn").onClick.AddListener(OnClickLogon);
        m_LogonTrans.Find("RememberMe").GetComponent<Toggle>().onValueChanged.AddListener(OnClickRememberMe);
        InitFPPanel();
        InitTitleEvent();
        m_currentPage = m_WindList[0];
        instance = this;

    }

    private void OnClickWeiXin()
    {

       SDKManager.Instance.SdkLogin(cn.sharesdk.unity3d.PlatformType.WeChat);
    }
    private void OnClickQQ()
    {
        SDKManager.Instance.SdkLogin(cn.sharesdk.unity3d.PlatformType.QQ);
    }

    /// <summary>
    /// Fills the log-on fields with the given credentials and reuses the normal log-on path, so
    /// checking, remembering and the request chain are the same as for the button.
    /// </summary>
    public void WeiXinOrQQLogon(string account, string password)
    {
        InitLogonText();
        m_LogonTextList[0].text = account;
        m_LogonTextList[1].text = password;
        OnClickLogon();
    }

    void Update()
    {
        if (RegisterResend)
        {
            CountDownR -= Time.deltaTime;
            // The cast truncates, so 59.7 seconds left shows as (59).
            registerPageRendSMS.text = "(" + (int)CountDownR + ")秒重发";
            // At zero the timer resets to 60 and the get-code button replaces the countdown text.
            if (CountDownR <= 0)
            {
                CountDownR = 60;
                RegisterResend = false;
                ExtendTools.GetChildComponent<Button>(m_RegisterTrans, "AchieveCodeBtn").gameObject.SetActive(true);
                registerPageRendSMS.gameObject.SetActive(false);
            }
        }
        // The forgot-password timer runs independently of the register timer, so both can count
        // down at once.
        if (FGPageResend)
        {
            CountDownF -= Time.deltaTime;
            FPPageRendSMS.text = "(" + (int)CountDownF + ")秒重发";
            if (CountDownF <= 0)
            {
                CountDownF = 60;
                FGPageResend = false;
                ExtendTools.GetChildComponent<Button>(m_FPList[1], "AchieveCodeBtn").gameObject.SetActive(true);
                FPPageRendSMS.gameObject.SetActive(false);
            }
        }
    }

    //页面标签初始化
    void InitTitleEvent()
    {
        m_WindList.Add(m_BodyTrans.Find("RegisterLogonBtn"));
        m_WindList.Add(m_RegisterTrans);
        m_WindList.Add(m_LogonTrans);
        m_WindList.Add(m_ForGetPWTrans);
    }

    //回到主窗口
    void BackHome()
    {
        m_currentPage = m_WindList[0];
        m_WindList[0].gameObject.SetActive(true);
        for (int i = 1; i < m_WindList.Count; i++)
        {
            m_WindList[i].gameObject.SetActive(false);
        }
    }

    //回到上一个窗口
    void BackLastPage()
    {
        // The home bar is the bottom page, so nothing happens there.
        if (m_currentPage == m_WindList[0])
        {
            return;
        }
        m_currentPage.gameObject.SetActive(false);
        // If neither register nor log-on is still open under the hidden page, current falls back
        // to home.
        if (!m_WindList[1].gameObject.activeSelf && !m_WindList[2].gameObject.activeSelf && m_WindList[0].gameObject.activeSelf)
        {
            m_currentPage = m_WindList[0];
            return;
        }
        // Otherwise the highest-index page that is still active becomes current. For example,
        // hiding forgot password (3) opened over log-on (2) makes log-on current.
        for (int i = 3; i >= 1; i--)
        {
            if (m_WindList[i].gameObject.activeSelf)
            {
                m_currentPage = m_WindList[i];
                break;
            }
        }
    }

    //刷新页面
    void ReFreshPage()
    {
        // Disabling and then enabling the page makes Unity run its OnDisable and OnEnable
        // callbacks again.
        m_currentPage.gameObject.SetActive(false);
        m_currentPage.gameObject.SetActive(true);
    }

    void ClearTitleEvent()
    {
    }

    //由首页登录注册按钮切换注册子窗口事件
    void OnClickRegsiterUI()
    {
        // Unlike opening the log-on page, opening register also hides the home bar.
        m_RegisterTrans.gameObject.SetActive(true);
        InitRegisterPanel();
        m_currentPage = m_RegisterTrans;
        m_WindList[0].gameObject.SetActive(false);
    }

    void InitRegisterPanel()
    {
        registerPageRendSMS = ExtendTools.GetChildComponent<Text>(m_RegisterTrans, "Resend");
        InitReigsterText();
    }

    void InitReigsterText()
    {
        //注册输入框
        for (int i = 0; i < 3; i++)
        {
            // The child order of the register panel fixes the field order: 0 account, 1 password,
            // 2 verification code.
            m_RegisterTextList.Add(m_RegisterTrans.GetChild(i).GetComponent<InputField>());
        }
    }

    //获取验证码
    void OnClickAchieveCode()
    {
        // A field that is empty, or that still holds only the hint word, counts as empty.
        if (string.IsNullOrEmpty(m_RegisterTextList[0].text) || m_RegisterTextList[0].text == "手机号")
        {
            MessageBox.DisplayBoxDelay("账号不能为空", 1.5f);
            return;
        }
        // Only an 11-character entry is sent; for example, a 10-digit entry is rejected here.
        if (m_RegisterTextList[0].text.Contains("手机号") || m_RegisterTextList[0].text.Length != 11)
        {
            MessageBox.DisplayBoxDelay("账号输入有误", 1.5f);
            return;
        }
        WWWForm data = new WWWForm();
        data.AddField("mobileNumber", m_RegisterTextList[0].text);
        wt.SourceUrl = WebPath.SMSToRegister();
        // OnHandleAchieveCode runs when the post finishes.
        WwwUpload.Post(wt, data, null, OnHandleAchieveCode);
    }
     void OnHandleAchieveCode(WwwObject wo)
    {
        if (wt.NoneError)
        {
            RegisterAnalysis analysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            // Success hides the get-code button and starts the countdown that Update writes into
            // registerPageRendSMS.
            if (analysis.Success())
            {
                ExtendTools.GetChildComponent<Button>(m_RegisterTrans, "AchieveCodeBtn").gameObject.SetActive(false);
                registerPageRendSMS.gameObject.SetActive(true);
                RegisterResend = true;
            }
            else
            {
                MessageBox.DisplayBoxDelay(analysis.Message, 1.5f);
            }
        }
        else
        {
            MessageBox.DisplayBoxDelay("获取验证码失败！", 1.5f);
        }
    }

    
    //判断文本框内容是否合法
    bool JudgeForm(List<InputField> textList)
    {
        // Expects at least three entries in the order account, password, code. Checking stops at
        // the first failure, which shows its message and returns false.
        if (string.IsNullOrEmpty(textList[0].text) || textList[0].text == "手机号")
        {
            MessageBox.DisplayBoxDelay("账号不能为空", 1.5f);
            return false;
        }
        if (string.IsNullOrEmpty(textList[1].text) || textList[1].text == "密码")
        {
            MessageBox.DisplayBoxDelay("密码不能为空", 1.5f);
            return false;
        }
        // A null third entry, as in the log-on list, skips the code checks.
        if (textList[2] != null)
        {
            if (string.IsNullOrEmpty(textList[2].text) || textList[2].text == "验证码")
            {
                MessageBox.DisplayBoxDelay("验证码不能为空", 1.5f);
                return false;
            }
        }
        // Text that contains a hint word plus extra characters passes the exact-match test above
        // but is rejected here.
        if (textList[0].text.Contains("手机号"))
        {
            MessageBox.DisplayBoxDelay("账号输入有误", 1.5f);
            return false;
        }
        if (textList[1].text.Contains("密码"))
        {
            MessageBox.DisplayBoxDelay("密码输入有误", 1.5f);
            return false;
        }
        if (textList[2] != null)
        {
            if (textList[2].text.Contains("验证码"))
            {
                MessageBox.DisplayBoxDelay("验证码输入有误", 1.5f);
                return false;
            }
        }
        return true;
    }

    //确认注册按钮
    void OnClickRegister()
    {
        // Only a form that passes JudgeForm is sent; any failure has already shown its message.
        if (JudgeForm(m_RegisterTextList)) {
            WWWForm data = new WWWForm();
            data.AddField("account", m_RegisterTextList[0].text);
            data.AddField("password", m_RegisterTextList[1].text);
            data.AddField("verifyCode", m_RegisterTextList[2].text);
            wt.SourceUrl = WebPath.Register();
            WwwUpload.Post(wt, data, null, OnHandleRegister);
        }
    }

    private void OnHandleRegister(WwwObject obj) {

        if (wt.NoneError)
        {
            RegisterAnalysis analysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (analysis != null && analysis.Success())
            {
                MessageBox.DisplayBoxDelay("注册成功！", 1.5f);
                // A successful register opens the log-on page, which may prefill saved
                // credentials.
                OnClickLogonUI();
            }
            else if (analysis != null)
            {
                MessageBox.DisplayBoxDelay(analysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }

    //由首页登录注册按钮切换登录子窗口事件
    void OnClickLogonUI()
    {
        m_LogonTrans.gameObject.SetActive(true);
        // The toggle's current state is read here, because OnClickRememberMe fires only on later
        // changes.
        m_rememberAccount = m_LogonTrans.Find("RememberMe").GetComponent<Toggle>().isOn;
        InitLogonText();
        // Saved credentials prefill the fields only when both the account and the password are
        // non-empty.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("account")) && !string.IsNullOrEmpty(PlayerPrefs.GetString("password")))
        {
            m_LogonTextList[0].text = PlayerPrefs.GetString("account");
            m_LogonTextList[1].text = PlayerPrefs.GetString("password");
        }
        m_currentPage = m_LogonTrans;
    }
    void InitLogonText()
    {
        //登录输入框
        for (int i = 0; i < 2; i++)
        {
            // The fields are the first two children of the log-on panel: account, then password.
            m_LogonTextList.Add(m_LogonTrans.GetChild(i).GetComponent<InputField>());
        }
        // The null third slot keeps JudgeForm from checking a verification code on log-on.
        m_LogonTextList.Add(null);
    }

    //点击忘记密码响应
    void OnClickForgetPW()
    {
        // The log-on page stays active underneath, which lets BackLastPage return to it.
        m_ForGetPWTrans.gameObject.SetActive(true);
        m_currentPage = m_ForGetPWTrans;
    }
   
    //点击Toggle响应
    void OnClickRememberMe(bool b)
    {
        m_rememberAccount = b;
    }
    
    //点击登录按钮响应
    void OnClickLogon()
    {
        // The post is asynchronous; OnHandleLogon continues the chain when it returns.
        if (JudgeForm(m_LogonTextList)){
            WWWForm data = new WWWForm();
            data.AddField("account", m_LogonTextList[0].text);
            data.AddField("password", m_LogonTextList[1].text);
            wt.SourceUrl = WebPath.Logon();
            WwwUpload.Post(wt, data, null, OnHandleLogon);
        }


        // This runs right after the request is started, whether or not the form passed.
        // Remembering saves both fields; otherwise both keys are set to empty strings so
        // OnClickLogonUI will not prefill them.
        if (m_rememberAccount)
        {
            PlayerPrefs.SetString("account", m_LogonTextList[0].text);
            PlayerPrefs.SetString("password", m_LogonTextList[1].text);
        }
        else
        {
            PlayerPrefs.SetString("account", string.Empty);
            PlayerPrefs.SetString("password", string.Empty);
        }

    }

    private void OnHandleLogon(WwwObject obj) {

        if (wt.NoneError)
        {
            RegisterAnalysis analysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (analysis != null && analysis.Success())
            {
                // The returned Data is taken as the session token and given to both the user model
                // and WwwUpload before the account-info request.
                if (analysis.Data != null)
                {
                    UserModel.Instance.LoginUserInfo.Token = analysis.Data;
                    WwwUpload.Token = analysis.Data;
                    Debug.Log(" WwwUpload.Token set");
                }
                WWWForm data = new WWWForm();
                wt.SourceUrl = WebPath.GetByToken();
                // An empty form is posted, and OnHandleGetByToken receives the account info.
                WwwUpload.Post(wt, data, null, OnHandleGetByToken);
            }
            else if (analysis != null)
            {
                MessageBox.DisplayBoxDelay(analysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }

    private void OnHandleGetByToken(WwwObject wo)
    {
        if (wt.NoneError)
        {
            AccountInfoAnalysis analysis = JsonAnalysis.FromJson<AccountInfoAnalysis>(wt.TextContent);
            if (analysis != null && analysis.Success())
            {
                UserModel.Instance.LoginUserInfo.Account = analysis.Data.Account;
                UserModel.Instance.LoginUserInfo.Name = analysis.Data.NickName;
                UserModel.Instance.LoginUserInfo.VipRemainingDate = analysis.Data.VipRemainingDate;
                // The MAC comes from the first interface that GetAllNetworkInterfaces returns, as
                // hex digits without separators.
                macAdd = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()[0].GetPhysicalAddress().ToString();
                // The bind step is called directly with OK, so the bind request is sent on every
                // successful account-info response.
                BindMacEvents(MessageResult.OK);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }
    void BindMacEvents(MessageResult mr)
    {
        // Only OK posts the bind request; Cancel does nothing.
        if (mr == MessageResult.OK)
        {
            WWWForm data = new WWWForm();
            data.AddField("mac", macAdd);
            wt.SourceUrl = WebPath.BindMac();
            wt.Dispose();
            WwwUpload.Post(wt, data, null, HandleBindMac);
        }
        if (mr == MessageResult.Cancel)
        {
        }

    }
    void HandleBindMac(WwwObject f)
    {
        if (wt.NoneError)
        {
            RegisterAnalysis analysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (analysis != null && analysis.Success())
            {
                // The password and MAC are stored, and the Home scene is loaded, only after the
                // MAC bind succeeds.
                UserModel.Instance.LoginUserInfo.Password = m_LogonTextList[1].text;
                UserModel.Instance.LoginUserInfo.BindMac = macAdd;
                ClearTitleEvent();
                SceneController.JumpToScene("Home");
                // Saved credentials are written again here by the same rule as in OnClickLogon.
                if (m_rememberAccount)
                {
                    PlayerPrefs.SetString("account", m_LogonTextList[0].text);
                    PlayerPrefs.SetString("password", m_LogonTextList[1].text);
                }
                else
                {
                    PlayerPrefs.SetString("account", string.Empty);
                    PlayerPrefs.SetString("password", string.Empty);
                }
            }
            else if (analysis != null)
            {
                Debug.Log(analysis.Code);
                MessageBox.DisplayBoxDelay(analysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }

    //初始化忘记密码子窗口
    void InitFPPanel()
    {
        // Child 0 of the forgot-password page holds the step indicator, whose children 1 to 3 each
        // keep their image at child 1. Children 1 to 3 of the page are the step panels.
        for (int i = 0; i < 3; i++)
        {
            m_FPList.Add(m_ForGetPWTrans.GetChild(i + 1));
            m_StepList.Add(m_ForGetPWTrans.GetChild(0).GetChild(i + 1).GetChild(1).GetComponent<Image>());
        }
        // Starts on step 0 with the other two panels hidden.
        StepShow(0);
        m_FPList[0].GetChild(1).GetComponent<Button>().onClick.AddListener(FirstClick);
        m_FPList[1].GetChild(3).GetComponent<Button>().onClick.AddListener(SecondClick);
        m_FPList[2].GetChild(2).GetComponent<Button>().onClick.AddListener(ThirdClick);
        // Step 1 has two buttons: child 2 requests an SMS code and child 3 moves on to step 2.
        m_FPList[1].GetChild(2).GetComponent<Button>().onClick.AddListener(AchieveCode);
        FPPageRendSMS = ExtendTools.GetChildComponent<Text>(m_FPList[1], "Resend");
    }

    public void StepShow(int i)
    {
        // Shows only panel i and its indicator; for example, StepShow(1) hides steps 0 and 2.
        for (int j = 0; j < 3; j++)
        {
            if (i == j)
            {
                m_StepList[j].enabled = true;
                m_FPList[j].gameObject.SetActive(true);
            }
            else
            {
                m_StepList[j].enabled = false;
                m_FPList[j].gameObject.SetActive(false);
            }
        }
    }

    private void FirstClick()
    {
        // The phone number is read from a Text child, and only an 11-character number moves on to
        // the next step.
        if (m_FPList[0].GetChild(0).GetChild(1).GetComponent<Text>().text.Length == 11)
        {
            string phoneNum = m_FPList[0].GetChild(0).GetChild(1).GetComponent<Text>().text;
            // Masks the middle six digits: 12345678901 becomes 123******01, which is shown on step
            // 1.
            string temp = phoneNum[0].ToString() + phoneNum[1] + phoneNum[2] + "******" + phoneNum[9] + phoneNum[10];
            m_FPList[1].GetChild(1).GetChild(1).GetComponent<Text>().text = temp;
            StepShow(1);
        } else
        {
            MessageBox.DisplayBoxDelay("手机输入有误，请重新输入", 1.5f);
        }
    }

    private void SecondClick()
    {
        // Moves on once any code text is entered; the code is not checked here, only sent later in
        // ThirdClick.
        if (!string.IsNullOrEmpty(ExtendTools.GetChildComponent<Text>(m_FPList[1], "AchieveCodeNum").text))
        {
            StepShow(2);
        }
    }

    private void ThirdClick()
    {
        // The new password and its confirmation must match exactly before anything is sent.
        if (m_FPList[2].GetChild(0).GetChild(1).GetComponent<Text>().text == m_FPList[2].GetChild(1).GetChild(1).GetComponent<Text>().text)
        {
            WWWForm data = new WWWForm();
            // The phone number, the code and both passwords are gathered from all three step
            // panels.
            data.AddField("mobileNumber", m_FPList[0].GetChild(0).GetChild(1).GetComponent<Text>().text);
            data.AddField("verifyCode", ExtendTools.GetChildComponent<Text>(m_FPList[1], "AchieveCodeNum").text);
            data.AddField("password", m_FPList[2].GetChild(0).GetChild(1).GetComponent<Text>().text);
            data.AddField("confirmPassword", m_FPList[2].GetChild(1).GetChild(1).GetComponent<Text>().text);
            wt.SourceUrl = WebPath.RevisePassword();
            WwwUpload.Post(wt, data, null, OnHandleRevisePassword);
        } else
        {
            MessageBox.DisplayBoxDelay("密码不一致", 1.5f);
        }
    }
    void OnHandleRevisePassword(WwwObject f)
    {
        if (wt.NoneError)
        {
            RegisterAnalysis analysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (analysis != null && analysis.Success())
            {
                MessageBox.DisplayBoxDelay("修改成功！", 1.5f);
                // A successful change returns to the home bar and hides every other page.
                BackHome();
            }
            else if (analysis != null)
            {
                MessageBox.DisplayBoxDelay(analysis.Message, 1.5f);
            }
        }
    }

    private void AchieveCode()
    {
        WWWForm data = new WWWForm();
        // Uses the phone number typed on step 0 without checking its length again.
        data.AddField("mobileNumber", m_FPList[0].GetChild(0).GetChild(1).GetComponent<Text>().text);
        wt.SourceUrl = WebPath.SMSToResetPwd();
        WwwUpload.Post(wt, data, null, OnHandleAchieveCodeRestPwd);
    }
    void OnHandleAchieveCodeRestPwd(WwwObject wo)
    {
        if (wt.NoneError)
        {
            RegisterAnalysis analysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            // Success swaps the get-code button for the countdown text that Update counts down.
            if (analysis.Success())
            {
                ExtendTools.GetChildComponent<Button>(m_FPList[1], "AchieveCodeBtn").gameObject.SetActive(false);
                FPPageRendSMS.gameObject.SetActive(true);
                FGPageResend = true;
            }
            else
            {
                MessageBox.DisplayBoxDelay(analysis.Message, 1.5f);
            }
        }
        else
        {
            MessageBox.DisplayBoxDelay("获取验证码失败！", 1.5f);
        }
    }

    /// <summary>
    /// Set at the end of Start, so other code can reach this controller through it.
    /// </summary>
    public static LogonControll instance;
	
}

/*
 * Drives an account settings panel with three pages: name, password and bound mobile number. Init
 * gathers the pages and input fields into lists, and the other methods depend on the index order
 * of those lists. A toggle sets pageIndex and shows one page. The confirm button then posts a form
 * built from that page's fields and sends the reply to a handler for that page. Requesting an SMS
 * code starts a 60-second countdown that Update shows on the resend label. Every request shares
 * the single wt object, and each handler reads its error flag and text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class AccountSettingControll : MonoBehaviour
{
    /// <summary>
    /// Fixed order: 0 name, 1 old password, 2 new password, 3 repeated password, 4 mobile, 5 SMS
    /// code. OnClickSure and EditorCanUse pick fields by these positions.
    /// </summary>
    private List<InputField> inputFieldList = new List<InputField>();
    /// <summary>
    /// Page order is 0 name, 1 password, 2 mobile, matching the indexes the toggle listeners pass
    /// to OnToggleClick.
    /// </summary>
    private List<GameObject> pageList = new List<GameObject>();
    private bool isExchange;
    /// <summary>
    /// Page the confirm button acts on. It starts at 0, so the name page is submitted until a
    /// toggle changes it.
    /// </summary>
    private int pageIndex;
    /// <summary>
    /// Seconds left before another SMS code may be requested; any positive value means a countdown
    /// is running.
    /// </summary>
    private float SMSTime;
    private Text resendText;
    /// <summary>
    /// One request object is reused by every post. Handlers read its result rather than their
    /// WwwObject argument, so a later post overwrites what an earlier handler reads.
    /// </summary>
    private WwwText wt = new WwwText();
    private static UnityEngine.Events.UnityAction<MessageResult> enterLogonAction;
    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
        if (SMSTime > 0)
        {
            // The cast truncates, so 59.7 seconds left shows as 59.
            resendText.text = "(" + (int)SMSTime + ")秒重发";
            SMSTime -= Time.deltaTime;
            // Runs only on the frame the countdown crosses zero; later frames skip the block
            // because SMSTime stays non-positive.
            if (SMSTime <= 0)
            {
                ExtendTools.GetChildComponent<Button>(transform, "SendSMSBtn").gameObject.SetActive(true);
                resendText.gameObject.SetActive(false);
            }
        }

    }

    private void Init()
    {
        pageList.Add(ExtendTools.GetChildComponent<Transform>(transform, "NameModify").gameObject);
        pageList.Add(ExtendTools.GetChildComponent<Transform>(transform, "PasswordModify").gameObject);
        pageList.Add(ExtendTools.GetChildComponent<Transform>(transform, "BindMobileModify").gameObject);
        inputFieldList.Add(ExtendTools.GetChildComponent<InputField>(transform, "NameInput"));
        inputFieldList.Add(ExtendTools.GetChildComponent<InputField>(transform, "OldPasswordInput"));
        inputFieldList.Add(ExtendTools.GetChildComponent<InputField>(transform, "NewPasswordInput"));
        inputFieldList.Add(ExtendTools.GetChildComponent<InputField>(transform, "PasswordRepeatInput"));
        inputFieldList.Add(ExtendTools.GetChildComponent<InputField>(transform, "BindMobileInput"));
        inputFieldList.Add(ExtendTools.GetChildComponent<InputField>(transform, "SMSInput"));
        // Prefills the name field with the stored login name.
        inputFieldList[0].text = UserModel.Instance.LoginUserInfo.Name;
        // Each listener ignores the new value, so a toggle turning off also calls OnToggleClick
        // with its own index. Whichever call comes last sets pageIndex.
        ExtendTools.GetChildComponent<Toggle>(transform, "NameModifyToggle").onValueChanged.AddListener(
            (bool b) =>
            {
                OnToggleClick(0);
            });

        ExtendTools.GetChildComponent<Toggle>(transform, "PasswordModifyToggle").onValueChanged.AddListener(
            (bool b) =>
            {
                OnToggleClick(1);
            });

        ExtendTools.GetChildComponent<Toggle>(transform, "BindMobileModifyToggle").onValueChanged.AddListener(
            (bool b) =>
            {
                OnToggleClick(2);
            });

        ExtendTools.GetChildComponent<Button>(transform, "SureBtn").onClick.AddListener(OnClickSure);

        ExtendTools.GetChildComponent<Button>(transform, "SendSMSBtn").onClick.AddListener(OnClickSendSMS);

        resendText = ExtendTools.GetChildComponent<Text>(transform, "ResendText");
    }

    /// <summary>
    /// Shows only the page at index i and hides the rest; an index outside 0 to 2 hides every page.
    /// </summary>
    private void OnToggleClick(int i)
    {
        pageIndex = i;
        for (int a = 0; a < pageList.Count; a++)
        {
            if (i == a)
            {
                pageList[a].SetActive(true);
            }
            else
            {
                pageList[a].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Sets isExchange, enables the name and both password fields through EditorCanUse, and shows
    /// the confirm button.
    /// </summary>
    private void OnClickEditor()
    {
        isExchange = true;
        EditorCanUse(true);
        ExtendTools.GetChildComponent<Transform>(transform, "SureBtn").gameObject.SetActive(true);
    }

    private void OnClickSendSMS()
    {
        // While the countdown runs, a press sends nothing.
        if (SMSTime <= 0)
        {
            WWWForm form = new WWWForm();
            // The number posted is the stored login Account, not the text typed in
            // BindMobileInput.
            form.AddField("mobileNumber", UserModel.Instance.LoginUserInfo.Account);
            wt.SourceUrl = WebPath.SendChangeMobileSMS();
            WwwUpload.Post(wt, form,null, OnHandleSendSMS, true, true);
        }
    }
    private void OnHandleSendSMS(WwwObject wo)
    {
        if (wt.NoneError)
        {
            RegisterAnalysis rAnalysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (rAnalysis.Success())
            {
                // Starts the 60-second cooldown that Update counts down and that OnClickSendSMS
                // checks.
                SMSTime = 60;
                ExtendTools.GetChildComponent<Button>(transform, "SendSMSBtn").gameObject.SetActive(false);
                resendText.gameObject.SetActive(true);
            }
            else
            {
                MessageBox.DisplayBoxDelay(rAnalysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("获取验证码操作失败!");
        }
    }

    private void OnClickSure()
    {
        WWWForm form = new WWWForm();
        switch (pageIndex)
        {
            case 0:
                // An empty name sends no request and shows no message.
                if (!string.IsNullOrEmpty(inputFieldList[0].text))
                {
                    form.AddField("name", inputFieldList[0].text);
                    wt.SourceUrl = WebPath.LogonAccountModify();
                    WwwUpload.Post(wt, form,null, OnHandleAccountModify, true, true);
                }
                break;
            case 1:
                // The three password fields are posted as typed, with no local length or match
                // check.
                form.AddField("oldPassword", inputFieldList[1].text);
                form.AddField("newPassword", inputFieldList[2].text);
                form.AddField("confirmPassword", inputFieldList[3].text);
                wt.SourceUrl = WebPath.changePassword();
                WwwUpload.Post(wt, form,null, OnHandlePasswordModify, true, true);
                break;
            case 2:
                // Needs exactly 11 characters in the mobile field and any non-empty code. A
                // 10-character entry shows the error box; only the length is checked, not whether
                // the characters are digits.
                if(ExtendTools.GetChildComponent<InputField>(transform, "BindMobileInput").text.Length == 11 && !string.IsNullOrEmpty(ExtendTools.GetChildComponent<InputField>(transform, "SMSInput").text))
                {
                    form.AddField("mobileNumber",ExtendTools.GetChildComponent<InputField>(transform, "BindMobileInput").text);
                    form.AddField("verifyCode", ExtendTools.GetChildComponent<InputField>(transform, "SMSInput").text);
                    wt.SourceUrl = WebPath.SendChangeMobile();
                    WwwUpload.Post(wt, form,null, OnHandleBindMobileModify, true, true);
                }
                else
                {
                    MessageBox.DisplayBoxDelay("手机号输入不正确，请重新输入", 1.5f);
                }
                break;
        }
    }

    private void OnHandleAccountModify(WwwObject wo)
    {
        if (wt.NoneError)
        {
            RegisterAnalysis rAnalysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (rAnalysis.Success())
            {
                // Local user info changes only after the server reports success, using the text
                // still in the field.
                UserModel.Instance.LoginUserInfo.Name = inputFieldList[0].text;
                MessageBox.DisplayBoxDelay("姓名修改成功！", 1.5f);
            }
            else
            {
                MessageBox.DisplayBoxDelay(rAnalysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("修改用户姓名操作失败");
        }
    }

    private void OnHandleBindMobileModify(WwwObject wo)
    {
        if (wt.NoneError)
        {
            RegisterAnalysis rAnalysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (rAnalysis.Success())
            {
                MessageBox.DisplayBoxDelay("绑定手机修改成功！", 1.5f);
                // Account becomes the new number, so later SMS requests from OnClickSendSMS go to
                // it.
                UserModel.Instance.LoginUserInfo.Account = ExtendTools.GetChildComponent<InputField>(transform, "BindMobileInput").text;

            }
            else
            {
                MessageBox.DisplayBoxDelay(rAnalysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("修改绑定手机操作失败");
        }
    }

    private void OnHandlePasswordModify(WwwObject wo)
    {
        if (wt.NoneError)
        {
            RegisterAnalysis rAnalysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (rAnalysis.Success())
            {
                MessageBox.DisplayBoxDelay("密码修改成功！", 1.5f);
            }
            else
            {
                MessageBox.DisplayBoxDelay(rAnalysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("修改密码操作失败");
        }
    }

    /// <summary>
    /// On success, shows the server message in a box whose callback is Common.EnterLogon. The
    /// delegate is cached in a static field, so it is created once and shared by every instance.
    /// </summary>
    private void OnChangeResult(WwwObject wo)
    {
        Debug.Log(wt.TextContent);
        if (wt.NoneError)
        {
            RegisterAnalysis rAnalysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (rAnalysis.Success())
            {
                string s = rAnalysis.Message;
                if(enterLogonAction == null)
                {
                    enterLogonAction = new UnityEngine.Events.UnityAction<MessageResult>(Common.EnterLogon);
                }
                MessageBox.DisplayBox(s, enterLogonAction);
            }
            else
            {
                MessageBox.DisplayBoxDelay(rAnalysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("更改用户信息操作失败!");
        }
    }

    /// <summary>
    /// Switches only the name, old password and new password fields; the repeat, mobile and SMS
    /// fields are untouched.
    /// </summary>
    private void EditorCanUse(bool b)
    {
        inputFieldList[0].enabled = b;
        inputFieldList[1].enabled = b;
        inputFieldList[2].enabled = b;
    }
}

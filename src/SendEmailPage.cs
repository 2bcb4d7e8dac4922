/*
 * Sends a report to an email address. On confirm it validates the typed address, builds a nickname
 * from the login user, saves the address in PlayerPrefs and issues a GET request carrying the
 * address, the report code and the nickname. The code is set through initData or ReportCode before
 * confirming. Showing the page refills the input with the last saved address.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using UnityEngine.Events;

public class SendEmailPage : Page
{
    [SerializeField]
    private Button button_Sure;
    [SerializeField]
    private Button button_ClosePage;
    [SerializeField]
    private InputField input_Email;

    [SerializeField]
    private string reportCode;
    public string ReportCode { set { reportCode = value; } get { return reportCode; } }

    private WwwText wt = new WwwText();

    public override void Start()
    {
        base.Start();

        button_Sure.onClick.AddListener(EventSure);
        button_ClosePage.onClick.AddListener(EventClosePage);
    }

    public void initData(string code = "")
    {
        reportCode = code;
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="state"></param>
    public override void Display(bool state)
    {
        base.Display(state);
        if (state)
        {
            string email = PlayerPrefs.GetString("EmailAddress", string.Empty);
            input_Email.text = email;
        }
    }

    /// <summary>
    /// RequestDownLoadReport
    /// </summary>
    public void RequestDownLoadReport(string code, string email, string nickname)
    {
        string tStr = string.Format(WebPath.GetRequestDownLoadReport() + @"?address={0}&code={1}&nickName={2}", email, code, nickname);
        Debug.Log("发送邮箱str:" + tStr);
        wt.SourceUrl = tStr;
        WwwUpload.Get(wt, null, OnHandleGetReportInfo, false, false);
    }

    /// <summary>
    /// The reply is only logged; the user is not told the outcome.
    /// </summary>
    private void OnHandleGetReportInfo(WwwObject arg0)
    {
        if (wt.NoneError)
        {
            Debug.Log("发送邮箱wt:" + wt.TextContent);            
        }
        else
        {
            Debug.Log("发送邮箱  操作失败");
        }

    }

    private void EventClosePage()
    {
        Display(false);
    }

    private void EventSure()
    {
        string pattern = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
        // An invalid address stops here with a message, and nothing is saved or sent.
        if (!Regex.IsMatch(input_Email.text, pattern))
        {
            MessageBox.DisplayBoxDelay("邮箱格式不正确", 1);
            return;
        }
        string nickName = string.Empty;
        if(!string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.Name))
        {
            nickName = UserModel.Instance.LoginUserInfo.Name;
        }
        else if (!string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.MobileNumber))
        {
            // When there is no name, the mobile number is masked by replacing characters 4 to 7
            // with asterisks, so "12345678901" becomes "123****8901". If neither is set, the
            // nickname stays empty.
            string str = UserModel.Instance.LoginUserInfo.MobileNumber;
            str = str.Remove(3, 4);
            str = str.Insert(3, "****");
            nickName = str;
        }
        
        PlayerPrefs.SetString("EmailAddress", input_Email.text);
        RequestDownLoadReport(reportCode, input_Email.text, nickName);
        // The success box appears as soon as the request starts, without waiting for the reply;
        // dismissing it closes the page.
        MessageBox.DisplayBox("发送邮箱成功", ClosePage);
    }

    private void ClosePage(MessageResult arg0)
    {
        EventClosePage();
    }
}

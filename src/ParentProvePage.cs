/*
 * Keypad page for setting the parent-lock password. Ten digit buttons append to a string capped at
 * four digits, delete clears it, and confirm posts the digits as both password and confirmation.
 * On a successful reply it hides itself and opens the parent center. Quit only hides the page when
 * the current operation is ModifyPW, and otherwise closes the whole player center.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParentProvePage : Page {


    #region 序列化✮

    [SerializeField]
    private PlayerCenterPage playerCenterPage;
    [SerializeField]
    private Text text_Password;
    [SerializeField]
    private List<Button> numList;
    [SerializeField]
    private Button button_Delete;
    [SerializeField]
    private Button button_Sure;
    [SerializeField]
    private Button button_Quit;

    #endregion

    #region 字段

    /// <summary>
    /// One request object reused for every post; the response handler reads its NoneError and
    /// TextContent rather than the callback argument.
    /// </summary>
    [SerializeField]
    private WwwText wt = new WwwText();

    #endregion

    #region 私有变量

    /// <summary>
    /// Digits typed so far, at most four characters, mirrored into text_Password after each change.
    /// </summary>
    private string pwStr = string.Empty;

    #endregion

    #region 系统函数

    public override void Start() {
        base.Start();
        button_Delete.onClick.AddListener(EventDelete);
        button_Sure.onClick.AddListener(EventSure);
        button_Quit.onClick.AddListener(EventQuit);
        // Button k enters digit k, so numList must hold at least ten buttons ordered 0 to 9.
        numList[0].onClick.AddListener(() => SetPassword(0));
        numList[1].onClick.AddListener(() => SetPassword(1));
        numList[2].onClick.AddListener(() => SetPassword(2));
        numList[3].onClick.AddListener(() => SetPassword(3));
        numList[4].onClick.AddListener(() => SetPassword(4));
        numList[5].onClick.AddListener(() => SetPassword(5));
        numList[6].onClick.AddListener(() => SetPassword(6));
        numList[7].onClick.AddListener(() => SetPassword(7));
        numList[8].onClick.AddListener(() => SetPassword(8));
        numList[9].onClick.AddListener(() => SetPassword(9));


    }

    private void SetPassword(int i) {
        // Presses after the fourth digit are ignored, so typing 1,2,3,4,5 leaves "1234".
        if (pwStr.Length < 4) {
            pwStr = pwStr + i.ToString();
            text_Password.text = pwStr;
        }
        
    }

    public override void Display(bool state) {
        base.Display(state);
        // Clears the entry on every show and hide, so no partial password survives reopening the
        // page.
        EventDelete();
    }

    #endregion

    // 设置家长锁密码
    private void ResquestSetAntiAddicUnlockPassword() {

        // Checks the displayed text, which mirrors pwStr, so fewer than four digits stops before
        // any request is sent.
        if(text_Password.text.Length<4) {
            MessageBox.DisplaySimpleMessage("密码长度不够", 1f);
            return;
        }

        WWWForm wf = new WWWForm();
        wt.SourceUrl = WebPath.SetAntiAddicUnlockPassword();
        wf.AddField("password", text_Password.text);
        wf.AddField("confirmPassword", text_Password.text);
        WwwUpload.Post(wt, wf, null, OnHandleSetAntiAddicUnlockPassword, true, true);
    }

    private void OnHandleSetAntiAddicUnlockPassword(WwwObject arg0) {
        Debug.Log("OnHandleSetAntiAddicUnlockPassword wt.TextContent:" + wt.TextContent);
        if (wt.NoneError) {
            RegisterAnalysis ra = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            // ra is null-checked before Success, so a reply that yields no object ends in the
            // failure message.
            if (ra != null && ra.Success()) {
                MessageBox.DisplaySimpleMessage("设置成功", 1f);
                // Hides this page first, then opens ParentCenter with this page passed as the
                // caller.
                Display(false);
                PageManagement.DisplayPage(PageIdentify.ParentCenter, true, this, null);
            } else {
                MessageBox.DisplaySimpleMessage("设置失败", 1f);
            }

        } else {
            MessageBox.DisplaySimpleMessage("设置失败", 1f);
        }
    }

    #region 自定义函数

    private void EventSure() {
        ResquestSetAntiAddicUnlockPassword();
    }

    private void EventDelete() {
        pwStr = string.Empty;
        text_Password.text = pwStr;
    }


    private void EventQuit() {
        if (ParentOperateData.Instance.CurrentOpeType == ParentOperateType.ModifyPW) {
            Display(false);
        } else {
            playerCenterPage.OnButtonClose_Click();
        }

    }

    #endregion
}

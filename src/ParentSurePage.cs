/*
 * Keypad page that checks an entered parent-lock password with the server. Digits build a string
 * of up to four characters, and confirm posts it to the verify endpoint. A successful reply with
 * non-null Data deactivates this GameObject, and opens the parent center only when the parent's
 * name contains HallPage. A rejected password shows an error, a failed request is only logged, and
 * quit always closes the player center.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParentSurePage : Page {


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

    [SerializeField]
    private WwwText wt = new WwwText();

    #endregion

    #region 私有变量

    /// <summary>
    /// Entered digits, at most four; the verify request reads this string directly rather than the
    /// displayed text.
    /// </summary>
    private string pwStr = string.Empty;

    #endregion

    #region 系统函数

    public override void Start() {
        base.Start();
        button_Delete.onClick.AddListener(EventDelete);
        button_Sure.onClick.AddListener(EventSure);
        button_Quit.onClick.AddListener(EventQuit);
        // The numList index equals the digit entered, so ten buttons ordered 0 to 9 are required.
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
        if (pwStr.Length < 4) {
            pwStr = pwStr + i.ToString();
            text_Password.text = pwStr;
        }

    }

    public override void Display(bool state) {
        base.Display(state);
        // Clearing on each Display call wipes a rejected attempt the next time the page is opened
        // or closed.
        EventDelete();
    }

    #endregion

    // 查询家长锁密码是否正确
    private void ResquestSetAntiAddicUnlockPassword() {

        if (pwStr.Length < 4) {
            MessageBox.DisplaySimpleMessage("密码不完整", 1f);
            return;
        }

        WWWForm wf = new WWWForm();
        wt.SourceUrl = WebPath.VerifyAntiAddicUnlockPassword();
        wf.AddField("password", pwStr);
        WwwUpload.Post(wt, wf, null, OnHandleVerifyAntiAddicUnlockPassword, true, true);
    }

    private void OnHandleVerifyAntiAddicUnlockPassword(WwwObject arg0) {
        Debug.Log("OnHandleSetAntiAddicUnlockPassword wt.TextContent:" + wt.TextContent);
        if (wt.NoneError) {
            RegisterAnalysis ra = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            // All three checks must pass; a success reply with null Data is treated as a wrong
            // password.
            if (ra != null && ra.Success() && ra.Data != null) {
                // SetActive(false) is called directly instead of Display(false), so base.Display
                // and the clearing in EventDelete do not run here.
                gameObject.SetActive(false);

                // 如果是游戏大厅就直接显示
                if (transform.parent.name.Contains("HallPage")) {
                    PageManagement.DisplayPage(PageIdentify.ParentCenter, true, this, null);
                }
            } else {
                MessageBox.DisplaySimpleMessage("密码输入错误", 1f);
            }
        } else {
            Debug.Log("操作失败");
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
        playerCenterPage.OnButtonClose_Click();
    }

    #endregion
}

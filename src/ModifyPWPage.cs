/*
 * Lets a user change the login password: the dropdown picks a mode, the keep button posts old, new
 * and confirm fields to the server, and a successful reply stores the new password locally.
 * Showing the page sets the shared ParentOperateData operation type to ModifyPW, and hiding it
 * sets it back to Normal. The request and its reply both go through the inherited WwwRequest
 * object, so the reply handler reads the result from it and not from its argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModifyPWPage : Page
{
    [SerializeField]
    private Dropdown dropdown_Change;
    [SerializeField]
    private InputField inputField_InitialPW;
    [SerializeField]
    private InputField inputField_ModifyPW;
    [SerializeField]
    private InputField inputField_SurePW;
    [SerializeField]
    private Button button_Find;
    [SerializeField]
    private Button button_Quit;
    [SerializeField]
    private Button button_Keep;
    [SerializeField]
    private ParentProvePage parentProvePage;

    /// <summary>
    /// The dropdown index is cast straight to this enum, so the order of these values must match
    /// the order of the dropdown options.
    /// </summary>
    public enum ModifyPageState
    {
        LogonMoify = 0,
        FangChengMiMoify,
    }
    private ModifyPageState modifyPageState;
    public override void Start()
    {
        base.Start();
        dropdown_Change.onValueChanged.AddListener(EventModifyChange);
        button_Quit.onClick.AddListener(EventQuit);
        button_Keep.onClick.AddListener(EventKeep);
    }
    public override void Display(bool state)
    {
        base.Display(state);
        if (state)
        {
            ParentOperateData.Instance.CurrentOpeType = ParentOperateType.ModifyPW;
        }
        else
        {
            ParentOperateData.Instance.CurrentOpeType = ParentOperateType.Normal;
        }
    }
    /// <summary>
    /// Index 0 keeps the login-password mode and exits at once; index 1 shows parentProvePage, and
    /// the dropdown then snaps back to its first option.
    /// </summary>
    private void EventModifyChange(int i)
    {
        modifyPageState = (ModifyPageState)i;
        if (i == 0)
        {
            return;
        }
        if (modifyPageState == ModifyPageState.LogonMoify)
        {
            parentProvePage.Display(false);
        }
        else if (modifyPageState == ModifyPageState.FangChengMiMoify)
        {
            parentProvePage.Display(true);
        }
        // Setting the value back to 0 fires this listener again with 0, so modifyPageState ends as
        // LogonMoify while parentProvePage stays shown.
        dropdown_Change.value = 0;
    }
    private void EventQuit()
    {
        Application.Quit();
    }
    private void EventKeep()
    {
        RequsetModifyPassword();
    }
    private void RequsetModifyPassword()
    {

        WWWForm form = new WWWForm();
        // The fields and the URL are filled in only in LogonMoify mode; in the other mode an empty
        // form is posted to the SourceUrl that WwwRequest already holds.
        if (modifyPageState == ModifyPageState.LogonMoify)
        {
            form.AddField("oldPassword", inputField_InitialPW.text);
            form.AddField("newPassword", inputField_ModifyPW.text);
            form.AddField("confirmPassword", inputField_SurePW.text);

            WwwRequest.SourceUrl = WebPath.SetUserLogonPassword();
        }
        WwwUpload.Post(WwwRequest, form, null, OnHandlePasswordModify);
    }
    private void OnHandlePasswordModify(WwwObject arg0)
    {
        if (WwwRequest.NoneError)
        {
            DefaultAnalysis respondObject = JsonAnalysis.FromJson<DefaultAnalysis>(WwwRequest.TextContent);
            if (respondObject != null && respondObject.Success())
            {
                // The text of the new-password field is stored, not the confirm field, and only
                // when the reply parses and Success() returns true.
                PlayerPrefs.SetString("password", inputField_ModifyPW.text);
                MessageBox.DisplaySimpleMessage("修改成功", 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }
}

/*
 * Change-password page. OnClickSave logs success only when the new and confirm inputs hold
 * identical text, and it sends no request. The two completion handlers parse the page's shared
 * WwwRequest text, not their WwwObject argument.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 家长中心修改密码界面脚本
/// </summary>
public class PanelChangePW : Page
{
    private string oldPassWord;
    private string newPassWord;

    public InputField oldInput;
    public InputField newInput;
    public InputField confirmInput;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 点击保存按钮
    /// </summary>
    public void OnClickSave()
    {
        // The comparison is exact, so two empty fields also count as a match.
        if (newInput.text == confirmInput.text)
        {
            Debug.Log("保存成功");
        }
    }

    /// <summary>
    /// 点击忘记密码按钮
    /// </summary>
    public void OnClickLookForPassWord()
    {

    }

    public void OnClickAboutUs()
    {

    }

    public void onClickLogonOut()
    {
    }

    private void OnSendComplete(WwwObject wo)
    {
        JsonAnalysisInfo jai = JsonAnalysis.FromJson<JsonAnalysisInfo>(WwwRequest.TextContent);
        if (jai.Success())
        {

        }
    }

    private void OnLoadOutComplete(WwwObject wo)
    {
        JsonAnalysisInfo jai = JsonAnalysis.FromJson<JsonAnalysisInfo>(WwwRequest.TextContent);

        if (jai.Success())
        {

        }
    }
}

/*
 * Second-confirmation panel that hides itself when the password and confirm inputs match, or when
 * a request reports success.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelConfirm : Page
{
    public InputField passwordInput;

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
    /// 点击二次验证的按钮
    /// </summary>
    public void onClickBtn()
    {
        // If either field is empty the method stops here, so blank inputs never pass. Differing
        // text falls through and leaves the panel open.
        if (passwordInput.text == string.Empty || confirmInput.text == string.Empty)
        {
            return;
        }
        else if (passwordInput.text == confirmInput.text)
        {
            //验证成功
            Debug.Log("验证成功");
            this.gameObject.SetActive(false);

        }
    }

    private void OnGetComplete(WwwObject wo)
    {
        JsonAnalysisInfo jai = JsonAnalysis.FromJson<JsonAnalysisInfo>(WwwRequest.TextContent);
        if (jai.Success())
        {
            this.gameObject.SetActive(false);
        }
    }
}

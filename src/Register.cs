/*
 * Drives a register and log-on screen. Four toggles switch which of four panels is shown. The
 * register button validates the inputs and, if they pass, posts a form through the shared wt
 * request. The log-on button jumps straight to the Home2 scene, and the back button hides this
 * object and reactivates the Panel_Body sibling and its RegisterLogonBtn child.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class Register : MonoBehaviour
{
    [SerializeField]
    private Button ButtonRegister;
    [SerializeField]
    private Button ButtonLogon;
    [SerializeField]
    private Button ButtonBack;

    [SerializeField]
    private Toggle ToggleRegister;
    [SerializeField]
    private Toggle ToggleLogon;
    [SerializeField]
    private Toggle ToggleAccount;
    [SerializeField]
    private Toggle ToggleOthers;

    [SerializeField]
    private Transform PanelRegister;
    [SerializeField]
    private Transform PanelLogon;
    [SerializeField]

    private Transform PanelAccount;
    [SerializeField]
    private Transform PanelOthers;

    [SerializeField]
    private InputField Moblie;
    [SerializeField]
    private InputField Code;
    [SerializeField]
    private InputField MiMa1;
    [SerializeField]
    private InputField MiMa2;
    /// <summary>
    /// Filled by checkRegister: slot 0 holds the mobile number, 1 the code, and 2 and 3 the two
    /// password entries.
    /// </summary>
    string[] registerData = new string[4];

    /// <summary>
    /// Shared by the register post and both result handlers, which read its NoneError flag.
    /// </summary>
    [SerializeField]
    WwwText wt = new WwwText();

    // Use this for initialization
    void Start()
    {
        ButtonRegister.onClick.AddListener(() => OnClickRegister());
        ButtonLogon.onClick.AddListener(() => OnClickLogon());
        ButtonBack.onClick.AddListener(OnClickBack);

        // Each toggle passes itself so the shared handler can tell which panel to show.
        ToggleRegister.onValueChanged.AddListener((value) => OnToggleClick(ToggleRegister, value));
        ToggleLogon.onValueChanged.AddListener((value) => OnToggleClick(ToggleLogon, value));
        ToggleAccount.onValueChanged.AddListener((value) => OnToggleClick(ToggleAccount, value));
        ToggleOthers.onValueChanged.AddListener((value) => OnToggleClick(ToggleOthers, value));
    }

    void OnClickBack()
    {
        this.gameObject.SetActive(false);
        // Transform.Find returns null when no such child exists, so the next line throws if the
        // parent has no Panel_Body.
        Transform transform = this.transform.parent.Find("Panel_Body");
        transform.gameObject.SetActive(true);
        Transform RegisterLogonTransform = transform.Find("RegisterLogonBtn");
        RegisterLogonTransform.gameObject.SetActive(true);
    }

    void OnClickRegister()
    {
       // Nothing is sent when validation fails, because checkRegister has already shown the
       // message.
       if(checkRegister())
        {
            wt.SourceUrl = "https://www.baidu.com/";
            WWWForm form = new WWWForm();
            WwwUpload.Post(wt, form, null, OnHandleRegister);
        }
    }

    void OnHandleRegister(WwwObject obj)
    {
        if (wt.NoneError)
        {
        }
        else
        {
            Debug.Log("注册失败");
        }
    }

    void OnClickLogon()
    {
        SceneController.JumpToScene("Home2");
    }

    private void OnHandleLogon(WwwObject obj)
    {
        if (wt.NoneError)
        {
        }
        else
        {
            Debug.Log("登录失败");
        }
    }


    bool checkRegister()
    {
        // Clearing first means a failed check leaves later slots empty instead of holding values
        // from an earlier attempt.
        registerData[0] =string.Empty;
        registerData[1] = string.Empty;
        registerData[2] = string.Empty;
        registerData[3] = string.Empty;

        registerData[0] = Moblie.text;
        // Checks run in a fixed order and return at the first failure, showing a single message
        // with a 1.5 delay argument.
        if (string.IsNullOrEmpty(registerData[0]))
        {
            MessageBox.DisplayBoxDelay("手机号不能为空",1.5f,null);
            return false;
        }
        else if (registerData[0].Length != 11)
        {
            // Reached for any non-empty length other than 11. Only the length is checked, so
            // eleven letters pass and a ten-digit number fails.
            MessageBox.DisplayBoxDelay("手机长度不是11位", 1.5f, null);
            return false;
        }

        registerData[1] = Code.text;
        if (string.IsNullOrEmpty(registerData[1]))
        {
            MessageBox.DisplayBoxDelay("验证码不能为空", 1.5f, null);
            return false;
        }

        registerData[2] = MiMa1.text;
        registerData[3] = MiMa2.text;

        if (string.IsNullOrEmpty(registerData[2]))
        {
            MessageBox.DisplayBoxDelay("原始密码不能为空", 1.5f, null);
            return false;
        }

        if (string.IsNullOrEmpty(registerData[3]))
        {
            MessageBox.DisplayBoxDelay("设置密码不能为空", 1.5f, null);
            return false;
        }

        // string.CompareTo uses a culture-sensitive comparison, and only a result of 0 counts as a
        // match.
        if(registerData[2].CompareTo(registerData[3]) != 0)
        {
            MessageBox.DisplayBoxDelay("密码不匹配", 1.5f, null);
            return false;
        }

        return true;
    }

    void OnToggleClick(Toggle toggle,bool value)
    {
        Debug.Log("value: "+ value);
        // Toggles also fire when they are switched off. Those events are ignored, so only the
        // newly selected toggle changes panels.
        if (!value)
        {
            return;
        }
        // Hiding all four first leaves exactly the matching panel visible.
        PanelRegister.gameObject.SetActive(false);
        PanelLogon.gameObject.SetActive(false);
        PanelAccount.gameObject.SetActive(false);
        PanelOthers.gameObject.SetActive(false);
        if (toggle == ToggleRegister)
        {
            PanelRegister.gameObject.SetActive(true);
        }
        else if (toggle == ToggleLogon)
        {
            PanelLogon.gameObject.SetActive(true);
        }
        else if (toggle == ToggleAccount)
        {
            PanelAccount.gameObject.SetActive(true);
        }
        else if (toggle == ToggleOthers)
        {
            PanelOthers.gameObject.SetActive(true);
        }
    }
}

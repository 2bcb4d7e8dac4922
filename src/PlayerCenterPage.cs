/*
 * Parent-center shell page. Five left-side toggles each show or hide one page from pageList. Every
 * opening posts an anti-addiction password check behind a mask, and the answer chooses between the
 * prove and confirm sub-pages. Awake also starts a coroutine that fetches the report token into
 * UserModel. Closing hides the sub-pages, restores volumes from PlayerPrefs, resets the operation
 * type to Normal and returns to Home. play_SurePage is static, so the confirm-page choice carries
 * across instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 该脚本为家长中心主页逻辑，点击toggle（左侧切换界面按钮）显示相应页面。
/// 默认显示第一页，
/// </summary>

public class PlayerCenterPage : Page
{
    [SerializeField]
    private List<Page> pageList;

    [SerializeField]
    private ParentProvePage parentProvePage;

    [SerializeField]
    private ParentSurePage parentSurePage;

    [SerializeField]
    public GameObject go_WebButtonBG;

    [SerializeField]
    private GameObject go_Mask;

    [SerializeField]
    private GameObject surePage;
    /// <summary>
    /// Seeded from CheckPage.surePage in Awake and set to true after each successful check. As a
    /// result the confirm page shows on later openings even when the flag started false.
    /// </summary>
    public static bool play_SurePage;
    [SerializeField]
    private Toggle[] toggleList = new Toggle[5];

    /// <summary>
    /// Read only by OnSumbitEnd.
    /// </summary>
    private WwwText wt = new WwwText();

    public Toggle[] ToggleList
    {
        get { return toggleList; }
        set { toggleList = value; }
    }

    public PlayerCenterPage()
    {

    }

    public override void Awake()
    {
        base.Awake();
        // Runs before the toggles are wired. When CheckPage.surePage is false, it hides the
        // surePage object.
        ApplySurePage();
        // The report list waits for the report service's token.
        App.Instance.StartCoroutine(RequestGetReportToken());
        ToggleList = transform.GetChild("Panel_left").GetComponentsInChildren<Toggle>();
        // Listeners are added only when at least five toggles are found, and each listener passes
        // its fixed index to OnClickToggle.
        if (ToggleList != null && ToggleList.Length > 4)
        {
            ToggleList[0].onValueChanged.AddListener((bool value) => { OnClickToggle(0, value); });
            ToggleList[1].onValueChanged.AddListener((bool value) => { OnClickToggle(1, value); });
            ToggleList[2].onValueChanged.AddListener((bool value) => { OnClickToggle(2, value); });
            ToggleList[3].onValueChanged.AddListener((bool value) => { OnClickToggle(3, value); });
            ToggleList[4].onValueChanged.AddListener((bool value) => { OnClickToggle(4, value); });
        }
    }

    public override void Display(bool state)
    {
        base.Display(state);
        if (!state)
        {
            go_WebButtonBG.SetActive(false);
            parentProvePage.Display(false);
            parentSurePage.Display(false);
            // Volumes are stored as strings. A missing key falls back to 0.2 for channel 0 and 1
            // for channel 1, and a non-numeric value makes float.Parse throw.
            AudioManager.Instance.ControlVolume(0, float.Parse(PlayerPrefs.GetString("MusicVolume", "0.2")));
            AudioManager.Instance.ControlVolume(1, float.Parse(PlayerPrefs.GetString("SoundVolume", "1")));
            // Resetting to Normal makes the next opening select the first toggle.
            ParentOperateData.Instance.CurrentOpeType = ParentOperateType.Normal;
            PageManagement.DisplayPage(PageIdentify.Home, true, this);
        }
        else
        {
            go_Mask.SetActive(true);
            // The mask stays up until OnHandleVerifyAntiAddic answers; on an error the page closes.
            RequestVerifyAntiAddic();
        }
    }

    public override void Display(bool state, Page fromPage = null)
    {
        base.Display(state, fromPage);
        if (state)
        {
            if (ParentOperateData.Instance.CurrentOpeType != ParentOperateType.Normal)
            {
                // Operation types map to toggle index minus one, with 7 remapped to 3. For
                // example, type 2 turns on toggle 1 and type 7 turns on toggle 2. With five
                // toggles, only values below 4 pass the check.
                int index = (int)ParentOperateData.Instance.CurrentOpeType;
                if ((int)ParentOperateData.Instance.CurrentOpeType == 7) { index = 3; }
                if (index < ToggleList.Length - 1)
                {
                    ToggleList[index - 1].isOn = true;
                    OnClickToggle(index - 1, true);
                }
            }
            else
            {
                ToggleList[0].isOn = true;
            }
            go_Mask.SetActive(true);
            RequestVerifyAntiAddic();
        }
    }

    public void ChangeToggleEvent(int i)
    {
        ToggleList[i].isOn = true;
    }

    public void OnClickToggle(int index, bool value)
    {
        Debug.Log("toggle:" + index);
        // Also called with false when a toggle turns off, which hides that toggle's page.
        pageList[index].Display(value);

    }

    /// <summary>
    /// 请求，验证是否加过强制验证
    /// </summary>
    private void RequestVerifyAntiAddic()
    {
        WWWForm form = new WWWForm();
        WwwRequest.SourceUrl = WebPath.VerifyAntiAddicUnlockPassword();
        form.AddField("password", "666666");
        WwwUpload.Post(WwwRequest, form, null, OnHandleVerifyAntiAddic, true, true);
    }

    private void OnHandleVerifyAntiAddic(WwwObject arg0)
    {
        if (WwwRequest.NoneError)
        {
            GetChildrenInfoAnalysis jai = JsonAnalysis.FromJson<GetChildrenInfoAnalysis>(WwwRequest.TextContent);
            //未验证过防沉迷
            if (jai.Code == "103029")
            {
                parentSurePage.Display(false);
                parentProvePage.Display(true);
            }
            else if (play_SurePage)
            {
                parentProvePage.Display(false);
                parentSurePage.Display(true);

            }

            go_Mask.SetActive(false);
            // Set after the mask is cleared, so only the first answer can skip the confirm page
            // when CheckPage.surePage was false.
            play_SurePage = true;

        }
        else
        {
            go_Mask.SetActive(false);
            Debug.Log("操作失败");
            // On a failed request the one-argument Display(false) runs, which hides the sub-pages
            // and returns to Home.
            Display(false);
        }

    }

    public void HideAllPlayerCenterUI()
    {
    }

    /// <summary>
    /// 请求上报token
    /// </summary>
    /// <returns></returns>
    private IEnumerator RequestGetReportToken()
    {
        // Posts JSON built from TestInfo with a JSON Content-Type header. Only a 200 response is
        // parsed.
        var request = new UnityEngine.Networking.UnityWebRequest(WebPath.GetReportToken(), "POST");
        TestInfo data = new TestInfo();
        data.Password = "PASSWORD_PLACEHOLDER";
        data.Phone = "10000000000";
        string jsonData = UnityEngine.JsonUtility.ToJson(data); //将登录数据转换成json格式数据
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);
        request.uploadHandler = new UnityEngine.Networking.UploadHandlerRaw(postBytes);
        request.downloadHandler = new UnityEngine.Networking.DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");//post请求强调json格式，告诉服务器我发的是json格式数据，请照json规则解析
        yield return request.Send();//发送请求
        if (request.responseCode == 200)//请求code == 200
        {
            string text = request.downloadHandler.text; //拿到服务器返回的文本
            //拿到测评token
            UserTokenInfo info = JsonAnalysis.FromJson<UserTokenInfo>(text);
            // A missing body or info object leaves reportToken unchanged.
            if (info == null || info.Info == null)
            {
                yield break;
            }
            UserModel.Instance.reportToken = info.Info.Token;
            Debug.Log(info.Info.Token);


        }
    }

    /// <summary>
    /// 发送表格回调
    /// </summary>
    /// <param name="arg0"></param>
    private void OnSumbitEnd(WwwObject arg0)
    {
        // Logs wt's text on success; otherwise shows a retry message box.
        if (wt.NoneError)
        {
            Debug.Log("获取关卡信息：" + wt.TextContent);
        }
        else
        {
            MessageBox.DisplayBox("获取关卡信息2，请稍后再试");
        }
    }

    /// <summary>
    /// 判断是否为二次确认
    /// </summary>
    private void ApplySurePage()
    {
        play_SurePage = CheckPage.surePage;
        if (!play_SurePage)
        {
            surePage.SetActive(false);
        }
    }
}

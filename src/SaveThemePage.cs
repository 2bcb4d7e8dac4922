/*
 * Saves the active theme in two stages that share state on StageRuntimeData.ThemeActiveInfo. Two
 * coroutines upload in parallel, both to the same upload path. Each stores the returned address on
 * the theme and sets its own completion flag. CheckCanCreateTheme runs after each successful
 * upload and goes on only once both flags are set. It then posts a create form when the theme has
 * no ID, or a modify form when it has one, through the shared wt object. OnSumbitEnd reports the
 * server reply.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editor page that uploads a theme thumbnail and the scene file, then creates or modifies the
/// theme record once both uploads have succeeded.
/// </summary>
public class SaveThemePage : Page
{
    public Button m_SumbitOrder;
    public InputField m_inputName;
    public InputField m_inputDes;
    public RawImage m_image;
    public Toggle m_Toggle;

    /// <summary>
    /// 图片是否发送完毕
    /// </summary>
    private bool bSumbitTexEnd = false;
    /// <summary>
    /// Set when the scene-file upload succeeds; with bSumbitTexEnd it gates CheckCanCreateTheme.
    /// Both flags are cleared on show, when the gate passes and after the final reply.
    /// </summary>
    private bool bSumbitFileEnd = false;
    /// <summary>
    /// 截图相机
    /// </summary>
    private Camera captureCam;


    /// <summary>
    /// One request object is reused for every create or modify post; OnSumbitEnd reads its
    /// NoneError and TextContent, not the callback argument.
    /// </summary>
    [SerializeField]
    WwwText wt = new WwwText();

    public override  void Start()
    {
        base.Start();
        m_SumbitOrder.onClick.AddListener(OnButtonSumbitClick);
        m_Toggle.onValueChanged.AddListener(OnToggleClick);
    }
    /// <summary>
    /// 界面显示
    /// </summary>
    public override void Display(bool state)
    {
        base.Display(state);
        if (state)
        {
            ShowInfo();
        }
    }
    /// <summary>
    /// 显示内容
    /// </summary>
    private void ShowInfo()
    {
        // Flags from an earlier attempt are cleared, so a new submit needs both uploads to succeed
        // again.
        bSumbitTexEnd = false;
        bSumbitFileEnd = false;
        // An empty ThemeInfo is created when none is active, so the submit and toggle handlers can
        // dereference it.
        if (StageRuntimeData.ThemeActiveInfo == null)
        {
            StageRuntimeData.ThemeActiveInfo = new ThemeInfo();
        }
        m_inputName.text = StageRuntimeData.ThemeActiveInfo.Name;
        m_inputDes.text = StageRuntimeData.ThemeActiveInfo.Description;
        // Status "1" turns the toggle on and any other value, null included, turns it off. Setting
        // isOn fires OnToggleClick when the value actually changes, so a non-"1" status can be
        // rewritten to "2" here.
        if (StageRuntimeData.ThemeActiveInfo.Status=="1")
        {
            m_Toggle.isOn = true;
        }
        else
        {
            m_Toggle.isOn = false;
        }
    }
    /// <summary>
    /// 截图完成
    /// </summary>
    /// <param name="arg0"></param>
    private void OnCaputerEnd(Texture2D arg0)
    {
        if (arg0 != null)
        {
            m_image.texture = arg0;
        }

        // The temporary capture camera's object is destroyed at once and the reference cleared,
        // whether or not a texture came back.
        if (captureCam && captureCam.gameObject)
        {
            Object.DestroyImmediate(captureCam.gameObject);
        }
        captureCam = null;
    }
    /// <summary>
    /// 是否发布
    /// </summary>
    public void OnToggleClick(bool isOn)
    {
        if (isOn)
        {
            StageRuntimeData.ThemeActiveInfo.Status = "1";
        }
        else
        {
            StageRuntimeData.ThemeActiveInfo.Status = "2";
        }
    }
    /// <summary>
    /// 点击发布
    /// </summary>
    private void OnButtonSumbitClick()
    {
        StageRuntimeData.ThemeActiveInfo.Name = m_inputName.text;
        StageRuntimeData.ThemeActiveInfo.Description = m_inputDes.text;
        // The displayed texture becomes the theme image; RequestIcon later encodes the same
        // texture, so m_image must hold a Texture2D for the cast to succeed.
        StageRuntimeData.ThemeActiveInfo.Image.ImageContent = (Texture2D)m_image.texture;
        // Values are copied before this check, so an empty name still lands in ThemeActiveInfo,
        // but no upload starts.
        if (string.IsNullOrEmpty(StageRuntimeData.ThemeActiveInfo.Name))
        {
            MessageBox.DisplayBox("主题名称不能为空");
            return;
        }
        //发送图片数据
        StartCoroutine(RequestIcon(WebPath.UpLoadTexturePath()));
        // Both coroutines run at once and may finish in either order; the two flags make the final
        // create or modify wait for whichever finishes last.
        StartCoroutine(Request(WebPath.UpLoadTexturePath()));
    }
    /// <summary>
    ///场景数据
    /// </summary>
    IEnumerator Request(string url)
    {
        // ThemeData.Instance is serialized as the scene file and sent as UTF-8 bytes under
        // themeFile. The file is named from the current tick count plus .json, so each upload gets
        // a fresh name.
        string jsonData = JsonUtility.ToJson(ThemeData.Instance);
        //post二进制传输
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);
        WWWForm wf = new WWWForm();
        wf.AddBinaryData("themeFile", postBytes, System.DateTime.Now.Ticks.ToString() + ".json");
        var request= (UnityEngine.Networking.UnityWebRequest.Post(url, wf));
        yield return request.Send();
        // Only HTTP 200 counts as success. On any other code the flag stays false, so
        // CheckCanCreateTheme cannot pass for this submit. A token-loss code sends the user to the
        // login prompt; other errors show the raw reply body.
        if (request.responseCode == 200)
        {
            string json = request.downloadHandler.text;
          
                UploadFileResultInfoAnalysis result = JsonAnalysis.FromJson<UploadFileResultInfoAnalysis>(json);
                StageRuntimeData.ThemeActiveInfo.Path = result.Data.ConfigUrl;
                Debug.Log("Path:" + StageRuntimeData.ThemeActiveInfo.Path);
                // The file's address from the reply is kept in ThemeActiveInfo.Path, which the
                // final form sends.
                bSumbitFileEnd = true;
                CheckCanCreateTheme();
        }
        else
        {
            if (WwwCode.IsTokenLose(request.responseCode.ToString()))
            {
                string msg = "token失效,请重新登录";
                MessageBox.DisplayBox(msg, Common.EnterLogon);
                yield break;
            }
            MessageBox.DisplayBox(request.downloadHandler.text);
        }

    }
    /// <summary>
    /// 缩略图
    /// </summary>
    IEnumerator RequestIcon(string url)
    {
        // The thumbnail is whatever texture m_image currently shows, encoded as PNG and posted
        // under thumbnailFile with a tick-based name.
        Texture2D m_tex = (Texture2D)m_image.texture;
        byte[] postBytes = m_tex.EncodeToPNG();
        WWWForm wf = new WWWForm();
        wf.AddBinaryData("thumbnailFile", postBytes, System.DateTime.Now.Ticks.ToString() + ".png");
        var request = (UnityEngine.Networking.UnityWebRequest.Post(url, wf));
        yield return request.Send();
        if (request.responseCode == 200)
        {
            string json = request.downloadHandler.text;
                UploadFileResultInfoAnalysis result = JsonAnalysis.FromJson<UploadFileResultInfoAnalysis>(json);
                // The upload reply's Data.ConfigUrl becomes the theme's Thumbnail address, sent
                // later as the thumbnail field.
                StageRuntimeData.ThemeActiveInfo.Thumbnail = result.Data.ConfigUrl;
                Debug.Log("Thumbnail:" + StageRuntimeData.ThemeActiveInfo.Thumbnail);
                bSumbitTexEnd = true;
                CheckCanCreateTheme();
        }
        else
        {
            if (WwwCode.IsTokenLose(request.responseCode.ToString()))
            {
                string msg = "token失效,请重新登录";
                MessageBox.DisplayBox(msg, Common.EnterLogon);
                yield break;
            }
            MessageBox.DisplayBox(request.downloadHandler.text);
        }

    }


    /// <summary>
    /// 检查发布
    /// </summary>
    private void CheckCanCreateTheme()
    {
        // Both upload coroutines call this. The first to finish finds one flag still false and
        // returns; the second passes. The flags are cleared before posting, so a repeated call
        // cannot post twice.
        if (bSumbitFileEnd && bSumbitTexEnd)
        {

            bSumbitTexEnd = false;
            bSumbitFileEnd = false;
            // An empty ID means the theme has no server record yet, so it is created; otherwise
            // the existing record is modified by ID.
            if (string.IsNullOrEmpty(StageRuntimeData.ThemeActiveInfo.ID))
            {
               UnityEngine.Debug.Log("OnSumbitCreateTheme");
                OnSumbitCreateTheme();
            }
            else
            {
               UnityEngine.Debug.Log("OnSumbitModifyTheme");
                OnSumbitModifyTheme();
            }
            
        }

    }
    /// <summary>
    /// Sends the same fields as the create form plus id, posted to the modify path instead of the
    /// add path.
    /// </summary>
    private void OnSumbitModifyTheme() {
        WWWForm wf = new WWWForm();
        wf.AddField("name", StageRuntimeData.ThemeActiveInfo.Name);
        wf.AddField("thumbnail", StageRuntimeData.ThemeActiveInfo.Thumbnail);
        wf.AddField("path", StageRuntimeData.ThemeActiveInfo.Path);
        wf.AddField("description", StageRuntimeData.ThemeActiveInfo.Description);
        wf.AddField("status", StageRuntimeData.ThemeActiveInfo.Status);
        wf.AddField("id", StageRuntimeData.ThemeActiveInfo.ID);

        wt.SourceUrl = WebPath.ModifyGameStagePath();
        WwwUpload.Post(wt, wf, null, OnSumbitEnd, true, true);
    }
    private void OnSumbitCreateTheme()
    {
        WWWForm wf = new WWWForm();
        wf.AddField("name", StageRuntimeData.ThemeActiveInfo.Name);
        wf.AddField("thumbnail", StageRuntimeData.ThemeActiveInfo.Thumbnail);
        wf.AddField("path", StageRuntimeData.ThemeActiveInfo.Path);
        wf.AddField("description", StageRuntimeData.ThemeActiveInfo.Description);
        wf.AddField("status", StageRuntimeData.ThemeActiveInfo.Status);
       
        wt.SourceUrl = WebPath.AddGameStagePath();
        WwwUpload.Post(wt, wf, null, OnSumbitEnd, true, true);
    }

    /// <summary>
    /// NoneError on wt tells a failed transfer from a server reply. A reply with Code "200" shows
    /// its message, a token-loss code routes to login and returns, and any other code shows the
    /// message.
    /// </summary>
    private void OnSumbitEnd(WwwObject arg0)
    {
        if (wt.NoneError)
        {
            Debug.Log("生成订单结果反馈：" + wt.TextContent);
            DefaultAnalysis failItem = JsonAnalysis.FromJson<DefaultAnalysis>(wt.TextContent);
            if (failItem.Code == "200")
            {
                MessageBox.DisplayBox(failItem.Message);
            }
            else
            {
                if (WwwCode.IsTokenLose(failItem.Code))
                {
                    string msg = "token失效,请重新登录";
                    MessageBox.DisplayBox(msg, Common.EnterLogon);
                    return;
                }
                MessageBox.DisplayBox(failItem.Message);
            }
        }
        else
        {
           
            MessageBox.DisplayBox("生成订单失败，请稍后再试");
        }

        // The flags were already cleared before the post, so both are false after every outcome
        // here.
        bSumbitTexEnd = false;
        bSumbitFileEnd = false;
    }
}

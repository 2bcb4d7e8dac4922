/*
 * Decides at startup whether the app may go on, needs a full reinstall or needs a resource patch.
 * Init first reads the bundled Version XML into WebPath settings, then requests the cloud version.
 * The response callback compares the dotted local and cloud versions and then opens the share
 * address, loads the patch scene or loads Home2. The WwwText field is the request object the
 * callback reads from, and PlayerPrefs keys carry first-logon and UI-version state between runs.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// 版本管理
/// </summary>
public class VersionManager
{
    /// <summary>
    /// Holds the cloud minor number, set only when it is above the local one.
    /// </summary>
    private int uiVersion;
    /// <summary>
    /// Replaced by the response Data after a successful request; until then it is an empty record.
    /// </summary>
    private AppVersion m_AppVersion = new AppVersion();

    /// <summary>
    /// Reused for the cloud version request; OnHandleAPPVersion reads its text instead of the
    /// callback argument.
    /// </summary>
    private WwwText wt = new WwwText();//Www请求文本数据

    public VersionManager()
    {
    }

    public int UiVersion { get => uiVersion; set => uiVersion = value; }

    /// <summary>
    /// 读取资源包内XML版本数据
    /// </summary>
    public void LoadInnerVersion()
    {
        // The XML must sit under Resources at Version/Version, and every node read below except
        // ServerIP is used without a null check, so each must be present.
        TextAsset textAsset = (TextAsset)Resources.Load("Version/Version", typeof(TextAsset));
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(textAsset.text);
        XmlElement Root = doc.DocumentElement;
        //获取应用的版本号
        string InnerAssetVersion = Root.SelectSingleNode("Params/Version").FirstChild.Value;
        WebPath.AppLocalVersion = InnerAssetVersion;
        WebPath.AppLocalVersion = Application.version;
        //游戏部分资源服务器地址
        XmlNode ServerIP_node = Root.SelectSingleNode("ServerIP");
        if (ServerIP_node != null)
        {
            WebPath.DefaultPath = "http://" + ServerIP_node.FirstChild.Value + ":" + ushort.Parse(ServerIP_node.Attributes["port"].Value);
        }

        //分享的壳地址
        WebPath.ShareURL = Root.SelectSingleNode("Services").FirstChild.Value;

        //备用服务器地址
        WebPath.DefaultOSSServerPath = Root.SelectSingleNode("OSSServerIP").FirstChild.Value;

        WebPath.DefaultOtherServerPath = Root.SelectSingleNode("OtherServerPath").FirstChild.Value;

        WebPath.DefaultOtherServerDomainPath = Root.SelectSingleNode("OtherServerDomainPath").FirstChild.Value;

        // The text has already been parsed into doc, so the asset can be released here.
        Resources.UnloadAsset(textAsset);
    }

    /// <summary>
    /// 获取服务器的app版本号
    /// </summary>
    private void GetCloudAppVersion()
    {
        WWWForm wwwForm = new WWWForm();

        wt.SourceUrl = WebPath.GetAppVersion();
        Debug.Log("GetCloudAppVersion:" + wt.SourceUrl);
        WwwUpload.Get(wt, null, OnHandleAPPVersion, false, true);
    }

    private void OnHandleAPPVersion(WwwObject arg0)
    {
        Debug.Log("OnHandleAPPVersion:" + wt.TextContent);

        if (wt.NoneError)
        {
            APPVersionAnalysis AppVersionData = JsonAnalysis.FromJson<APPVersionAnalysis>(wt.TextContent);
            if (AppVersionData != null && AppVersionData.Success())
            {
                m_AppVersion = AppVersionData.Data;
                string[] LocalVersionInfo = WebPath.AppLocalVersion.Split('.');
                string[] CloudVersionInfo = m_AppVersion.Version.Split('.');
                if (LocalVersionInfo.Length > 0 && CloudVersionInfo.Length > 0)
                {  //主版本号更新  直接引导到壳地址 
                    // Only the first dot-separated parts are compared; local "1.3.0" against cloud
                    // "2.0.0" gives 2 > 1, so the share address is opened.
                    if (int.Parse(CloudVersionInfo[0]) > int.Parse(LocalVersionInfo[0]))
                    {
                        Application.OpenURL(WebPath.ShareURL);//壳地址去更新
                    }
                    else
                    { //次版本号检测是否是第一次登陆
                        // GetInt returns 0 when the key is absent, so a fresh install takes the
                        // patch path once and then stores 1.
                        HallLogicData.Instance.BFirstLogon = PlayerPrefs.GetInt("BFirstLogon");
                        if (HallLogicData.Instance.BFirstLogon == 0)
                        {  //第一次登陆 直接加载补丁包
                            PlayerPrefs.SetInt("BFirstLogon", 1);
                            SceneManager.LoadScene("UpdateResourceScene");
                        }
                        else
                        {//不是第一次登陆 检测主版本号和UI次版本号
                            // Both versions need a numeric second part; local "1.3.0" against
                            // cloud "1.4.0" gives 4 > 3, so UiVersion becomes 4.
                            if (int.Parse(CloudVersionInfo[1]) > int.Parse(LocalVersionInfo[1]))
                            {
                                UiVersion = int.Parse(CloudVersionInfo[1]);
                                // If the stored UIVersion already equals the cloud minor, the
                                // patch counts as applied and Home2 loads directly.
                                if (UiVersion == PlayerPrefs.GetInt("UIVersion", 0))
                                {
                                    SceneManager.LoadScene("Home2"); //内部不处理小版本更新
                                }
                                else
                                {
                                    // The flag is set before the delayed message, whose callback
                                    // loads UpdateResourceScene.
                                    PlayerPrefs.SetInt("BIOSUpdate", 1);//设置是否为IOS更新登录
                                    MessageBox.DisplayBoxDelay("即将更新部分资源,请不要关闭软件！", 2.0f, OnVersionRevisionAskEnd); // 进入下载资源页面                            
                                }
                            }
                            else
                            {
                                SceneManager.LoadScene("Home2");
                            }
                        }
                    }

                }
            }
            else if (AppVersionData != null) //请求错误提示
                MessageBox.DisplayBoxDelay(AppVersionData.Message, 1.5f);
        }
        else
            Debug.Log("操作失败");
    }

    /// <summary>
    /// Dialog callback: Cancel waits briefly and then loads Home2, OK opens the share address, and
    /// any other result does nothing.
    /// </summary>
    public void OpenURL(MessageResult arg0)
    {
        if (arg0 == MessageResult.Cancel)
        {
            // VersionManager is not a MonoBehaviour, so the coroutine has to run on App.Instance.
            App.Instance.StartCoroutine(LoadHome());
        }
        else if (arg0 == MessageResult.OK)
        {
            Application.OpenURL(WebPath.ShareURL);
        }
    }

    IEnumerator LoadHome()
    {
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene("Home2");
    }

    /// <summary>
    /// Compares the two versions as whole integers; a dotted string such as "1.3.0" fails to parse
    /// and the catch returns false, while "5" against "4" returns true.
    /// </summary>
    private bool CheckAppVersion()
    {
        Debug.Log("检测版本号 WebPath.AppVersion：" + WebPath.AppLocalVersion + ",m_AppVersion.Version:" + m_AppVersion.Version);
        try
        {
            //如果本地版本大于等于线上版本直接进入
            if (int.Parse(WebPath.AppLocalVersion) >= int.Parse(m_AppVersion.Version))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    public void Init()
    {
        // Must run first, because the cloud callback reads AppLocalVersion and ShareURL set here.
        LoadInnerVersion();
        GetCloudAppVersion();
    }

    /// <summary>
    /// Loads the patch scene whichever button was pressed.
    /// </summary>
    private void OnVersionRevisionAskEnd(MessageResult arg0)
    {
        SceneManager.LoadScene("UpdateResourceScene");
    }

    /// <summary>
    /// Saves a downloaded UI file under the request's name, deleting any existing copy first; the
    /// cast assumes the request was a WwwText.
    /// </summary>
    private void OnLoadRevisionEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            string Url = ResourcesPath.GetGameObjectPath(arg0.Name, "UI");
            if (FileHelper.ExitFile(Url))
            {
                FileHelper.DeleteSingleFile(Url);
            }
            WwwText www_text = (WwwText)arg0;
            FileHelper.WriteFile(www_text.Data, Url);
        }
    }
}
/// <summary>
/// Cloud version record taken from the response Data; its Version is the dotted string compared in
/// OnHandleAPPVersion.
/// </summary>
[System.Serializable]
public class AppVersion
{
    [SerializeField]
    private string id;
    [SerializeField]
    private string version;
    [SerializeField]
    private string introduce;
    [SerializeField]
    private string url;
    [SerializeField]
    private string createTime;

    public string Id { get => id; set => id = value; }
    public string Version { get => version; set => version = value; }
    public string Introduce { get => introduce; set => introduce = value; }
    public string Url { get => url; set => url = value; }
    public string CreateTime { get => createTime; set => createTime = value; }
}

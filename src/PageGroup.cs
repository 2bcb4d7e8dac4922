/*
 * Builds and registers the application's pages when the group wakes. Awake first clears the shared
 * registry, then fills the static pageList with one PageControl per page, pointing either at asset
 * bundle files or at Resources prefabs depending on a PlayerPrefs flag, and then loads each entry.
 * Each loaded prefab is instantiated under this group's RectTransform, stretched to fill it,
 * hidden, and handed to PageManagement if its root carries an IPage. PageControl holds the
 * per-page settings and caches the loaded AssetBundle. Because pageList is static, its entries and
 * cached bundles outlive this component.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 页面组
/// </summary>
public class PageGroup : MonoBehaviour
{
    /// <summary>
    /// Shared by every PageGroup and kept across scene loads, so bundles cached on its entries stay
    /// referenced.
    /// </summary>
    static List<PageControl> pageList = new List<PageControl>();
    #region 页面加载

    // Use this for initialization
    void Awake()
    {
        // The registry in PageManagement is static too; clearing it first stops pages from an
        // earlier group staying registered next to the new ones.
        DestroyAllPage();
        int iIOSBundleUpdate = PlayerPrefs.GetInt("BIOSUpdate", 0);

        // A stored value above 0 selects the bundle list; the default of 0 selects the Resources
        // list.
        if (iIOSBundleUpdate > 0)
        {
            Init();
        }
        else
        {
            InitIOS();
        }
        RegisterPage();
    }

    void Init()
    {
        // An already filled list is reused as it is, including one built earlier by InitIOS with
        // Bundle set to false.
        if (pageList.Count > 0)
        {
            return;
        }
        //HomePage
        PageControl homePage = new PageControl();
        homePage.Identify = PageIdentify.Home;
        homePage.Index = 30;
        homePage.BundleName = "hallpage";
        homePage.Bundle = true;
        // The path returned here is the file that AssetBundle.LoadFromFile opens in LoadPage.
        homePage.Path = ResourcesPath.GetGameObjectPath(homePage.BundleName, "UI");
        pageList.Add(homePage);

        //LogonPage
        PageControl logonPage = new PageControl();
        logonPage.Identify = PageIdentify.Logon;
        logonPage.BundleName = "loginpage";
        logonPage.Bundle = true;
        logonPage.Index = 50;
        logonPage.Path = ResourcesPath.GetGameObjectPath(logonPage.BundleName, "UI");
        pageList.Add(logonPage);

        //排行页面
        PageControl rankPage = new PageControl();
        rankPage.Identify = PageIdentify.Rank;
        rankPage.BundleName = "rankpage";
        rankPage.Bundle = true;
        rankPage.Index = 50;
        rankPage.Path = ResourcesPath.GetGameObjectPath(rankPage.BundleName, "UI");
        pageList.Add(rankPage);

        //家长中心
        PageControl parentCenter = new PageControl();
        parentCenter.Identify = PageIdentify.ParentCenter;
        parentCenter.BundleName = "parentcenterpage";
        parentCenter.Bundle = true;
        parentCenter.Index = 50;
        parentCenter.Path = ResourcesPath.GetGameObjectPath(parentCenter.BundleName, "UI");
        pageList.Add(parentCenter);

        //用户信息
        PageControl userInfoPage = new PageControl();
        userInfoPage.Identify = PageIdentify.UserInfo;
        userInfoPage.BundleName = "userinfopage";
        userInfoPage.Bundle = true;
        userInfoPage.Index = 50;
        userInfoPage.Path = ResourcesPath.GetGameObjectPath(userInfoPage.BundleName, "UI");
        pageList.Add(userInfoPage);

        //培训中心
        PageControl traincenterpage = new PageControl();
        traincenterpage.Identify = PageIdentify.TrainCenter;
        traincenterpage.BundleName = "traincenterpage";
        traincenterpage.Bundle = true;
        traincenterpage.Index = 50;
        traincenterpage.Path = ResourcesPath.GetGameObjectPath(traincenterpage.BundleName, "UI");
        pageList.Add(traincenterpage);
    }

    void InitIOS()
    {
        // Unlike Init, this always rebuilds the list, discarding any bundles cached on the old
        // entries.
        pageList.Clear();
        //HomePage
        PageControl homePage = new PageControl();
        homePage.Identify = PageIdentify.Home;
        homePage.Index = 30;
        homePage.BundleName = "hallpage";
        homePage.Bundle = false;
        // Resources.Load paths are relative to a Resources folder and carry no file extension.
        homePage.Path = "IxnoRo/Prefabs/HallPage";
        pageList.Add(homePage);

        //LogonPage
        PageControl logonPage = new PageControl();
        logonPage.Identify = PageIdentify.Logon;
        logonPage.BundleName = "loginpage";
        logonPage.Bundle = false;
        logonPage.Index = 50;
        logonPage.Path = "IxnoRo/Prefabs/LoginPage";
        pageList.Add(logonPage);

        //排行页面
        PageControl rankPage = new PageControl();
        rankPage.Identify = PageIdentify.Rank;
        rankPage.BundleName = "rankpage";
        rankPage.Bundle = false;
        rankPage.Index = 50;
        rankPage.Path = "IxnoRo/Prefabs/RankPage";
        pageList.Add(rankPage);

        //家长中心
        PageControl parentCenter = new PageControl();
        parentCenter.Identify = PageIdentify.ParentCenter;
        parentCenter.BundleName = "parentcenterpage";
        parentCenter.Bundle = false;
        parentCenter.Index = 50;
        parentCenter.Path = "IxnoRo/Prefabs/ParentCenterPage";
        pageList.Add(parentCenter);

        //用户信息
        PageControl userInfoPage = new PageControl();
        userInfoPage.Identify = PageIdentify.UserInfo;
        userInfoPage.BundleName = "userinfopage";
        userInfoPage.Bundle = false;
        userInfoPage.Index = 50;
        userInfoPage.Path = "IxnoRo/Prefabs/UserInfoPage";
        pageList.Add(userInfoPage);

        //培训中心
        PageControl traincenterpage = new PageControl();
        traincenterpage.Identify = PageIdentify.TrainCenter;
        traincenterpage.BundleName = "traincenterpage";
        traincenterpage.Bundle = false;
        traincenterpage.Index = 50;
        traincenterpage.Path = "IxnoRo/Prefabs/TrainCenterPage";
        pageList.Add(traincenterpage);
    }
    #endregion

    #region 页面加载
    void RegisterPage()
    {
        for (int i = 0; i < pageList.Count; i++)
        {
            LoadPage(pageList[i]);
        }
    }

    void LoadPage(PageControl pageControl)
    {
        if (pageControl.Bundle)
        {
            // The bundle is cached on the descriptor, so a later Awake reuses it instead of
            // loading the file again.
            if (pageControl.Ab == null)
            {
                //加载Ab包
                pageControl.Ab = AssetBundle.LoadFromFile(pageControl.Path);
            }

            // If LoadFromFile failed, Ab is null and this page is skipped without being
            // instantiated.
            if (pageControl.Ab == null)
            {
                Debug.LogError("加载地址:" + pageControl.Path + " 页面未找到，注册失败!");
                return;
            }
            LogModel.Log("加载地址:" + pageControl.Path + "加载名称:" + pageControl.Ab.name);

            // The asset inside the bundle is looked up by BundleName, for example hallpage. A
            // missing asset gives null, which CretatePage reports.
            Object o = pageControl.Ab.LoadAsset(pageControl.BundleName);

            CretatePage(o as GameObject);
        }
        else
        {

            // Resources.Load returns null when nothing is at the path; CretatePage logs that case.
            GameObject o = Resources.Load<GameObject>(pageControl.Path);
            CretatePage(o);
        }
    }

    /// <summary>
    /// Callback for a Www-style load. Only a successful WwwBundle result creates a page; other
    /// successful results are ignored, and failures are logged with their URL.
    /// </summary>
    void OnLoadEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            if (arg0 is WwwBundle)
            {
                WwwBundle wwwBundle = (WwwBundle)arg0;
                CretatePage(wwwBundle.BundleContent);
            }
        }
        else
        {
            LogModel.Log("LoadResourceFailed error:" + arg0.LoadError);
            LogModel.Log("LoadResourceFailed arg0:" + arg0.SourceUrl);
        }
    }

    void CretatePage(GameObject source)
    {
        if (source)
        {
            // For an active prefab, the Awake of its scripts, including Page.InitPage, runs during
            // Instantiate, before the object is parented and hidden below.
            GameObject g = Instantiate(source);
            RectTransform root = g.GetComponent<RectTransform>();

            RectTransform groupRoot = GetComponent<RectTransform>();

            root.SetParent(groupRoot);
            root.localPosition = Vector3.zero;//修改 2016年12月17日
            //根节点尺寸初始化
            root.anchorMin = Vector2.zero;
            root.anchorMax = Vector2.one;
            root.anchoredPosition = Vector2.zero;
            root.sizeDelta = Vector2.zero;
            root.pivot = Vector2.one * 0.5f;
            root.localScale = new Vector3(1, 1, 1); //修改 2016年12月17日
            // Every page starts hidden and is shown later through PageManagement.DisplayPage.
            g.transform.SetGameObjectActive(false);

            // Only the root object is searched, so a prefab whose IPage sits on a child is
            // instantiated but never registered.
            IPage page = g.GetComponent<IPage>();

            if (page != null)
            {
                PageManagement.RegisterPage(page);
            }
        }
        else
        {
            Debug.LogError("页面未找到，注册失败!");
        }
    }
    #endregion

    #region 卸载

    void DestroyPage()
    {
        // Unloads each listed page by its identify, starting from the last entry.
        for (int i = pageList.Count - 1; i >= 0; i--)
        {
            PageManagement.UnLoadPage(pageList[i].Identify);
        }
    }

    void DestroyAllPage()
    {
        PageManagement.UnAllLoadPage();
    }
    #endregion
}

/// <summary>
/// 页面控制器
/// </summary>
[System.Serializable]
public class PageControl
{
    /// <summary>
    /// PagePool matches Display and unload requests against this value.
    /// </summary>
    [Header("[页面的标识]")]
    [SerializeField]
    private PageIdentify identify;

    public PageIdentify Identify
    {
        get { return identify; }
        set { identify = value; }
    }

    [Header("[页面加载的根节点，默认为此Group]")]
    private string pageRoot;

    public string PageRoot
    {
        get { return pageRoot; }
        set { pageRoot = value; }
    }
    [Header("[页面的顺序，越大优先显示]")]
    [SerializeField]
    [Range(0, 100)]
    private int index = 0;

    public int Index
    {
        get { return index; }
        set { index = value; }
    }
    [Header("[资源路径]")]
    [SerializeField]
    private string path = "UIPrefabs/";

    /// <summary>
    /// Either a bundle file path or a Resources path, depending on Bundle.
    /// </summary>
    public string Path
    {
        get { return path; }
        set { path = value; }
    }
    [Header("[是否使用网络包]")]
    [SerializeField]
    private bool bundle = false;

    public bool Bundle
    {
        get { return bundle; }
        set { bundle = value; }
    }
    [Header("[资源名称]")]
    [SerializeField]
    private string bundleName = string.Empty;

    public string BundleName
    {
        get { return bundleName; }
        set { bundleName = value; }
    }

    /// <summary>
    /// Set by LoadPage after the first successful LoadFromFile and reused afterwards.
    /// </summary>
    [SerializeField]
    private AssetBundle ab;

    public AssetBundle Ab
    {
        get { return ab; }
        set { ab = value; }
    }
}

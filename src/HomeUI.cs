/*
 * Drives the home page: Start wires the title bar, the home buttons and five menu toggles, resets
 * to the home view and starts a chain of server requests. Navigation ends in OnClickToggle, which
 * stores the previous and current index in HomeData and tears down the open child panel.
 * DisplayChildPage then shows the home content, jumps to the editor scene, or loads a prefab
 * bundle and instantiates it under m_ChildPaneUIRoot. The request chain runs from resource
 * categories to staff pages to picture downloads, and each handler finds its request by a counter
 * that advances once per callback. Update pages the picture strip every five seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class HomeUI : Page
{
    //public UI
    [SerializeField]
    private Image Image_Test;
    [SerializeField]
    private Button Button_Choose;
    [SerializeField]
    private Button Button_Order;
    [SerializeField]
    private Button Button_MemberInput;
    [SerializeField]
    private Button Button_MemberManage;
    [SerializeField]
    private Button Panel_VRShow;
    [SerializeField]
    private Button Panel_VIP;
    [SerializeField]
    private Button Panel_Food;
    [SerializeField]
    private GameObject Panel_choosePlayer;
    [SerializeField]
    private Button Button_Design;
    [SerializeField]
    private List<ClientMsg> ClientMsgList = new List<ClientMsg>();
    /// <summary>
    /// Set by the list item toggles built in initPlayerItems, and checked against the client list
    /// size in OnButtonDesign before use.
    /// </summary>
    [SerializeField]
    private int PlayerIndex; //当前选择的新郎新娘
    [SerializeField]
    private RectTransform PictureGroup;
    [SerializeField]
    private Button Panel_MerryFood;
    [SerializeField]
    private Button Panel_Theme;
    [SerializeField]
    private Button Panel_HotelInfo;
    /// <summary>
    /// Init replaces this array with the toggles found under ToggleGroup_MenuList, so the size
    /// given here does not survive Start.
    /// </summary>
    [SerializeField]
    private Toggle[] toggleList = new Toggle[5];
    [SerializeField]
    private ToggleGroup ToggleGroup_MenuList;
    [SerializeField]
    private Homelogic m_homelogic;
    /// <summary>
    /// Shared by the category request and the client page request; both handlers read the result
    /// from this object rather than from their callback argument.
    /// </summary>
    private WwwText wt = new WwwText();

    //数据准备
    private List<WwwText> wtList = new List<WwwText>();
    /// <summary>
    /// Picture requests in the order they were queued, matched to OnHandlePicShow callbacks through
    /// picResultIndex, just as wtList is matched through queryIndex.
    /// </summary>
    private List<WwwImage> wiList = new List<WwwImage>();

    public Transform m_ChildPaneUIRoot;   //子面板
    public Transform m_MainPaneConent; //主面板
    public Transform m_PanelMenu;    //菜单面板
    public UserInfoUI m_UserInfoUI;

    /// <summary>
    /// The entry chosen by DisplayChildPage; OnLoadEnd reads this field, not its argument, when a
    /// bundle finishes loading.
    /// </summary>
    private HomeModelInfo SelectElementInfo;

    /// <summary>
    /// 首页ui实例
    /// </summary>
    private static HomeUI instance;
    public static HomeUI Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    /// <summary>
    /// Init must run before Reset, and Reset needs HomeData.Instance, which HomeData assigns in
    /// Awake. Instance is only set after both, so HomeUI.Instance does not yet refer to this object
    /// while they run.
    /// </summary>
    public override void Start()
    {
        base.Start();
        m_homelogic = GetComponent<Homelogic>();
        Init();
        Reset();
		Instance = this;
        OnGetHotelSourceClassify();
    }
    /// <summary>
    /// Writes three PlayerPrefs keys and reads them back into locals, and runs DataPointManager's
    /// timer around two setResult calls and two getResult reads. It then starts an asynchronous
    /// image download into Image_Test.
    /// </summary>
    private void testLogic()
    {
        //存储
        PlayerPrefs.SetInt("scores", 100);
        PlayerPrefs.SetFloat("times", 12.5f);
        PlayerPrefs.SetString("account", "test111");

        //读取
        int pre_scores = PlayerPrefs.GetInt("scores");
        float pre_time = PlayerPrefs.GetFloat("times");
        string pre_account = PlayerPrefs.GetString("account");

        DataPointManager.Instance.startTimer();

        DataPointManager.Instance.setResult(true);
        DataPointManager.Instance.setResult(false);

        ArrayList list = DataPointManager.Instance.getResult(false);
        int count = list.Count;

        ArrayList a = DataPointManager.Instance.getResult(true);
        int b = a.Count;

        DataPointManager.Instance.stopTimer();
        AsyncImageDownload.GetInstance().SetAsyncImage("http://www.zto.com/imgs/index/business_icon2_2.jpg", Image_Test);
    }
    /// <summary>
    /// Title bar events are hooked only when a TitleUI exists, while m_UserInfoUI is used without a
    /// check and so must be assigned. The choose-player panel starts hidden.
    /// </summary>
    private void Init()
    {
        testLogic();
        if (TitleUI.Instance != null)
        {
            TitleUI.Instance.titleBackClickEvent += OnButtonBack;
            TitleUI.Instance.titleHomeClickEvent += OnButtonHome;
            TitleUI.Instance.titleFreshClickEvent += OnButtonFresh;
        }
        m_UserInfoUI.SetUserInfoClickEvent += OnButtonSetUserInfo;
        Button_Choose.onClick.AddListener(OnButtonChoosePlayer);
        Panel_choosePlayer.SetActive(false);
        Button_Design.onClick.AddListener(OnButtonDesign);

        Button_Order.onClick.AddListener(OnButtonOrder);
        Button_MemberInput.onClick.AddListener(OnButtonMemberInput);
        Button_MemberManage.onClick.AddListener(OnButtonMemberManage);
        Panel_VRShow.onClick.AddListener(OnButtonVRShow);
        Panel_VIP.onClick.AddListener(OnButtonVIP);
        Panel_Food.onClick.AddListener(OnButtonFood);
        Panel_Theme.onClick.AddListener(OnButtonTheme);
        Panel_MerryFood.onClick.AddListener(OnButtonMerryMember);
        Panel_HotelInfo.onClick.AddListener(OnButtonHotelInto);

        // Takes the toggles in hierarchy order. The listeners below index 0 to 4 directly, so the
        // group needs at least five Toggle children, and each Toggle's second child must hold the
        // label Text used for highlighting.
        toggleList = ToggleGroup_MenuList.GetComponentsInChildren<Toggle>();
        //切换事件监听
        toggleList[0].onValueChanged.AddListener((bool value) => { OnClickToggle(HomeModelType.EditorScene, value); });  //Model_Theme
        toggleList[1].onValueChanged.AddListener((bool value) => { OnClickToggle(HomeModelType.VRShow, value); });//Model_VRShoping
        toggleList[2].onValueChanged.AddListener((bool value) => { OnClickToggle(HomeModelType.MerryMember, value); });//Model_MerryMember 
        toggleList[3].onValueChanged.AddListener((bool value) => { OnClickToggle(HomeModelType.MerryFood, value); });//Model_MerryFood
        toggleList[4].onValueChanged.AddListener((bool value) => { OnClickToggle(HomeModelType.VIPShow, value); });//Model_VIPShow
    }

    /// <summary>
    /// With both indices cleared, the Back button leaves for the login scene until another page is
    /// opened.
    /// </summary>
    public void Reset()
    {
        HomeData.Instance.m_CurrentSelectIndex = 0;
        HomeData.Instance.m_LastSelectIndex = 0;
        DisplayHomePage();
    }

    /// <summary>
    /// Does nothing when a toggle turns off. On selection the previous index is only replaced when
    /// the index changes, so refreshing a page keeps the Back target: from 0, choosing 7 gives last
    /// 0 and current 7, and choosing 7 again leaves last at 0.
    /// </summary>
    private void OnClickToggle(HomeModelType modelType, bool value)
    {
        int index = (int)modelType;
        Debug.Log("toggle:" + index);
        if (value)
        {
            if (HomeData.Instance.m_CurrentSelectIndex != index)
            {
                HomeData.Instance.m_LastSelectIndex = HomeData.Instance.m_CurrentSelectIndex;
            }
            HomeData.Instance.m_CurrentSelectIndex = index;
            HideAllHallUI();

            // An index from 1 to 5 highlights menu toggle index-1, so index 3 colours
            // toggleList[2]. Any other index leaves every label grey after HideAllHallUI.
            if (index <= 5 && index > 0)
            {
                toggleList[index - 1].transform.GetChild(1).GetComponent<Text>().color = new Color(
                    250.0f / 255.0f,
                    130.0f / 255.0f,
                    80.0f / 255.0f,
                    1.0f);
            }
            DisplayChildPage();
        }
    }

    /// <summary>
    /// Hides the main and menu panels, destroys the child panel and resets every toggle label to
    /// grey. Only child 0 is removed, and DestroyImmediate empties the slot at once, so a panel
    /// added later in the same call chain does not sit next to the removed one.
    /// </summary>
    public void HideAllHallUI()
    {
        if (m_MainPaneConent)
        {
            m_MainPaneConent.gameObject.SetActive(false);
        }
        if (m_PanelMenu)
        {
            m_PanelMenu.gameObject.SetActive(false);
        }
        if (m_ChildPaneUIRoot.childCount > 0)
        {
            DestroyImmediate(m_ChildPaneUIRoot.GetChild(0).gameObject);
        }
        for (int i = 0; i < toggleList.Length; i++)
        {
            toggleList[i].transform.GetChild(1).GetComponent<Text>().color = new Color(
                50.0f / 255.0f,
                50.0f / 255.0f,
                50.0f / 255.0f,
                1.0f);
        }
    }

    /// <summary>
    /// Does the same bookkeeping as OnClickToggle with index 0, but always shows the main content
    /// directly instead of going through DisplayChildPage.
    /// </summary>
    public void DisplayHomePage()
    {
        if (HomeData.Instance.m_CurrentSelectIndex != 0)
        {
            HomeData.Instance.m_LastSelectIndex = HomeData.Instance.m_CurrentSelectIndex;
        }
        HomeData.Instance.m_CurrentSelectIndex = 0;
        HideAllHallUI();
        if (m_MainPaneConent)
        {
            m_MainPaneConent.gameObject.SetActive(true);
        }
        if (m_PanelMenu)
        {
            m_PanelMenu.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Chooses by the current index: 0 shows the main content, 1 leaves for the editor scene, and
    /// any other index shows the menu panel and looks up the matching entry in HomeData. A bundle
    /// already held in BundleContent is instantiated at once; otherwise it is loaded, and OnLoadEnd
    /// runs when the load ends.
    /// </summary>
    public void DisplayChildPage()
    {
        if (HomeData.Instance.m_CurrentSelectIndex == 0)
        {
            if (m_MainPaneConent)
            {
                m_MainPaneConent.gameObject.SetActive(true);
            }
            if (m_PanelMenu)
            {
                m_PanelMenu.gameObject.SetActive(false);
            }
            return;
        }
        else if (HomeData.Instance.m_CurrentSelectIndex == 1)
        {
            EnterEditorScene();
            return;
        }
        else
        {
            if (m_PanelMenu)
            {
                m_PanelMenu.gameObject.SetActive(true);
            }
            SelectElementInfo = HomeData.Instance.GetElementInfoByIndex(HomeData.Instance.m_CurrentSelectIndex);
            // Unlisted indices stop here, with the menu panel shown and no child panel.
            if (SelectElementInfo == null)
            {
                return;
            }
            if (SelectElementInfo.ElementPrefab.BundleContent == null)
            {
                WwwLoad.LoadBundle(SelectElementInfo.ElementPrefab, null, OnLoadEnd);
            }
            else
            {
                OnLoadEnd(null);
            }

        }
    }

    /// <summary>
    /// Acts on whatever SelectElementInfo holds when called, so a selection made while a bundle was
    /// loading decides what appears. It does nothing when that entry's load reported an error or
    /// produced no content. SetParent with false keeps the prefab's local layout under the child
    /// root.
    /// </summary>
    private void OnLoadEnd(WwwObject arg0)
    {
        if (SelectElementInfo == null)
        {
            return;
        }
        if (!SelectElementInfo.ElementPrefab.NoneError)
        {
            return;
        }
        if (SelectElementInfo.ElementPrefab.BundleContent != null)
        {
            GameObject menuElement = Instantiate<GameObject>(SelectElementInfo.ElementPrefab.BundleContent);
            menuElement.transform.SetParent(m_ChildPaneUIRoot, false);
        }
    }

    private void OnButtonTheme()
    {
        OnClickToggle(HomeModelType.EditorScene, true);
    }

    /// <summary>
    /// Goes through menu toggle 3 rather than calling OnClickToggle, so the toggle state follows
    /// the page. Clearing isOn first lets the second assignment count as a change whenever the
    /// first one actually turned the toggle off.
    /// </summary>
    private void OnButtonFood()
    {
        toggleList[3].isOn = false;
        toggleList[3].isOn = true;
    }

    /// <summary>
    /// Same as OnButtonFood, for menu toggle 2.
    /// </summary>
    private void OnButtonMerryMember()
    {
        toggleList[2].isOn = false;
        toggleList[2].isOn = true;
    }

    /// <summary>
    /// Opens the toggle 4 page only for users with VipLevel above 0; otherwise it shows a message
    /// box and leaves the selection unchanged.
    /// </summary>
    private void OnButtonVIP()
    {
        if (UserModel.Instance.LoginUserInfo.VipLevel > 0)
        {
            toggleList[4].isOn = false;
            toggleList[4].isOn = true;
        }
        else
        {
            MessageBox.DisplayBox("您还不是Vip会员！");
        }
    }

    /// <summary>
    /// Same as OnButtonFood, for menu toggle 1.
    /// </summary>
    private void OnButtonVRShow()
    {
        toggleList[1].isOn = false;
        toggleList[1].isOn = true;
    }

    private void OnButtonMemberManage()
    {
        OnClickToggle(HomeModelType.ClientInfoManager, true);
    }

    private void OnButtonMemberInput()
    {
        OnClickToggle(HomeModelType.ClientInfoEditor, true);
    }

    private void OnButtonOrder()
    {
        OnClickToggle(HomeModelType.OrderManager, true);
    }

    private void OnButtonChoosePlayer()
    {
        EnterEditorScene();
    }

    /// <summary>
    /// Does nothing when PlayerIndex is not below the client list size, for example when the list
    /// is empty. Otherwise it stores the chosen client in AppConfig before selecting the editor
    /// page.
    /// </summary>
    private void OnButtonDesign()
    {
        if (PlayerIndex < HomeData.Instance.m_ClientMsgList.Count)
        {
            AppConfig.CurrentClienMsg = HomeData.Instance.m_ClientMsgList[PlayerIndex];
            OnClickToggle(HomeModelType.EditorScene, true);
        }


    }

    private void OnButtonHotelInto()
    {
        OnClickToggle(HomeModelType.HotelInfo, true);
    }

    /// <summary>
    /// Unsubscribes from the title bar and user info events before the scene change, so those
    /// publishers keep no handler of this page.
    /// </summary>
    public void EnterEditorScene()
    {
        ClearBindingEvent();
        SceneController.JumpToScene("TDEditor_Marry");
    }

    public void EnterLoginScene()
    {
        ClearBindingEvent();
        SceneController.JumpToScene("Logon");
    }
    /// <summary>
    /// Leaves for the login scene only when both indices are 0. Otherwise it reopens the last page,
    /// which swaps the two indices: last 0 and current 7 become current 0 and last 7, and the next
    /// Back returns to 7.
    /// </summary>
    public void OnButtonBack()
    {
        if (HomeData.Instance.m_LastSelectIndex == 0 && HomeData.Instance.m_CurrentSelectIndex == 0)
        {
            EnterLoginScene();
            return;
        }
        OnClickToggle((HomeModelType)HomeData.Instance.m_LastSelectIndex, true);
    }
    /// <summary>
    /// Reopens the current page, so the child panel is destroyed and created again while the Back
    /// target stays the same.
    /// </summary>
    private void OnButtonFresh()
    {
        OnClickToggle((HomeModelType)HomeData.Instance.m_CurrentSelectIndex, true);
    }
    private void OnButtonHome()
    {
        DisplayHomePage();
    }

    private void OnButtonSetUserInfo()
    {
        OnClickToggle(HomeModelType.UserInfoEditor, true);
    }

    public void ClearBindingEvent()
    {
        if (TitleUI.Instance != null)
        {
            TitleUI.Instance.titleBackClickEvent -= OnButtonBack;
            TitleUI.Instance.titleHomeClickEvent -= OnButtonHome;
            TitleUI.Instance.titleFreshClickEvent -= OnButtonFresh;
        }
        m_UserInfoUI.SetUserInfoClickEvent -= OnButtonSetUserInfo;
    }

    /// <summary>
    /// Builds one list item per client from the hidden template at child 0 of the list container. A
    /// null list only hides the template, leaving earlier items and the Design button as they were.
    /// Old clones are destroyed from the last index down to 1, so the template survives.
    /// </summary>
    private void initPlayerItems(List<ClientMsg> clientMsgList)
    {
        Transform all = Panel_choosePlayer.transform.GetChild(1).GetChild(0).GetChild(0);

        //隐藏模版
        GameObject i0 = all.GetChild(0).gameObject;
        i0.SetActive(false);
        if (clientMsgList == null)
        {
            return;

        }
        //清空之前加载项
        for (int j = all.childCount; j > 1; --j)
        {
            Destroy(all.GetChild(j - 1).gameObject);
        }
        for (int i = 0; i < clientMsgList.Count; ++i)
        {  
            GameObject go =  GameObject.Instantiate(i0,all);
            go.SetActive(true);
            go.transform.Find("Text").GetComponent<Text>().text =
                clientMsgList[i].BrideName + "和" + clientMsgList[i].BridegroomName + "的婚礼"; ;

            go.transform.Find("index").GetComponent<Text>().text = i.ToString();
            
            // The index is written into the item's index Text and parsed back. The listener
            // captures this local, which is fresh on each pass, so each item reports its own
            // position.
            int index = System.Convert.ToInt32(go.transform.Find("index").GetComponent<Text>().text);

            go.transform.Find("Toggle").GetComponent<Toggle>().onValueChanged.AddListener((bool value) => { OnToggleValueChanged(index, value); });
            // Items after the first start unchecked; the first keeps the template's toggle state.
            if (i > 0)
            {
                go.transform.Find("Toggle").GetComponent<Toggle>().isOn = false;
            }

        }

        // Design can only be pressed when there is at least one client to pick.
        if(clientMsgList.Count == 0)
        {
            Button_Design.interactable = false;
        }
        else
        {
            Button_Design.interactable = true;
        }
    }

    /// <summary>
    /// Only a toggle turning on changes PlayerIndex, so turning one off keeps the last choice.
    /// </summary>
    private void OnToggleValueChanged(int i, bool value)
    {
        if (value)
        {
            PlayerIndex = i;
            Debug.Log(PlayerIndex);
        }

    }
    //获取酒店的资源分类
    private void OnGetHotelSourceClassify()
    {

        // Posts an empty form; OnHandleHotelSourceClassify reads the reply from the shared wt.
        WWWForm f = new WWWForm();

        wt.SourceUrl = WebPath.HotelSourceClassifyInfo();

        WwwUpload.Post(wt, f, null, OnHandleHotelSourceClassify, true, true);

    }

    /// <summary>
    /// Each category in a successful reply is appended to HomeData.m_SourceClassifyList, and only
    /// then are the theme request and the three staff queries sent, because OnQueryHotelStaff looks
    /// up its category Id in that list. An empty or failed reply sends nothing further.
    /// </summary>
    private void OnHandleHotelSourceClassify(WwwObject wo)
    {
        if (wt.NoneError)
        {
            HotelSourceAnalysis hotelSN = JsonAnalysis.FromJson<HotelSourceAnalysis>(wt.TextContent);
            if (hotelSN.Success())
            {
                if (hotelSN.Data.Count > 0)
                {
                    for (int i = 0; i < hotelSN.Data.Count; i++)
                    {
                        HotelSourceClassify item = new HotelSourceClassify();
                        item.Id = hotelSN.Data[i].Id;
                        item.Name = hotelSN.Data[i].Name;
                        Debug.Log(item.Name);
                        item.ParentId = hotelSN.Data[i].ParentId;
                        item.Account = hotelSN.Data[i].Account;

                        HomeData.Instance.m_SourceClassifyList.Add(item);
                    }

                    //请求主题信息
                    OnGetThemeMsg();

                    //显示婚礼服务人员信息
                    OnQueryHotelStaff("化妆师", 1);
                    OnQueryHotelStaff("司仪", 1);
                    OnQueryHotelStaff("摄影师", 1);
                }
            }

        }
        else
        {
            Debug.Log("获取酒店资源分类操作失败");
        }
    }

    /// <summary>
    /// Finds the category Id by exact name match, keeping the last match if names repeat. With no
    /// match it logs and returns before touching wtList, so wtList gains an entry only for requests
    /// that are queued. With pageNo 1 and the default size, the query ends in
    /// pageNo=1&amp;pageSize=8&amp;classifyId= followed by the Id.
    /// </summary>
    private void OnQueryHotelStaff(string name, int pageNo, int pageSize = 8)
    {
        string ClassifyID = null;
        for (int i = 0; i < HomeData.Instance.m_SourceClassifyList.Count; i++)
        {
            if (name == HomeData.Instance.m_SourceClassifyList[i].Name)
            {
                ClassifyID = HomeData.Instance.m_SourceClassifyList[i].Id;
            }
        }
        if (string.IsNullOrEmpty(ClassifyID))
        {
            Debug.Log("没有找到对应的资源分类ID");
            return;
        }

        WwwText wt = new WwwText();
        wtList.Add(wt);
        wt.SourceUrl = WebPath.HotelSourcePageInfo() + "?token=" + UserModel.Instance.LoginUserInfo.Token +
            "&pageNo=" + pageNo + "&pageSize=" + pageSize + "&classifyId=" + ClassifyID;

        WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wt, null, null, OnHandleQueryHotelStaff, false);

    }

    /// <summary>
    /// Counters that pair callbacks with requests. queryIndex is the next wtList entry,
    /// picResultIndex the next wiList entry, and staffHeaderIndex the next free slot in the staff
    /// image grid.
    /// </summary>
    private int staffHeaderIndex = 0;
    private int picResultIndex = 0;
    private int queryIndex = 0;
    /// <summary>
    /// Ignores its argument and reads wtList[queryIndex], so it relies on replies arriving in the
    /// order the requests were queued. queryIndex advances on every path, including failures. Only
    /// the first picture of the first record in the page is requested.
    /// </summary>
    private void OnHandleQueryHotelStaff(WwwObject wo)
    {
        if (wtList[queryIndex].NoneError)
        {
            HotelSourcePageAnalysis hotelSourcePage = JsonAnalysis.FromJson<HotelSourcePageAnalysis>(wtList[queryIndex].TextContent);
            if (hotelSourcePage.Success())
            {
                //获取身份信息
                if (hotelSourcePage.Data != null && hotelSourcePage.Data.Data.Count > 0)
                {
                    if (!string.IsNullOrEmpty(hotelSourcePage.Data.Data[0].Pictures))
                    {
                        //图片处理
                        string[] pics = hotelSourcePage.Data.Data[0].Pictures.Split(',');
                        if (!string.IsNullOrEmpty(pics[0]))
                        {
                            OnSendPicRequest(pics[0]);
                        }
                    }
                }

            }
            else
            {
                // A lost token shows a message whose callback is Common.EnterLogon; other failures
                // show the server's message.
                if (WwwCode.IsTokenLose(hotelSourcePage.Code))
                {
                    string name = "token失效,请重新登录";
                    MessageBox.DisplayBox(name, Common.EnterLogon);
                }
                else
                {
                    MessageBox.DisplayBox(hotelSourcePage.Message);
                }
            }
        }else
        {
            Debug.Log("婚庆人员页面请求失败");
        }
        queryIndex++;
    }

    private void OnSendPicRequest(string imagePath)
    {
        WwwImage wi = new WwwImage();
        wiList.Add(wi);
        wi.SourceUrl = imagePath;
        WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wi, null, null, OnHandlePicShow, false);
    }

    /// <summary>
    /// picResultIndex advances on every callback, but staffHeaderIndex only on success, so loaded
    /// pictures fill the grid slots without gaps. If the first picture fails and the second loads,
    /// the second goes into slot 0. The grid is found at Panel_Waiter/Image_Grid under the main
    /// content.
    /// </summary>
    private void OnHandlePicShow(WwwObject wo)
    {

        WwwImage current = wiList[picResultIndex++];
        if (current.NoneError)
        {
            m_MainPaneConent.Find("Panel_Waiter").Find("Image_Grid").
                GetChild(staffHeaderIndex).GetComponent<RawImage>().texture = current.ImageContent;
            staffHeaderIndex++;
        }
        else
        {
            Debug.Log("图片加载失败");
        }

    }

    private void OnGetThemeMsg()
    {
    }
    //客户页面请求
    private void SendClientPageListRequest()
    {

        WWWForm f = new WWWForm();

        wt.SourceUrl = WebPath.ClientPageListRequest();

        WwwUpload.Post(wt, f, null, OnHandleClientMsgList, true, true);

    }

    /// <summary>
    /// Replaces HomeData's client list with the reply's page data and rebuilds the chooser items
    /// from it; a failed request leaves the list as it was.
    /// </summary>
    private void OnHandleClientMsgList(WwwObject wo)
    {

        if (wt.NoneError)
        {
            Debug.Log(wt.TextContent);
            ClientMsgPageAnalysis clp = JsonAnalysis.FromJson<ClientMsgPageAnalysis>(wt.TextContent);
            if (clp != null && clp.Success())
            {
                HomeData.Instance.m_ClientMsgList = clp.Data.Data;
                initPlayerItems(HomeData.Instance.m_ClientMsgList);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }


    }

    /// <summary>
    /// timer counts up to the five-second paging interval; PosX is the strip's target x and is only
    /// ever 0 or negative.
    /// </summary>
    float timer = 0;
    int PosX = 0;
    /// <summary>
    /// Every five seconds the strip moves 1111 units left. Once the target passes the strip width,
    /// the strip slides a further 555.5 left, jumps to +555.5 and slides back to 0, and PosX
    /// restarts at 0. With a width of 3000, the targets go -1111, then -2222, then -3333, which
    /// exceeds 3000, so the wrap sequence runs.
    /// </summary>
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 5)
        {
            timer = 0;
            PosX -= 1111;
            if (-PosX > PictureGroup.sizeDelta.x)
            {
                Sequence mySequence = DOTween.Sequence();
                mySequence.Insert(0, PictureGroup.DOLocalMoveX(PosX - 555.5f, 0.25f));
                mySequence.Insert(0.25f, PictureGroup.DOLocalMoveX(555.5f, 0));
                mySequence.Insert(0.26f, PictureGroup.DOLocalMoveX(0, 0.15f));
                PosX = 0;
            }
            else
            {
                PictureGroup.DOLocalMoveX(PosX, 0.5f);
            }
        }
    }
}

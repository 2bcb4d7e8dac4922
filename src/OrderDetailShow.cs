/*
 * Fills an order detail view. The order and hotel panels come straight from the OrderInfo passed
 * to Init and from AppConfig.HotelInfo, while the client, theme and model panels are filled by a
 * chain of server calls. Init posts the client query. OnQueryEnd shows the client and posts the
 * theme query. OnQueryThemeEnd stores the theme, starts downloading its theme file and shows its
 * name, description and image. The parsed file then becomes ThemeData.Instance and its object list
 * is rendered as model items. The edit button hands order, client and theme to the editor through
 * static fields, and OnClose hides the view and destroys the model items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OrderDetailShow : MonoBehaviour
{
    OrderInfo m_OrderInfo;
    /// <summary>
    /// Filled only from the client query response, so it is null until that request succeeds.
    /// </summary>
    ClientMsg m_OrderClientInfo;

    public Button m_EditorOrder;
    public Button m_SumbitOrder;
    /// <summary>
    /// Replaced by the theme query response; OnButtonEditorClick passes it on as
    /// StageRuntimeData.ThemeActiveInfo.
    /// </summary>
    [SerializeField]
    ThemeInfo m_OrderThemeInfo;

    public GameObject PanelOrderInfo;
    Text orderID;
    Text orderCreateTime;
    Text orderPrice;
    Text orderSalesStaff;

    public GameObject PanelClientInfo;
    Text clientManname;
    Text clientWomanname;
    Text clientManphone;
    Text clientWomanphone;
    Text clientDesknum;
    Text clientWeddingTime;
    Text clientHallname;

    public GameObject PanelHotelInfo;
    Text hotelName;
    Text hotelPhone;
    Text hotelAddress;
    Text hotelDescription;


    public GameObject PanelThemeInfo;
    Text themeName;
    Text themeDescription;
    RawImage themeImage;

    public GameObject PanelModelInfo;
    GameObject ModelPrefabItem;
    GameObject ModelItemParent;
    /// <summary>
    /// Later pointed at the loaded theme's TotalObjectList, so it then refers to that list rather
    /// than to this instance.
    /// </summary>
    List<EObject> modelList = new List<EObject>();
    /// <summary>
    /// Created only in Awake and only when PanelModelInfo is assigned; OnClose iterates it.
    /// </summary>
    List<GameObject> modelObjList;

    /// <summary>
    /// Shared by the client, theme and model queries and by the theme file download. Each request
    /// resets or replaces it, and every callback reads its result from it, so these requests must
    /// not overlap. The callback chain from Init runs them strictly one after another.
    /// </summary>
    WwwText wt = new WwwText();
    /// <summary>
    /// Kept separate so that submitting does not overwrite the response a query callback is about
    /// to read from wt.
    /// </summary>
    WwwText submitWt = new WwwText();

    private void Awake()
    {
        // Every panel is optional and its Text lookups happen only when it is assigned.
        // ShowClientInfo and ShowThemeInfo write to their fields without this check, so those two
        // panels must be assigned.
        if (PanelOrderInfo)
        {
            orderID = PanelOrderInfo.transform.GetChildComponent<Text>("id");
            orderCreateTime = PanelOrderInfo.transform.GetChildComponent<Text>("time");
            orderPrice = PanelOrderInfo.transform.GetChildComponent<Text>("price");
            orderSalesStaff = PanelOrderInfo.transform.GetChildComponent<Text>("SalesStaff");
        }

        if (PanelClientInfo)
        {
            clientManname = PanelClientInfo.transform.GetChildComponent<Text>("manname");
            clientWomanname = PanelClientInfo.transform.GetChildComponent<Text>("womanname");
            clientManphone = PanelClientInfo.transform.GetChildComponent<Text>("manphone");
            clientWomanphone = PanelClientInfo.transform.GetChildComponent<Text>("womanphone");
            clientDesknum = PanelClientInfo.transform.GetChildComponent<Text>("desknum");
            clientWeddingTime = PanelClientInfo.transform.GetChildComponent<Text>("WeddingTime");
            clientHallname = PanelClientInfo.transform.GetChildComponent<Text>("hallname");
        }

        if (PanelHotelInfo)
        {
            hotelName = PanelHotelInfo.transform.GetChildComponent<Text>("name");
            hotelPhone = PanelHotelInfo.transform.GetChildComponent<Text>("phone");
            hotelAddress = PanelHotelInfo.transform.GetChildComponent<Text>("address");
            hotelDescription = PanelHotelInfo.transform.GetChildComponent<Text>("Description");
        }

        if (PanelThemeInfo)
        {
            themeName = PanelThemeInfo.transform.GetChildComponent<Text>("themename");
            themeDescription = PanelThemeInfo.transform.GetChildComponent<Text>("Description");
            themeImage = PanelThemeInfo.transform.GetChildComponent<RawImage>("themeImage");
        }

        if (PanelModelInfo)
        {
            ModelPrefabItem = PanelModelInfo.transform.GetChild("ModelItem").gameObject;
            // The template is hidden so it never shows itself. Clones inherit the inactive state
            // until OrderDetailModelShow.Display activates them.
            ModelPrefabItem.SetActive(false);
            ModelItemParent = PanelModelInfo.transform.GetChild("ModelContent").gameObject;
            modelList = new List<EObject>();
            modelObjList = new List<GameObject>();
        }
    }
    // Use this for initialization
    void Start()
    {
        m_EditorOrder.onClick.AddListener(OnButtonEditorClick);
        m_SumbitOrder.onClick.AddListener(OnButtonSumbitClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The order and hotel panels are filled at once from local data. Client, theme and model data
    /// arrive later through the callbacks.
    /// </summary>
    public void Init(OrderInfo orderInfo)
    {
        m_OrderInfo = orderInfo;
        ShowOrderInfo();
        ShowHotelInfo();
        OnQueryClientByOrderID();
    }

    void ShowClientInfo()
    {
        clientManname.text = "新郎：" + m_OrderClientInfo.BrideName;
        clientWomanname.text = "新娘：" + m_OrderClientInfo.BridegroomName;
        clientManphone.text = "联系方式：" + m_OrderClientInfo.BrideMobileNumber;
        clientWomanphone.text = "联系方式：" + m_OrderClientInfo.BridegroomMobileNumber;
        clientDesknum.text = "宴会桌数：" + m_OrderClientInfo.Tables + "数";
        clientWeddingTime.text = "婚礼时间：" + m_OrderClientInfo.WeddingTime;
        clientHallname.text = "宴会大厅：" + m_OrderClientInfo.Lobby;
    }

    void ShowOrderInfo()
    {
        if (PanelOrderInfo)
        {
            orderID.text = "订单编号：" + m_OrderInfo.OrderNumber;
            orderCreateTime.text = "创建时间：" + m_OrderInfo.CreateTime;
            orderPrice.text = "婚庆费用：" + m_OrderInfo.OrderPrice;
            orderSalesStaff.text = "销售人员：" + m_OrderInfo.SalesStaff;
        }
    }

    void ShowHotelInfo()
    {
        if (PanelHotelInfo)
        {
            hotelName.text = "酒店名称：" + AppConfig.HotelInfo.Name;
            hotelPhone.text = "联系电话：" + AppConfig.HotelInfo.PhoneNumber;
            hotelAddress.text = "酒店地址：" + AppConfig.HotelInfo.Address;
            hotelDescription.text = "酒店描述：" + AppConfig.HotelInfo.Description;
        }
    }

    /// <summary>
    /// The downloaded texture is cached on the ThemeInfo's Image, so a theme already loaded once is
    /// shown without a new download. Otherwise the Thumbnail URL is fetched and OnLoadImageEnd sets
    /// the texture.
    /// </summary>
    void ShowThemeInfo()
    {
        themeName.text = "主题名称：" + m_OrderThemeInfo.Name;
        themeDescription.text = "主题描述：" + m_OrderThemeInfo.Description;
        if(m_OrderThemeInfo.Image.ImageContent != null)
        {
            themeImage.texture = m_OrderThemeInfo.Image.ImageContent;
        }
        else
        {
            m_OrderThemeInfo.Image.SourceUrl = m_OrderThemeInfo.Thumbnail;
            WwwLoad.LoadImage(m_OrderThemeInfo.Image, null, OnLoadImageEnd, false);
        }

    }

    void ShowModelInfo()
    {
        if (PanelModelInfo && modelList != null)
        {
            for (int i = 0; i < modelList.Count; i++)
            {
                // Instantiated without a parent, then attached with worldPositionStays false so
                // each clone keeps the template's local layout inside ModelContent.
                GameObject item = GameObject.Instantiate(ModelPrefabItem);
                item.transform.SetParent(ModelItemParent.transform, false);
                item.GetComponent<OrderDetailModelShow>().Display(modelList[i]);
                // Recorded so OnClose can destroy every clone made here.
                modelObjList.Add(item);
            }
        }
    }

    /// <summary>
    /// The texture is set to null on a load error or an empty result, so an image left over from a
    /// previous order is cleared.
    /// </summary>
    void OnLoadImageEnd(WwwObject arg0)
    {
        if(m_OrderThemeInfo.Image.NoneError)
        {
            if (m_OrderThemeInfo.Image.ImageContent != null)
            {
                themeImage.texture = m_OrderThemeInfo.Image.ImageContent;
            }
            else
            {
                themeImage.texture = null;
            }
        }
        else
        {
            themeImage.texture = null;
        }

    }
    //手动关闭订单
    public void OnClose()
    {
        // Hides the view first, then destroys the clones at once rather than at frame end, so a
        // reopened view starts with no model items. Finally it releases the current theme's
        // objects.
        gameObject.SetActive(false);
        for(int i = 0;i<modelObjList.Count;i++)
        {
            DestroyImmediate(modelObjList[i]);
        }
        modelObjList.Clear();
        if(modelList!=null)
        {
            modelList.Clear();
        }
        //主题清空
        ThemeData.Instance.ThemeResources.RemoveAllEObject();
    }


    void OnButtonEditorClick()
    {
        // The static fields are written after EnterEditorScene returns, so anything that reads
        // them during that call still sees the previous order.
        HomeUI.Instance.EnterEditorScene();
        AppConfig.CurrentClienMsg = m_OrderClientInfo;
        AppConfig.CurrentOrderInfo = m_OrderInfo;
        StageRuntimeData.ThemeActiveInfo = m_OrderThemeInfo;
    }

    void OnQueryOrderModelByOrderID()
    {
        WWWForm wf = new WWWForm();
        wf.AddField("orderNumber", m_OrderInfo.OrderNumber);
        wt.Dispose();
        wt.SourceUrl = WebPath.GetModelInfoByOrderIDPath();
        WwwUpload.Post(wt, wf, null, OnQueryOrderModelEnd, true, true);
    }

    void OnQueryOrderModelEnd(WwwObject arg0)
    {
        if (wt.NoneError)
        {
            DefaultAnalysis defaultAnalysis = JsonAnalysis.FromJson<DefaultAnalysis>(wt.TextContent);
            if (defaultAnalysis.Code == "200")
            {
                ResourcesAnalysis resourcesAnalysis = JsonAnalysis.FromJson<ResourcesAnalysis>(wt.TextContent);
                Debug.Log("订单模型信息:" + wt.TextContent);
                if (resourcesAnalysis.Data != null)
                {
                    modelList.Clear();
                    ShowModelInfo();
                }
            }
            else if (WwwCode.IsTokenLose(defaultAnalysis.Code))
            {
                string str = "token失效,请重新登录";
                MessageBox.DisplayBox(str, Common.EnterLogon);


            }
            else
            {
                MessageBox.DisplayBox(defaultAnalysis.Message);
            }
        }

    }

    void OnQueryThemeByOrderID()
    {
        WWWForm wf = new WWWForm();
        wf.AddField("orderNumber", m_OrderInfo.OrderNumber);
        wt.Dispose();
        wt.SourceUrl = WebPath.GetThemeByOrderIDPath();
        WwwUpload.Post(wt, wf, null, OnQueryThemeEnd, true, true);
    }

    void OnQueryThemeEnd(WwwObject arg0)
    {
        
        if (wt.NoneError)
        {
            // Each reply is parsed twice: first as DefaultAnalysis to read Code, and on "200"
            // again into the specific response type. A token-loss code shows a message whose
            // button leads to Common.EnterLogon, any other code shows the server's message, and a
            // transport error shows nothing.
            DefaultAnalysis defaultAnalysis = JsonAnalysis.FromJson<DefaultAnalysis>(wt.TextContent);
            if (defaultAnalysis.Code == "200")
            {
                OrderThemeInfoAnalysis orderThemeInfoAnalysis = JsonAnalysis.FromJson<OrderThemeInfoAnalysis>(wt.TextContent);
                // LoadThemeObjects swaps wt for a new instance, while ShowThemeInfo loads through
                // the theme's own Image object, so the two downloads do not share a request
                // object.
                m_OrderThemeInfo = orderThemeInfoAnalysis.Data;
                LoadThemeObjects(m_OrderThemeInfo);
                ShowThemeInfo();
            }
            else if (WwwCode.IsTokenLose(defaultAnalysis.Code))
            {
                string str = "token失效,请重新登录";
                MessageBox.DisplayBox(str, Common.EnterLogon);


            }
            else
            {
                MessageBox.DisplayBox(defaultAnalysis.Message);
            }
        }

    }

    /// <summary>
    /// 根据订单编号查询订单请求
    /// </summary>
    void OnQueryClientByOrderID()
    {
        WWWForm wf = new WWWForm();
        // The form field orderNumber carries the order's number; the theme and model queries send
        // the same field.
        wf.AddField("orderNumber", m_OrderInfo.OrderNumber);
        wt.Dispose();
        wt.SourceUrl = WebPath.GetClientByOrderIDPath();
        WwwUpload.Post(wt, wf, null, OnQueryEnd, true, true);
    }

    void OnQueryEnd(WwwObject arg0)
    {
        if (wt.NoneError)
        {
            DefaultAnalysis defaultAnalysis = JsonAnalysis.FromJson<DefaultAnalysis>(wt.TextContent);
            if (defaultAnalysis.Code == "200")
            {
                OrderClientInfoAnalysis orderClientInfoAnalysis = JsonAnalysis.FromJson<OrderClientInfoAnalysis>(wt.TextContent);
                m_OrderClientInfo = orderClientInfoAnalysis.Data;
                ShowClientInfo();
            }
            else if (WwwCode.IsTokenLose(defaultAnalysis.Code))
            {
                string str = "token失效,请重新登录";
                MessageBox.DisplayBox(str, Common.EnterLogon);


            }
            else
            {
                MessageBox.DisplayBox(defaultAnalysis.Message);
            }
        }
        // Runs after every client response, including failed ones, so the theme query always
        // follows the client query.
        OnQueryThemeByOrderID();
    }

    void OnButtonSumbitClick()
    {
        WWWForm wf = new WWWForm();
        // Only the order number is posted; the result goes to submitWt and is handled in
        // OnSumbitEnd.
        wf.AddField("OrderNum", m_OrderInfo.OrderNumber);
        submitWt.Dispose();
        submitWt.SourceUrl = WebPath.GetAddOrderInfoPath();
        WwwUpload.Post(submitWt, wf, null, OnSumbitEnd, true, true);
    }

    void OnSumbitEnd(WwwObject arg0)
    {
        if (submitWt.NoneError)
        {
            DefaultAnalysis defaultAnalysis = JsonAnalysis.FromJson<DefaultAnalysis>(submitWt.TextContent);
            if (defaultAnalysis.Code == "200")
            {
                // On success the server's message is shown too, so the user always gets feedback
                // from a completed submit.
                MessageBox.DisplayBox(defaultAnalysis.Message);
            }
            else if (WwwCode.IsTokenLose(defaultAnalysis.Code))
            {
                string str = "token失效,请重新登录";
                MessageBox.DisplayBox(str, Common.EnterLogon);


            }
            else
            {
                MessageBox.DisplayBox(defaultAnalysis.Message);
            }
        }
    }

    /// <summary>
    /// 开始异步加载
    /// </summary>
    /// <param name="theme">加载完后要设置的Theme</param>
    public void LoadThemeObjects(ThemeInfo theme)
    {
        // Without a theme file path nothing is downloaded, and the model panel stays empty.
        if (string.IsNullOrEmpty(theme.Path))
        {
            MessageBox.DisplayBox("主题为空，加载失败!");
            return;
        }
        // A fresh object is used instead of Dispose, because the theme query's reply has already
        // been read from the previous one.
        wt = new WwwText();
        wt.SourceUrl = theme.Path;
        WwwLoad.LoadText(wt, null, OnLoadThemeObjectEnd);

    }
    /// <summary>
    /// 成功回调
    /// </summary>
    /// <param name="arg0"></param>
    void OnLoadThemeObjectEnd(WwwObject arg0)
    {
        if (wt.NoneError)
        {
            StartCoroutine(LoadThemeObjectsAnysc(wt.TextContent));
        }
    }

    /// <summary>
    /// 携程加载完成json之后的逻辑
    /// </summary>
    /// <param name="tex"></param>
    /// <returns></returns>
    IEnumerator LoadThemeObjectsAnysc(string tex)
    {

        // The body has no yield return, so StartCoroutine runs it to the end in the same call.
        ThemeData themedata = null;
        if (tex != null)
        {


            try
            {
                themedata = JsonAnalysis.FromJson<ThemeData>(tex);
            }
            catch (System.Exception exception)
            {
                Debug.Log(exception);
                MessageBox.DisplayBox("主题数据读取失败，已取消！");
                // Ends on a parse error before anything is replaced, so the previous
                // ThemeData.Instance stays in place.
                yield break;
            }
        }
        else
        {
            MessageBox.DisplayBox("主题数据读取失败，已取消！");
            yield break;
        }
        // The old theme's objects are released before the singleton is replaced, so they are not
        // left behind when the new theme takes over.
        ThemeData.Instance.ThemeResources.RemoveAllEObject();
        ThemeData.Instance = themedata;
        modelList = ThemeData.Instance.ThemeResources.TotalObjectList;
        // ShowModelInfo creates one item for each object in the new theme's list.
        ShowModelInfo();
    }
}

/*
 * Holds the home screen's shared data as a scene singleton: a table of child panels keyed by an
 * integer index, the current and previous selection, and lists that HomeUI fills from server
 * replies. Awake publishes the instance and Start fills the panel table, so the table is empty
 * until Start has run. HomeUI reads and writes the two selection indices on every navigation step.
 * It calls GetElementInfoByIndex to find which prefab bundle to load for a selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeData : MonoBehaviour
{ 
    /// <summary>
    /// Assigned in Awake; HomeUI reads it from its own Start and from every navigation handler.
    /// </summary>
    public static HomeData Instance;
    public List<HomeModelInfo> m_ElementList = new List<HomeModelInfo>();
	/// <summary>
	/// Index of the page on screen. 0 is the home page and 1 makes HomeUI jump to the editor scene,
	/// so neither has an entry in m_ElementList.
	/// </summary>
	public int m_CurrentSelectIndex;
    /// <summary>
    /// Previous distinct selection and the target of the title bar's Back button; HomeUI only
    /// overwrites it when the current index actually changes.
    /// </summary>
    public int m_LastSelectIndex;
    /// <summary>
    /// HomeUI appends one entry for each category in the server reply, then looks categories up
    /// here by name to get their Id.
    /// </summary>
    public List<HotelSourceClassify> m_SourceClassifyList = new List<HotelSourceClassify>();
    /// <summary>
    /// HomeUI replaces this wholesale when a client page reply arrives and picks one entry by its
    /// PlayerIndex.
    /// </summary>
    public List<ClientMsg> m_ClientMsgList = new List<ClientMsg>();
    private void Awake()
    {
        Instance = this;
    }

    void Start () {
        Init();
	}

    /// <summary>
    /// Rebuilds the table from scratch. Each entry pairs an index with a prefab name, and its
    /// bundle URL comes from ResourcesPath.GetGameObjectPath with the "UI" folder argument. The
    /// order within the list does not matter because lookups go by Index.
    /// </summary>
    private void Init()
    {
        m_ElementList.Clear();
        HomeModelInfo info = new HomeModelInfo();
        info.Index = 9;
        info.Name = "Panel_ClientMsgManage";
        info.ElementPrefab.Name = "Panel_ClientMsgManage";
        info.ElementPrefab.SourceUrl = ResourcesPath.GetGameObjectPath(info.ElementPrefab.Name, "UI");
        m_ElementList.Add(info);

        HomeModelInfo ClientMsgEnterInfo = new HomeModelInfo();
        ClientMsgEnterInfo.Index = 8;
        ClientMsgEnterInfo.Name = "Panel_ClientMsgEnter";
        ClientMsgEnterInfo.ElementPrefab.Name = "Panel_ClientMsgEnter";
        ClientMsgEnterInfo.ElementPrefab.SourceUrl = ResourcesPath.GetGameObjectPath(ClientMsgEnterInfo.ElementPrefab.Name, "UI");
        m_ElementList.Add(ClientMsgEnterInfo);

        HomeModelInfo UserInfoEditorInfo = new HomeModelInfo();
        UserInfoEditorInfo.Index = 10;
        UserInfoEditorInfo.Name = "Panel_AccountSetting";
        UserInfoEditorInfo.ElementPrefab.Name = "Panel_AccountSetting";
        UserInfoEditorInfo.ElementPrefab.SourceUrl = ResourcesPath.GetGameObjectPath(UserInfoEditorInfo.ElementPrefab.Name, "UI");
        m_ElementList.Add(UserInfoEditorInfo);

        HomeModelInfo orderManageInfo = new HomeModelInfo();
        orderManageInfo.Index = 7;
        orderManageInfo.Name = "Panel_OrderManage";
        orderManageInfo.ElementPrefab.Name = "Panel_OrderManage";
        orderManageInfo.ElementPrefab.SourceUrl = ResourcesPath.GetGameObjectPath(orderManageInfo.ElementPrefab.Name, "UI");
        m_ElementList.Add(orderManageInfo);

        HomeModelInfo staffManageInfo = new HomeModelInfo();
        staffManageInfo.Index = 3;
        staffManageInfo.Name = "Panel_StaffManage";
        staffManageInfo.ElementPrefab.Name = "Panel_StaffManage";
        staffManageInfo.ElementPrefab.SourceUrl = ResourcesPath.GetGameObjectPath(staffManageInfo.ElementPrefab.Name, "UI");
        m_ElementList.Add(staffManageInfo);

        HomeModelInfo foodControlInfo = new HomeModelInfo();
        foodControlInfo.Index = 4;
        foodControlInfo.Name = "PanelFoodControl";
        foodControlInfo.ElementPrefab.Name = "PanelFoodControl";
        foodControlInfo.ElementPrefab.SourceUrl = ResourcesPath.GetGameObjectPath(foodControlInfo.ElementPrefab.Name, "UI");
        m_ElementList.Add(foodControlInfo);

        HomeModelInfo hotelInfo = new HomeModelInfo();
        hotelInfo.Index = 6;
        hotelInfo.Name = "Hotel";
        hotelInfo.ElementPrefab.Name = "Hotel";
        hotelInfo.ElementPrefab.SourceUrl = ResourcesPath.GetGameObjectPath(hotelInfo.ElementPrefab.Name, "UI");
        m_ElementList.Add(hotelInfo);

        HomeModelInfo vRMode = new HomeModelInfo();
        vRMode.Index = 2;
        vRMode.Name = "Panel_VRShow";
        vRMode.ElementPrefab.Name = "Panel_VRShow";
        vRMode.ElementPrefab.SourceUrl = ResourcesPath.GetGameObjectPath(vRMode.ElementPrefab.Name, "UI");
        m_ElementList.Add(vRMode);

        // Index 5 reuses the prefab name of index 2, so both selections load the same panel.
        HomeModelInfo iVipmod = new HomeModelInfo();
        iVipmod.Index = 5;
        iVipmod.Name = "Panel_VRShow";
        iVipmod.ElementPrefab.Name = "Panel_VRShow";
        iVipmod.ElementPrefab.SourceUrl = ResourcesPath.GetGameObjectPath(iVipmod.ElementPrefab.Name, "UI");
        m_ElementList.Add(iVipmod);
    }

    /// <summary>
    /// Linear search that returns the first entry whose Index matches. It returns null when none
    /// does, for example for 0, 1 or any unlisted value, and HomeUI then shows no child panel.
    /// </summary>
    public HomeModelInfo GetElementInfoByIndex(int index)
    {
        HomeModelInfo info = null;
        for (int i = 0; i < m_ElementList.Count; i++)
        {
            if (m_ElementList[i].Index == index)
            {
                info = m_ElementList[i];
                break;
            }
        }
        return info;
    }

    void Update () {
	
	}
}

/*
 * Drives a client list screen. It requests pages of client records from the server, turns each
 * record into a ClientInfo row for ClientMsgView, and swaps panels to show one client's details or
 * order sheet when a row's buttons are clicked. The server does the paging, seven rows per
 * request, and PagingView reports which page number to fetch. A keyword search instead fetches
 * every match as one page. Both handlers replace clientMsgList before refilling the view, so each
 * row's Index points into the list it was built from.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Display data for one list row. The Index it inherits from ScrollItemInfo is set to the row's
/// position in clientMsgList, and that is how a click is mapped back to the full record.
/// </summary>
[Serializable]
public class ClientInfo : ScrollItemInfo
{
   
    [SerializeField]
    private string customerName;
    [SerializeField]
    private string mobileNumber;
    [SerializeField]
    private string bridegroomName;
    [SerializeField]
    private string brideName;
    public string CustomerName { get { return customerName; } set { customerName = value; } }
    public string MobileNumber { get { return mobileNumber; } set { mobileNumber = value; } }
    public string BridegroomName { get { return bridegroomName; } set { bridegroomName = value; } }
    public string BrideName { get { return brideName; } set { brideName = value; } }
}
public class ClientMsgManage: MonoBehaviour{
    private PagingView pageView;
    /// <summary>
    /// Full records of the rows now shown. Each successful list or search response replaces it, and
    /// the click handlers index it by the row number that ClientMsgView passes back.
    /// </summary>
    private List<ClientMsg> clientMsgList = new List<ClientMsg>();
    /// <summary>
    /// Paging state handed to PagingView. TotalCount is kept from the last page-list response and
    /// reused as the search page size.
    /// </summary>
    private PageAttribute pa = new PageAttribute();
    public ClientMsgView clientMsgView;
    /// <summary>
    /// One request object shared by the list and search requests. Their handlers read the result
    /// from this field rather than from the callback argument.
    /// </summary>
    private WwwText wt = new WwwText();
	// Use this for initialization
	void Start () {
        InitPageView();
        InitPageClientMsg();
        InitOrderForm();
        // Row clicks arrive as row indexes, and the handlers look each one up in clientMsgList.
        clientMsgView.OnClickClientMsgEvent.AddListener(OnClickClientMsg);
        clientMsgView.OnClickDinDanEvent.AddListener(OnClickOrderForm);
    }
    private void InitPageView()
    {
        pageView = transform.GetChildComponent<PagingView>("PagingView");
        // Each page change from the pager fetches that page from the server, passing the number
        // straight through as pageNo.
        pageView.OnValueChanged.AddListener(SendClientPageListRequest);
        transform.GetChildComponent<Button>("SearchBtn").onClick.AddListener(OnClickSearch);
        transform.GetChildComponent<Button>("CancelBtn").onClick.AddListener(OnClickCancel);
        // The cancel button is visible only while search results are shown. OnHandleSearch turns
        // it on, and OnClickCancel reloads page 1 and hides it again.
        transform.GetChildComponent<Button>("CancelBtn").gameObject.SetActive(false);
        SendClientPageListRequest(1);
    }

    private void OnClickCancel()
    {
        SendClientPageListRequest(1);
        transform.GetChildComponent<Button>("CancelBtn").gameObject.SetActive(false);
    }

    private void OnClickSearch()
    {
        // The search runs only when the text is non-empty and differs from the placeholder prompt;
        // otherwise the click does nothing.
        if(!string.IsNullOrEmpty(transform.GetChildComponent<InputField>("SearchInput").text) && transform.GetChildComponent<InputField>("SearchInput").text != "输入关键字查询")
        {
            WWWForm wf = new WWWForm();
            wf.AddField("pageNo", 1);
            // Asks for as many rows as the last page-list response reported in total, so all
            // matches come back as one page. For example, a total of 23 lets up to 23 matches
            // return together.
            wf.AddField("pageSize", pa.TotalCount);
            wf.AddField("keyWord", transform.GetChildComponent<InputField>("SearchInput").text);
            wt.SourceUrl = WebPath.ClientPageListRequest();
            WwwUpload.Post(wt, wf, null, OnHandleSearch, true, true);
        }
    }

    private void OnHandleSearch(WwwObject wo)
    {
        // The view is emptied before the result is checked, so a failed or empty search leaves no
        // rows shown.
        clientMsgView.ClearContent();
        if (wt.NoneError)
        {
            ClientMsgAnalysis cma = JsonAnalysis.FromJson<ClientMsgAnalysis>(wt.TextContent);
            if (cma.Success())
            {
                if (cma.Data != null)
                {
                    transform.GetChildComponent<Button>("CancelBtn").gameObject.SetActive(true);
                    // The pager is reset to a single page because the search result is shown in
                    // full and has no further pages to request.
                    pageView.Reset();
                    pa.PageCount = 1;
                    pa.PageNo = 1;
                    pa.PageSize = 1;
                    pageView.InitPagingView(pa);
                    clientMsgList = cma.Data.Data;
                    for (int i = 0; i < clientMsgList.Count; i++)
                    {
                        ClientInfo clientInfo = new ClientInfo();
                        clientInfo.Index = i;
                        clientInfo.MobileNumber = clientMsgList[i].MobileNumber;
                        clientInfo.CustomerName = clientMsgList[i].CustomerName;
                        clientInfo.BridegroomName = clientMsgList[i].BridegroomName;
                        clientInfo.BrideName = clientMsgList[i].BrideName;
                        clientMsgView.ViewContent.Add(clientInfo);
                    }
                    clientMsgView.InitScrollView();
                }
                else
                {
                    // Only a null Data counts as no result. A non-null Data with an empty list
                    // shows an empty view and no message.
                    MessageBox.DisplayBoxDelay("没有查询到该信息", 1.5f, null);
                }
            }
        }else
        {
            Debug.Log("搜索操作失败");
        }
    }

    private void SendClientPageListRequest(int pageNo)
    {
        // Fixed page size of seven rows per request. The server returns that page's rows along
        // with the paging totals read in OnHandleClientMsgList.
        int pageSize = 7;
        WWWForm wf = new WWWForm();
        wf.AddField("pageNo", pageNo);
        wf.AddField("pageSize", pageSize);
        wt.SourceUrl = WebPath.ClientPageListRequest();
        WwwUpload.Post(wt, wf, null, OnHandleClientMsgList, true, true);
    }

    private void OnHandleClientMsgList(WwwObject wo)
    {
        clientMsgView.ClearContent();
        if (wt.NoneError)
        {
            ClientMsgPageAnalysis cma = JsonAnalysis.FromJson<ClientMsgPageAnalysis>(wt.TextContent);
            if (cma.Success())
            {
                // An empty page keeps the old pager state and the old clientMsgList. The view was
                // already cleared above, so nothing is shown.
                if (cma!=null && cma.Data.Data.Count > 0)
                {
                    clientMsgList = cma.Data.Data;
                    pa.PageCount = Convert.ToInt32(cma.Data.PageCount);
                    pa.PageNo = Convert.ToInt32(cma.Data.PageNo);
                    pa.PageSize = Convert.ToInt32(cma.Data.PageSize);
                    pa.TotalCount = Convert.ToInt32(cma.Data.RowCount);
                    // The pager is rebuilt from the server's totals on every page, so the page
                    // count follows the server's current row count.
                    pageView.InitPagingView(pa);
                    for(int i = 0; i < clientMsgList.Count; i++)
                    {
                        ClientInfo clientInfo = new ClientInfo();
                        // Index is the row's position within this page, which matches its place in
                        // clientMsgList.
                        clientInfo.Index = i;
                        clientInfo.MobileNumber = clientMsgList[i].MobileNumber;
                        clientInfo.CustomerName = clientMsgList[i].CustomerName;
                        clientInfo.BridegroomName = clientMsgList[i].BridegroomName;
                        clientInfo.BrideName = clientMsgList[i].BrideName;
                        clientMsgView.ViewContent.Add(clientInfo);
                    }
                    clientMsgView.InitScrollView();
                }
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }

    private void OnClickClientMsg(int i)
    {
        Debug.Log(i);
        // Opens the detail panel for the clicked row's full record; i is the Index set when the
        // row was built.
        SetClientMsg(clientMsgList[i]);
    }
    private void OnClickOrderForm(int i)
    {
        SetOrderMsg(clientMsgList[i]);
    }
    private void InitPageClientMsg()
    {
        // The back button returns from the detail panel to the main panel. Start adds this
        // listener once.
        transform.GetChildComponent<Button>("ClientMsgBackBtn").onClick.AddListener(()=> {
            transform.Find("Panel_Main").gameObject.SetActive(true);
            transform.Find("Panel_ClientMsg").gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// Fills the detail panel's text fields from the record, then hides the main panel and shows
    /// the detail panel, so the data is in place before it becomes visible.
    /// </summary>
    private void SetClientMsg(ClientMsg cm)
    {
        transform.GetChildComponent<Text>("BridegroomNameText").text = cm.BridegroomName;
        transform.GetChildComponent<Text>("BridegroomMobileNumberText").text = cm.BridegroomMobileNumber;
        transform.GetChildComponent<Text>("BrideNameText").text = cm.BrideName;
        transform.GetChildComponent<Text>("BrideMobileNumberText").text = cm.BrideMobileNumber;
        transform.GetChildComponent<Text>("WeddingTimeText").text = cm.WeddingTime;
        transform.GetChildComponent<Text>("WeddingBudgetText").text = cm.WeddingBudget;
        transform.GetChildComponent<Text>("StyleText").text = cm.Style;
        transform.Find("Panel_Main").gameObject.SetActive(false);
        transform.Find("Panel_ClientMsg").gameObject.SetActive(true);
    }
    private void InitOrderForm()
    {
        transform.GetChildComponent<Button>("ClientSituationBackBtn").onClick.AddListener(() => {
            transform.Find("Panel_Main").gameObject.SetActive(true);
            transform.Find("Panel_ClientSituation").gameObject.SetActive(false);
        });
        transform.GetChildComponent<Button>("EditorBtn").onClick.AddListener(EditorOrderForm);
        // Edit and submit buttons of the order sheet; submitting goes through a confirmation box.
        transform.GetChildComponent<Button>("ToHanHaiBtn").onClick.AddListener(ProvideToTorteNex);
    }
    /// <summary>
    /// Fills the order sheet, which adds the id, steward, tables and location to the fields the
    /// detail panel shows, then swaps Panel_Main for Panel_ClientSituation.
    /// </summary>
    private void SetOrderMsg(ClientMsg cm)
    {
        transform.GetChildComponent<Text>("IdText").text = cm.Id;
        transform.GetChildComponent<Text>("BridegroomNameText").text = cm.BridegroomName;
        transform.GetChildComponent<Text>("BridegroomMobileNumberText").text = cm.BridegroomMobileNumber;
        transform.GetChildComponent<Text>("BrideNameText").text = cm.BrideName;
        transform.GetChildComponent<Text>("BrideMobileNumberText").text = cm.BrideMobileNumber;
        transform.GetChildComponent<Text>("StewardNameText").text = cm.StewardName;
        transform.GetChildComponent<Text>("StewardMobileNumberText").text = cm.StewardMobileNumber;
        transform.GetChildComponent<Text>("WeddingTimeText").text = cm.WeddingTime;
        transform.GetChildComponent<Text>("TablesText").text = cm.Tables;
        transform.GetChildComponent<Text>("LocationText").text = cm.Location;
        transform.Find("Panel_Main").gameObject.SetActive(false);
        transform.Find("Panel_ClientSituation").gameObject.SetActive(true);
    }
    private void EditorOrderForm()
    {

    }
    private void ProvideToTorteNex()
    {
        // Asks for confirmation, and the user's choice is delivered to ProvideToTorteNexEvent as a
        // MessageResult.
        MessageBox.DisplayBox("提示", "是否提交给云帆", ProvideToTorteNexEvent);
    }
    private void ProvideToTorteNexEvent(MessageResult mr)
    {
        if (mr == MessageResult.OK)
        {

        }
        if(mr == MessageResult.Cancel)
        {

        }
    }
}

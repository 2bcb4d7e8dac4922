/*
 * Runs a paged order list: it posts a page request with optional search text, parses the JSON
 * reply into OrderInfo records, fills the paging control and the scroll view, and handles the
 * delete and detail actions that rows raise. Start wires the dialog buttons and view events, then
 * loads page 1. Both the list request and the delete request go through the one shared wt field.
 * That field is disposed and given a new URL before each post, and the callbacks read their
 * results from it. Row indexes sent by the view point into m_OrderInfoList, so the rows and the
 * list must come from the same reply.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using UnityEngine.Events;

public class OrderManager : MonoBehaviour
{
    /// <summary>
    /// One request object shared by the list and delete calls; OnEnd and OnDeleteEnd read the reply
    /// from here, not from their argument.
    /// </summary>
    [SerializeField]
    WwwText wt = new WwwText();

    public OrderView m_OrderView;
    /// <summary>
    /// 删除提示窗口预制体
    /// </summary>
    public Transform m_ShowMessBox;

    [SerializeField]
    PagingView m_pagingView;
    [SerializeField]
    OrderDetailShow m_OrderDetailShow;
    [SerializeField]
    Button m_SearchButton;
    [SerializeField]
    InputField m_InputText;

    /// <summary>
    /// Index into m_OrderInfoList of the row last chosen for delete or detail; OnDeleteMessBoxSure
    /// reads it after the dialog is confirmed.
    /// </summary>
    [SerializeField]
    int iCurrentSelectIndex;
    /// <summary>
    /// Orders of the current page only, replaced whole by each successful list reply.
    /// </summary>
    List<OrderInfo> m_OrderInfoList = new List<OrderInfo>();
    
    void Start()
    {
        if (m_ShowMessBox)
        {
            // The dialog prefab's children are found by position: child 2 is wired to cancel and
            // child 3 to confirm, so reordering the children changes which button does what.
            m_ShowMessBox.GetChild(2).GetComponent<Button>().onClick.AddListener(OnDeleteMessBoxCancle);
            m_ShowMessBox.GetChild(3).GetComponent<Button>().onClick.AddListener(OnDeleteMessBoxSure);
            m_ShowMessBox.gameObject.SetActive(false);
        }

        if (m_OrderDetailShow)
        {
            m_OrderDetailShow.gameObject.SetActive(false);
        }

        m_OrderView.OnScrollValueChanged.AddListener(OnValueChanged);
        m_OrderView.OnDeleteItemInfo.AddListener(OnDeleteOrder);
        m_OrderView.OnClickOrderDetail.AddListener(OnOrderDetail);
        if (m_pagingView)
        {
            m_pagingView.OnValueChanged.AddListener(OnPageValueChanged);
        }
        // The first load uses page 1, which also resets the paging control.
        UpdatePageViewData(1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 更新下一页的内容
    /// </summary>
    void UpdatePageViewData(int pageIndex)
    {
        // The form always carries pageNo and a fixed pageSize of 6, and carries SearchText only
        // when the input box has text; for example, page 3 with no search sends pageNo=3,
        // pageSize=6.
        WWWForm form = new WWWForm();
        if(m_InputText != null && m_InputText.text != string.Empty)
        {
            form.AddField("SearchText", m_InputText.text);
        }
        form.AddField("pageNo", pageIndex);
        form.AddField("pageSize", 6);

        // The shared request is disposed and given a new URL before every post, because delete
        // requests reuse the same object.
        wt.Dispose();
        wt.SourceUrl = WebPath.GetOrderInfoPath();
        // Page 1 is requested on first load, on search and after a delete, so the paging control
        // starts over in each of those cases.
        if (pageIndex == 1)
        {
            m_pagingView.ResetPage();
        }
        WwwUpload.Post(wt, form, null, (arg) => OnEnd(arg), true, true);

    }

    /// <summary>
    /// 订单内容请求
    /// </summary>
    /// <param name="arg0"></param>
    void OnEnd(WwwObject arg0)
    {
        // ClearContent runs before the error check, so it is called for every reply, including
        // failed ones.
        m_OrderView.ClearContent();
        if (wt.NoneError)
        {
            DefaultAnalysis analysis = JsonAnalysis.FromJson<DefaultAnalysis>(wt.TextContent);
            Debug.Log("OrderInfo:" + wt.TextContent);
            // The status code is compared as the string "200".
            if (analysis.Code == "200")
            {
                // The whole reply text is searched for "data". When it is absent, no rows are
                // added and the pager is set to a single page.
                if (wt.TextContent.Contains("data"))
                {
                    OrderInfosAnalysis m_OrderInfoAnalysis = JsonAnalysis.FromJson<OrderInfosAnalysis>(wt.TextContent);
                    m_OrderInfoList = m_OrderInfoAnalysis.Data.Data;

                    PageAttribute pageAttribute = new PageAttribute();
                    pageAttribute.PageCount = m_OrderInfoAnalysis.Data.PageCount;
                    pageAttribute.PageNo = m_OrderInfoAnalysis.Data.PageNo;
                    pageAttribute.PageSize = m_OrderInfoAnalysis.Data.PageSize;
                    pageAttribute.TotalCount = m_OrderInfoAnalysis.Data.RowCount;
                    m_pagingView.InitPagingView(pageAttribute);

                    // Each row's Index is its position in m_OrderInfoList, which is how the delete
                    // and detail handlers find the order later.
                    for (int i = 0; i < m_OrderInfoList.Count; i++)
                    {
                        OrderItemInfo info = new OrderItemInfo();
                        info.Name = string.Empty;
                        info.Index = i;
                        info.Description = string.Empty;
                        info.Ordertime = m_OrderInfoList[i].CreateTime;
                        info.OrderNum = m_OrderInfoList[i].OrderNumber;
                        info.OrderState = m_OrderInfoList[i].Status;
                        info.SalesStaff = m_OrderInfoList[i].SalesStaff;
                        info.OrderPrice = m_OrderInfoList[i].OrderPrice;
                        m_OrderView.ViewContent.Add(info);
                    }
                    // This is called after all rows are added; OrderView's override hooks each
                    // row's buttons here.
                    m_OrderView.InitScrollView();
                }
                else
                {
                    PageAttribute pageAttribute = new PageAttribute();
                    pageAttribute.TotalCount = 1;
                    pageAttribute.PageCount = 1;
                    pageAttribute.PageNo = 1;
                    m_pagingView.InitPagingView(pageAttribute);
                }
            }
            else if(WwwCode.IsTokenLose(analysis.Code))
            {
                string strContent = "token失效,请重新登录";
                // The logon handler is stored in a static field on first use and reused from then
                // on.
                if (enterLogonOnListError == null)
                {
                    enterLogonOnListError = Common.EnterLogon;
                }
                MessageBox.DisplayBox(strContent, enterLogonOnListError);
            }
            else
            {
                MessageBox.DisplayBox(analysis.Message);
            }
        }

    }
    /// <summary>
    /// 删除订单
    /// </summary>
    /// <param name="arg0"></param>
    void OnDeleteOrder(int arg0)
    {
        Debug.Log("OnDeleteOrder arg0:" + arg0);
        // Nothing is sent yet: only the dialog is shown and the row is remembered until the user
        // confirms.
        m_ShowMessBox.gameObject.SetActive(true);
        iCurrentSelectIndex = arg0;
    }
    /// <summary>
    /// 订单详情
    /// </summary>
    /// <param name="arg0"></param>
    void OnOrderDetail(int arg0)
    {
        Debug.Log("OnOrderDetail arg0:" + arg0);
        iCurrentSelectIndex = arg0;
        m_OrderDetailShow.gameObject.SetActive(true);
        // The row index is used directly on the current page's list.
        m_OrderDetailShow.Init(m_OrderInfoList[iCurrentSelectIndex]);
    }
    /// <summary>
    /// 删除窗口确认
    /// </summary>
    void OnDeleteMessBoxSure()
    {
        m_ShowMessBox.gameObject.SetActive(false);
        WWWForm form = new WWWForm();
        // The order is chosen by the index saved when the dialog opened; it is read from whatever
        // list is loaded at confirm time.
        form.AddField("OrderNum", m_OrderInfoList[iCurrentSelectIndex].OrderNumber);
        wt.Dispose();
        wt.SourceUrl = WebPath.GetDeleteOrderInfoPath();
        WwwUpload.Post(wt, form, null, (arg) => OnDeleteEnd(arg), true, true);
    }

    /// <summary>
    /// 删除窗口取消
    /// </summary>
    void OnDeleteMessBoxCancle()
    {
        m_ShowMessBox.gameObject.SetActive(false);
    }

    public void OnButtonSearchClick(string str)
    {
        // The search text is read from m_InputText inside UpdatePageViewData, so reloading page 1
        // applies it.
        m_OrderDetailShow.OnClose();
        UpdatePageViewData(1);
    }
    /// <summary>
    /// 滚动条值改变
    /// </summary>
    /// <param name="arg0"></param>
    void OnValueChanged(int arg0)
    {

    }
    /// <summary>
    /// 页改变
    /// </summary>
    /// <param name="arg0"></param>
    void OnPageValueChanged(int arg0)
    {
        Debug.Log("OnPageValueChanged arg0:" + arg0);
        // The page number from the paging control becomes pageNo unchanged.
        UpdatePageViewData(arg0);
    }
    /// <summary>
    /// 删除订单返回
    /// </summary>
    /// <param name="arg0"></param>
    void OnDeleteEnd(WwwObject arg0)
    {
        // The reply is read from the shared wt, the same as in OnEnd.
        if (wt.NoneError)
        {
            DefaultAnalysis analysis = JsonAnalysis.FromJson<DefaultAnalysis>(wt.TextContent);
            if (analysis.Code == "200")
            {
                // On success the server message is shown and the list is reloaded from the first page.
                MessageBox.DisplayBox(analysis.Message);
                UpdatePageViewData(1);
            }
            else if (WwwCode.IsTokenLose(analysis.Code))
            {
                string strContent = "token失效,请重新登录";
                if (enterLogonOnDeleteError == null)
                {
                    enterLogonOnDeleteError = Common.EnterLogon;
                }
                MessageBox.DisplayBox(strContent, enterLogonOnDeleteError);
            }
            else
            {
                MessageBox.DisplayBox(analysis.Message);
            }
        }
    }

    /// <summary>
    /// Cached logon callbacks, kept separately for list errors and delete errors and shared by
    /// every instance.
    /// </summary>
    static UnityAction<MessageResult> enterLogonOnListError;

    static UnityAction<MessageResult> enterLogonOnDeleteError;
}

/// <summary>
/// One order. Its values are all strings held in private serialized fields and exposed through
/// properties that only read and write those fields; the field EndTime is exposed as the property
/// endTime.
/// </summary>
[System.Serializable]
public class OrderInfo
{
    [SerializeField]
    private string actualPrice;
    [SerializeField]
    private string createTime;
    [SerializeField]
    private string id;
    [SerializeField]
    private string orderNumber;
    [SerializeField]
    private string orderPrice;
    [SerializeField]
    private string preferentialPrice;
    [SerializeField]
    private string salesStaff;
    [SerializeField]
    private string status;
    [SerializeField]
    private string statusText;
    [SerializeField]
    private string takeEffectTime;
    [SerializeField]
    private string EndTime;

    public string Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public string OrderNumber
    {
        get
        {
            return orderNumber;
        }

        set
        {
            orderNumber = value;
        }
    }

    public string SalesStaff
    {
        get
        {
            return salesStaff;
        }

        set
        {
            salesStaff = value;
        }
    }

    public string OrderPrice
    {
        get
        {
            return orderPrice;
        }

        set
        {
            orderPrice = value;
        }
    }

    public string PreferentialPrice
    {
        get
        {
            return preferentialPrice;
        }

        set
        {
            preferentialPrice = value;
        }
    }

    public string ActualPrice
    {
        get
        {
            return actualPrice;
        }

        set
        {
            actualPrice = value;
        }
    }

    public string Status
    {
        get
        {
            return status;
        }

        set
        {
            status = value;
        }
    }

    public string StatusText
    {
        get
        {
            return statusText;
        }

        set
        {
            statusText = value;
        }
    }

    public string CreateTime
    {
        get
        {
            return createTime;
        }

        set
        {
            createTime = value;
        }
    }

    public string TakeEffectTime
    {
        get
        {
            return takeEffectTime;
        }

        set
        {
            takeEffectTime = value;
        }
    }

    public string endTime
    {
        get
        {
            return EndTime;
        }

        set
        {
            EndTime = value;
        }
    }
}
/// <summary>
/// A page of OrderInfo records, built on PageInfo.
/// </summary>
[System.Serializable]
public class OrderInfoQueryPage : PageInfo<OrderInfo>
{

}

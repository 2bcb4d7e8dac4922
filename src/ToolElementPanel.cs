/*
 * Lists tool elements for the current classification page by page, with an optional name filter.
 * Ending an edit in the search field and clicking the search button both restart at page 1 with
 * size 10. A paging change re-requests that page using the pager's current size. Classification
 * IDs containing "local" are served from an inspector-set list with no request; any other ID is
 * posted as a form, and the JSON reply reinitialises the pager and refills the scroll view.
 * currentClassifyID ties later page and search requests to the last classification chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToolElementPanel : Page
{
    [SerializeField]
    private WebGLNativeInputField inputFiled_SearchElements;
    [SerializeField]
    private Button button_SearchElements;
    [SerializeField]
    private ToolElementsView toolElementsView;
    [SerializeField]
    private PagingView pagingView;
    /// <summary>
    /// Starts empty. A search before any classification is chosen therefore takes the request path
    /// with an empty category, because an empty string does not contain "local".
    /// </summary>
    [SerializeField]
    private string currentClassifyID = string.Empty;
    /// <summary>
    /// This one text request object is reused for every fetch, so the reply handler reads it
    /// directly rather than its argument.
    /// </summary>
    [SerializeField]
    private WwwText wt = new WwwText();
    [SerializeField]
    private List<ToolElementInfo> defaultToolElementList = new List<ToolElementInfo>();
    [SerializeField]
    private List<ToolElementInfo> toolElementInfoList = new List<ToolElementInfo>();
    public override void Start()
    {
        base.Start();
        inputFiled_SearchElements.onEndEdit.AddListener(OnInputSearchEnd);
        button_SearchElements.onClick.AddListener(OnInputSearchEnd);

        // Overwrites any inspector reference with the child named PagingView. If no such child
        // exists, page changes are never wired and OnRequestEnd skips pager setup.
        pagingView = ExtendTools.GetChildComponent<PagingView>(transform, "PagingView");
        if (pagingView)
        {
            pagingView.OnValueChanged.AddListener(OnPageChanged);
        }
       
    }

    private void OnPageChanged(int arg0)
    {
        UpdateToolElements(currentClassifyID, arg0, pagingView.PageAttribute.PageSize, inputFiled_SearchElements.text);
    }


    /// <summary>
    /// The button's onClick passes no argument, while onEndEdit passes a string. Both overloads
    /// ignore it and read the field's current text.
    /// </summary>
    private void OnInputSearchEnd()
    {
        UpdateToolElements(currentClassifyID, 1, 10, inputFiled_SearchElements.text);
    }

    private void OnInputSearchEnd(string arg0)
    {
        UpdateToolElements(currentClassifyID, 1, 10, inputFiled_SearchElements.text);
    }

    /// <param name="classifyid"></param>
    /// <param name="pageno">页数S</param>
    /// <param name="pagesize">每页显示量</param>
    /// <param name="name">筛选名称</param>
    public void UpdateToolElements(string classifyid, int pageno, int pagesize = 10, string name = null)
    {
        currentClassifyID = classifyid;
        // The local path ignores page, size and name. It keeps entries whose ClassifyName equals
        // the whole ID, so an ID of "local_math" shows only elements whose category is exactly
        // "local_math".
        if (classifyid.Contains("local"))
        {
            List<ToolElementInfo> defaultToolElementInfoList = new List<ToolElementInfo>();
            for (int i = 0; i < defaultToolElementList.Count; i++)
            {
                if (classifyid == defaultToolElementList[i].ClassifyName)
                {
                    defaultToolElementInfoList.Add(defaultToolElementList[i]);
                }
            }
            UpdateToolElements(defaultToolElementInfoList);

        }
        else
        {
            // Clears the previous result before reuse, so the new reply is not mixed with old
            // content.
            wt.Dispose();
            wt.SourceUrl = WebPath.GetResourcesByClassifyPath();
            WWWForm wf = new WWWForm();
            wf.AddField("category", classifyid);
            wf.AddField("pageNo", pageno);
            wf.AddField("pageSize", pagesize);
            // An empty or null search text sends no fileName field, which requests the unfiltered
            // list.
            if (!string.IsNullOrEmpty(name))
            {
                wf.AddField("fileName", name);
            }
            Debug.Log("category:" + classifyid + ",pageNo:" + pageno + ",pageSize:" + pagesize);
            Debug.Log("获取资源信息SourceUrl:" + wt.SourceUrl);
            WwwUpload.Post(wt, wf, null, OnRequestEnd);
        }
    }

    private void OnRequestEnd(WwwObject arg0)
    {
        Debug.Log("获取资源信息wt.TextContent:" + wt.TextContent);
        if (wt.NoneError)
        {
            ResourcesAnalysis rad = JsonAnalysis.FromJson<ResourcesAnalysis>(wt.TextContent);
            // With a successful response but null Data, neither the pager nor the list changes,
            // and the previous page stays on screen.
            if (rad.Data!=null)
            {
                if (pagingView)
                {
                    // The pager is rebuilt from the server's own numbers, so the page it shows is
                    // the one the server returned, not necessarily the one requested.
                    PageAttribute pa = new PageAttribute
                    {
                        PageCount = rad.Data.Pages,
                        PageNo = rad.Data.PageNum,
                        PageSize = rad.Data.PageSize,
                        TotalCount = rad.Data.Total
                    };
                    pagingView.InitPagingView(pa);
                }
                UpdateToolElements(rad.Data.Data);
            }
        }
        else
        {
            MessageBox.DisplayBox(wt.LoadError);
        }
    }

    public void UpdateToolElements(List<ToolElementInfo> elements)
    {
        toolElementsView.ClearContent ();
        // The same list instance becomes both the view content and toolElementInfoList.
        toolElementsView.ViewContent = toolElementInfoList = elements;
        toolElementsView.InitScrollView();
    }

    /// <summary>
    /// Clears the search text and the visible items, but not toolElementInfoList or
    /// currentClassifyID.
    /// </summary>
    public void InitView()
    {
        inputFiled_SearchElements.text = string.Empty;
        toolElementsView.ClearContent();
    }
}

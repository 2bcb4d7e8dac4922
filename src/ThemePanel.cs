/*
 * Fetches pages of themes from the server and shows them in a scroll view with paging and a name
 * search. UpdateTheme posts the page number, page size, an ownership flag taken from the category
 * and an optional name. OnRequestEnd parses the reply, sets up the paging control and passes the
 * theme list to UpdateToolElements, which marks each theme's Status and rebuilds the view. A page
 * change reuses the current search text, and a new search starts again at page 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThemePanel : Page {

    [SerializeField]
    private InputField inputFiled_SearchTheme;
    [SerializeField]
    private ThemeView themeView;
    [SerializeField]
    private PagingView pagingView;

    /// <summary>
    /// Remembers the last requested category so page changes and searches query the same one.
    /// </summary>
    [SerializeField]
    private string currentClassifyID = string.Empty;
    /// <summary>
    /// One request object is reused for every query and disposed before each new one.
    /// </summary>
    [SerializeField]
    private WwwText wt = new WwwText();
    [SerializeField]
    private List<ThemeInfo> themeInfoList = new List<ThemeInfo>();


    public override void Start() {
        base.Start();
        themeView = ExtendTools.GetChildComponent<ThemeView>(this.transform, "ThemeView");
        pagingView = ExtendTools.GetChildComponent<PagingView>(this.transform, "PagingView");
        inputFiled_SearchTheme = ExtendTools.GetChildComponent<InputField>(this.transform, "inputFiled_SearchTheme");
        inputFiled_SearchTheme.onEndEdit.AddListener(OnInputSearchEnd);

        if (pagingView) {
            pagingView.OnValueChanged.AddListener(OnPageChanged);
        }
    }

    private void OnPageChanged(int arg0) {
        // Page changes and searches read PageSize from the paging control, so they need a paging
        // view even though Start allows it to be missing.
        UpdateTheme(currentClassifyID, arg0, pagingView.PageAttribute.PageSize, inputFiled_SearchTheme.text);
    }

    private void OnInputSearchEnd(string arg0) {
        UpdateTheme(currentClassifyID, 1, pagingView.PageAttribute.PageSize, arg0);
    }

    
    public void UpdateTheme(string classifyid, int pageno, int pagesize = 10, string name = null) {
        // An empty category falls back to "zhuti_my", which also makes the ownership field "1".
        if (string.IsNullOrEmpty(classifyid)) {
            classifyid = "zhuti_my";
        }
        currentClassifyID = classifyid;
        wt.Dispose();
        wt.SourceUrl = WebPath.GetGameStagePath();
        WWWForm form = new WWWForm();
        form.AddField("pageNo", pageno);
        form.AddField("pageSize", pagesize);
        form.AddField("mine", currentClassifyID.Contains("zhuti_my") ? "1" : "2");
        // The name filter is sent only when non-empty, so an empty search lists every theme in the
        // category.
        if (!string.IsNullOrEmpty(name)) {
            form.AddField("name", name);
        }
        WwwUpload.Post(wt, form, null, OnRequestEnd,true, true);
    }

    private void OnRequestEnd(WwwObject arg0) {
        if (wt.NoneError) {
            ThemeAnalysis analysis = JsonAnalysis.FromJson<ThemeAnalysis>(wt.TextContent);
            // A reply without Data leaves the current rows and paging unchanged.
            if (analysis.Data != null) {
                if (pagingView) {
                    PageAttribute pa = new PageAttribute();
                    pa.PageCount = analysis.Data.PageCount;
                    pa.PageNo = analysis.Data.PageNo;
                    pa.PageSize = analysis.Data.PageSize;
                    pa.TotalCount = analysis.Data.RowCount;
                    pagingView.InitPagingView(pa);
                }
                UpdateToolElements(analysis.Data.Data);
            }
        } else {
            MessageBox.DisplayBox(wt.LoadError);
        }
    }

    public void UpdateToolElements(List<ThemeInfo> elements) {
        // A null list leaves the current rows untouched, because the view is cleared only after
        // this check.
        if (elements == null)
            return;
        themeView.ClearContent();
        for (int i = 0; i < elements.Count; i++) {
            // Status uses the same rule as the request's ownership field, and ThemeItem reads it
            // to decide whether to show its delete button.
            elements[i].Status = currentClassifyID.Contains("zhuti_my") ? "1" : "2";
        }
        // The view and themeInfoList now refer to the same list object.
        themeView.ViewContent = themeInfoList = elements;
        themeView.InitScrollView();
    }

    public void InitView() {
        if (inputFiled_SearchTheme) {
            inputFiled_SearchTheme.text = string.Empty;
        }
        if (themeView) {
            themeView.ClearContent();
        }
    }
}

/*
 * Drives the two-level classification browser that feeds the element and theme panels. Official
 * classifications are fetched on start and again whenever the GetTokenLoadUI event fires. They are
 * appended after the inspector-defined defaults, and the first level is filled with children of
 * "game/". On a non-200 code, only the defaults are used, with children of classifyRoot. Choosing
 * a first-level entry fills the second level with its children. Choosing a second-level entry
 * shows the theme panel when its ID contains "zhuti", and the element panel at page 1 otherwise. A
 * button slides the whole panel in and out.
 */
using Events;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ToolPanel : Page
{
    [SerializeField]
    private string classifyRoot = "0";
    [SerializeField]
    private ToolClassifyView classifyOne;
    [SerializeField]
    private ToolClassifyView classifyTwo;
    [SerializeField]
    private ToolElementPanel toolElementPanel;
    [SerializeField]
    private ThemePanel themePanel;
    [SerializeField]
    private ToolClassifyManagement toolClassifyManagement;
    [SerializeField]
    private WwwText wt = new WwwText();
    [SerializeField]
    [Header("[默认分类ID需要加上'local'字段]")]
    private List<ToolClassifyInfo> defaultClassify = new List<ToolClassifyInfo>();
    [SerializeField]
    private List<ToolClassifyInfo> classifyInfoAllList = new List<ToolClassifyInfo>();
    [SerializeField]
    private List<ToolClassifyInfo> classifyInfoOneList = new List<ToolClassifyInfo>();
    [SerializeField]
    private List<ToolClassifyInfo> classifyInfoTwoList = new List<ToolClassifyInfo>();

    public override void Start()
    {
        base.Start();

        if (!toolElementPanel)
        {
            toolElementPanel = ExtendTools.GetChildComponent<ToolElementPanel>(pageRoot, "ToolElementsPanel");
        }
        if (!themePanel)
        {
            themePanel = ExtendTools.GetChildComponent<ThemePanel>(pageRoot, "ThemePanel");
        }

        // Always looked up by child name, replacing any inspector reference.
        toolClassifyManagement = ExtendTools.GetChildComponent<ToolClassifyManagement>(pageRoot, "Panel_Classify");

        classifyOne.OnScrollValueChanged.AddListener(OnClassifyOneChanged);
        classifyTwo.OnScrollValueChanged.AddListener(OnClassifyTwoChanged);

        UpdateClassifyOne();
        // Subscribing after the first fetch means a later token event refreshes the lists again.
        Messenger.AddListener(Events.EditorEvent.GetTokenLoadUI, UpdateClassifyOne);
    }

   public void UpdateLayerout()
    {
        // Animates the panel size over 0.2 seconds, taking the width from the classification
        // manager's current view width.
        pageRoot.DOSizeDelta(new Vector2(toolClassifyManagement.showViewSizeX, -118), 0.2f);
    }


    #region 更新分类

    private void OnClassifyOneChanged(int arg0)
    {

        toolElementPanel.InitView();

        // The bounds check keeps GetCurrentSelection from running when nothing is selected (-1) or
        // the index is past the list.
        if (arg0 > -1 && arg0 < classifyOne.ViewContent.Count)
        {
            UpdateClassifyTwo(classifyOne.GetCurrentSelection().ID);
        }
    }

    private void OnClassifyTwoChanged(int arg0)
    {
        // Both panels are reset before either is shown, so stale items or search text do not carry
        // into the new classification.
        toolElementPanel.InitView();
        themePanel.InitView();
        if (arg0 > -1 && arg0 < classifyTwo.ViewContent.Count)
        {
            if (classifyTwo.GetCurrentSelection().ID.Contains("zhuti"))
            {
                toolElementPanel.Display(false);
                themePanel.Display(true);
                // Themes are requested from page 0 with size 10, while elements start at page 1.
                themePanel.UpdateTheme(classifyTwo.GetCurrentSelection().ID, 0, 10, null);
            }
            else
            {
                themePanel.Display(false);
                toolElementPanel.Display(true);
                toolElementPanel.UpdateToolElements(classifyTwo.GetCurrentSelection().ID, 1);
            }
        }
    }

    private void UpdateClassifyOne()
    {
        // Clears the shared request object before reuse.
        wt.Dispose();
        wt.SourceUrl = string.Empty + WebPath.GetOfficialClassifyPath();
        Debug.Log("分类请求wt.SourceUrl:" + wt.SourceUrl);
        WwwUpload.Get(wt, null, OnEnd);
      
    }
    /// <summary>
    /// Posts the login token to the given URL. A 200 response shows the server's message. A code
    /// WwwCode treats as a lost token prompts a new login via Common.EnterLogon, and any other code
    /// shows the raw response text.
    /// </summary>
    IEnumerator Request(string url)
    {
        var wf = new WWWForm();
        wf.AddField("token", WwwUpload.Token);
        UnityWebRequest request = UnityWebRequest.Post(url, wf);
        yield return request.Send();
        

        Debug.Log("分类请求反馈: " + request.downloadHandler.text);
        LogModel.Log("分类请求反馈: " + request.downloadHandler.text);
        LogModel.Log("Status Code: " + request.responseCode);
        if (request.responseCode == 200)
        {
            string res = request.downloadHandler.text;
            DefaultAnalysis da = JsonAnalysis.FromJson<DefaultAnalysis>(res);
            MessageBox.DisplayBox(da.Message);
            Debug.Log(res);
        }
        else if (WwwCode.IsTokenLose(request.responseCode.ToString()))
        {
            string tip = "token失效,请重新登录";
            MessageBox.DisplayBox(tip, Common.EnterLogon);
        }
        else
        {
            MessageBox.DisplayBox(request.downloadHandler.text);
        }
    }
    private void OnEnd(WwwObject arg0)
    {
        if (wt.NoneError)
        {
            OfficialClassifyAnalysis dp = new OfficialClassifyAnalysis();
            // The reply is parsed twice: first to read only the code string, then, when it equals
            // "200", as the full classification list.
            DefaultAnalysis a = JsonAnalysis.FromJson<DefaultAnalysis>(wt.TextContent);
            if (a.Code == "200")
            {
                dp = JsonAnalysis.FromJson<OfficialClassifyAnalysis>(wt.TextContent);
                // Clearing before adding keeps a repeated fetch from duplicating entries. Defaults
                // come first, so they precede server entries in every child list.
                classifyInfoAllList.Clear();
                classifyInfoAllList.AddRange(defaultClassify);
                classifyInfoAllList.AddRange(dp.Data);

                //一二级分类为ID="game/"的分类分出来
                classifyInfoOneList = GetChildClassifyList("game/");
            }
            else
            {
                classifyInfoAllList.Clear();
                classifyInfoAllList.AddRange(defaultClassify);
                // On a non-200 code only the defaults remain, and the first level uses
                // classifyRoot instead of "game/".
                classifyInfoOneList = GetChildClassifyList(classifyRoot);
            }
            classifyOne.ViewContent = classifyInfoOneList;
            classifyOne.InitScrollView();

            // When the request itself fails, none of this runs, and the lists keep their previous
            // content.
            toolClassifyManagement.UpdateRootClassify();
        }
    }


    private void UpdateClassifyTwo(string parentid)
    {
        // The same new list becomes both the view content and classifyInfoTwoList.
        classifyTwo.ViewContent = classifyInfoTwoList = GetChildClassifyList(parentid);
        classifyTwo.InitScrollView();
        
    }

    public List<ToolClassifyInfo> GetChildClassifyList( string parentid)
    {
        List<ToolClassifyInfo> list = new List<ToolClassifyInfo>();
        for (int i = 0; i < classifyInfoAllList.Count; i++)
        {
            // Matches by exact string equality. Results keep master-list order; Sort is copied but
            // not applied here.
            if (classifyInfoAllList[i].ParentId == parentid)
            {
                // Only ID, ParentId, Name and Sort are copied into fresh objects, so the views
                // never share instances with the master list.
                ToolClassifyInfo tci = new ToolClassifyInfo();
                tci.ID = classifyInfoAllList[i].ID;
                tci.ParentId = classifyInfoAllList[i].ParentId;
                tci.Name = classifyInfoAllList[i].Name;
                tci.Sort = classifyInfoAllList[i].Sort;
                list.Add(tci);
            }
        }
        return list;
    }
    #endregion

    //按钮回调函数
    public void OnButtonDisplay()
    {
        Vector2 position = pageRoot.anchoredPosition;

        // An x above -10 counts as shown, and the panel slides left by its own width. For example,
        // with a width of 300 it moves from 0 to -300, and from -300 back to 0.
        if (position.x > -10)
        {
            pageRoot.DOAnchorPosX(-pageRoot.sizeDelta.x, 0.2f);
        }
        else
        {
            pageRoot.DOAnchorPosX(0, 0.2f);
        }
    }
}

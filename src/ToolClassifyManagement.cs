/*
 * Drills down through tool categories as a row of columns, each listing the children of the
 * selection in the column to its left. UpdateRootClassify destroys every column and builds the
 * first one from "game/". Selecting a row removes all columns to its right, adds a column of that
 * row's children, and loads page 1 of that category's elements. The open toggle either shows every
 * column or slides the strip left so only the last one shows. showViewSizeX holds the width this
 * needs and ToolPanel.UpdateLayerout is told to use it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ToolClassifyManagement : Page {

    [SerializeField]
    private ToolPanel toolPanel;
    [SerializeField]
    private List<ToolClassifyView> classifyViewList = new List<ToolClassifyView>();
    [SerializeField]
    private Toggle toggle_Open;
    [SerializeField]
    private RectTransform itemPrefab;
    [SerializeField]
    private RectTransform viewPort;
    [SerializeField]
    private ToolElementPanel toolElementPanel;
    /// <summary>
    /// The width is the number of visible columns times the column prefab width, plus the element
    /// panel width.
    /// </summary>
    public float showViewSizeX;
    public override void InitPage() {
        base.InitPage();
        toggle_Open = ExtendTools.GetChildComponent<Toggle>(pageRoot.parent, "Toggle_Open");
        toggle_Open.onValueChanged.AddListener(OnOpenChanged);
        toolPanel = pageRoot.parent.GetComponent<ToolPanel>();
        toolElementPanel = ExtendTools.GetChildComponent<ToolElementPanel>(this.transform, "ToolElementsPanel");
        itemPrefab = ExtendTools.GetChildComponent<RectTransform>(pageRoot, "ClassifyItem");
        viewPort = ExtendTools.GetChildComponent<RectTransform>(pageRoot, "ViewPort");
    }

    void OnOpenChanged(bool arg0) {
        if (arg0) {
            pageRoot.DOAnchorPosX(0, 0.2f);
            // For example, with 3 columns 200 wide and an element panel 400 wide, opening gives a
            // width of 1000 at position 0.
            showViewSizeX = (classifyViewList.Count) * itemPrefab.sizeDelta.x + toolElementPanel.pageRoot.sizeDelta.x;
        } else {
            // Closing with the same numbers moves the strip to -400 and gives a width of 600, so
            // only the last column shows.
            pageRoot.DOAnchorPosX(-(classifyViewList.Count - 1) * itemPrefab.sizeDelta.x, 0.2f);
            showViewSizeX = (1) * itemPrefab.sizeDelta.x + toolElementPanel.pageRoot.sizeDelta.x;
        }
        toolPanel.UpdateLayerout();
    }

    public void UpdateRootClassify() {
        for (int i = 0; i < classifyViewList.Count; i++) {
            if (classifyViewList[i] != null) {
                if (classifyViewList[i].gameObject) {
                    DestroyImmediate(classifyViewList[i].gameObject);
                }
            }
        }
        classifyViewList.Clear();
        UpdateClassify("game/");
    }
    /// <summary>
    /// 更新子元素
    /// </summary>
    /// <param name="classifyid">父ID</param>
    void UpdateClassify(string classifyid) {
        List<ToolClassifyInfo> classifyinfo = toolPanel.GetChildClassifyList(classifyid);
        // A category with no children adds no column, but the width and layout are still updated.
        if (classifyinfo.Count > 0) {
            ToolClassifyView classificationTool = CreateNewClassify(classifyViewList.Count);
            classificationTool.ViewContent = classifyinfo;
            classificationTool.InitScrollView();
        }
        if (toggle_Open.isOn) {
            showViewSizeX = (classifyViewList.Count) * itemPrefab.sizeDelta.x + toolElementPanel.pageRoot.sizeDelta.x;
        } else {
            showViewSizeX = (1) * itemPrefab.sizeDelta.x + toolElementPanel.pageRoot.sizeDelta.x;
        }
        // The layout is rebuilt right away so ToolPanel gets the new sizes in the same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(pageRoot);
        toolPanel.UpdateLayerout();
    }

    ToolClassifyView CreateNewClassify(int index) {
        ToolClassifyView ct;
        // The hidden ClassifyItem child works as the template, which is why each copy is made
        // active.
        GameObject tempitem = Instantiate(itemPrefab.gameObject, viewPort);
        tempitem.SetActive(true);
        ct = tempitem.GetComponent<ToolClassifyView>();
        // The column's position in the list is its Index, and OnClassifyEvent uses it to know
        // which columns to drop.
        ct.Index = index;
        ct.OnClassifyEvent.AddListener(OnClassifyEvent);
        classifyViewList.Add(ct);
        return ct;
    }

    private void OnClassifyEvent(int arg0, int arg1, bool open) {
        // Walking backwards lets RemoveAt take entries away without shifting the ones not yet
        // checked.
        for (int i = classifyViewList.Count - 1; i >= 0; i--) {
            if (i > arg0) {
                DestroyImmediate(classifyViewList[i].gameObject);
                classifyViewList.RemoveAt(i);
            }
        }
        UpdateClassify(classifyViewList[arg0].GetCurrentSelection().ID);
        toolElementPanel.InitView();
        toolElementPanel.Display(true);
        // The element panel is reset and always starts again at page 1 with 10 items for the newly
        // selected category.
        toolElementPanel.UpdateToolElements(classifyViewList[arg0].GetCurrentSelection().ID, 1, 10);
    }
}

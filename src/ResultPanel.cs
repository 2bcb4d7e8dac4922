/*
 * Editor panel that switches among three lists: optional answers, answers, and line-drawing
 * answers. Tabs and the theme's Channel being "line" decide which one shows. It is a scene
 * singleton set in Awake, and ResultItem reports the selected row through ISelectResult. The start
 * and end editor buttons set SceneLogicData.EditorResult, and while that flag is on, each selected
 * UI element becomes a detail entry of an answer through ThemeResources. UpdateResultInfo rebuilds
 * detail entries from stored option ids after a level loads, prunes ids and results that have no
 * match, then redraws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ResultPanel : MonoBehaviour
{
    /// <summary>
    /// The three views share one area, and each Show method hides the other two before filling its
    /// own.
    /// </summary>
    public ObjectShowView scrollViewOption;
    public ResultView scrollViewResult;
    public ResultDrawLineView scrollDrawLineViewResult;

    [SerializeField]
    private Toggle toggleCurrentObj;
    [SerializeField]
    private Toggle toggleOption;
    [SerializeField]
    private Toggle toggleResult;

    /// <summary>
    /// 0-based position of the selected answer row. ShowResultObjUI reapplies it after rebuilding
    /// the list.
    /// </summary>
    [SerializeField]
    private int iSelectResult;

    // start end editor
    [SerializeField]
    private Button BtnStartEditor;
    [SerializeField]
    private Button BtnEndEditor;

    private static ResultPanel instance;

    [SerializeField]
    private Toggle toggleAnswerTeam; // result is group

    public static ResultPanel Instance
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

    public int ISelectResult
    {
        get
        {
            return iSelectResult;
        }

        set
        {
            iSelectResult = value;
        }
    }

    private void Awake()
    {
        // Set without any check, so the last ResultPanel to wake becomes Instance.
        Instance = this;
        // Toggles are looked up by child name, which replaces any inspector value, and a listener
        // is attached only when one is found. The buttons below are looked up only when the
        // inspector left them unset.
        toggleCurrentObj = ExtendTools.GetChildComponent<Toggle>(transform, "Toggle_CurrentObj");
        if (toggleCurrentObj)
        {
            toggleCurrentObj.onValueChanged.AddListener(this.OnCurrentPanelChanged);
        }

        toggleAnswerTeam = ExtendTools.GetChildComponent<Toggle>(transform, "ToggleTeam");        
        if (toggleAnswerTeam)
        {
            toggleAnswerTeam.onValueChanged.AddListener(this.OnAnswerTeamToggleChanged);
        }


        toggleOption = ExtendTools.GetChildComponent<Toggle>(transform, "Toggle_BeiXuan");        
        if (toggleOption)
        {
            toggleOption.onValueChanged.AddListener(this.OnOptionResultChanged);
        }

        toggleResult = ExtendTools.GetChildComponent<Toggle>(transform, "Toggle_Result");
        if (toggleResult)
        {
            toggleResult.onValueChanged.AddListener(this.OnResultChanged);
        }

        if (!BtnStartEditor)
        {
            BtnStartEditor = ExtendTools.GetChildComponent<Button>(transform, "StartEditor");
        }

        this.BtnStartEditor.onClick.AddListener(this.OnStartEditorClick);

        if (!BtnEndEditor)
        {
            BtnEndEditor = ExtendTools.GetChildComponent<Button>(transform, "EndEditor");
        }
        this.BtnEndEditor.onClick.AddListener(this.OnEndEditorClick);

        // Option and answer views start hidden, and the editor buttons start in the not-editing
        // state.
        this.scrollViewOption.gameObject.SetActive(false);
        this.scrollViewResult.gameObject.SetActive(false);
        this.BtnEndEditor.interactable = false;
        this.BtnStartEditor.interactable = true;
    }

    private void Start()
    {
        // Subscribed in Start, which runs after every object's Awake.
        SelectObjectSingleton.CurrentSelectControl.SelectedEvent.AddListener(this.OnSelectedObject);

    }

    /// <summary>
    /// Overload taking an int, and it only records the position. The toggle listener added in Awake
    /// binds the bool overload.
    /// </summary>
    void OnResultChanged(int arg0)
    {
        UnityEngine.Debug.Log("OnResultChanged 1111111:" + arg0);
        ISelectResult = arg0;
    }

    // 开始编辑 点击答案
    void OnStartEditorClick()
    {
        // The flag is set before the redraw, because ReusltDetailItem reads it when a row is
        // initialised.
        SceneLogicData.Instance.EditorResult = true;
        this.BtnEndEditor.interactable = true;
        this.BtnStartEditor.interactable = false;
        ShowResultObjUI(ThemeData.Instance.ThemeResources.ResultList);
    }


    void OnEndEditorClick()
    {
        SceneLogicData.Instance.EditorResult = false;
        this.BtnEndEditor.interactable = false;
        this.BtnStartEditor.interactable = true;
        ShowResultObjUI(ThemeData.Instance.ThemeResources.ResultList);
    }

    /// <summary>
    /// Does nothing unless answer editing is on or the selection has a UIElementObjectController.
    /// The new entry takes the element's texture, prefab path and ID, and AddResultToResourcesList
    /// decides where it goes.
    /// </summary>
    private void OnSelectedObject(SelectType arg0, SelectedEventArgs arg1)
    {
        if (SceneLogicData.Instance.EditorResult == false)
        {
            return;
        }

        if (arg1 != null && arg1.SelectedObject != null)
        {
            UIElementObjectController elementControl = ExtendTools.GetController<UIElementObjectController>(arg1.SelectedObject);
            if (elementControl == null)
            {
                return;
            }

            UnityEngine.Debug.Log("添加答案");
            ReusltDetailItemInfo tempInfo = new ReusltDetailItemInfo();
            tempInfo.Tex = (Texture2D)elementControl.RawImage_Content.texture;
            tempInfo.Path = elementControl.BaseObject.RefPrefabPath;
            tempInfo.OptionId = elementControl.BaseObject.ID;
            ThemeData.Instance.ThemeResources.AddResultToResourcesList(tempInfo);
        }
    }

    /// <summary>
    /// 获取关卡答案信息更新课件界面答案信息
    /// </summary>
    public void UpdateResultInfo()
    {
        // The whole pass is inside a try, and on any exception the catch still redraws the list
        // for the current channel.
        try
        {
            // 连线题
            if (ThemeData.Instance.EduMenuData.Channel == "line")
            {
                ShowDrawLineResultObjUI(ThemeData.Instance.LevelData.ResultDrawLineData.Result);
            }
            else
            {
                for (int i = 0; i < ThemeData.Instance.LevelData.ResultData.Result.Count; i++)
                {
                    // 当前关卡答案id列表大于0
                    if (ThemeData.Instance.LevelData.ResultData.Result[i].OptionIdList.Count > 0)
                    {
                        // 循环答案 Id 列表
                        for (int k = 0; k < ThemeData.Instance.LevelData.ResultData.Result[i].OptionIdList.Count; k++)
                        {
                            // 获取当前 id
                            string id = ThemeData.Instance.LevelData.ResultData.Result[i].OptionIdList[k];
                            UIElementObject uiObj = ThemeData.Instance.ThemeResources.FindFromList<UIElementObject>(id);
                            // 遍历查询空间中答案列表是否有对应答案 + 删除错误数据
                            if (uiObj == null)
                            {
                                // Ids with no matching UIElementObject are removed from the stored
                                // answer. k-- stops the next id being skipped after the shift.
                                // Example: with ids a, b, c and b missing, b is removed at k=1, k
                                // drops to 0, and k++ then reads c at 1.
                                ThemeData.Instance.LevelData.ResultData.Result[i].OptionIdList.RemoveAt(k);
                                k--;
                                continue;
                            }
                             
                            // 获取控制器
                            UIElementObjectController uiObjController = ExtendTools.GetController<UIElementObjectController>(uiObj);
                            if (uiObjController == null) {
                                // This skips only this option; the remaining ones are still
                                // attached and ShowResultObjUI is still called.
                                continue;
                            }

                            ReusltDetailItemInfo tempInfo = new ReusltDetailItemInfo();

                            // A missing texture leaves Tex null, so ReusltDetailItem falls back to
                            // loading from Path.
                            if(uiObjController.RawImage_Content.texture == null)
                            {
                                tempInfo.Tex = null;

                            } else
                            {
                                tempInfo.Tex = (Texture2D)uiObjController.RawImage_Content.texture;
                            }
                            
                            tempInfo.Path = uiObjController.BaseObject.RefPrefabPath;
                            tempInfo.OptionId = uiObjController.BaseObject.ID;
                            // The entry is attached to the ThemeResources result whose Id matches,
                            // and ParentIndex is that result's position. If nothing matches, the
                            // entry is dropped.
                            int index = ThemeData.Instance.ThemeResources.FindIndexFromResultList(ThemeData.Instance.LevelData.ResultData.Result[i].Id);
                            if (index >= 0)
                            {
                                tempInfo.ParentIndex = index;
                                ThemeData.Instance.ThemeResources.ResultList[index].ReusltDetailInfoList.Add(tempInfo);
                            }
                        }
                    }
                    else
                    {
                        // A stored result with no option ids and no match in ThemeResources is
                        // removed, and i-- makes up for the shift in the same way.
                        int index = ThemeData.Instance.ThemeResources.FindIndexFromResultList(ThemeData.Instance.LevelData.ResultData.Result[i].Id);
                        if (index < 0)
                        {
                            ThemeData.Instance.LevelData.ResultData.Result.RemoveAt(i);
                            i--;
                        }
                    }
                    
                }
                ShowResultObjUI(ThemeData.Instance.ThemeResources.ResultList);
            }

        }
        catch (Exception)
        {
            UnityEngine.Debug.Log("加载关卡获取关卡答案信息报错");

            if (ThemeData.Instance.EduMenuData.Channel == "line")
            {
                ShowDrawLineResultObjUI(ThemeData.Instance.LevelData.ResultDrawLineData.Result);
            }
            else
            {
                ShowResultObjUI(ThemeData.Instance.ThemeResources.ResultList);
            }
        }
    }

    // 用于展示当前页切换事件，在该界面 点击展开当前物体显示控制界面
    void OnCurrentPanelChanged(bool arg)
    {
        // Turning the current-object tab on hides all three views and shows the object info plane.
        // Turning it off shows all three until another tab's handler narrows them.
        this.scrollViewOption.gameObject.SetActive(!arg);
        this.scrollViewResult.gameObject.SetActive(!arg);
        this.scrollDrawLineViewResult.gameObject.SetActive(!arg);
        ObjectShowPanel.Instance.DisplayPlaneInfo(arg);
    }


    // 是否成组
    void OnAnswerTeamToggleChanged(bool arg)
    {
        // The group flag goes straight into stored data. ShowResultObjUI copies it back into this
        // toggle, which calls this handler again with the same value.
        ThemeData.Instance.LevelData.ResultData.BIsResultTeam = arg;
    }

    /// <summary>
    /// On, it shows the option view and fills it. Off, it shows the answer view and the info plane
    /// without refilling either.
    /// </summary>
    void OnOptionResultChanged(bool arg)
    {
        this.scrollViewResult.gameObject.SetActive(!arg);
        ObjectShowPanel.Instance.DisplayPlaneInfo(!arg);
        this.scrollViewOption.gameObject.SetActive(arg);
        UnityEngine.Debug.Log("备选答案:" + arg);
        if(arg)
        {
            ShowOptionResultUI(ThemeData.Instance.ThemeResources.OptionResultList);
        }
    }

    /// <summary>
    /// Off, it shows the option view and the info plane and leaves the answer views as they were.
    /// On, it opens the view for the current channel and refills it.
    /// </summary>
    void OnResultChanged(bool arg)
    {
        this.scrollViewOption.gameObject.SetActive(!arg);
        ObjectShowPanel.Instance.DisplayPlaneInfo(!arg);
        UnityEngine.Debug.Log("答案列表:" + arg);
        if (arg)
        {
            if(ThemeData.Instance.EduMenuData.Channel == "line")
            {
                this.scrollDrawLineViewResult.gameObject.SetActive(arg);
                ShowDrawLineResultObjUI(ThemeData.Instance.LevelData.ResultDrawLineData.Result);

            }
            else
            {
                this.scrollViewResult.gameObject.SetActive(arg);
                ShowResultObjUI(ThemeData.Instance.ThemeResources.ResultList);
            }
            
        }
    }
    /// <summary>
    /// Public redraw that picks the line or the normal answer list by channel.
    /// </summary>
    public void ShowResultObjPanel()
    {
        if (ThemeData.Instance.EduMenuData.Channel == "line")
        {
            ShowDrawLineResultObjUI(ThemeData.Instance.LevelData.ResultDrawLineData.Result);

        }
        else
        {
            ShowResultObjUI(ThemeData.Instance.ThemeResources.ResultList);
        }
    }

    public void ShowOptionResult()
    {
        ShowOptionResultUI(ThemeData.Instance.ThemeResources.OptionResultList);
    }

    /// <summary>
    /// 显示所有连线题答案
    /// </summary>
    public void ShowDrawLineResultObjUI(List<ResultDrawLineData> list)
    {
        // Draws only while the answer tab is on, so callers can call it at any time without
        // forcing the view open.
        if (toggleResult == null || toggleResult.isOn == false)
        {
            return;
        }

        UnityEngine.Debug.Log("显示所有答案:");
        this.scrollViewOption.gameObject.SetActive(false);
        this.scrollViewResult.gameObject.SetActive(false);
        ObjectShowPanel.Instance.DisplayPlaneInfo(false);

        // An empty list hides the line view and returns before clearing its old content.
        if (list.Count == 0)
        {
            this.scrollDrawLineViewResult.gameObject.SetActive(false);
            return;
        }

        this.scrollDrawLineViewResult.ClearContent();

        for (int i = 0; i < list.Count; i++)
        {
            ResultDrawLineItemInfo info = new ResultDrawLineItemInfo();
            info.Sort = list[i].Sort;
            info.ID = list[i].Id;
            // Rows count from 1, as ResultDrawLineItem reads them.
            info.Index = i + 1;
            this.scrollDrawLineViewResult.ViewContent.Add(info);
        }

        this.scrollDrawLineViewResult.InitScrollView();
    }
    /// <summary>
    /// 显示所有答案
    /// </summary>
    public void ShowResultObjUI(List<ResultSingle> list)
    {
        // The group toggle is synced before the tab check, so it updates even when the answer tab
        // is off.
        if (toggleAnswerTeam != null)
        {
            toggleAnswerTeam.isOn = ThemeData.Instance.LevelData.ResultData.BIsResultTeam;
        }

        if (toggleResult == null || toggleResult.isOn == false)
        {
            return;
        }

        UnityEngine.Debug.Log("显示所有答案:");
        this.scrollViewOption.gameObject.SetActive(false);
        ObjectShowPanel.Instance.DisplayPlaneInfo(false);
        this.scrollDrawLineViewResult.gameObject.SetActive(false);

        // An empty source list also clears every stored result before hiding the view.
        if (list.Count == 0)
        {
            ThemeData.Instance.LevelData.ResultData.Result.Clear();
            this.scrollViewResult.gameObject.SetActive(false);
            return;
        }
        // The selected position is captured before rebuilding and reapplied after InitScrollView.
        int selectIndex = this.ISelectResult;
        this.scrollViewResult.ClearContent();

        for (int i = 0; i < list.Count; i++)
        {
            // Only objects flagged BResult get a row, but Index keeps the position i in the full
            // list, counted from 1 as ResultItem reads it.
            if (!list[i].UiEobject.BResult)
            {
                continue;
            }

            ResultItemInfo info = new ResultItemInfo();
            info.ID = list[i].UiEobject.ID;
            info.Index = i + 1;
            // Sort, answer count and flags come from the stored answer for this ID. Name, type and
            // details come from the ThemeResources entry.
            ResultData temp = ThemeData.Instance.LevelData.ResultData.GetResultAnswer(info.ID);
            info.Sort = temp.Sort;
            info.AnswerNum = temp.AnswerNum;
            info.Name = list[i].UiEobject.Name;
            info.ModelType = ExtendTools.ToTypeString(list[i].UiEobject.Type);
            info.ReusltDetailInfoList = list[i].ReusltDetailInfoList;
            info.Eobject = list[i].UiEobject;
            info.AnswerType = temp.AnswerType;
            info.SelfIsAnswer = temp.SelfIsAnswer;
            info.BDisplayUI = temp.BDisplayUI;
            this.scrollViewResult.ViewContent.Add(info);
        }
        this.scrollViewResult.InitScrollView();

        // The bound uses the full list count, unflagged entries included. Example: selectIndex 2
        // with 4 entries sets Value to 2.
        if (list.Count > 0 && selectIndex < list.Count)
        {
            this.scrollViewResult.Value = selectIndex;
        }
    }

    /// <summary>
    /// 显示备选答案
    /// </summary>
    /// <param name="list"></param>
    public void ShowOptionResultUI(List<UIElementObject> list)
    {
        // Rebuilds the optional-answer list from objects flagged BOptionResult and replaces the
        // stored OptionResult ids with theirs, in list order. An empty list returns before the
        // stored ids are touched.
        UnityEngine.Debug.Log("显示备选答案列表:");
        if (toggleOption == null || toggleOption.isOn == false)
        {
            return;
        }

        this.scrollViewResult.gameObject.SetActive(false);
        ObjectShowPanel.Instance.DisplayPlaneInfo(false);
        this.scrollDrawLineViewResult.gameObject.SetActive(false);

        if (list.Count == 0)
        {
            this.scrollViewOption.gameObject.SetActive(false);
            return;
        }
        this.scrollViewOption.ClearContent();
        int index = 0;

        if (ThemeData.Instance.LevelData.ResultData != null && ThemeData.Instance.LevelData.ResultData.OptionResult.Count > 0)
        {
            ThemeData.Instance.LevelData.ResultData.OptionResult.Clear();
        }

        List<string> resultOptionIds = new List<string>();

        for (int i = 0; i < list.Count; i++)
        {
            if(!list[i].BOptionResult)
            {
                continue;
            }

            ObjectItemInfo info = new ObjectItemInfo();
            resultOptionIds.Add(list[i].ID);
            // Here Index counts only kept rows and starts at 0, unlike the answer list's 1-based
            // positions.
            info.Index = index++;
            info.ID = list[i].ID;
            info.Name = list[i].Name;
            info.ModelType = ExtendTools.ToTypeString(list[i].Type);
            info.Eobject = list[i];
            this.scrollViewOption.ViewContent.Add(info);
        }

        this.scrollViewOption.InitScrollView();
        ThemeData.Instance.LevelData.ResultData.OptionResult = resultOptionIds;
    }
    

}

/*
 * Binds one answer row to a ResultItemInfo and writes edits back into
 * ThemeData.Instance.LevelData.ResultData.Result. The row's 1-based Index minus one picks the
 * stored result, and each handler clamps that position into the list's range before writing.
 * InitItem fills the controls, wires the listeners and rebuilds the nested detail list when it has
 * entries. The delete button asks ThemeResources to remove the whole result at that position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ResultItem : ScrollItem<ResultItemInfo>
{
    [SerializeField]
    private Text TextType;
    [SerializeField]
    private Toggle toggleIsAnswer;
    [SerializeField]
    private Toggle toggleAnswerType;
    [SerializeField]
    private Toggle toggleDisplayUI;
    [SerializeField]
    private InputField inputFieldSort;
    [SerializeField]
    private InputField inputFieldAnswerNum;
    [SerializeField]
    private Button btnDisplayMoreContent;
    [SerializeField]
    private Button btnDeleteChildUi;
    [SerializeField]
    private Transform tranChildPanle;
    [SerializeField]
    private ReusltDetailView scrollDetailView;

    public override void InitItem()
    {
        base.InitItem();
        this.Text_Name.text = ItemInfo.Name;
        this.TextType.text = ItemInfo.ModelType;
        this.inputFieldSort.text = ItemInfo.Sort.ToString();
        this.inputFieldSort.onEndEdit.AddListener(OnIndexEdit);
        this.inputFieldAnswerNum.text = ItemInfo.AnswerNum.ToString();
        this.inputFieldAnswerNum.onEndEdit.AddListener(OnAnswerNumEdit);
        this.btnDisplayMoreContent.onClick.AddListener(this.OnBtnClick);
        this.btnDeleteChildUi.onClick.AddListener(this.OnDeleteChildUiBtnClick);
        this.toggleIsAnswer.onValueChanged.AddListener(this.OnToggleClick);
        // Listeners are attached before isOn is set here, so a changed value fires OnToggleClick
        // and writes the same value back. The display toggle below is set before its listener, so
        // it fires nothing.
        this.toggleIsAnswer.isOn = ItemInfo.SelfIsAnswer == 1 ? true : false;
        this.toggleAnswerType.onValueChanged.AddListener(this.OnToggleTypeClick);
        this.toggleAnswerType.isOn = ItemInfo.AnswerType == 1 ? true : false;
        // The answer-count field is visible only when the answer type is 1.
        this.inputFieldAnswerNum.transform.SetGameObjectActive(this.toggleAnswerType.isOn);
        this.toggleDisplayUI.isOn = ItemInfo.BDisplayUI;
        this.toggleDisplayUI.onValueChanged.AddListener(this.OnToggleToggleClick);
        // With no detail entries the nested view is hidden and not rebuilt.
        if (ItemInfo.ReusltDetailInfoList.Count == 0)
        {
            this.scrollDetailView.transform.SetGameObjectActive(false);
        }
        else
        {
            UpdateResultDetailElements();
            this.scrollDetailView.transform.SetGameObjectActive(true);
        }
    }

    /// <summary>
    /// The view's index gets one added when ResetIndex is set, so it can be compared with the
    /// 1-based Index. On a match the panel stores the 0-based position. Example: index 2 becomes 3,
    /// and a row with Index 3 sets ISelectResult to 2.
    /// </summary>
    public override void OnSelect(int index)
    {
        base.OnSelect(index);
        if (ResetIndex)
        {
            index = index + 1;
        }

        if (index == ItemInfo.Index)
        {
            ResultPanel.Instance.ISelectResult = index - 1;
        }
    }

    /// <summary>
    /// Detail entries are renumbered from 1, and ParentIndex gets this row's 0-based position. The
    /// same list object is then given to the nested view. ReusltDetailItem.OnClick uses both
    /// numbers to remove one entry.
    /// </summary>
    public void UpdateResultDetailElements()
    {
        this.scrollDetailView.ClearContent();
        scrollDetailView.ResetIndex = true;
        // Each row is numbered by its place, and carries its answer's place.
        for (int i = 0; i < ItemInfo.ReusltDetailInfoList.Count; i++)
        {
            ItemInfo.ReusltDetailInfoList[i].Index = i + 1;
            ItemInfo.ReusltDetailInfoList[i].ParentIndex = ItemInfo.Index - 1;
        }
        this.scrollDetailView.ViewContent = ItemInfo.ReusltDetailInfoList;
        this.scrollDetailView.InitScrollView();
    }

    void OnBtnClick()
    {
        // Flips the child panel between shown and hidden.
        tranChildPanle.SetGameObjectActive(!tranChildPanle.gameObject.activeSelf);
    }

    /// <summary>
    /// 删除当前表现
    /// </summary>
    void OnDeleteChildUiBtnClick()
    {
        // Example: Index 5 with 3 stored results gives 4, which is clamped to 2. Index 0 gives -1,
        // which is clamped to 0, and an empty list also ends at 0.
        int deleteIndex = ItemInfo.Index - 1;
        if(deleteIndex >= ThemeData.Instance.LevelData.ResultData.Result.Count)
        {
            deleteIndex = ThemeData.Instance.LevelData.ResultData.Result.Count - 1;
        }

        if(deleteIndex < 0)
        {
            deleteIndex = 0;
        }
        ThemeData.Instance.ThemeResources.RemoveResultToResourcesList(deleteIndex);
    }

    /// <summary>
    /// Stores 1 or 0. After clamping, the last range check still fails on an empty list, where the
    /// position is 0 with no element there. Any exception is swallowed.
    /// </summary>
    void OnToggleClick(bool visiable)
    {
        try
        {
            int resultIndex = ItemInfo.Index - 1;
            if (resultIndex >= ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                resultIndex = ThemeData.Instance.LevelData.ResultData.Result.Count - 1;
            }

            if (resultIndex < 0)
            {
                resultIndex = 0;
            }

            if (resultIndex < ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                ThemeData.Instance.LevelData.ResultData.Result[resultIndex].SelfIsAnswer = visiable ? 1 : 0;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Also shows or hides the count field, but only when a stored result exists at the clamped
    /// position.
    /// </summary>
    void OnToggleTypeClick(bool visiable)
    {
        try
        {
            int resultIndex = ItemInfo.Index - 1;
            if (resultIndex >= ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                resultIndex = ThemeData.Instance.LevelData.ResultData.Result.Count - 1;
            }

            if (resultIndex < 0)
            {
                resultIndex = 0;
            }

            if (resultIndex < ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                ThemeData.Instance.LevelData.ResultData.Result[resultIndex].AnswerType = visiable ? 1 : 0;
                this.inputFieldAnswerNum.transform.SetGameObjectActive(visiable);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Same clamping as above, storing the display flag as a bool.
    /// </summary>
    void OnToggleToggleClick(bool visiable)
    {
        try
        {
            int resultIndex = ItemInfo.Index - 1;
            if (resultIndex >= ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                resultIndex = ThemeData.Instance.LevelData.ResultData.Result.Count - 1;
            }

            if (resultIndex < 0)
            {
                resultIndex = 0;
            }

            if (resultIndex < ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                ThemeData.Instance.LevelData.ResultData.Result[resultIndex].BDisplayUI = visiable;
               
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// int.Parse throws on empty or non-numeric text, so such an edit is dropped by the catch and
    /// the field keeps what was typed.
    /// </summary>
    void OnAnswerNumEdit(string arg0)
    {
        try
        {
            int resultIndex = ItemInfo.Index - 1;
            if (resultIndex >= ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                resultIndex = ThemeData.Instance.LevelData.ResultData.Result.Count - 1;
            }

            if (resultIndex < 0)
            {
                resultIndex = 0;
            }

            if (resultIndex < ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                ThemeData.Instance.LevelData.ResultData.Result[resultIndex].AnswerNum = int.Parse(arg0);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Writes the sort value only to the stored result; ItemInfo.Sort is not updated here.
    /// </summary>
    void OnIndexEdit(string arg0)
    {
        try
        {
            int resultIndex = ItemInfo.Index - 1;
            if(resultIndex >= ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                resultIndex = ThemeData.Instance.LevelData.ResultData.Result.Count - 1;
            }

            if(resultIndex < 0)
            {
                resultIndex = 0;
            }

            if (resultIndex < ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                ThemeData.Instance.LevelData.ResultData.Result[resultIndex].Sort = int.Parse(arg0);
            }
        }
        catch(Exception)
        {
        }
    }


}

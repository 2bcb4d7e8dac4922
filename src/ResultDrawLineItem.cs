/*
 * Shows one draw-line result row in a scroll list and writes the user's edits back into the shared
 * ThemeData level data. InitItem fills the sort field and display toggle from ItemInfo, then
 * attaches the edit handlers. OnSelect maps a selected row to ResultPanel's selection. Both edit
 * handlers turn the one-based ItemInfo.Index into a clamped zero-based list index before writing.
 * The toggle writes into LevelData.ResultData.Result, and the sort field writes into
 * LevelData.ResultDrawLineData.Result.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class ResultDrawLineItem : ScrollItem<ResultDrawLineItemInfo>
{
    [SerializeField]
    private Text TextType;
    [SerializeField]
    private Toggle toggleDisplayUI;
    [SerializeField]
    private InputField inputFieldSort;

    public override void InitItem()
    {
        base.InitItem();
        inputFieldSort.text = ItemInfo.Sort.ToString();
        inputFieldSort.onEndEdit.AddListener(OnIndexEdit);

        toggleDisplayUI.onValueChanged.AddListener(OnToggleToggleClick);

        // The listener is already attached, so this assignment raises onValueChanged whenever the
        // stored flag differs from the toggle's current state, writing that flag back into the
        // level data.
        toggleDisplayUI.isOn = ItemInfo.BDisplayUI;
    }


    /// <summary>
    /// When ResetIndex is set, the incoming index is treated as zero-based and shifted by one to
    /// compare with the one-based ItemInfo.Index. Example: index 0 becomes 1, and if ItemInfo.Index
    /// is 1, ISelectResult becomes 0.
    /// </summary>
    public override void OnSelect(int index)
    {
        base.OnSelect(index);

        if (ResetIndex)
        {
            index++;
        }

        if (index == ItemInfo.Index)
        {
            ResultPanel.Instance.ISelectResult = index - 1;

        }


    }

    void OnToggleToggleClick(bool visiable)
    {
        try
        {
            // Clamps the one-based row index into the list range. Example: Index 5 with Count 3
            // gives 4, clamped to 2; Index 0 gives -1, raised to 0.
            int index = ItemInfo.Index - 1;
            if (index >= ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                index = ThemeData.Instance.LevelData.ResultData.Result.Count - 1;
            }
            if (index < 0)
            {
                index = 0;
            }
            // With an empty list the index ends at 0, and this check stops the write.
            if (index < ThemeData.Instance.LevelData.ResultData.Result.Count)
            {
                ThemeData.Instance.LevelData.ResultData.Result[index].BDisplayUI = visiable;
            }
        }
        catch (Exception)
        {


        }

    }

    private void OnIndexEdit(string arg0)
    {
        try
        {
            // Same clamping as the toggle handler, but against ResultDrawLineData.Result.
            int index = ItemInfo.Index -1;
            if (index >= ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count)
            {
                index = ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count - 1;
            }
            if (index < 0)
            {
                index = 0;
            }
            if (index < ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count)
            {
                // Only the level data entry is updated here, not ItemInfo.Sort. Non-numeric text
                // makes int.Parse throw; the empty catch swallows the exception and leaves Sort
                // unchanged.
                ThemeData.Instance.LevelData.ResultDrawLineData.Result[index].Sort = int.Parse(arg0);
            }
        }
        catch (Exception)
        {


        }
    }
}


/// <summary>
/// Data for one result row. Private fields marked SerializeField are stored by Unity serialization;
/// eobject and the detail list have no such mark.
/// </summary>
[Serializable]
public class ResultDrawLineItemInfo : ScrollItemInfo
{
    private EObject eobject;

    [SerializeField]
    private string modelType;
    /// <summary>
    /// 排序字段
    /// </summary>
    [SerializeField]
    private int sort;
    [SerializeField]
    private int answerType;
    /// <summary>
    /// 默认不显示 
    /// </summary>
    [SerializeField]
    private bool bDisplayUI;
    private List<ReusltDetailItemInfo> reusltDetailInfoList = new List<ReusltDetailItemInfo>();

    /// <summary>
    /// Starts at 1 unless a serialized value replaces it.
    /// </summary>
    [SerializeField]
    private int selfIsAnswer = 1;

    public int AnswerType
    {
        get
        {
            return answerType;
        }

        set
        {
            answerType = value;
        }
    }

    public int SelfIsAnswer
    {
        get
        {
            return selfIsAnswer;
        }

        set
        {
            selfIsAnswer = value;
        }
    }

    /// <summary>
    /// 默认不显示 
    /// </summary>
    public bool BDisplayUI
    {
        get
        {
            return bDisplayUI;
        }

        set
        {
            bDisplayUI = value;
        }
    }

    public string ModelType
    {
        get
        {
            return modelType;
        }

        set
        {
            modelType = value;
        }
    }

    public int Sort
    {
        get
        {
            return sort;
        }

        set
        {
            sort = value;
        }
    }


    public EObject Eobject
    {
        get
        {
            return eobject;
        }

        set
        {
            eobject = value;
        }
    }

    public List<ReusltDetailItemInfo> ReusltDetailInfoList
    {
        get
        {
            return reusltDetailInfoList;
        }

        set
        {
            reusltDetailInfoList = value;
        }
    }
}

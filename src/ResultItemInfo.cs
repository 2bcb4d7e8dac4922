/*
 * Serializable data for one row of the answer list, filled by ResultPanel.ShowResultObjUI from a
 * ResultSingle and the stored ResultData. ResultItem reads the integer flags as on when they equal
 * 1 and off for any other value. The detail list is the same object as the source ResultSingle's
 * list, so renumbering it in ResultItem changes the source entries too.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ResultItemInfo : ScrollItemInfo
{
    /// <summary>
    /// eobject and the detail list have no SerializeField, so Unity does not serialize them.
    /// </summary>
    private EObject eobject;

    [SerializeField]
    private string modelType;

    [SerializeField]
    private int sort;
    [SerializeField]
    private int answerType;
    [SerializeField]
    private int answerNum;
    [SerializeField]
    private bool bDisplayUI;

    private List<ReusltDetailItemInfo> reusltDetailInfoList = new List<ReusltDetailItemInfo>();

    /// <summary>
    /// Starts at 1, so a new row counts as an answer until it is set otherwise.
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

    public int AnswerNum
    {
        get
        {
            return answerNum;
        }

        set
        {
            answerNum = value;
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

using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One answer of a choice or drag level: the object it is about (Id), its place in the order
/// (Sort), whether that object is itself an answer (SelfIsAnswer 1), the options that answer it
/// (OptionIdList) and, for a drag-onto answer (AnswerType 1), how many of them it takes
/// (AnswerNum). AnswerType: 0 text, 1 drag onto, 2 default, 3 draw line, 4 special.
/// </summary>
[Serializable]
public class ResultData
{
    [SerializeField]
    private string id = string.Empty;
    [SerializeField]
    private int sort = 0;
    [SerializeField]
    private int answerNum = 0;
    [SerializeField]
    private int answerType = 0;
    [SerializeField]
    private int selfIsAnswer = 0;
    [SerializeField]
    private bool bDisplayUI = false;
    [SerializeField]
    private List<string> optionIdList = new List<string>();

    public string Id
    {
        get { return id; }
        set { id = value; }
    }

    public int Sort
    {
        get { return sort; }
        set { sort = value; }
    }

    public int AnswerNum
    {
        get { return answerNum; }
        set { answerNum = value; }
    }

    public int AnswerType
    {
        get { return answerType; }
        set { answerType = value; }
    }

    public int SelfIsAnswer
    {
        get { return selfIsAnswer; }
        set { selfIsAnswer = value; }
    }

    public bool BDisplayUI
    {
        get { return bDisplayUI; }
        set { bDisplayUI = value; }
    }

    public List<string> OptionIdList
    {
        get { return optionIdList; }
        set { optionIdList = value; }
    }
}

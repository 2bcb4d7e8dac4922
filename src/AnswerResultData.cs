using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The answers of a choice or drag level. While the level is played, each answer found is taken
/// off, and an answer with nothing left to find leaves Result, so an empty Result means the level
/// is solved. With grouped answers (BIsResultTeam) an answer's object and options are found
/// together, as one group.
/// </summary>
[Serializable]
public class AnswerResultData
{
    [SerializeField]
    private List<ResultData> result = new List<ResultData>();
    [SerializeField]
    private List<string> optionResult = new List<string>();
    [SerializeField]
    private bool bIsResultTeam = false;

    public List<ResultData> Result
    {
        get { return result; }
    }

    public List<string> OptionResult
    {
        get { return optionResult; }
        set { optionResult = value; }
    }

    public bool BIsResultTeam
    {
        get { return bIsResultTeam; }
        set { bIsResultTeam = value; }
    }

    /// <summary>
    /// The index of the answer about this object, or -1.
    /// </summary>
    public int CheckIsAnswer(string id)
    {
        return result.FindIndex(r => r.Id == id);
    }

    public ResultData GetResultAnswer(string id)
    {
        return result.Find(r => r.Id == id);
    }

    /// <summary>
    /// How many finds solve the level: each answer's own object when it counts, and its options,
    /// or its AnswerNum for a drag-onto answer.
    /// </summary>
    public int GetResultCount()
    {
        int count = 0;
        foreach (ResultData r in result)
        {
            count += r.SelfIsAnswer == 1 ? 1 : 0;
            if (r.OptionIdList.Count > 0)
            {
                count += r.AnswerType == 1 ? r.AnswerNum : r.OptionIdList.Count;
            }
        }
        return count;
    }

    /// <summary>
    /// The answers that the object with this id belongs to, by their Id ("Id/id" with grouped
    /// answers), or null when it answers nothing. isSelfAnswer tells that the object is itself an
    /// answer. With an ordered level (sort other than 0) only the first answer left counts.
    /// </summary>
    public List<string> GetAnswer(string id, out bool isSelfAnswer, int sort)
    {
        isSelfAnswer = false;
        List<string> answers = new List<string>();
        foreach (ResultData r in Open(sort))
        {
            bool self = r.SelfIsAnswer == 1 && r.Id == id;
            if (!self && !r.OptionIdList.Contains(id))
            {
                continue;
            }
            isSelfAnswer |= self;
            answers.Add(bIsResultTeam ? r.Id + "/" + id : r.Id);
        }
        return answers.Count > 0 ? answers : null;
    }

    /// <summary>
    /// True when the selected objects hold the whole group that this id belongs to.
    /// </summary>
    public bool CheckAnswerID(string id, List<UIElementObject> selected)
    {
        ResultData group = result.Find(r => r.SelfIsAnswer == 1 && r.Id == id || r.OptionIdList.Contains(id));
        if (group == null)
        {
            return false;
        }
        List<string> selectedIds = selected.ConvertAll(o => o.ID);
        return (group.SelfIsAnswer != 1 || selectedIds.Contains(group.Id)) && group.OptionIdList.TrueForAll(selectedIds.Contains);
    }

    /// <summary>
    /// Takes the find of this id off its answer (the answer about targetId, when given), and the
    /// answer off Result once nothing of it is left to find. False when the id answers nothing.
    /// </summary>
    public bool RemoveAnswerID(string id, string targetId)
    {
        ResultData r = result.Find(a => (string.IsNullOrEmpty(targetId) || a.Id == targetId)
            && (a.SelfIsAnswer == 1 && a.Id == id || a.OptionIdList.Contains(id)));
        if (r == null)
        {
            return false;
        }
        if (r.SelfIsAnswer == 1 && r.Id == id)
        {
            r.SelfIsAnswer = 0;
        }
        else if (r.AnswerType == 1)
        {
            r.AnswerNum--;
        }
        else
        {
            r.OptionIdList.Remove(id);
        }
        bool optionsLeft = r.AnswerType == 1 ? r.AnswerNum > 0 && r.OptionIdList.Count > 0 : r.OptionIdList.Count > 0;
        if (r.SelfIsAnswer != 1 && !optionsLeft)
        {
            result.Remove(r);
        }
        return true;
    }

    private IEnumerable<ResultData> Open(int sort)
    {
        if (sort == 0 || result.Count == 0)
        {
            return result;
        }
        ResultData first = result[0];
        foreach (ResultData r in result)
        {
            if (r.Sort < first.Sort)
            {
                first = r;
            }
        }
        return new ResultData[] { first };
    }
}

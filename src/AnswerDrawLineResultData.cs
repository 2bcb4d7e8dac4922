using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lines of a line level. While the level is played, each line drawn leaves Result; an ordered
/// level takes Result[0] first.
/// </summary>
[Serializable]
public class AnswerDrawLineResultData
{
    [SerializeField]
    private List<ResultDrawLineData> result = new List<ResultDrawLineData>();

    public List<ResultDrawLineData> Result
    {
        get { return result; }
    }

    /// <summary>
    /// The index of the line with this id, or -1.
    /// </summary>
    public int CheckIsAnswer(string id)
    {
        return result.FindIndex(r => r.Id == id);
    }

    /// <summary>
    /// Puts the lines in their Sort order, the order in which an ordered level is played.
    /// </summary>
    public void ResultAnswerData()
    {
        List<ResultDrawLineData> ordered = new List<ResultDrawLineData>(result);
        ordered.Sort((a, b) => a.Sort != b.Sort ? a.Sort.CompareTo(b.Sort) : result.IndexOf(a).CompareTo(result.IndexOf(b)));
        result.Clear();
        result.AddRange(ordered);
    }
}

/*
 * Holds the serializable list of path segments, created lazily on first access, and finds, adds or
 * removes segments by a linear scan over their Id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class LineSegmentData
{
    [SerializeField]
    List<LineSegmentPath> lineSegmentList;

    public List<LineSegmentPath> LineSegmentList
    {
        get
        {
            if (lineSegmentList == null)
            {
                lineSegmentList = new List<LineSegmentPath>();
            }
            return lineSegmentList;
        }

        set
        {
            lineSegmentList = value;
        }
    }

    //两个比较低效率的查找函数。
    /// <summary>
    /// 找到相应的lineSegmentPath
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public LineSegmentPath FindLineSegmentFromList(int id)
    {
        // If several segments share an Id, the last match is returned. If none match, the result
        // is null.
        LineSegmentPath lsp = null;
        for (int i = 0; i < LineSegmentList.Count; i++)
        {
            if (LineSegmentList[i].Id == id)
            {
                lsp = LineSegmentList[i];
            }
        }
        return lsp;
    }
    public int FindLineSegmentIndexFromList(int id)
    {
        // Returns the last matching index, or 0 when nothing matches, the same value as a match at
        // index 0.
        int index = 0;
        for (int i = 0; i < LineSegmentList.Count; i++)
        {
            if (LineSegmentList[i].Id == id)
            {
                index = i;
            }
        }
        return index;
    }

    //类似删行不删列的操作
    public void DeletePointFromLineData(int id, PathPoint pathPoint)
    {
        for (int i = 0; i < LineSegmentList.Count; i++)
        {
            if (LineSegmentList[i].Id == id)
            {
                LineSegmentList[i].DeletePointFromPointList(pathPoint);
                // A segment whose last point is removed is dropped from the list, and break stops
                // at the first matching Id.
                if (LineSegmentList[i].pointList.Count == 0)
                {
                    LineSegmentList.RemoveAt(i);
                }
                break;
            }
        }
    }
    public void AddLineSegmentToList(LineSegmentPath obj)
    {
        // Contains uses LineSegmentPath's equality, so adding an entry already in the list does
        // nothing.
        if (LineSegmentList.Contains(obj))
        {
            return;
        }
        LineSegmentList.Add(obj);
    }
    public void RemoveLineSegmentFromList(LineSegmentPath obj)
    {
        LineSegmentList.Remove(obj);
    }
}

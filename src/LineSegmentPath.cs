/*
 * A serializable path made of PathPoints, plus a name, an id, flags and a float value stored for
 * it. Its methods keep the points' SequenceIDs consistent as points are moved, removed or
 * inserted. Each method matches points by SequenceID rather than by list position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LineSegmentPath
{
    #region Filed
    [SerializeField]
    private string pathName = null;

    [SerializeField]
    private int id = 0;

    [SerializeField]
    private bool bResult = false;

    [SerializeField]
    private bool bDisplayUI = false;

    [SerializeField]
    private float fCal = 2.0f;

    [SerializeField]
    private bool bYiBiHua = true;

    #endregion

    #region Attributes
    /// <summary>
    /// Starts with an empty point list and an empty name instead of null.
    /// </summary>
    public LineSegmentPath()
    {
        pointList = new List<PathPoint>();
        PathName = string.Empty;
        Id = 0;
    }

    public string PathName { get { return pathName; } set { pathName = value; } }
    public int Id { get { return id; } set { id = value; } }

    public float FCal { get { return fCal; } set { fCal = value; } }

    public bool BResult { get { return bResult; } set { bResult = value; } }

    public bool BDisplayUI { get { return bDisplayUI; } set { bDisplayUI = value; } }

    public bool BYiBiHua { get { return bYiBiHua; } set { bYiBiHua = value; } }

    #endregion

    #region Method
    /// <summary>
    /// Copies the given point's world position onto every listed point that has the same
    /// SequenceID.
    /// </summary>
    public void UpdatePointList(PathPoint pathPoint)
    {
        for (int i = 0; i < pointList.Count; i++)
        {
            if (pointList[i].SequenceID == pathPoint.SequenceID)
            {
                pointList[i].ETransform.position = pathPoint.ETransform.position;
            }
        }
    }

    /// <summary>
    /// Points after the removed one are renumbered down by one, and then the point is removed by
    /// reference. Example: removing ID 1 from IDs 0, 1, 2 leaves IDs 0 and 1.
    /// </summary>
    public void DeletePointFromPointList(PathPoint pathPoint)
    {
        for (int i = 0; i < pointList.Count; i++)
        {
            if (pointList[i].SequenceID > pathPoint.SequenceID)
            {
                pointList[i].SequenceID -= 1;
            }
        }
        pointList.Remove(pathPoint);
    }

    /// <summary>
    /// Finds the list index of the point whose SequenceID matches pathPoint, raises every later
    /// SequenceID by one, and then inserts targetPathPoint right after it. The target's own ID is
    /// not set here; the caller gives it pathPoint's ID plus one. Example: with IDs 0, 1, 2,
    /// inserting after 1 gives 0, 1, new, 3, with the new point at index 2. If no ID matches, index
    /// stays 0 and the target goes in at index 1.
    /// </summary>
    public void InsertPointintoPointList(PathPoint pathPoint, PathPoint targetPathPoint)
    {
        int index = 0;
        for (int i = 0; i < pointList.Count; i++)
        {
            if (pointList[i].SequenceID == pathPoint.SequenceID)
            {
                index = i;
            }

            if (pointList[i].SequenceID > pathPoint.SequenceID)
            {

                pointList[i].SequenceID += 1;
            }

        }

        pointList.Insert((index + 1), targetPathPoint);
    }

    #endregion


    public List<PathPoint> pointList;
}

/*
 * A path point stored as an EObject, with added fields for the line segment it belongs to, its
 * order within that segment, and a point type.
 */
using System;
using UnityEngine;

[Serializable]
public class PathPoint : EObject
{
    #region Field
	[SerializeField]
    private int lineSegmentID;

	[SerializeField]
    private int sequenceID;

	[SerializeField]
    private PointType pointType;
    #endregion

    #region Attributes
    public PathPoint()
    {
    
    }

    public int LineSegmentID
    {
        get
        {
            return lineSegmentID;
        }
        set
        {
            lineSegmentID = value;
        }
    }
    public int SequenceID
    {
        get
        {
            return sequenceID;
        }
        set
        {
            sequenceID = value;
        }
    }

    public PointType PointType 
    { 
        get 
        { 
            return pointType; 
        } 
        set 
        { 
            pointType = value;
        } 
    }

    #endregion

    #region Method
    /// <summary>
    /// After the base copy, SequenceID and LineSegmentID are copied only when the source is also a
    /// PathPoint. This override does not copy PointType.
    /// </summary>
    public override void CopyValue(EObject e, bool copyall = false)
    {
        base.CopyValue(e, copyall);
        if (e is PathPoint)
        {
            PathPoint epath = (PathPoint)e;
            this.SequenceID=epath.SequenceID;
            this.LineSegmentID=epath.LineSegmentID;
        }
    }
    #endregion
}

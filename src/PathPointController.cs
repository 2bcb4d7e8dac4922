/*
 * Drives one path point in the scene and keeps it linked to its neighbours, forming a chain.
 * lineBeforePoint is the PathLine that ends at this point, lineBackPoint is the one that starts at
 * it, and each line holds the controllers at both of its ends. Moving the point, by drag or by a
 * data change, re-stretches both adjacent lines. Deleting splices the chain and removes the point
 * from ThemeData's line segment data, while inserting splits the following line at its midpoint
 * with a new point. Selection hits captured in OnSelected supply the position used while moveing
 * is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PathPointController : EBaseController<PathPoint>, IEController, IPointerClickHandler
{
    #region Field
    private IEController controller;

    public PathLine lineBeforePoint;//上一个线为前

    public PathLine lineBackPoint;//下一个线为后

    public bool moveing = false;//是否可以移动

    private Vector3 mousePos = Vector3.zero;//鼠标位置

    private LineSegmentPath lineSegmentPath;

    public bool bDragMove;
    #endregion

    #region Method
    /// <summary>
    /// Marks the data object as a LinePoint that may move only in X and Y.
    /// </summary>
    public override void Awake()
    {
        BaseObject.ETransform = this.transform;
        BaseObject.Type = EObjectType.LinePoint;
        BaseObject.EnbaleLocalControlAxis.MoveAxis = ControlDirection.XY;
        BaseObject.EnbaleGlobalControlAxis.MoveAxis = ControlDirection.XY;
    }

    public void Start()
    {
        controller = GetComponent<IEController>();
        // Every selection event records its hit point, so Update can follow that point while
        // moveing is set.
        DrawPathManager.Instance.selectobject.SelectedEvent.AddListener(OnSelected);
        BaseObject.LocalScale = new EVector3(3, 3, 3);
        BaseObject.OnDataChanged.AddListener(OnEObjectValueChanged);
    }

    void Update()
    {
        if (moveing)
        {
            UpdatePathPoint(mousePos);
        }
    }

    /// <summary>
    /// Runs when the point's data changes. It re-stretches both adjacent lines to the new position,
    /// then adds or removes the segment's draw-line result in ThemeResources according to BResult.
    /// The segment looked up by LineSegmentID must exist.
    /// </summary>
    void OnEObjectValueChanged()
    {
        if (lineBackPoint != null)
        {
            lineBackPoint.UpdatePos(BaseObject.ETransform.position, lineBackPoint.endPos);
        }

        if (lineBeforePoint != null)
        {
            lineBeforePoint.UpdatePos(lineBeforePoint.startPos, BaseObject.ETransform.position);
        }

        lineSegmentPath = ThemeData.Instance.LineSegmentData.FindLineSegmentFromList(BaseObject.LineSegmentID);

        if (lineSegmentPath.BResult)
        {
            ThemeData.Instance.ThemeResources.AddDrawLineResultToResourcesList(lineSegmentPath);
        }
        else
        {
            ThemeData.Instance.ThemeResources.DelDrawLineResultToResourcesList(lineSegmentPath);
        }

    }

    public override EObject GetEObject()
    {
        return BaseObject;
    }

    private void OnSelected(SelectType arg0, SelectedEventArgs arg1)
    {
        RaycastHit hit = arg1.Hit;
        if (hit.transform)
        {
            mousePos = arg1.Hit.point;
        }
               
    }

    public void SetPathPoint(Vector3 pos, int id, int lineID)//设置路径点信息
    {
        BaseObject.Position = pos.ToEVector3();
        BaseObject.SequenceID = id;
        BaseObject.LineSegmentID = lineID;
    }

    /// <summary>
    /// Stops following the pointer and writes the final position into the stored endpoints of both
    /// lines without re-stretching them. The next UpdatePos call from the other end reads those
    /// stored values.
    /// </summary>
    public void SetEndMoveState() //绘制完线后，为线设置开始点和结束点
    {
        moveing = false;

        if (lineBackPoint != null)
        {
            lineBackPoint.startPos = BaseObject.ETransform.position;
        }

        if (lineBeforePoint != null)
        {
            lineBeforePoint.endPos = BaseObject.ETransform.position;
        }
    }

    public void UpdatePathPoint(Vector3 mousePos)//更新路径线
    {
        BaseObject.Position = mousePos.ToEVector3();
        if (lineBackPoint != null)
        {
            lineBackPoint.UpdatePos(BaseObject.ETransform.position, lineBackPoint.endPos);
        }

        if (lineBeforePoint != null)
        {
            lineBeforePoint.UpdatePos(lineBeforePoint.startPos, BaseObject.ETransform.position);
        }
    }

    /// <summary>
    /// Splices the chain in three cases. An end point destroys its incoming line and clears the
    /// previous point's link. A start point destroys its outgoing line and clears the next point's
    /// link. A middle point keeps its outgoing line, moves its start to the previous line's start
    /// and previous controller, and destroys the incoming line. A point with no lines is only
    /// removed from the data and the scene. Lines are removed with DestroyImmediate; the point
    /// itself is removed with Destroy at the end of the frame.
    /// </summary>
    public void DeletePathPoint()//删除路径点
    {
        Debug.Log("Delete");
        if (lineBackPoint == null && lineBeforePoint != null)
        {
            lineBeforePoint.StartPathPointBehaviour.lineBackPoint = null;
            DestroyImmediate(lineBeforePoint.gameObject);
        }
        if (lineBeforePoint == null && lineBackPoint != null)
        {
            lineBackPoint.EndPathPointBehaviour.lineBeforePoint = null;
            DestroyImmediate(lineBackPoint.gameObject);
        }
        if (lineBackPoint != null && lineBeforePoint != null)
        {
            lineBackPoint.UpdatePos(lineBeforePoint.startPos, lineBackPoint.endPos);
            lineBeforePoint.StartPathPointBehaviour.lineBackPoint = lineBackPoint;
            lineBackPoint.StartPathPointBehaviour = lineBeforePoint.StartPathPointBehaviour;
            DestroyImmediate(lineBeforePoint.gameObject);
        }

        ThemeData.Instance.LineSegmentData.DeletePointFromLineData(BaseObject.LineSegmentID, BaseObject);
        Destroy(BaseObject.ETransform.gameObject);
    }

    /// <summary>
    /// Does nothing unless a following line exists. Example: this point has ID 0 at x 0 and the
    /// next point sits at x 4. The old line is cut to end at x 2, a new point with ID 1 is placed
    /// at x 2, the old next point's ID becomes 2, and a new line runs from x 2 to x 4.
    /// </summary>
    public void InsertIntoPathPoint()//前后点的中点不能绘制线 此时需求绘制点两边的点同时绘制  解决方法：新添加一个点  让后让前点和后点先绘制点之间的线  作用：便于记录点的坐标和序列  再添加两个值相同的线  让新添加的点和原先两个点之间连上线
    {
        if (lineBackPoint == null)
        {
            return;
        }
        Vector3 centerPos = (BaseObject.ETransform.position + lineBackPoint.EndPathPointBehaviour.BaseObject.ETransform.position) / 2;

        lineBackPoint.UpdatePos(lineBackPoint.startPos, centerPos);

        GameObject pointObj = DrawPathManager.Instance.LoadPathObject(DrawPathManager.Instance.PointPrefab.transform);

        PathPointController pathPointController = null;

        int modelIndex;
        if (pointObj != null)
        {
            // AddComponent runs the new controller's Awake immediately, so its ETransform and
            // LinePoint type are set before SetPathPoint writes the position and IDs.
            pathPointController = pointObj.AddComponent<PathPointController>();

            pathPointController.SetPathPoint(centerPos, BaseObject.SequenceID + 1, BaseObject.LineSegmentID);

            modelIndex = ThemeData.Instance.LineSegmentData.FindLineSegmentIndexFromList(BaseObject.LineSegmentID);
            ThemeData.Instance.LineSegmentData.LineSegmentList[modelIndex].InsertPointintoPointList(BaseObject, pathPointController.BaseObject);
        }

        GameObject lineObj = DrawPathManager.Instance.LoadPathObject(DrawPathManager.Instance.LinePrefab.transform);

        if (lineObj != null)
        {
            PathLine pathLine = lineObj.AddComponent<PathLine>();

            pathLine.startPos = centerPos;

            pathPointController.lineBackPoint = pathLine;

            pathLine.InitData(DrawPathManager.Instance.length_pathCell, DrawPathManager.Instance.wideth_Wall);

            pathLine.UpdatePos(centerPos, lineBackPoint.EndPathPointBehaviour.BaseObject.ETransform.position);

            pathLine.StartPathPointBehaviour = pathPointController;
            pathLine.EndPathPointBehaviour = lineBackPoint.EndPathPointBehaviour;
            lineBackPoint.EndPathPointBehaviour.lineBeforePoint = pathLine;
        }
        // These two links finish the splice: the shortened old line now ends at the new point
        // instead of the old next point.
        pathPointController.lineBeforePoint = lineBackPoint;
        lineBackPoint.EndPathPointBehaviour = pathPointController;
    }

    /// <summary>
    /// Renderer.material gives this point's renderer its own material instance, so only this point
    /// changes colour.
    /// </summary>
    public void SetPointColor(Color color)
    {
        BaseObject.ETransform.GetComponent<Renderer>().material.color = color;
    }

    public Color GetPointColor()
    {
         Color color= BaseObject.ETransform.GetComponent<Renderer>().material.color;
        return color;
    } 

    /// <summary>
    /// Generic deletion is routed through DeletePathPoint so that the adjacent lines and the
    /// segment data are updated too.
    /// </summary>
    public override void DestroyEobject()
    {
        DeletePathPoint();
    }

    public void InitController()
    {

    }

    /// <summary>
    /// A click makes the IEController found on this GameObject in Start the current selection.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if(controller!=null)
        {
            SelectObjectSingleton.CurrentSelectedController = controller;
        }
    }

    #endregion
}

/*
 * Lets the user draw camera paths as chains of point and line objects and keeps ThemeData's
 * segment list in step with them. Each frame, while statePath is not Normol, Update runs DrawPath
 * and then the selection raycast. The raycast's OnSelected callback supplies the ground position
 * in mousePos and sets drawing. Left clicks then append a new segment and grow it. Each grow step
 * freezes the trailing point that follows the mouse and creates a new line and a new following
 * point. A right click discards that trailing pair and returns to the normal state. Other methods
 * rebuild segments from saved data, shift a segment's points by an offset, or delete a segment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// 构建画线脚本
/// </summary>
public class DrawPathManager : MonoBehaviour
{
    /// <summary>
    /// Awake overwrites this with the most recently awakened instance.
    /// </summary>
    public static DrawPathManager Instance;  //实例化单例 将其挂载到Mesh上
    [SerializeField]
    Transform LineRoot;                       //Find("Canvas_Editor/EditorArea/EditorMask/EditorLinePanel").transform;
    /// <summary>
    /// Index into ThemeData.Instance.LineSegmentData.LineSegmentList of the segment being drawn or
    /// edited. Every point operation below reads it, so it must be set before they run.
    /// </summary>
    public int iEditorLineIndex = 0;          //编辑的线段的下标。  
    public bool drawing;                      //画线的状态
    /// <summary>
    /// Unit length used to scale line objects. Start overwrites the inspector value with 10.
    /// </summary>
    public float length_pathCell = 1;         //设置长度为1
    public StateDrawPath stateDrawPath = StateDrawPath.CannotDraw;
    public Texture iconMouse;               //光标
    public Texture iconTexture;               //贴picture
    public float wideth_Wall = 0.1f;            //设置线的宽度
    public float height_Wall = 0.05f;           //<---没用的      default 0.05f
    /// <summary>
    /// While drawing, this holds the trailing point that follows the mouse. That point is not yet
    /// in the segment's pointList.
    /// </summary>
    public GameObject pathObject;
    /// <summary>
    /// World positions of the edited segment's points, cached by InitLinePointTempData and read by
    /// UpdateLineData.
    /// </summary>
    private List<Vector3> linePointTempDataList = new List<Vector3>();

    public bool displayiconMouse = false;
    public bool displayiconTexture = false;
    Transform tran_CamPathManager;

    public StatePath statePath = StatePath.Normol;
    [SerializeField]
    public SelectControl selectobject; //传递SelectControl     点

    public StateOfPathObject stateCamPathManager = StateOfPathObject.Normol;


    //---test
    public Color colorColliderPoint;
    /// <summary>
    /// Holds the hovered point's own color while it shows colorColliderPoint, so it can be restored
    /// on exit.
    /// </summary>
    public Color colorInitial;

    private GameObject pointPrefab;
    private GameObject linePrefab;
    Vector3 mousePos;//记录鼠标位置
    /// <summary>
    /// The point currently highlighted by hover, or null.
    /// </summary>
    PathPointController pathCurrentPointShow;
    Vector3 startLinePos;
    Vector3 endLinePos;//画直线


    #region Propertity
    /// <summary>
    /// Loads the prefab from Resources on first use and caches it. If loading fails, it logs an
    /// error on each access and returns null.
    /// </summary>
    public GameObject PointPrefab
    {
        get
        {
            if (pointPrefab == null)
            {
                pointPrefab = Resources.Load<GameObject>("ThemePrefabs/UIPoint");
            }
            //不规范
            if (!pointPrefab)
            {
                Debug.LogError("预制模型加载失败!");
            }
            //1)拿到预制模型
            return pointPrefab;
        }
    }
    public GameObject LinePrefab
    {
        get
        {
            if (linePrefab == null)
            {
                linePrefab = Resources.Load<GameObject>("ThemePrefabs/UILine");
            }
            //不规范
            if (!linePrefab)
            {
                Debug.LogError("预制模型加载失败!");
            }
            //1)拿到预制模型
            return linePrefab;
        }
    }
    #endregion

    /// <summary>
    /// Awake also replaces the serialized LineRoot with the object found at the fixed hierarchy
    /// path. All objects created by LoadPathObject are parented there.
    /// </summary>
    private void Awake()      //  
    {
        Instance = this;   //实例单例 传参  ----
        tran_CamPathManager = this.gameObject.transform;//挂到Mesh上
        LineRoot =  GameObject.Find("Canvas_Editor/EditorArea/EditorMask/EditorLinePanel").transform;
    }

    // Use this for initialization
    void Start()
    {
        selectobject.EnabledCamera = CameraWork.BlindCamera;//画线触发事件，也即触发相机
        // Registers OnSelected with the selection helper. The filter below limits raycast hits to
        // the WorldGround layer: 1 << index turns the layer index into a bit mask, so layer 8
        // gives 256.
        selectobject.SelectedEvent.AddListener(new UnityEngine.Events.UnityAction<SelectType, SelectedEventArgs>(OnSelected));
        //射线检测的范围,鼠标交互的范围
        selectobject.LayerFilter = 1 << LayerMask.NameToLayer("WorldGround");
        stateDrawPath = StateDrawPath.CanDraw;
        EObject eObject = new EObject();
        eObject.ETransform = transform;
        // Cell length is forced to 10 here, whatever the inspector holds.
        length_pathCell = 10;
    }

    /// <summary>
    /// The direct cast throws InvalidCastException if eventargs is not a DrawPathEventArgs.
    /// </summary>
    public void OnHandleStateChangePathPoint(System.Object sender, System.EventArgs eventargs)
    {
        if (((DrawPathEventArgs)eventargs).stateOfPathObject == StateOfPathObject.Delete)
        {

        }
    }

    //按钮触发的事件  DrawControl.cs
    public void SetMouseCurse(bool isTrue)
    {
        displayiconMouse = isTrue;
    }
    //得到当前LineCell段位置预制物体的长度
    private void GetLineCellLegth(ref float length)
    {
        // Instantiates a line only to read its mesh depth along z, then destroys it. This
        // overwrites pathObject and sets it to null, so calling it mid-drawing would lose the
        // trailing point.
        pathObject = LoadPathObject(LinePrefab.transform);
        length = pathObject.GetComponent<MeshFilter>().mesh.bounds.size.z;
        GameObject.Destroy(pathObject);
        pathObject = null;
    }
    public void SetTextureFollowMouse(bool isTrue, Texture texture)
    {
        displayiconTexture = isTrue;
        iconTexture = texture;
    }

    //选中事件：记录鼠标位置并高亮经过的点
    private void OnSelected(SelectType selectType, SelectedEventArgs selectedEventArgs)
    {
        // Any hit stores the hit point as mousePos and sets drawing, which DrawPath requires
        // before it reacts to clicks.
        if (selectedEventArgs.Hit.transform)
        {
            mousePos = selectedEventArgs.Hit.point;
            drawing = true;
            // Only objects tagged "point" get hover highlighting. Any other hit restores and
            // clears the last highlighted point.
            if (selectedEventArgs.Hit.transform.tag == "point")
            {
                PathPointController pointController = selectedEventArgs.Hit.transform.GetComponent<PathPointController>();
                // When the hover moves straight from one point to another, the previous point gets
                // its saved color back first.
                if (pathCurrentPointShow != pointController && pathCurrentPointShow != null)
                {
                    pathCurrentPointShow.SetPointColor(colorInitial);
                }
                pathCurrentPointShow = pointController;
                // On Enter the current color is saved before the highlight is applied, so the
                // later Exit restores the point's own color.
                if (selectType == SelectType.Enter)
                {
                    colorInitial = pointController.GetPointColor();
                    pointController.SetPointColor(colorColliderPoint);
                }
                else if (selectType == SelectType.Exit)
                {
                    pointController.SetPointColor(colorInitial);
                }
            }
            else if (pathCurrentPointShow != null)
            {
                pathCurrentPointShow.SetPointColor(colorInitial);
                pathCurrentPointShow = null;
            }
        }
    }


    #region 画路径
    //根据输入的信息来设置画图的状态
    public void SetStartDrawCameraPath()
    {
        // drawing stays false until the next OnSelected hit, so clicks are ignored until the
        // cursor is over the ground.
        stateDrawPath = StateDrawPath.CanDraw;
        statePath = StatePath.DrawPath;
        drawing = false;

        SelectObjectSingleton.Active = false;
    }
    //设置画图的状态
    public void SetGoOnDraw()
    {
    }

    //设置画图的状态
    public void ExitDrawCameraPath()
    {
        stateDrawPath = StateDrawPath.CannotDraw;
        SelectObjectSingleton.Active = true;
        drawing = false;
    }

    public void SetDeletePointStart()
    {
        SetStateEditCameraPath();
        // Must come after SetStateEditCameraPath, which resets stateCamPathManager to Normol.
        stateCamPathManager = StateOfPathObject.Delete;
    }

    public void SetInsertPointStart()
    {
        SetStateEditCameraPath();
        stateCamPathManager = StateOfPathObject.Insert;
    }

    public void SetStateEditCameraPath()//设置状态 判断是否画图。
    {
        // ExitDrawCameraPath clears drawing and reactivates selection. The lines after it then
        // switch to edit mode and set drawing to true, so this order matters.
        ExitDrawCameraPath();
        SetPathDisplayState(true);
        statePath = StatePath.EditPath;
        stateDrawPath = StateDrawPath.CannotDraw;
        drawing = true;

        SetPointMark(true);
        stateCamPathManager = StateOfPathObject.Normol;
    }

    public void SetPathDisplayState(bool isTrue)
    {
        // This deactivates the GameObject this component sits on. With false, its Update and OnGUI
        // stop running.
        tran_CamPathManager.gameObject.SetActive(isTrue);
    }


    public void DrawPath()
    {
        // A state machine driven by mouse buttons. A left click in CanDraw or EndDraing starts a
        // new segment. A left click in StartDraw or Drwaing adds a point. A right click ends
        // drawing.
        if (drawing && statePath == StatePath.DrawPath)
        {
            //线段鼠标左键点击依次持续生长
            if (Input.GetMouseButtonDown(0))
            {
                // The new segment's index is the current list count, because it is appended at the
                // end.
                if (stateDrawPath == StateDrawPath.CanDraw || stateDrawPath == StateDrawPath.EndDraing)
                {
                    //画线了
                    stateDrawPath = StateDrawPath.StartDraw;     

                    //记录第一个数值
                    startLinePos = mousePos;
                    ////new动态创建一个线段直属于这个类
                    iEditorLineIndex = ThemeData.Instance.LineSegmentData.LineSegmentList.Count;
                    LineSegmentPath lineSegmentpath = new LineSegmentPath();
                    // The Id is one more than the last segment's Id. For example, if the existing
                    // Ids are 3 and 7, the new segment gets Id 8 at index 2. With an empty list,
                    // the Id keeps LineSegmentPath's default.
                    if (ThemeData.Instance.LineSegmentData.LineSegmentList.Count > 0)
                    {
                        lineSegmentpath.Id = ThemeData.Instance.LineSegmentData.LineSegmentList[
                            ThemeData.Instance.LineSegmentData.LineSegmentList.Count - 1].Id + 1;
                    }
                   
                    ThemeData.Instance.LineSegmentData.LineSegmentList.Add(lineSegmentpath); //线路的路径集合
                    FirstClickDrawing(mousePos); 
                }
                else if (
                    stateDrawPath == StateDrawPath.StartDraw ||    //在鼠标移动中点击获得下一个数值
                    stateDrawPath == StateDrawPath.Drwaing)
                {
                    // Each further click freezes the trailing point at mousePos and starts the
                    // next line from there.
                    stateDrawPath = StateDrawPath.Drwaing;
                    endLinePos = mousePos;
                    SecondClickDrawing(mousePos);
                }
            }


            //  退出
            if (Input.GetMouseButtonDown(1))
            {
                // A right click drops the trailing unfinished line and point, restores selection,
                // and sets statePath to Normol. That makes Update stop calling DrawPath.
                if (stateDrawPath != StateDrawPath.EndDraing && stateDrawPath != StateDrawPath.CannotDraw)
                {
                    //退出线段
                    stateDrawPath = StateDrawPath.EndDraing;
                    SetPointMark(true);
                    FirstClickExitDrawing();

                    //判断可画
                    SelectObjectSingleton.Active = true;
                    stateDrawPath = StateDrawPath.CannotDraw;
                    statePath = StatePath.Normol;
                    ExitDrawCameraPath();

                    CreateEObject.OnResetCreating();
                }
                else if (stateDrawPath == StateDrawPath.EndDraing)
                {
                }
            }
        }
    }
    /// <summary>
    /// first click left mouse button OR second click left mouse button
    /// </summary>
    /// <param name="mousePos"></param>
    private void FirstClickDrawing(Vector3 mousePos)
    {
        // Creates the first fixed point, a line starting at it, and a trailing point at the same
        // spot. The fixed point is numbered pointList.Count+1 and added to pointList. On an empty
        // segment it gets number 1.
        GameObject objPointNew = LoadPathObject(PointPrefab.transform);
        PathPointController pointController = objPointNew.AddComponent<PathPointController>();
        if (objPointNew != null)
        {
            pointController.SetPathPoint(mousePos, ThemeData.Instance.LineSegmentData.LineSegmentList[iEditorLineIndex].pointList.Count+1,
                ThemeData.Instance.LineSegmentData.LineSegmentList[iEditorLineIndex].Id); //相对位置
            ThemeData.Instance.LineSegmentData.LineSegmentList[iEditorLineIndex].pointList.Add(pointController.BaseObject); //数据管理器
        }
         
        this.pathObject = objPointNew; //用于资源的指代传递。
        
        GameObject objLineNew = LoadPathObject(LinePrefab.transform);
        PathLine pathLine;
        if (objLineNew != null)
        {
            pathLine = objLineNew.AddComponent<PathLine>();
            pathLine.startPos = mousePos;
            pathLine.InitData(length_pathCell, wideth_Wall);//.New data

            pathObject.GetComponent<PathPointController>().lineBackPoint = pathLine;
            pathLine.startPathPointBehaviour = pathObject.GetComponent<PathPointController>();
        }
         // The trailing point also gets number Count+1, which is 2 on a new segment. It is linked
         // as the line's end but not added to pointList until the next click.
         objPointNew = LoadPathObject(PointPrefab.transform);
        if (objPointNew != null)
        {
            pointController = objPointNew.AddComponent<PathPointController>();
            pointController.SetPathPoint(mousePos, ThemeData.Instance.LineSegmentData.LineSegmentList[
                iEditorLineIndex].pointList.Count + 1,
                ThemeData.Instance.LineSegmentData.LineSegmentList[
                iEditorLineIndex].Id);

            pointController.lineBeforePoint = objLineNew.GetComponent<PathLine>();
            objLineNew.GetComponent<PathLine>().EndPathPointBehaviour = pointController;

            // moveing marks this point as the one following the mouse.
            pointController.moveing = true;
        }

        // From here on, pathObject refers to the trailing point, not the first one.
        this.pathObject = objPointNew;//相应清除的值
    }
    /// <summary>
    /// Turns the trailing point into a fixed one and appends it to pointList. It then adds a new
    /// line from mousePos and a new trailing point numbered Count+1. Example: with 3 fixed points,
    /// the new trailing point is numbered 5 after this one is added as the fourth.
    /// </summary>
    private void SecondClickDrawing(Vector3 mousePos)
    {
        PathPointController pathPointController = null;
        if (pathObject != null)
        {
            pathPointController = pathObject.GetComponent<PathPointController>();
            // If the trailing point's incoming line reports an overlap, the click is ignored and
            // nothing is created.
            if (pathPointController.lineBeforePoint.bLineColliderOther)//在地方View 重叠
            {
                return;
            }

            #region 将当前点状态从移动到正常
            pathPointController.SetEndMoveState();

            ThemeData.Instance.LineSegmentData.LineSegmentList[iEditorLineIndex
                ].pointList.Add(pathPointController.BaseObject);
            #endregion
        }
        // The new line's back link uses pathPointController from the block above, so it depends on
        // pathObject being set.
        GameObject objLineNew = LoadPathObject(LinePrefab.transform);
        PathLine pathLine;
        if (objLineNew != null)
        {
            pathLine = objLineNew.AddComponent<PathLine>();
            pathLine.startPos = mousePos;
            pathPointController.lineBackPoint = pathLine;
            pathLine.StartPathPointBehaviour = pathPointController;
            pathLine.InitData(length_pathCell, wideth_Wall);//.New data
        }


        
        GameObject objPointNew = LoadPathObject(PointPrefab.transform);
        if (objPointNew != null)
        {
          PathPointController  pointController = objPointNew.AddComponent<PathPointController>();
            pointController.SetPathPoint(mousePos, ThemeData.Instance.LineSegmentData.LineSegmentList[
               iEditorLineIndex].pointList.Count + 1,
               ThemeData.Instance.LineSegmentData.LineSegmentList[
               iEditorLineIndex].Id);  //New data
            pointController.lineBeforePoint = objLineNew.GetComponent<PathLine>();
            objLineNew.GetComponent<PathLine>().EndPathPointBehaviour = pointController;

            pointController.moveing = true;
        }


        this.pathObject = objPointNew;//动态创建节点
    }

    /// <summary>
    /// Removes the unfinished tail: the trailing point and its incoming line. The previous point's
    /// lineBackPoint is cleared first so it no longer refers to the destroyed line. pointList holds
    /// only fixed points, so it is left unchanged.
    /// </summary>
    private void FirstClickExitDrawing()//覆盖上一个控制块的信息
    {
        PathPointController pathPointController = null;
        if (pathObject != null)
        {
            pathPointController = pathObject.GetComponent<PathPointController>();
            pathPointController.lineBeforePoint.startPathPointBehaviour.lineBackPoint = null;
            Destroy(pathPointController.lineBeforePoint.gameObject);//删除每一个线路的节点。
            //删除最新伴生的节点，结束触发
            Destroy(pathObject);
        } 
        // Cleared so the next drawing session does not see a destroyed object.
        pathObject = null;//退出后没有先线路的记录
    }
    #endregion

    #region 画路径   oldContent
    private LineSegmentPath LoadPathPointFromFile(string filePath)
    {
        LineSegmentPath path = null;
            return path;
    }
    /// <summary>
    /// Rebuilds a saved segment. It appends a copy of the segment's header to ThemeData, then
    /// creates point and line objects and copies the saved point values into them. The caller must
    /// set iEditorLineIndex to the index of the entry appended here.
    /// </summary>
    public void InstantiatePathByPointList(LineSegmentPath ap)
    {
        if (ap == null)
        {
            return;
        }
        
        LineSegmentPath p = new LineSegmentPath();
        p.PathName = ap.PathName;
        p.Id = ap.Id;
        p.FCal = ap.FCal;
        p.BYiBiHua = ap.BYiBiHua;
        p.BResult = ap.BResult;
        p.BDisplayUI = ap.BDisplayUI;
        ThemeData.Instance.LineSegmentData.LineSegmentList.Add(p);
        // A segment with no points stays as an empty entry, and no objects are created.
        if (ap.pointList.Count < 1)
        {
            return;
        };
        //第一个点
        GameObject objPoint = LoadPathObject(PointPrefab.transform);
        PathPointController pathPointC1 = null;
        if (objPoint != null)
        {
            pathPointC1 = objPoint.AddComponent<PathPointController>();
            PathPoint pp1 =(PathPoint) pathPointC1.GetEObject();
            pp1.CopyValue(ap.pointList[0], true);
            // The first point is created on its own. The loop then adds one line and one point per
            // remaining saved point, so 3 saved points produce 3 point objects and 2 lines.
            ThemeData.Instance.LineSegmentData.LineSegmentList[iEditorLineIndex].pointList.Add(pp1);
        }

        if (ap.pointList.Count < 2)
        {
            return;
        }

        #region  队列实现画线

        //遍历画图
        for (int i = 0; i < ap.pointList.Count - 1; i++)
        {
            //2  画线段
            GameObject objLine = LoadPathObject(LinePrefab.transform);
            PathLine pathLine = null;
            if (objLine != null)
            {
                pathLine = objLine.AddComponent<PathLine>();
                pathLine.InitData(length_pathCell, wideth_Wall);
                pathLine.UpdatePos(ap.pointList[i].Position.ToVector3(),
                    ap.pointList[i + 1].Position.ToVector3());
                // The start of line i is the point object already created at index i: the first
                // point or the one added in the previous iteration.
                PathPointController pathPointC2 = ThemeData.Instance.LineSegmentData.LineSegmentList[iEditorLineIndex].pointList[i].ETransform.GetComponent<PathPointController>();
                pathPointC2.lineBackPoint = pathLine;
                pathLine.startPathPointBehaviour = pathPointC2;
            }
            // Each new point is linked as line i's end and then appended, so it becomes the start
            // of line i+1.
            GameObject objPoint2 = LoadPathObject(PointPrefab.transform);
            if (objPoint2 != null)
            {
                PathPointController pathPointC3 = objPoint2.AddComponent<PathPointController>();
                pathPointC3.lineBeforePoint = pathLine;
                pathLine.endPathPointBehaviour = pathPointC3;
                

                PathPoint pp2 = (PathPoint)pathPointC3.GetEObject();
                pp2.CopyValue(ap.pointList[i + 1], true);
                ThemeData.Instance.LineSegmentData.LineSegmentList[iEditorLineIndex].pointList.Add(pp2);
            }
        }

        #endregion
    }
    public void InstantiatePathByLineData(LineSegmentData lineSegmentData)
    {
        if (lineSegmentData == null)
        {
            return;
        }
        
        for (int i = 0; i < lineSegmentData.LineSegmentList.Count; i++)
        {
            // Sets the index the rebuild writes to. This matches the appended entry when the theme
            // list was empty before the loop.
            iEditorLineIndex = i;
            InstantiatePathByPointList(lineSegmentData.LineSegmentList[i]);
        }
    }

    #endregion oldContent

    //设置节点的可视性
    public void SetPointMark(bool istrue)
    {
    }
    //一次绘制一条直线
    private void DrawPathFromPonitToPoint()
    {
        DrawPathFromPonitToPoint(startLinePos, endLinePos);
        startLinePos = endLinePos;
    }
    /// <summary>
    /// The line's x scale is distance divided by cell length, and the texture offset uses the same
    /// value. For example, distance 25 with cell 10 gives 2.5.
    /// </summary>
    private void DrawPathFromPonitToPoint(Vector3 startPos, Vector3 endPos)//
    {
        float distance = Vector3.Distance(startPos, endPos);
        if (pathObject != null) //确定生产的为line类，且为一条线。
        {
            pathObject.transform.localScale = new Vector3(distance / length_pathCell, pathObject.transform.localScale.y, pathObject.transform.localScale.z);
            pathObject.GetComponent<Material>().SetTextureOffset("_MainTex", new Vector2(distance / length_pathCell, 1));
        }
        else
        {
            LoadPathObject(LinePrefab.transform);
        }
    }


    //加载画图模型
    public GameObject LoadPathObject(Transform tran_prefab)
    {
        // The clone starts at the prefab's own position and rotation.
        GameObject tran = GameObject.Instantiate(tran_prefab.gameObject, tran_prefab.position, tran_prefab.rotation);
        // Setting Transform.parent keeps the world position, and the local scale is then reset to
        // one under LineRoot.
        tran.transform.parent = LineRoot;
        tran.transform.localScale = Vector3.one;
        return tran;

    }

    //获得材料组建并渲染mat
    public void SetGameObjectColor(Color color, Transform tranObj)
    {
        Renderer rend = tranObj.GetComponent<Renderer>();
        if (rend != null)
        {
            // Renderer.material gives this renderer its own material instance, so other objects
            // sharing the material are not recolored.
            rend.material.color = color;
        }
    }

    /// <summary>
    /// 插入前，将插入相应显示出来
    /// </summary>
    /// <param name="pPathPoint">插入点的PathPoint</param>
    public void InsertIntoPoint(PathPoint pPathPoint)
    {
        // Requires the point's ETransform to carry a PathPointController.
        PathPointController tempLinePoint = pPathPoint.ETransform.GetComponent<PathPointController>();

        tempLinePoint.InsertIntoPathPoint();

    }
   
    /// <summary>
    /// Moves every point except the first to its cached position plus changeValue and calls each
    /// point's Update. For example, cached (1,0,2) plus (0,0,3) gives (1,0,5).
    /// InitLinePointTempData must have been called first for the same segment so the cached indices
    /// match.
    /// </summary>
    public void UpdateLineData(Vector3 changeValue)
    {
        if (ThemeData.Instance.LineSegmentData.LineSegmentList[
                iEditorLineIndex
                ].pointList.Count < 2)
        {
            return;
        }
        for (int i = 1; i < 
            ThemeData.Instance.LineSegmentData.LineSegmentList[
                iEditorLineIndex
                ].pointList.Count; i++)
        {

            ThemeData.Instance.LineSegmentData.LineSegmentList[
                iEditorLineIndex
                ].
            pointList[i].
       ETransform.position=this.linePointTempDataList[i]+ changeValue;
            ThemeData.Instance.LineSegmentData.LineSegmentList[
                iEditorLineIndex
                ].
                pointList[i].Update();
        }
    }
    public void InitLinePointTempData(int lineID)
    {
        linePointTempDataList.Clear();
        // FindLineSegmentIndexFromList returns 0 when no Id matches, so an unknown lineID caches
        // segment 0.
        iEditorLineIndex = ThemeData.Instance.LineSegmentData.FindLineSegmentIndexFromList(lineID);
        for (int i = 0; i < ThemeData.Instance.LineSegmentData.LineSegmentList[iEditorLineIndex].pointList.Count; i++)
        {
            linePointTempDataList.Add(
                ThemeData.Instance.LineSegmentData.LineSegmentList[
                iEditorLineIndex].pointList[i].
                ETransform.position);
        }
    }
    public void DeleteLineSegment(int lineID)
    {
        LineSegmentPath tempLs = ThemeData.Instance.LineSegmentData.FindLineSegmentFromList(lineID);
        // Segments marked BResult are also removed from the theme resource list.
        if (tempLs.BResult)
        {
            ThemeData.Instance.ThemeResources.DelDrawLineResultToResourcesList(tempLs);
        }
        // Points are deleted from last to first, so the indices still to visit stay valid if
        // DeletePathPoint removes entries from pointList.
        for (int i = tempLs.pointList.Count - 1; i >=0; i--)
        {
           tempLs.pointList[i].
                ETransform.GetComponent<PathPointController>().DeletePathPoint();
        }
        ThemeData.Instance.LineSegmentData.RemoveLineSegmentFromList(tempLs);
    }

    /// <summary>
    ///    组件的更新 。每帧画路径
    /// </summary>
    void Update()
    {
        // DrawPath runs before this frame's selection update, so it reads the mousePos and drawing
        // values last written by OnSelected.
        if (statePath != StatePath.Normol)
        {
            DrawPath();
            selectobject.SetRay();
            selectobject.UpdateSelect();
        }
    }


    private void OnMouseDown()
    {
    }


    private void OnGUI()
    {
        //设置鼠标点的光标，目的是为了展示显示鼠标点在哪里。
        if (displayiconMouse)
        {
            Vector3 mousePosition = Input.mousePosition;
            GUILayout.Label("mousePos:" + mousePosition);
            if (displayiconTexture)
            {
                // GUI coordinates start at the top left, while Input.mousePosition starts at the
                // bottom left, hence Screen.height minus y. For example, with height 1080, mouse y
                // 100 and texture height 32, the rect top is 1012. iconMouse must be assigned when
                // the texture is shown.
                GUI.DrawTexture(new Rect(mousePosition.x + iconMouse.width, Screen.height - mousePosition.y + iconTexture.height, iconTexture.width, iconTexture.height), iconTexture);
            }
        }
    }

}

/*
 * Drives an on-screen transform handle for the selected object: it follows the current selection,
 * shows the move, rotate or scale handle set, and turns pointer drags into a new position,
 * rotation or scale on the target. A drag starts when StartDoAction picks an axis or plane.
 * UpdateCollider then places a hidden drag collider at the handle's centre and starts a coroutine
 * that casts a ray each frame. The resulting Enter, Over and Exit events from the select control
 * pass through OnActionUpdate into UpdateControl, which writes the target's transform from
 * snapshots taken at press time, and releasing the left button ends the drag. All state sits on
 * one static instance, so every static member needs Awake to have run, and the World/Self space
 * choice steers both the handle's alignment and the drag math.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 控制标志
/// </summary>
public class ModelControl : MonoBehaviour
{
    /// <summary>
    /// 摄像机
    /// </summary>
    [SerializeField] private Camera enabledCamera;
    /// <summary>
    /// 控制器碰撞体预制体
    /// </summary>
    [SerializeField] private GameObject controlColliderPrefab;
    /// <summary>
    /// 作用器碰撞体
    /// </summary>
    [SerializeField] private GameObject controlCollider;

    /// <summary>
    /// 是否显示控制器
    /// </summary>
    [SerializeField] private bool active;
    /// <summary>
    /// 显示操作器
    /// </summary> 
    [SerializeField] bool display;
    /// <summary>
    /// 当前控制类型
    /// </summary>
    [SerializeField] private ControlType currentControlType;
    /// <summary>
    /// 屏幕距离
    /// </summary>
    [SerializeField] private float screenDistance;
    /// <summary>
    /// 缩放系数
    /// </summary>
    [SerializeField] private float screenScale = 1.0f;
    /// <summary>
    /// 最大缩放值
    /// </summary>
    [SerializeField] private float maxScale = 6.0f;
    /// <summary>
    /// 空间坐标系
    /// </summary>
    [SerializeField] private Space spaceDir;
    /// <summary>
    /// 缩放精度系数
    /// </summary>
    [SerializeField] private float fScaleSize = 0.1f;
    /// <summary>
    /// 空间坐标发生改变
    /// </summary>
    [SerializeField] private OnSpaceChangedEvent onSpaceChanged = new OnSpaceChangedEvent();
    /// <summary>
    /// 控制
    /// </summary>
    [SerializeField] private bool controling;
    /// <summary>
    /// 当前激活方向
    /// </summary>
    [SerializeField] private ControlDirection activeDirection;
    /// <summary>
    /// 线条控制器
    /// </summary>
    [SerializeField] private ModelControlAxis lineAxis;
    /// <summary>
    /// 移动控制器
    /// </summary>
    [SerializeField] private MoveControlAxis moveAxis;
    /// <summary>
    /// 旋转控制器
    /// </summary>
    [SerializeField] private RotateControlAxis rotateAxis;
    /// <summary>
    /// 放缩控制器
    /// </summary>
    [SerializeField] private ScaleControlAxis scaleAxis;
    /// <summary>
    /// 当前控制的目标
    /// </summary>
    [SerializeField] private EObject currentControlTarget;
    /// <summary>
    /// 初始鼠标方向轴
    /// </summary>
    [SerializeField] private Vector3 normalMouseOrgin;
    /// <summary>
    /// 当前鼠标方向
    /// </summary>
    [SerializeField] private Vector3 normalMouseCurrent;
    /// <summary>
    /// 参考法向量
    /// </summary>
    [SerializeField] private Vector3 referenceNormal;
    /// <summary>
    /// 当前选择控制器
    /// </summary>
    [SerializeField] private SelectControl controlSelectObject;
    /// <summary>
    /// 角度
    /// </summary>
    [SerializeField] private float rotateAngle;

    /// <summary>
    /// Hit points on the drag collider: where the drag began (set on Enter) and where the pointer
    /// is now (set on each Over). Most branches of UpdateControl measure their offset as the
    /// difference of the two.
    /// </summary>
    private Vector3 mouseDownPos;
    private Vector3 mouseCurrentPos;

    /// <summary>
    /// Target transform captured on Enter. Every drag frame rebuilds the target from these
    /// snapshots plus the current offset, so offsets are never added onto the previous frame's
    /// result.
    /// </summary>
    private Vector3 targetDownWorldPos;
    private Vector3 targetDownSelfScale;
    private Quaternion targetDownWorldQuate;
    /// <summary>
    /// Unsigned angle between the current pointer direction and referenceNormal. A value below 90
    /// tells UpdateControl that the pointer lies on the referenceNormal side, and the rotation
    /// angle is then mirrored into the 180..360 range.
    /// </summary>
    private float refAngle;

    /// <summary>
    /// Set in Awake. The static properties read it without a null check, so they need an instance
    /// in the scene before any call.
    /// </summary>
    private static ModelControl instance;
    /// <summary>
    /// Set when the pointer leaves the drag collider mid-drag. While it is set, a new Enter keeps
    /// the press-time snapshots instead of taking new ones. The next Over or the end of the drag
    /// coroutine clears it.
    /// </summary>
    private bool exit;
    /// <summary>
    /// True while the dragged target is a PathPoint whose SequenceID is 1. Each move frame then
    /// passes the same offset to DrawPathManager.UpdateLineData, so the line follows its first
    /// point.
    /// </summary>
    private bool isLineFirstPoint;

    #region public attribute
    /// <summary>
    /// Setting this also shows or hides the handles through DisplayModel, so activation and display
    /// stay in step. Turning it off also stops any drag and resets the control type.
    /// </summary>
    public static bool Active
    {
        get
        {
            return ModelControl.instance.active;
        }

        protected set
        {
            ModelControl.instance.active = value;
            ModelControl.instance.DisplayModel(ModelControl.Active);
        }
    }

    /// <summary>
    /// Plain access to the stored type. Unlike ChangeType, setting it does not redraw the handles.
    /// </summary>
    public ControlType CurrentControlType
    {
        get
        {
            return this.currentControlType;
        }

        set
        {
            this.currentControlType = value;
        }
    }

    /// <summary>
    /// Both SwitchSapce overloads raise this with the resulting space. Start subscribes
    /// OnSpaceValueChanged so that the enabled axes follow the space.
    /// </summary>
    public static OnSpaceChangedEvent OnSpaceChanged
    {
        get
        {
            return ModelControl.instance.onSpaceChanged;
        }

        protected set
        {
            ModelControl.instance.onSpaceChanged = value;
        }
    }

    /// <summary>
    /// Clearing this resets normalMouseOrgin to zero, which lets SetOrginNormal compute a fresh
    /// direction on the next press, and removes the rotate clone. The UpdateMousePostion loop also
    /// stops at its next check of this flag.
    /// </summary>
    public static bool Controling
    {
        get
        {
            return ModelControl.instance.controling;
        }

        set
        {
            ModelControl.instance.controling = value;
            if (!Controling)
            {
                instance.normalMouseOrgin = Vector3.zero;
                instance.DestroyRotateClone();
            }
        }
    }

    /// <summary>
    /// Moving the OnDataChanged listener from the old target to the new one keeps the handle
    /// following only the current target. A null on either side just skips that half.
    /// </summary>
    public EObject CurrentControlTarget
    {
        get
        {
            return this.currentControlTarget;
        }

        protected set
        {
            if (this.currentControlTarget != null)
            {
                this.currentControlTarget.OnDataChanged.RemoveListener(UpdateModelTransform);
            }
            this.currentControlTarget = value;
            if (this.currentControlTarget != null)
            {
                this.currentControlTarget.OnDataChanged.AddListener(UpdateModelTransform);
            }
        }
    }

    /// <summary>
    /// Drag vector from the last UpdateControl frame. Some branches store it normalized and others
    /// raw, so its length has no fixed meaning.
    /// </summary>
    public Vector3 NormalMouseCurrent
    {
        get
        {
            return normalMouseCurrent;
        }

        set
        {
            normalMouseCurrent = value;
        }
    }

    /// <summary>
    /// Holds the last angle UpdateControl computed. Besides rotation, the move and scale branches
    /// also store here the angle between the drag and the axis.
    /// </summary>
    public float RotateAngle
    {
        get
        {
            return rotateAngle;
        }

        set
        {
            rotateAngle = value;
        }
    }

    /// <summary>
    /// Assigned in Awake. Any later assignment replaces the instance that every static member uses.
    /// </summary>
    public static ModelControl Instance
    {
        get
        {
            return instance;
        }

        set
        {
            instance = value;
        }
    }
    #endregion 

    private void Awake()
    {
        // Must run before any other component touches the static members, since they all go
        // through this reference.
        Instance = this;
    }

    private void Start()
    {
        // Camera pick order: the inspector value, then CameraWork's work camera, then Camera.main.
        if (!enabledCamera)
        {
            if (CameraWork.Instance.WorkCamera != null)
            {
                enabledCamera = CameraWork.Instance.WorkCamera;
            }
            else
            {
                enabledCamera = Camera.main;
            }
        }
        // The select control gets the same camera, so its rays match the view the handle is scaled
        // for.
        controlSelectObject.EnabledCamera = enabledCamera;
        // Scene selection changes retarget the handle. Events from the handle's own select control
        // drive the drag.
        SelectObjectSingleton.CurrentSelectControl.SelectedEvent.AddListener(OnSelectedObjectEvent);
        controlSelectObject.SelectedEvent.AddListener(OnActionUpdate);
        OnSpaceChanged.AddListener(OnSpaceValueChanged);
        // Hides every handle at start-up. Nothing is shown until StartControl or ChangeType
        // activates the handle.
        Active = false;
    }

    /// <summary>
    /// A non-null selection only retargets and does not activate the handle. A cleared selection
    /// also deactivates, which hides the handles and ends any drag.
    /// </summary>
    private void OnSelectedObjectEvent(SelectType arg0, SelectedEventArgs arg1)
    {
        if (arg1.SelectedObject != null)
        {
            this.CurrentControlTarget = arg1.SelectedObject;
        }
        else
        {
            this.CurrentControlTarget = null;
            Active = false;
        }
    }

    private void OnActionUpdate(SelectType arg0, SelectedEventArgs arg1)
    {
        // Handles the events that controlSelectObject raises while the drag coroutine casts rays
        // against the drag collider.
        switch (arg0)
        {
            case SelectType.Enter:
                // Skipped when the pointer re-enters after an Exit in the same drag, so the
                // original snapshots and press point stay in use.
                if (!exit)
                {
                    mouseDownPos = arg1.Hit.point;
                    // The clone is built from the target's pose before anything moves it.
                    // SetOrginNormal needs mouseDownPos, so it runs after that is set.
                    CreateRotateClone();
                    SetOrginNormal();
                    targetDownWorldPos = CurrentControlTarget.ETransform.position;
                    targetDownWorldQuate = CurrentControlTarget.ETransform.rotation;
                    targetDownSelfScale = CurrentControlTarget.ETransform.localScale;

                    // Only the first point of a path line (SequenceID 1) carries its line along.
                    // DrawPathManager prepares temporary data for that line, keyed by
                    // LineSegmentID, before any offset is sent.
                    if(CurrentControlTarget is PathPoint)
                    {
                        if(((PathPoint)CurrentControlTarget).SequenceID == 1)
                        {
                            isLineFirstPoint = true;
                            DrawPathManager.Instance.InitLinePointTempData(((PathPoint)CurrentControlTarget).LineSegmentID);
                        }
                        else
                        {
                            isLineFirstPoint = false;
                        }
                    }
                    else
                    {
                        isLineFirstPoint = false;
                    }
                }

                break;
            // Each Over frame clears exit and recomputes the target from the Enter snapshots and
            // the current hit point.
            case SelectType.Over:
                exit = false;
                mouseCurrentPos = arg1.Hit.point;
                UpdateControl();
                break;
            case SelectType.Exit:
                // Leaving the collider mid-drag puts the target back at its press-time position
                // and sets exit, so a following Enter does not overwrite the snapshots. Rotation
                // and scale are left as they are.
                isLineFirstPoint = false;
                if (Controling)
                {
                    exit = true;
                    CurrentControlTarget.ETransform.position = targetDownWorldPos;
                    this.CurrentControlTarget.Update();
                }
                break;
            default:
                break;
        }
    }

    private void SetOrginNormal()
    {
        // Runs only while normalMouseOrgin is zero. Clearing Controling resets it to zero, so it
        // is computed once per drag, and later Enters in the same drag keep it.
        if (normalMouseOrgin == Vector3.zero)
        {
            // The default is the direction from the handle centre to the press point. Plane and
            // XYZ drags keep this value.
            normalMouseOrgin = (mouseDownPos - this.transform.position).normalized;
            switch (CurrentControlType)
            {
                case ControlType.None:
                    break;
                // For a single-axis move or scale, the direction becomes that axis in world space,
                // taken from the handle's rotation. That rotation is zero in World space and the
                // target's rotation in Self space.
                case ControlType.Move:
                case ControlType.Scale:
                    switch (activeDirection)
                    {
                        case ControlDirection.X:
                            normalMouseOrgin = this.transform.TransformDirection(Vector3.right);
                            break;
                        case ControlDirection.Y:
                            normalMouseOrgin = this.transform.TransformDirection(Vector3.up);
                            break;
                        case ControlDirection.Z:
                            normalMouseOrgin = this.transform.TransformDirection(Vector3.forward);
                            break;
                        default:
                            break;
                    }
                    break;
                // For rotation, normalMouseOrgin stays the press direction, and referenceNormal is
                // its cross product with the rotation axis. For example, the X axis with press
                // direction (0,1,0) gives (0,0,-1); the Y form is (-z,0,x) and the Z form is
                // (y,-x,0).
                case ControlType.Rotate:
                    switch (activeDirection)
                    {
                        case ControlDirection.X:
                            switch (spaceDir)
                            {
                                case Space.World:
                                    referenceNormal = new Vector3(0, normalMouseOrgin.z, -normalMouseOrgin.y);
                                    break;
                                // In Self space the same cross product is taken in the handle's
                                // local frame, so the axis is the handle's local X. The result is
                                // then turned back into world space.
                                case Space.Self:
                                    Vector3 normal = this.transform.InverseTransformDirection(normalMouseOrgin).normalized;
                                    Vector3 refNormal = new Vector3(0, normal.z, -normal.y);
                                    referenceNormal = this.transform.TransformDirection(refNormal);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case ControlDirection.Y:
                            switch (spaceDir)
                            {
                                case Space.World:
                                    referenceNormal = new Vector3(-normalMouseOrgin.z, 0, normalMouseOrgin.x);
                                    break;
                                case Space.Self:
                                    Vector3 normal = this.transform.InverseTransformDirection(normalMouseOrgin).normalized;
                                    Vector3 refNormal = new Vector3(-normal.z, 0, normal.x);
                                    referenceNormal = this.transform.TransformDirection(refNormal);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case ControlDirection.Z:
                            switch (spaceDir)
                            {
                                case Space.World:
                                    referenceNormal = new Vector3(normalMouseOrgin.y, -normalMouseOrgin.x, 0);
                                    break;
                                case Space.Self:
                                    Vector3 normal = this.transform.InverseTransformDirection(normalMouseOrgin).normalized;
                                    Vector3 refNormal = new Vector3(normal.y, -normal.x, 0);
                                    referenceNormal = this.transform.TransformDirection(refNormal);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Helper objects for World-space rotate and scale. They exist from Enter until Controling is
    /// cleared.
    /// </summary>
    private GameObject cloneParent;
    private GameObject cloneChild;
    /// <summary>
    /// Builds a hidden two-level helper. The child holds the target's rotation and world scale
    /// under an unrotated parent placed at the target. Rotating or scaling the parent then applies
    /// a world-space change on top of the press-time pose, which UpdateControl copies back to the
    /// target.
    /// </summary>
    private void CreateRotateClone()
    {
        cloneParent = new GameObject();
        cloneParent.transform.position = CurrentControlTarget.ETransform.position;
        cloneChild = new GameObject();
        cloneChild.transform.SetParent(this.cloneParent.transform);
        cloneChild.transform.localPosition = Vector3.zero;
        cloneChild.transform.rotation = CurrentControlTarget.ETransform.rotation;
        cloneChild.transform.localScale = CurrentControlTarget.ETransform.lossyScale;
        cloneParent.hideFlags = HideFlags.HideInHierarchy;
        cloneParent.transform.eulerAngles = Vector3.zero;
    }

    /// <summary>
    /// DestroyImmediate on the parent also removes its child. Afterwards cloneParent compares equal
    /// to null under Unity's object equality, which is what the World-space branches test.
    /// </summary>
    private void DestroyRotateClone()
    {
        if (cloneParent != null)
        {
            DestroyImmediate(cloneParent);
        }
    }

    private void UpdateControl()
    {
        // Chooses the math from the control type, the picked axis or plane, and the space. Each
        // branch writes the target from the Enter snapshots, never from its current transform.
        switch (CurrentControlType)
        {
            case ControlType.None:
                break;
            case ControlType.Move:
                switch (activeDirection)
                {
                    case ControlDirection.X:
                        switch (spaceDir)
                        {
                            // World-space single-axis move keeps only that world component of the
                            // drag. For example, a press at (1,0,2) and a current hit at (3,1,2)
                            // give a delta of (2,1,0), so an X drag adds (2,0,0).
                            case Space.World:
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + new Vector3(NormalMouseCurrent.x, 0, 0);
                                Debug.Log("ccc:" + CurrentControlTarget.ETransform.position);
                                if(isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(new Vector3(NormalMouseCurrent.x, 0, 0));
                                }

                                break;
                            case Space.Self:
                                // Self-space single-axis move projects the drag onto the axis
                                // line. For axis (1,0,0) and a drag of (-3,4,0): dis is 5 and the
                                // axis flips to (-1,0,0). The angle is about 53.13 degrees, so
                                // rate is 0.6, and the offset is 3 along (-1,0,0), that is
                                // (-3,0,0). A zero drag gives dis 0 and so no offset.
                                float dis = Vector3.Distance(mouseCurrentPos, mouseDownPos);
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos).normalized;
                                // Flipping the stored axis to the drag's side keeps the angle at
                                // or below 90 degrees, so the cosine is never negative. The
                                // flipped value stays in normalMouseOrgin for later frames.
                                normalMouseOrgin *= Vector3.Dot(normalMouseOrgin, NormalMouseCurrent) >= 0.0f ? 1 : -1;
                                RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                float rate = Mathf.Cos(RotateAngle * Mathf.Deg2Rad);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + (rate * dis) * normalMouseOrgin;
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(rate * dis * normalMouseOrgin);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    case ControlDirection.Y:
                        switch (spaceDir)
                        {
                            case Space.World:
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + new Vector3(0, NormalMouseCurrent.y, 0);
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(new Vector3(0, NormalMouseCurrent.y, 0));
                                }
                                break;
                            case Space.Self:
                                float dis = Vector3.Distance(mouseCurrentPos, mouseDownPos);
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos).normalized;
                                normalMouseOrgin *= Vector3.Dot(normalMouseOrgin, NormalMouseCurrent) >= 0.0f ? 1 : -1;
                                RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                float rate = Mathf.Cos(RotateAngle * Mathf.Deg2Rad);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + (rate * dis) * normalMouseOrgin;
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(rate * dis * normalMouseOrgin);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    case ControlDirection.Z:
                        switch (spaceDir)
                        {
                            case Space.World:
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + new Vector3(0, 0, NormalMouseCurrent.z);
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(new Vector3(0, 0, NormalMouseCurrent.z));
                                }
                                break;
                            case Space.Self:
                                float dis = Vector3.Distance(mouseCurrentPos, mouseDownPos);
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos).normalized;
                                normalMouseOrgin *= Vector3.Dot(normalMouseOrgin, NormalMouseCurrent) >= 0.0f ? 1 : -1;
                                RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                float rate = Mathf.Cos(RotateAngle * Mathf.Deg2Rad);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + (rate * dis) * normalMouseOrgin;
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(rate * dis * normalMouseOrgin);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    case ControlDirection.XY:
                        switch (spaceDir)
                        {
                            // World-space plane moves keep the two world components that span the
                            // plane and drop the third.
                            case Space.World:
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + new Vector3(NormalMouseCurrent.x, NormalMouseCurrent.y, 0);
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(new Vector3(NormalMouseCurrent.x, NormalMouseCurrent.y, 0));
                                }
                                break;
                            case Space.Self:
                                // Plane moves in Self space, and every XYZ move, apply the full
                                // hit-point offset unfiltered.
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + NormalMouseCurrent;
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(NormalMouseCurrent);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    case ControlDirection.YZ:
                        switch (spaceDir)
                        {
                            case Space.World:
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + new Vector3(0, NormalMouseCurrent.y, NormalMouseCurrent.z);
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(new Vector3(0, NormalMouseCurrent.y, NormalMouseCurrent.z));
                                }
                                break;
                            case Space.Self:
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + NormalMouseCurrent;
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(NormalMouseCurrent);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    case ControlDirection.ZX:
                        switch (spaceDir)
                        {
                            case Space.World:
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + new Vector3(NormalMouseCurrent.x, 0, NormalMouseCurrent.z);
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(new Vector3(NormalMouseCurrent.x, 0, NormalMouseCurrent.z));
                                }
                                break;
                            case Space.Self:
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + NormalMouseCurrent;
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(NormalMouseCurrent);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    case ControlDirection.XYZ:
                        switch (spaceDir)
                        {
                            case Space.World:
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + NormalMouseCurrent;
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(NormalMouseCurrent);
                                }

                                break;
                            case Space.Self:
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                CurrentControlTarget.ETransform.position = targetDownWorldPos + NormalMouseCurrent;
                                if (isLineFirstPoint)
                                {
                                    DrawPathManager.Instance.UpdateLineData(NormalMouseCurrent);
                                }
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
                break;
            case ControlType.Rotate:
                switch (activeDirection)
                {
                    case ControlDirection.X:
                        switch (spaceDir)
                        {
                            case Space.World:
                                if (cloneParent != null)
                                {
                                    // Rotation angle is taken between press and current
                                    // directions, both measured from the target's press position.
                                    // Vector3.Angle gives 0..180, and the referenceNormal test
                                    // extends this to 0..360. With axis X, start (0,1,0) and
                                    // reference (0,0,-1): a pointer at (0,0,1) gives 90 and stays
                                    // 90, while a pointer at (0,0,-1) gives 90 with refAngle 0, so
                                    // it becomes 270.
                                    NormalMouseCurrent = (mouseCurrentPos - targetDownWorldPos).normalized;
                                    RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                    refAngle = Vector3.Angle(NormalMouseCurrent, referenceNormal);
                                    if (refAngle < 90)
                                    {
                                        RotateAngle = 360 - RotateAngle;
                                    }
                                    // Rotating the unrotated parent turns the child about a world
                                    // axis. Copying the child's rotation therefore gives the world
                                    // rotation applied after the press-time rotation.
                                    cloneParent.transform.rotation = Quaternion.Euler(RotateAngle, 0, 0);
                                    CurrentControlTarget.ETransform.rotation = cloneChild.transform.rotation;
                                }
                                break;
                            case Space.Self:
                                NormalMouseCurrent = (mouseCurrentPos - targetDownWorldPos).normalized;
                                RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                refAngle = Vector3.Angle(NormalMouseCurrent, referenceNormal);
                                if (refAngle < 90)
                                {
                                    RotateAngle = 360 - RotateAngle;
                                }
                                // Multiplying on the right of the press-time rotation turns the
                                // target about its own local axis.
                                CurrentControlTarget.ETransform.rotation = targetDownWorldQuate * Quaternion.Euler(RotateAngle, 0, 0);
                                break;
                            default:
                                break;
                        }
                        break;
                    case ControlDirection.Y:
                        switch (spaceDir)
                        {
                            case Space.World:
                                if (cloneParent != null)
                                {
                                    NormalMouseCurrent = (mouseCurrentPos - targetDownWorldPos).normalized;
                                    RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                    refAngle = Vector3.Angle(NormalMouseCurrent, referenceNormal);
                                    if (refAngle < 90)
                                    {
                                        RotateAngle = 360 - RotateAngle;
                                    }
                                    cloneParent.transform.rotation = Quaternion.Euler(0, RotateAngle, 0);
                                    CurrentControlTarget.ETransform.rotation = cloneChild.transform.rotation;
                                }
                                break;
                            case Space.Self:
                                NormalMouseCurrent = (mouseCurrentPos - targetDownWorldPos).normalized;
                                RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                refAngle = Vector3.Angle(NormalMouseCurrent, referenceNormal);
                                if (refAngle < 90)
                                {
                                    RotateAngle = 360 - RotateAngle;
                                }
                                CurrentControlTarget.ETransform.rotation = targetDownWorldQuate * Quaternion.Euler(0, RotateAngle, 0);
                                break;
                            default:
                                break;
                        }
                        break;
                    case ControlDirection.Z:
                        switch (spaceDir)
                        {
                            case Space.World:
                                if (cloneParent != null)
                                {
                                    NormalMouseCurrent = (mouseCurrentPos - targetDownWorldPos).normalized;
                                    RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                    refAngle = Vector3.Angle(NormalMouseCurrent, referenceNormal);
                                    if (refAngle < 90)
                                    {
                                        RotateAngle = 360 - RotateAngle;
                                    }
                                    cloneParent.transform.rotation = Quaternion.Euler(0, 0, RotateAngle);
                                    CurrentControlTarget.ETransform.rotation = cloneChild.transform.rotation;
                                }
                                break;
                            case Space.Self:
                                NormalMouseCurrent = (mouseCurrentPos - targetDownWorldPos).normalized;
                                RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                refAngle = Vector3.Angle(NormalMouseCurrent, referenceNormal);
                                if (refAngle < 90)
                                {
                                    RotateAngle = 360 - RotateAngle;
                                }
                                CurrentControlTarget.ETransform.rotation = targetDownWorldQuate * Quaternion.Euler(0, 0, RotateAngle);
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
                break;
            case ControlType.Scale:
                switch (activeDirection)
                {
                    case ControlDirection.X:
                        switch (spaceDir)
                        {
                            case Space.World:
                                // World-space X scale stretches the parent along world X by 1 plus
                                // the raw drag x, and the target takes the child's resulting world
                                // scale. For example, a drag x of 0.5 gives a parent scale of
                                // (1.5,1,1).
                                if (cloneParent != null)
                                {
                                    NormalMouseCurrent = (mouseCurrentPos - mouseDownPos);
                                    cloneParent.transform.localScale = Vector3.one + new Vector3(NormalMouseCurrent.x, 0, 0);
                                    CurrentControlTarget.ETransform.localScale = cloneChild.transform.lossyScale;

                                }
                                break;
                            case Space.Self:
                                // Self-space single-axis scale adds the drag length, projected on
                                // the axis and multiplied by fScaleSize, to the snapshot scale on
                                // that axis. For example, with fScaleSize 0.1, a 5-unit drag at
                                // 53.13 degrees to the axis gives dis 0.5 and rate 0.6, so +0.3,
                                // or -0.3 when the drag points against the axis.
                                float dis = Vector3.Distance(mouseCurrentPos, mouseDownPos) * fScaleSize;
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos).normalized;
                                // The side is read from the dot product here without flipping
                                // normalMouseOrgin, unlike the move branches. The absolute cosine
                                // then keeps the magnitude positive.
                                float direction = Vector3.Dot(normalMouseOrgin, NormalMouseCurrent) >= 0.0f ? 1 : -1;
                                RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                float rate = Mathf.Cos(RotateAngle * Mathf.Deg2Rad);
                                CurrentControlTarget.ETransform.localScale = targetDownSelfScale + Vector3.right * Mathf.Abs(rate) * dis * direction;

                                break;
                            default:
                                break;
                        }
                        break;
                    case ControlDirection.Y:
                        switch (spaceDir)
                        {
                            // World-space scale has a branch only for X. In this and the Z and XYZ
                            // World cases the scale is left as is.
                            case Space.World:
                                break;
                            case Space.Self:
                                float dis = Vector3.Distance(mouseCurrentPos, mouseDownPos) * fScaleSize;
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos).normalized;
                                float direction = Vector3.Dot(normalMouseOrgin, NormalMouseCurrent) >= 0.0f ? 1 : -1;
                                RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                float rate = Mathf.Cos(RotateAngle * Mathf.Deg2Rad);
                                CurrentControlTarget.ETransform.localScale = targetDownSelfScale + Vector3.up * Mathf.Abs(rate) * dis * direction;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ControlDirection.Z:
                        switch (spaceDir)
                        {
                            case Space.World:
                                break;
                            case Space.Self:
                                float dis = Vector3.Distance(mouseCurrentPos, mouseDownPos) * fScaleSize;
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos).normalized;
                                float direction = Vector3.Dot(normalMouseOrgin, NormalMouseCurrent) >= 0.0f ? 1 : -1;
                                RotateAngle = Vector3.Angle(normalMouseOrgin, NormalMouseCurrent);
                                float rate = Mathf.Cos(RotateAngle * Mathf.Deg2Rad);
                                CurrentControlTarget.ETransform.localScale = targetDownSelfScale + Vector3.forward * Mathf.Abs(rate) * dis * direction;
                                break;
                            default:
                                break;
                        }
                        break;
                    case ControlDirection.XYZ:
                        switch (spaceDir)
                        {
                            case Space.World:
                                break;
                            case Space.Self:
                                // Uniform scale multiplies the snapshot scale by 1 plus or minus
                                // distance/10 times fScaleSize. For example, a hit 5 units from
                                // the press-time target position with fScaleSize 0.1 gives 1.05,
                                // or 0.95 when the drag points against normalMouseOrgin. The
                                // distance is measured from the target, not from the press point.
                                NormalMouseCurrent = (mouseCurrentPos - mouseDownPos).normalized;
                                float direction = Vector3.Dot(normalMouseOrgin, NormalMouseCurrent) >= 0.0f ? 1 : -1;
                                float dis = 1 + Vector3.Distance(mouseCurrentPos,targetDownWorldPos) / 10f * fScaleSize * direction;
                                CurrentControlTarget.ETransform.localScale = targetDownSelfScale * dis;
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
        // Runs after every branch, including None and the empty ones, so the target is told about
        // whatever transform was written this frame.
        CurrentControlTarget.Update();
    }

    private bool SwitchSapce()
    {
        // In Scale mode the space is not changed. The event is still raised with the current
        // space, so the scale axes are re-applied and false reports that nothing toggled.
        if (CurrentControlType == ControlType.Scale)
        {
            OnSpaceChanged.Invoke(spaceDir);
            return false;
        }

        // Toggles the space and aligns the handle to match: the target's rotation for Self, zero
        // rotation for World. Switching to Self needs a current target.
        switch (spaceDir)
        {
            case Space.World:
                this.transform.localEulerAngles = CurrentControlTarget.ETransform.eulerAngles;
                spaceDir = Space.Self;
                break;
            case Space.Self:
                this.transform.localEulerAngles = new Vector3(0, 0, 0);
                spaceDir = Space.World;
                break;
        }
        OnSpaceChanged.Invoke(spaceDir);
        return true;
    }

    /// <summary>
    /// Toggles only while the handle is active and returns the resulting space. While inactive it
    /// changes nothing and returns World.
    /// </summary>
    public static Space SwitchSpace()
    {
        if (Active)
        {
            instance.SwitchSapce();
            return instance.spaceDir;
        }
        return Space.World;
    }

    private void SwitchSapce(Space space)
    {
        // Sets the space explicitly and aligns the handle the same way as the toggle. The event
        // fires even when the space is unchanged.
        spaceDir = space;
        switch (spaceDir)
        {
            case Space.World:
                this.transform.localEulerAngles = new Vector3(0, 0, 0);
                break;
            case Space.Self:
                this.transform.localEulerAngles = CurrentControlTarget.ETransform.eulerAngles;
                break;
        }
        OnSpaceChanged.Invoke(spaceDir);
    }

    private void OnSpaceValueChanged(Space arg0)
    {
        // Ignores its argument and reads spaceDir, which both callers set before invoking. Only
        // the handle set of the current type gets its enabled axes, taken from the target's global
        // or local axis settings.
        switch (CurrentControlType)
        {
            case ControlType.Move:
                this.moveAxis.ActiveAxis(spaceDir == Space.World ? CurrentControlTarget.EnbaleGlobalControlAxis.MoveAxis : CurrentControlTarget.EnbaleLocalControlAxis.MoveAxis);
                break;
            case ControlType.Rotate:
                this.rotateAxis.ActiveAxis(spaceDir == Space.World ? CurrentControlTarget.EnbaleGlobalControlAxis.RotateAxis : CurrentControlTarget.EnbaleLocalControlAxis.RotateAxis);
                break;
            case ControlType.Scale:
                this.scaleAxis.ActiveAxis(spaceDir == Space.World ? CurrentControlTarget.EnbaleGlobalControlAxis.ScaleAxis : CurrentControlTarget.EnbaleLocalControlAxis.ScaleAxis);
                break;
            default:
                break;
        }
    }

    public static void StartControl(ControlType ct)
    {
        // The type and space are set before Active, so DisplayModel shows the right handle set
        // with the new space's axes. Scale always starts in Self space and the other types always
        // start in World.
        instance.ChouseType(ct);
        if (ct == ControlType.Scale)
        {
            instance.SwitchSapce(Space.Self);
        }
        else
        {
            instance.SwitchSapce(Space.World);
        }
        Active = true;
    }

    public void ChangeType(ControlType ct)
    {
        // Keeps the current space and re-runs DisplayModel through Active, which swaps the visible
        // handle set.
        ChouseType(ct);
        Active = true;
    }

    public void ChouseType(ControlType value)
    {
        CurrentControlType = value;
    }

    public void DisplayModel(bool show)
    {
        // Showing with a type other than None reads the target's axis settings, so a target must
        // be set. Only the handle set of the current type is shown, and the handle then snaps to
        // the target.
        display = show;
        this.lineAxis.DisplayAxis(display);

        if (display)
        {
            switch (CurrentControlType)
            {
                case ControlType.None:
                    break;
                case ControlType.Move:
                    moveAxis.DisplayAxis(true);
                    moveAxis.ActiveAxis(spaceDir == Space.World ? CurrentControlTarget.EnbaleGlobalControlAxis.MoveAxis : CurrentControlTarget.EnbaleLocalControlAxis.MoveAxis);
                    scaleAxis.DisplayAxis(false);
                    rotateAxis.DisplayAxis(false);
                    break;
                case ControlType.Rotate:
                    moveAxis.DisplayAxis(false);
                    scaleAxis.DisplayAxis(false);
                    rotateAxis.DisplayAxis(true);
                    rotateAxis.ActiveAxis(spaceDir == Space.World ? CurrentControlTarget.EnbaleGlobalControlAxis.RotateAxis : CurrentControlTarget.EnbaleLocalControlAxis.RotateAxis);
                    break;
                case ControlType.Scale:
                    moveAxis.DisplayAxis(false);
                    scaleAxis.DisplayAxis(true);
                    rotateAxis.DisplayAxis(false);
                    scaleAxis.ActiveAxis(spaceDir == Space.World ? CurrentControlTarget.EnbaleGlobalControlAxis.ScaleAxis : CurrentControlTarget.EnbaleLocalControlAxis.ScaleAxis);
                    break;
                default:
                    break;
            }
            UpdateModelTransform();
        }
        else
        {
            moveAxis.DisplayAxis(display);
            scaleAxis.DisplayAxis(display);
            rotateAxis.DisplayAxis(display);

            // Clearing Controling also removes the rotate clone and lets the drag coroutine
            // finish. With the type reset to None, a later show without a new type displays only
            // the line axis.
            Controling = false;
            CurrentControlType = ControlType.None;
            if (controlCollider)
            {
                DestroyImmediate(controlCollider);
            }
        }
    }

    public void StartDoAction(ControlDirection controldirection)
    {
        // Called when a handle part is picked. The chosen direction decides both the drag math and
        // how the drag collider is turned.
        activeDirection = controldirection;
        // Stopping by name matches the name-based start in UpdateCollider, so a previous loop ends
        // before a new one may start.
        StopCoroutine("UpdateMousePostion");
        UpdateCollider();
    }

    void UpdateCollider()
    {
        // Each pick replaces the drag collider with a fresh copy of the prefab at the handle
        // centre, hidden in the hierarchy.
        if (controlCollider != null)
            DestroyImmediate(controlCollider);
        controlCollider = Instantiate(controlColliderPrefab);
        controlCollider.transform.SetParent(transform);
        controlCollider.transform.localPosition = Vector3.zero;
        controlCollider.gameObject.SetActive(true);
        controlCollider.hideFlags = HideFlags.HideInHierarchy;
        // The collider child is tagged as ModelCollider through its EObject type.
        EController bcc = ExtendTools.GetChildComponent<EController>(controlCollider, "ControlCollider");
        if (bcc)
        {
            bcc.GetEObject().Type = EObjectType.ModelCollider;
        }

        // A temporary child placed at the camera and expressed in handle-local space gives the
        // look target. Zeroing some local components projects the camera position onto a line or
        // plane through the handle centre. For example, a camera at local (3,4,5) for a Move X
        // drag becomes (0,4,5), so the collider faces (0,0.625,0.781).
        Transform tarTransform = new GameObject().transform;
        tarTransform.hideFlags = HideFlags.HideInHierarchy;
        tarTransform.SetParent(transform);
        tarTransform.position = enabledCamera.transform.position;
        Vector3 localPosition = tarTransform.localPosition;
        switch (CurrentControlType)
        {
            case ControlType.None:
                break;
            case ControlType.Move:
                switch (activeDirection)
                {
                    // Single-axis move and scale zero that axis. The collider's forward is then
                    // perpendicular to the axis and points as near to the camera as that allows.
                    case ControlDirection.X:
                        localPosition.x = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    case ControlDirection.Y:
                        localPosition.y = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    case ControlDirection.Z:
                        localPosition.z = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    // Plane moves zero both plane axes. The look target then lies on the remaining
                    // axis, so the forward is the plane's normal on the camera's side.
                    case ControlDirection.XY:
                        localPosition.x = 0;
                        localPosition.y = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    case ControlDirection.YZ:
                        localPosition.y = 0;
                        localPosition.z = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    case ControlDirection.ZX:
                        localPosition.z = 0;
                        localPosition.x = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    // XYZ drags face the camera directly.
                    case ControlDirection.XYZ:
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    default:
                        break;
                }
                break;
            case ControlType.Rotate:
                switch (activeDirection)
                {
                    // Rotation zeroes the other two axes. The forward then lies along the rotation
                    // axis, on the camera's side.
                    case ControlDirection.X:
                        localPosition.y = 0;
                        localPosition.z = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    case ControlDirection.Y:
                        localPosition.x = 0;
                        localPosition.z = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    case ControlDirection.Z:
                        localPosition.x = 0;
                        localPosition.y = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    default:
                        break;
                }
                break;
            case ControlType.Scale:
                switch (activeDirection)
                {
                    case ControlDirection.X:
                        localPosition.x = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    case ControlDirection.Y:
                        localPosition.y = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    case ControlDirection.Z:
                        localPosition.z = 0;
                        tarTransform.localPosition = localPosition;
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    case ControlDirection.XYZ:
                        controlCollider.transform.LookAt(tarTransform);
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }

        // Unparenting keeps the collider's world pose, so later handle scaling and movement no
        // longer change it. The temporary look target is no longer needed.
        controlCollider.transform.parent = null;
        DestroyImmediate(tarTransform.gameObject);
        controlCollider.transform.position = transform.position;

        // Only the first pick of a drag starts the loop. Later picks in the same drag just replace
        // the collider.
        if (!Controling)
        {
            Controling = true;
            StartCoroutine("UpdateMousePostion");
        }
    }

    /// <summary>
    /// Casts a ray and updates the selection every frame while a drag is on, and these calls
    /// produce the events handled by OnActionUpdate. After Controling is cleared, the collider is
    /// destroyed and one last ray and selection update runs without it.
    /// </summary>
    IEnumerator UpdateMousePostion()
    {
        while (Controling)
        {
            controlSelectObject.SetRay();
            controlSelectObject.UpdateSelect();
            yield return null;
        }
        DestroyImmediate(controlCollider);
        exit = false;
        controlSelectObject.SetRay();
        controlSelectObject.UpdateSelect();
    }

    /// <summary>
    /// 更换为当前目标的变换
    /// </summary>
    private void UpdateModelTransform()
    {
        // Called from DisplayModel and from the target's OnDataChanged. The handle sits at the
        // target and is unrotated in World space, or takes the target's rotation in Self space.
        transform.position = CurrentControlTarget.ETransform.position;
        switch (spaceDir)
        {
            case Space.World:
                transform.localEulerAngles = Vector3.zero;
                break;
            case Space.Self:
                transform.localEulerAngles = CurrentControlTarget.ETransform.eulerAngles;
                break;
        }

    }

    /// <summary>
    /// True while WaitForExit is running, so repeated right-button releases do not start
    /// overlapping timers.
    /// </summary>
    bool wait = false;
    private void Update()
    {
        // Nothing here runs while the handle is inactive.
        if (Active)
        {
            // A right-button release outside a drag starts a short timer. A second release within
            // it closes the handle.
            if (Input.GetMouseButtonUp(1) && !Controling)
            {
                if (!wait)
                {
                    StartCoroutine(WaitForExit());
                }
            }

            // Rescales the handle every frame so its size stays in step with the view.
            UpdateModelScale();

            // A left-button release ends the drag and lets the target finish with UpdateEnd. The
            // drag coroutine then stops at its next check.
            if (Input.GetMouseButtonUp(0) && Controling)
            {
                Controling = false;
                CurrentControlTarget.UpdateEnd();
            }
        }

    }

    private void OnGUI()
    {
        // Shortcuts are ignored while inactive or mid-drag, so a drag's type and space cannot
        // change under it.
        if (!Active || Controling)
        {
            return;
        }
        Event e = Event.current;
        // Ctrl+W, Ctrl+E and Ctrl+R pick move, rotate and scale. Repeating ChangeType with the
        // same type only redisplays the same handles, so handling more than one event for a key
        // press is harmless.
        if (e.control && e.keyCode == KeyCode.W)
        {
            ChangeType(ControlType.Move);
        }
        if (e.control && e.keyCode == KeyCode.E)
        {
            ChangeType(ControlType.Rotate);
        }
        if (e.control && e.keyCode == KeyCode.R)
        {
            ChangeType(ControlType.Scale);
        }
        // KeyDown is required here because the toggle is not idempotent. Acting on both the down
        // and up event of one press would switch twice and end where it began.
        if (e.type == EventType.KeyDown && e.control && e.keyCode == KeyCode.X)
        {
            SwitchSapce();
        }
    }

    private void UpdateModelScale()
    {
        // An orthographic camera sets the scale directly from orthographicSize.
        if (enabledCamera.orthographic)
        {
            transform.localScale = Vector3.one * enabledCamera.orthographicSize;
        }
        else
        {
            // In perspective view the scale is distance divided by screenScale, capped at
            // maxScale, and eased toward that value. For example, with screenScale 1 and maxScale
            // 6, a distance of 3 targets scale 3 and a distance of 12 targets 6. At 60 frames per
            // second each frame closes about a sixth of the gap.
            screenDistance = Vector3.Distance(enabledCamera.transform.position, transform.position);
            float rate = screenDistance / screenScale;
            rate = rate > maxScale ? maxScale : rate;
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * rate, Time.deltaTime * 10);
        }
    }

    IEnumerator WaitForExit()
    {
        wait = true;
        // Waiting for the next fixed step moves past the frame of the first release, so that
        // release is not counted again.
        yield return new WaitForFixedUpdate();
        float time = 0;
        // For half a second of scaled time, any further right-button release ends editing: the
        // target gets UpdateEnd, the handle deactivates and object selection is re-enabled. The
        // loop keeps counting until the time runs out.
        while (time < 0.5f)
        {
            if (Input.GetMouseButtonUp(1))
            {
                CurrentControlTarget.UpdateEnd();
                Active = false;
                SelectObjectSingleton.Active = true;
            }
            time += Time.deltaTime;
            yield return null;
        }
        wait = false;
    }

    public static void EndControl()
    {
        // Closes the handle and re-enables object selection without calling UpdateEnd on the
        // target.
        Active = false;
        SelectObjectSingleton.Active = true;
    }
}

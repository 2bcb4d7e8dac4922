/*
 * Exposes the scene's orbit camera rig through static members. Awake stores the component as the
 * shared instance, and each static call forwards to its MaxCamera or WorkCamera, so all of them
 * need that Awake to have run first. GetInCoordinateTwoLayer and ResetLayer switch the work
 * camera's culling mask between the two serialized masks and turn rotation on the rig off or on.
 */
using UnityEngine;

public class CameraWork : MonoBehaviour
    {
    private static CameraWork instance;
    public static CameraWork Instance { get { return instance; } internal set { instance = value; } }
    /// <summary>
    /// 可见遮罩，
    /// </summary>
    [SerializeField]
    private LayerMask noormalMask;
    /// <summary>
    /// 隐藏遮罩
    /// </summary>
    [SerializeField]
    private LayerMask coordinateTwoMask;

    [SerializeField]
    private Camera workCamera;
    public Camera WorkCamera { get => workCamera; internal set => workCamera = value; }
    private void Awake()
    {
        Instance = this;
    }
    public static Camera BlindCamera
    {
        get { return Instance.MaxCamera.blindCamera; }
    }

    public static void LookAtTarget()
    {
        Instance.MaxCamera.FindSelected();
    }
    /// <summary>
    /// 获得选择模型的元素
    /// </summary>
    public static void GetInCoordinateTwoLayer()
    {
        // Culling switches to the second mask, and rotation and movement stay off while the rig is
        // moved to face the selected object.
        Instance.WorkCamera.cullingMask = Instance.coordinateTwoMask;
        Instance.MaxCamera.canRotate = false;
        Instance.MaxCamera.CanMove = false;
        // The aim point is lifted by half the selected object's local Y scale. For example, an
        // object at (0,0,0) with scale y 2 facing +Z puts the target at (0,1,0) and the rig at
        // (0,1,3).
        Vector3 dist = SelectObjectSingleton.CurrentSelected.ETransform.localScale.y / 2 * Vector3.up;
        Instance.MaxCamera.Target.position = SelectObjectSingleton.CurrentSelected.ETransform.position+dist;
        Instance.MaxCamera.transform.position = SelectObjectSingleton.CurrentSelected.ETransform.position + 3 * SelectObjectSingleton.CurrentSelected.ETransform.forward + dist;
        Instance.MaxCamera.transform.LookAt(SelectObjectSingleton.CurrentSelected.ETransform.position + dist);
        // Init re-reads distance and angles from the new pose before rotation and movement are
        // turned back on.
        Instance.MaxCamera.Init();
        instance.MaxCamera.CanMove = true;
        Instance.MaxCamera.canRotate = true;

    }


    

    public static void ChangeCameraType(MaxCameraType twoTop)
    {
        Instance.MaxCamera.ChangeCameraType(twoTop);
    }

    public static bool CanControl
    {
        get { return Instance.MaxCamera.canControl; }
        set { Instance.MaxCamera.canControl = value; }
    }
    public static void ResetLayer()
    {
        Instance.WorkCamera.cullingMask = Instance.noormalMask;
        Instance.MaxCamera.canRotate = true;
    }
    [SerializeField]
    private MaxCamera maxCamera;

    public MaxCamera MaxCamera { get => maxCamera; set => maxCamera = value; }
}

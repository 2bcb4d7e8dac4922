/*
 * Drives an orbit camera rig around a target transform. Init reads distance and angles from the
 * rig's current pose; LateUpdate turns mouse and deg_V input into rotation, target panning and
 * eased zoom, then places the rig currentDistance behind the target along its rotation. Update
 * adds keyboard panning of the target when useIJKL is set. ChangeCameraType switches blindCamera
 * between perspective and orthographic, then re-enables the component so Init runs through
 * OnEnable, and raises cameraTypeChanged.
 */
using UnityEngine;
using UnityEngine.Events;
//////////////////////////////////////////////////////////////
//      Attach this script as a parent object to the 
//      camera. Uses the Cam Target > Target as the 
//      target, or an offset world coord (Target Offset)
//      Includes mouse wheel zoom and middle mouse pan
//      Max Distance is the farthest away the camera will  
//      zoom, while '0' will zoom to the target itself
///////////////////////////////////////////////////////////// 
[AddComponentMenu("Camera-Control/3dsMax Camera Style")]
public class MaxCamera : MonoBehaviour
{

    /// <summary>
    /// Every projection check and the orthographic size use this camera, so it must be set before
    /// LateUpdate or Update runs; ChangeCameraType does nothing without it.
    /// </summary>
    [SerializeField]
    public Camera blindCamera;
    /// <summary>
    /// 目标物体
    /// </summary>
    [SerializeField]
    Transform target;

    /// <summary>
    /// Subtracted from the rig position after the orbit offset, so it shifts the camera without
    /// moving the target.
    /// </summary>
    public Vector3 targetOffset;
    public bool useIJKL;


    /// <summary>
    /// canControl gates the whole of LateUpdate, canRotate gates both rotation paths, and canMove
    /// gates middle-button and keyboard panning.
    /// </summary>
    public bool canControl = true;
    public bool canRotate = true;
    bool canMove = true;

    /// <summary>
    /// Recomputed by every Init from the gap between rig and target. The zoom limits below apply to
    /// desiredDistance, and the orthographic size has its own limits.
    /// </summary>
    public float distance = 5.0f;
    public float maxDistance = 20.0f;
    public float minDistance = 0.6f;

    public float maxOrthographicSize = 100f;
    public float minOrthographicSize = 0.5f;

    /// <summary>
    /// The degrees added per unit of input are speed × 0.02, so 200 gives 4 degrees per unit of
    /// mouse axis.
    /// </summary>
    public float xSpeed = 200.0f;
    public float ySpeed = 200.0f;

    public int yMinLimit = -80;
    public int yMaxLimit = 80;

    public int zoomRate = 40;

    /// <summary>
    /// Also sets the rotation easing: each frame moves deltaTime × 5 of the way, e.g. 0.1 of the
    /// way at 50 frames per second.
    /// </summary>
    public float panSpeed = 0.3f;
    public float zoomDampening = 5.0f;

    float xDeg = 0.0f;
    float yDeg = 0.0f;
    [SerializeField]
    float currentDistance;
    [SerializeField]
    public float desiredDistance;
    float speedTranslate = 1;

    float currentSize;
    public float desiredSize;

    Quaternion currentRotation;
    Quaternion desiredRotation;
    /// <summary>
    /// The last eased rotation. LateUpdate places the rig with it even on frames with no rotation
    /// input, and Init resets it to the rig's rotation.
    /// </summary>
    Quaternion rotation;
    Vector3 position;
    /// <summary>
    /// Rotation input from outside the mouse path; while it is nonzero, it is applied every frame
    /// like a mouse drag, in perspective only.
    /// </summary>
    public Vector2 deg_V = Vector2.zero;
    public MaxCameraType cameraType;

    void Awake()
    {

    }

    void Start() { Init(); }
    void OnEnable() { Init(); }

    /// <summary>
    /// 相机位置、相机视角改变时的事件
    /// </summary>
    public CameraTypeEvent cameraTypeChanged = new CameraTypeEvent();

    /// <summary>
    /// Assigning a null target makes Init create a new Cam Target in front of the rig.
    /// </summary>
    public Transform Target { get => target;
        set
        {
            target = value;
            if (!target)
            {
                Init();
            }
        }
    }

    public bool CanMove
    {
        get
        {
            return canMove;
        }

        set
        {
            canMove = value;
        }
    }

    public void Init()
    {
        // A missing target is created distance units along the rig's forward, so the distance
        // computed next equals the old distance.
        if (!target)
        {
            GameObject go = new GameObject("Cam Target");
            go.transform.position = transform.position + (transform.forward * distance);
            target = go.transform;
        }
        distance = Vector3.Distance(transform.position, target.position);
        currentDistance = distance;
        desiredDistance = distance;
        if (blindCamera)
        {
            // 设置默认的摄像机视角
            blindCamera.orthographicSize = 80;
            // Every Init, including the one OnEnable runs, resets the orthographic size to 80 and
            // syncs both size fields, so any other size must be set afterwards.
            currentSize = desiredSize = blindCamera.orthographicSize;
        }

        //检查摄像机位置
        position = transform.position;
        rotation = transform.rotation;
        currentRotation = transform.rotation;
        desiredRotation = transform.rotation;

        // Signed Euler angles keep yaw beyond 180 and pitch direction, so rotation input continues
        // from the current view.
        xDeg = transform.eulerAngles.y;
        yDeg = Mathf.DeltaAngle(0f, transform.eulerAngles.x);


    }
    /*
     * Camera logic on LateUpdate to only update after all 
     * character movement logic has been handled. 
     */
    void LateUpdate()
    {
        // With control off, the rig does not move at all, not even to follow the target.
        if (!canControl) return;
        // 摄像机的旋转
        if (canRotate == true && deg_V != Vector2.zero && (!blindCamera.orthographic))
        {
            // Example: a deg_V.x of 1 adds 4 degrees to the desired yaw each frame at the default
            // xSpeed. Yaw is never wrapped; only pitch is clamped.
            xDeg += deg_V.x * xSpeed * 0.02f;
            yDeg -= deg_V.y * ySpeed * 0.02f;
            //Clamp the vertical axis for full 360 rotation around bottom of object
            yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
            desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
            currentRotation = transform.rotation;
            rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
            transform.rotation = rotation;
        }
        //鼠标旋转
        if ((canRotate && Input.GetMouseButton(1)) && (!blindCamera.orthographic))
        {
            if (blindCamera.orthographic)
            {
            }
            else
            {
                xDeg += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                yDeg -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                //Clamp the vertical axis for full 360 rotation around bottom of object
                yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
                desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
                currentRotation = transform.rotation;
                rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
                transform.rotation = rotation;
            }
        }
        // 摄像机拖动
        else if ((CanMove && Input.GetMouseButton(2)) || (Input.GetMouseButton(1) && blindCamera.orthographic))
        {
            // In orthographic mode the right button also pans, regardless of CanMove, because the
            // rotation branch above excludes orthographic.
            if (blindCamera.orthographic)
            {
                // Pan speed scales with zoom: at size 30 of 100 it is 0.3 × 0.3 = 0.09 per unit of
                // mouse axis, and in perspective at distance 10 of 20 it is 0.15.
                speedTranslate = panSpeed * (blindCamera.orthographicSize / maxOrthographicSize);
            }
            else
            {
                speedTranslate = panSpeed * (currentDistance / maxDistance);
            }

            // The target is turned to match the rig so its local right is the camera's right,
            // while vertical motion uses the rig's up in world space.
            target.rotation = transform.rotation;
            target.Translate(Vector3.right * -Input.GetAxis("Mouse X") * speedTranslate);
            target.Translate(transform.up * -Input.GetAxis("Mouse Y") * speedTranslate, Space.World);

            Vector3 desiredPosition = target.transform.position;
            // Mouse panning never takes the target below y = 0.
            if (desiredPosition.y < 0)
            {
                target.transform.position = new Vector3(target.transform.position.x, 0, target.transform.position.z);
            }
        }

        // 摄像机缩放
        if (blindCamera != null && blindCamera.orthographic)
        {
            // With scaling disabled, the frame ends here, before the distance easing and the rig
            // position update.
            if (!SceneLogicData.Instance.CanScaleDistance)
            {
                return;
            }

            // Zoom is proportional to the current value: a scroll of 0.1 at deltaTime 0.02 with
            // zoomRate 40 shrinks a size of 30 by 0.1 × 0.02 × 40 × 30 = 2.4.
            desiredSize -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(desiredSize);
            desiredSize = Mathf.Clamp(desiredSize, minOrthographicSize, maxOrthographicSize);
            currentSize = Mathf.Lerp(currentSize, desiredSize, Time.deltaTime * zoomDampening);                   
            blindCamera.orthographicSize = currentSize;
        }
        else
        {
            // The same proportional step applies to distance, and the clamp keeps it at least
            // minDistance, so the step never shrinks to zero.
            desiredDistance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
            desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
        }
        currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
        // The rig sits currentDistance behind the target along the eased rotation's forward, then
        // is shifted by -targetOffset.
        position = target.position - (rotation * Vector3.forward * currentDistance + targetOffset);
        transform.position = position;
    }

    void Update()
    {
        // Keyboard panning needs both CanMove and useIJKL and does not check canControl.
        if (!CanMove) return;

        if (!useIJKL) return;
        target.rotation = transform.rotation;
        if (blindCamera.orthographic)
        {
            speedTranslate = panSpeed * (blindCamera.orthographicSize / maxOrthographicSize);
        }
        else
        {
            speedTranslate = panSpeed * (currentDistance / maxDistance);
        }

        Vector3 translate = Vector3.zero;
        if (Input.GetKey(KeyCode.I))
        {
            translate.x = 0.5f;
        }
        if (Input.GetKey(KeyCode.K))
        {
            translate.x = -0.5f;
        }
        if (Input.GetKey(KeyCode.J) || Input.GetKey(KeyCode.A))
        {
            translate.y = -0.5f;
        }
        if (Input.GetKey(KeyCode.L) || Input.GetKey(KeyCode.D))
        {
            translate.y = 0.5f;
        }
        if (Input.GetKey(KeyCode.S))
        {
            translate.z = -0.5f;
        }
        if (Input.GetKey(KeyCode.W))
        {
            translate.z = 0.5f;
        }

        // x moves along the rig's up in world space; y and z move along the target's local right
        // and forward, which match the rig after the rotation copy above.
        target.Translate(transform.up * translate.x * speedTranslate, Space.World);
        target.Translate(Vector3.right * translate.y * speedTranslate);
        target.Translate(Vector3.forward * translate.z * speedTranslate);
    }

    private static float ClampAngle(float angle, float min, float max)
    {
        // Wraps by only a single turn, then clamps: -370 becomes -10, and 100 clamps to 80 with
        // the default limits.
        if (angle < -360F)
        {
            angle += 360F;
        }
        if (angle > 360F)
        {
            angle -= 360F;
        }
        return Mathf.Clamp(angle, min, max);
    }

    public void ChangeCameraType(MaxCameraType cameratype)
    {

        if (blindCamera != null)
        {
            // Disabling and re-enabling around the changes makes OnEnable run Init, so distance
            // and angles are re-read from the new pose.
            this.enabled = false;
            cameraType = cameratype;
            switch (cameratype)
            {
                case MaxCameraType.ThreePerspective:

                    blindCamera.orthographic = false;
                    this.enabled = true;
                    // Set after re-enabling so the Init that runs there does not overwrite this
                    // distance of 20.
                    desiredDistance = 20;
                    cameraTypeChanged.Invoke(cameraType);
                    return;
                case MaxCameraType.ThreeForward:
                    blindCamera.orthographic = false;
                    break;
                case MaxCameraType.ThreeBack:
                    blindCamera.orthographic = false;
                    break;
                case MaxCameraType.ThreeLeft:
                    blindCamera.orthographic = false;
                    break;
                case MaxCameraType.ThreeRight:
                    blindCamera.orthographic = false;
                    break;
                case MaxCameraType.ThreeTop:
                    blindCamera.orthographic = false;
                    // Only blindCamera's local rotation is pitched down; the rig's own rotation is
                    // left unchanged.
                    blindCamera.transform.localEulerAngles = new Vector3(90, 0, 0);
                    break;
                //二维视角--------------------
                case MaxCameraType.TwoTop:
                    blindCamera.orthographic = true;
                    blindCamera.orthographicSize = 30f;
                    blindCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
                    // The rig goes 500 units above the target, pitched 90 degrees to look down, so
                    // the Init that re-enabling runs keeps it there.
                    transform.rotation = Quaternion.Euler(90, 0, 0);
                    transform.position = target.position + Vector3.up * 500;
                    break;
                case MaxCameraType.TwoLeft:
                    blindCamera.orthographic = true;
                    break;
                case MaxCameraType.TwoRight:
                    blindCamera.orthographic = true;
                    break;
                case MaxCameraType.TwoForward:
                    blindCamera.orthographic = true;
                    blindCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
                    // The rig is placed 500 units along +Z from the target without changing its
                    // rotation.
                    transform.position = target.position + Vector3.forward * 500;
                    break;
                case MaxCameraType.TwoBack:
                    blindCamera.orthographic = true;
                    break;
            }
            this.enabled = true;
            if (cameratype == MaxCameraType.TwoTop)
            {
                // Set after re-enabling, so this size survives the Init that OnEnable runs.
                currentSize = desiredSize = blindCamera.orthographicSize = 30f;
            }
            cameraTypeChanged.Invoke(cameraType);
        }
    }

    public void SetDesiredDistance(float distance)
    {
        // One value means distance in perspective and orthographic size otherwise, each clamped to
        // its own range.
        if (!blindCamera.orthographic)
        {
            desiredDistance = Mathf.Clamp(distance, minDistance, maxDistance);
        }
        else
        {
            desiredSize = Mathf.Clamp(distance, minOrthographicSize, maxOrthographicSize);
        }
    }

    public void FindSelected()
    {
        // Centers on the selected object and, in perspective, zooms to twice its scale vector's
        // length, e.g. 2 × 1.732 ≈ 3.46 for unit scale. With no selection, it centers on the
        // origin at distance 10.
        if (SelectObjectSingleton.CurrentSelected != null && SelectObjectSingleton.CurrentSelected.ETransform != null)
        {
            this.target.position = SelectObjectSingleton.CurrentSelected.ETransform.position;
            if (!blindCamera.orthographic)
            {
               desiredDistance = SelectObjectSingleton.CurrentSelected.ETransform.localScale.magnitude*2;
            }
        }
        else
        {
            this.target.position = Vector3.zero;
            if (!blindCamera.orthographic)
            {
                desiredDistance = 10;
            }
        }
    }
}
public class CameraTypeEvent : UnityEvent<MaxCameraType>
{

}

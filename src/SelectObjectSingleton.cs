/*
 * Scene-wide owner of the SelectControl. It listens to the control's SelectedEvent to track the
 * last selected object, switch UI elements in and out of edit state, and drag the hovered object
 * with the left mouse button. Static accessors give other classes the control and the current
 * selection. Most statics read the instance field directly, so Awake must have run first; only
 * Instance creates an object when none exists.
 */
using System;
using UnityEngine;

public class SelectObjectSingleton : MonoBehaviour
{

    [SerializeField]
    private Material selectMaterial;
    [SerializeField]
    private GameObject selectMesh;

    private static SelectObjectSingleton instance;
    public static SelectObjectSingleton Instance
    {
        get {
            if (instance == null)
            {
                // Creating the GameObject with this component runs Awake at once, which assigns
                // instance, so the getter returns the new component.
                new GameObject("ObjectSelect", typeof(SelectObjectSingleton));
            }
            return instance;
        }
        internal set { instance = value; }
    }

    [SerializeField]
    private LayerMask baseLayer;
    private EObject lastSelect;

    private bool dragObject = false;
    private Vector3 screenPoint;
    private Vector3 offset;
    [SerializeField]
    private bool active = true;

    public static bool Active
    {
        get {
            // This reads as false before any instance exists. The setter needs an existing
            // instance.
            return instance == null ? false : instance.active;
        }
        set {
            instance.active = value;
            // Turning selection off destroys selectMesh immediately.
            if (instance.selectMesh &&((instance.active == false)))
            {
                DestroyImmediate(instance.selectMesh);
            }
        }
    }
    [SerializeField]
    private SelectControl selectObject = new SelectControl();
    public static SelectControl CurrentSelectControl
    {
        get
        {
            return instance.selectObject;
        }
        internal set
        {
            instance.selectObject = value;
        }
    }
    public static IEController CurrentSelectedController
    {
        get
        {
           return CurrentSelectControl.SelectedEController;
        }
        set
        {
            // Assignments are ignored while selection is off. Reads are not affected.
            if (Active)
            {

                CurrentSelectControl.SelectedEController = value;
            }
        }
    }
    public static EObject CurrentSelected
    {
        get
        {
           return CurrentSelectControl.SelectedObject;
        }
        set
        {
            if (Active)
            {

                CurrentSelectControl.SelectedObject = value;
            }
        }

    }
    public EObject LastSelect {
        get {
            return lastSelect;
        }
        // A non-null value subscribes OnSelectChange to that object's OnDataChanged. Assigning
        // null unsubscribes it from the previous object.
        set {
            if ((value == null) &&(lastSelect!=null))
            {
                lastSelect.OnDataChanged.RemoveListener(OnSelectChange);
            }
            lastSelect = value;
            if (lastSelect != null)
            {
                lastSelect.OnDataChanged.AddListener(OnSelectChange);



            }
        }
    }
    private void Awake()
    {
        Instance = this;
        // OnSelected is connected to the control here. The layer filter is applied in Start and
        // restored by ResetLayer.
        selectObject.SelectedEvent.AddListener(OnSelected);
    }



    private void Start()
    {
        selectObject.LayerFilter = baseLayer;

    }

    private void OnSelected(SelectType arg0, SelectedEventArgs arg1)
    {
        // Only Over events act on a non-null object. Enter and Exit events that carry an object
        // are ignored.
        if (arg1.SelectedObject != null)
        {
            Debug.Log(123);
            if (arg0 == SelectType.Over)
            {
                if (arg1.SelectedObject != LastSelect)
                {
                    // Selecting a different object outside the scene named LevelScene stops all
                    // three editor play states.
                    if (!SceneController.IsScene("LevelScene")) {
                        SceneLogicData.Instance.SceneAnimMoveData.IsEditorPlaying = false;
                        SceneLogicData.Instance.SceneFrameEditorData.IsEditorPlaying = false;
                        SceneLogicData.Instance.SceneCharacterEditorData.IsEditorPlaying = false;
                    }

                    // WorldGround never becomes LastSelect. Picking it takes the previous UI
                    // element out of edit state and clears LastSelect.
                    if (arg1.SelectedObject.Type != EObjectType.WorldGround)
                    {
                        if (LastSelect !=null)
                        {
                            if (LastSelect is UIElementObject)
                            {
                                UIElementObjectController UIElemt = LastSelect.ETransform.GetComponent<UIElementObjectController>();
                                if (UIElemt)
                                {
                                    UIElemt.SetEditorStateChange(false);
                                }
                            }
                        }
                        LastSelect = arg1.SelectedObject;
                        if (arg1.SelectedObject is UIElementObject)
                        {
                            UIElementObjectController UIElemt = arg1.SelectedObject.ETransform.GetComponent<UIElementObjectController>();
                            if (UIElemt)
                            {
                                UIElemt.SetEditorStateChange(true);
                            }
                        }
                    }
                    else
                    {
                        if (LastSelect != null)
                        {
                            if (LastSelect is UIElementObject)
                            {
                                UIElementObjectController UIElemt = LastSelect.ETransform.GetComponent<UIElementObjectController>();
                                if (UIElemt)
                                {
                                    UIElemt.SetEditorStateChange(false);
                                }
                            }
                        }
                        LastSelect = null;
                    }
                }
                if (Input.GetMouseButtonDown(0))
                {


                    if (selectObject == null || arg1.Hit.transform == null)
                    {
                        return;
                    }

                    // On press, the hit object's screen depth is stored, along with its offset
                    // from the cursor's world point at that depth. Example: an object at (0,0,5)
                    // with the cursor point at (1,0,5) gives an offset of (-1,0,0).
                    screenPoint = selectObject.EnabledCamera.WorldToScreenPoint(arg1.Hit.transform.position);
                    offset = arg1.Hit.transform.position - selectObject.EnabledCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
                    dragObject = true;
                }

                // Releasing the button ends the drag before any move is applied.
                if (!Input.GetMouseButton(0))
                {
                    dragObject = false;
                }
                if (dragObject)
                {

                    if (selectObject == null)
                    {
                        return;
                    }

                    var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
                    // While the button is held, each Over event moves the object to the cursor's
                    // world point plus the offset. With the cursor point at (3,0,5), the object
                    // goes to (2,0,5), so the grabbed spot stays under the cursor.
                    var curPosition = selectObject.EnabledCamera.ScreenToWorldPoint(curScreenPoint) + offset;
                    EController ec = arg1.Hit.transform.GetComponent<EController>();
                    if (ec != null)
                    {
                        ec.SetTranFromChange(curPosition);
                    }
                }
            }

        }
        else
        {
            // Any event with no selected object takes the last UI element out of edit state and
            // sets LastSelect to null.
            if (LastSelect != null)
            {
                if (LastSelect is UIElementObject)
                {
                    UIElementObjectController UIElemt = LastSelect.ETransform.GetComponent<UIElementObjectController>();
                    if (UIElemt)
                    {
                        UIElemt.SetEditorStateChange(false);
                    }
                }
            }
            LastSelect = arg1.SelectedObject;
        }
    }

    private void OnSelectChange()
    {

    }


    internal static void ResetLayer()
    {
        // The selection is cleared before the filter goes back to the base layers.
        CurrentSelectControl.Reset();
        CurrentSelectControl.LayerFilter = instance.baseLayer;
    }

    public static void DestorySelectedObject()
    {
        instance.selectObject.DestorySelectedObject();
    }
}

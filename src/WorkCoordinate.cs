/*
 * Tracks the second-level coordinate system through a static instance set in Awake.
 * GetInCoordinateTwo stores the root object, moves it to the CoordinateTwo layer, shows the arrow,
 * label and back button, focuses the camera and filters selection to LayerTwo. OnBackToWorldClick
 * clears the root, hides those controls and resets the selection and camera layers.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkCoordinate : Page
{
    [SerializeField]
    private Image image_Arrow;
    [SerializeField]
    private Text text_CoordinateTwo;

    [SerializeField]
    private Button button_BackToWorld;

    private static WorkCoordinate instance;

    [SerializeField]
    private LayerMask layerTwo;

    /// <summary>
    /// Reads the static instance without a null check, so it needs Awake to have run first.
    /// </summary>
    public static LayerMask LayerTwo {
        get { return instance.layerTwo; }
        set { instance.layerTwo = value; }
    }


    [SerializeField]
    private EObject currentCoordinatRoot;

    /// <summary>
    /// 当前坐标系(1级或者2级)
    /// </summary>
    [SerializeField]
    public static EObjectType CoordinateLayer
    {
        get
        {
            // Falls back to Normal when there is no instance or no root, so a caller outside the
            // second system always gets Normal.
            if (instance!=null)
            {
                if (instance.currentCoordinatRoot!=null)
                {
                    return instance.currentCoordinatRoot.Type;
                }
            }
            return EObjectType.Normal;
        }  
    }

    /// <summary>
    /// 当前坐标 根节点
    /// </summary>
    public static EObject CurrentCoordinatRoot
    {
        get
        {
            // Also needs the instance set in Awake; with no root it returns null.
            if (instance.currentCoordinatRoot!=null)
            {
                return instance.currentCoordinatRoot;
            }
            return null;
        }
    }

    public override void Awake()
    {
        base.Awake();
        instance = this;
    }

    public override void Start()
    {
        base.Start();
        button_BackToWorld.onClick.AddListener(OnBackToWorldClick);
    }

    /// <summary>
    /// 显示坐标系二
    /// </summary>
    /// <param name="show"></param>
    private void DisplayCoordinateTwo(bool show)
    {
        image_Arrow.gameObject.SetActive(show);
        text_CoordinateTwo.gameObject.SetActive(show);  
        button_BackToWorld.gameObject.SetActive(show);
    }

    /// <summary>
    /// 返回世界坐标
    /// </summary>
    public void OnBackToWorldClick()
    {
        // Nothing happens unless a root with a transform is active, so the layer resets run only
        // after GetInCoordinateTwo.
        if (instance.currentCoordinatRoot == null || instance.currentCoordinatRoot.ETransform == null)
            return;

        currentCoordinatRoot = null;
        DisplayCoordinateTwo(false);

        SelectObjectSingleton.ResetLayer();
        CameraWork.ResetLayer();
        // Selection is reactivated last, after the selection and camera layers have been reset.
        SelectObjectSingleton.Active = true;
    }

    /// <summary>
    /// 进入坐标系
    /// </summary>
    /// <param name="eobject"></param>
    public static void GetInCoordinateTwo(EObject eobject) {
        instance.currentCoordinatRoot = eobject;
        // The root's game object is moved to the CoordinateTwo layer, matching the LayerTwo filter
        // set at the end.
        EObject.ChangeLayer(instance.currentCoordinatRoot.ETransform.gameObject, "CoordinateTwo");
        instance.text_CoordinateTwo.text = "柜体";
        instance.DisplayCoordinateTwo(true);
        CameraWork.LookAtTarget();

        CameraWork.GetInCoordinateTwoLayer();

        SelectObjectSingleton.CurrentSelectControl.Reset();
        // Reset clears the current selection before the filter narrows picking to LayerTwo;
        // OnBackToWorldClick undoes this through SelectObjectSingleton.ResetLayer.
        SelectObjectSingleton.CurrentSelectControl.LayerFilter= LayerTwo;
    }
}

/*
 * Pop-up menu of actions for whatever object is selected in the scene: move, rotate, scale, modify
 * attributes, copy, delete and insert a path point. It listens for selection changes, shows itself
 * when something is selected and hides when the selection is cleared. It also decides which
 * buttons apply to the object's type. Most actions start a tool or an editor and then hide the
 * menu. The Delete key and Ctrl+C run the same handlers as the buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedMenuPanel : Page {

    [SerializeField]
    private Button button_Move;
    [SerializeField]
    private Button button_Rotate;
    [SerializeField]
    private Button button_Scale;
    [SerializeField]
    private Button button_Modify;
    [SerializeField]
    private Button button_Copy;
    [SerializeField]
    private Button button_Delete;
    [SerializeField]
    private Button button_Insert;

    [SerializeField]
    private Animation anim_Btns;

    [SerializeField]
    private EObject currentSelectedObject;

    [SerializeField]
    private WallHandle wallHandle;
    [SerializeField]
    private CabinetHandle cabinetHandle;

    Vector3 screenpos;
    Rect rt;
    /// <summary>
    /// The menu starts hidden and is shown only by a later selection event.
    /// </summary>
    public override void Start() {
        base.Start();
        SelectObjectSingleton.CurrentSelectControl.SelectedEvent.AddListener(OnSelectedObject);
        button_Move.onClick.AddListener(OnMoveClick);
        button_Rotate.onClick.AddListener(OnRotateClick);
        button_Scale.onClick.AddListener(OnScaleClick);

        button_Modify.onClick.AddListener(OnModeifyClick);
        button_Copy.onClick.AddListener(OnCopyClick);
        button_Delete.onClick.AddListener(OnDeleteClick);
        button_Insert.onClick.AddListener(OnInsertClick);
        Display(false);
    }

    /// <summary>
    /// Hiding the menu also hides any tooltip that is showing.
    /// </summary>
    public override void Display(bool state) {
        base.Display(state);
        if (state == false) {
            TipPanel.DisplayTip(false);
        }
    }


    private void OnSelectedObject(SelectType arg0, SelectedEventArgs arg1) {
        // Assumes arg1 is never null, since SelectedObject is read before any check.
        this.currentSelectedObject = arg1.SelectedObject;
        if (currentSelectedObject != null) {
            Display(true);
            // The insert button is hidden and copy is enabled first, then the switch turns off
            // copy for Normal, WorldGround and LinePoint objects. Only LinePoint shows insert
            // again.
            ExtendTools.SetGameObjectActive(button_Insert.transform, false);
            button_Copy.interactable = true;
            if (anim_Btns) {
                anim_Btns.Play();
            }
            switch (currentSelectedObject.Type) {
                case EObjectType.Normal:
                case EObjectType.WorldGround:
                    button_Copy.interactable = false;
                    break;
                case EObjectType.LinePoint:
                    button_Copy.interactable = false;
                    ExtendTools.SetGameObjectActive(button_Insert.transform, true);
                    break;
                default:
                    break;
            }
        } else {
            Display(false);
        }
    }
    void OnMoveClick() {
        // SelectObjectSingleton.Active is set to false before the transform tool starts; the move,
        // rotate and scale handlers all follow this same order.
        SelectObjectSingleton.Active = false;
        ModelControl.StartControl(ControlType.Move);
        Display(false);
    }
    void OnRotateClick() {
        SelectObjectSingleton.Active = false;
        ModelControl.StartControl(ControlType.Rotate);
        Display(false);
    }
    void OnScaleClick() {
        SelectObjectSingleton.Active = false;
        ModelControl.StartControl(ControlType.Scale);
        Display(false);
    }

    void OnModeifyClick() {
        AttributePanel.EnableEditor(true);
        Display(false);
    }
    void OnCopyClick() {
        CreateEObject.CopyEObjectAnysc(currentSelectedObject);
        Display(false);
    }
    void OnInsertClick() {
        // The cast gives null for anything that is not a PathPoint, which in practice is avoided
        // because the insert button is shown only for LinePoint objects.
        DrawPathManager.Instance.InsertIntoPoint(currentSelectedObject as PathPoint);
        Display(false);
    }

    void OnDeleteClick() {
        // Unlike the other actions, this does not hide the menu itself.
        SelectObjectSingleton.DestorySelectedObject();
    }

    /// <summary>
    /// OnGUI can run several times per frame, so only key-down events trigger delete or copy.
    /// </summary>
    private void OnGUI() {
        Event e = Event.current;
        // The Delete key calls delete whenever this component's OnGUI runs, whether or not the
        // menu is visible.
        if (e.type == EventType.KeyDown && e.keyCode == KeyCode.Delete) {
            OnDeleteClick();
        }
        // Ctrl+C copies only when the copy button is enabled and an object is selected, so it
        // follows the same type rules as the button.
        if(e.type == EventType.KeyDown && e.control && e.keyCode==KeyCode.C && button_Copy.interactable && currentSelectedObject != null) {
            OnCopyClick();
        }
    }
}

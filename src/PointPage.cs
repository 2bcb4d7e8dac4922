/*
 * Shows the selected path point's segment ID and sequence number and edits three settings of the
 * line segment that point belongs to: BResult, BYiBiHua and FCal. Init looks the segment up
 * through ThemeData by the point's LineSegmentID and fills the controls once. Unlike the other
 * pages, the setters attach no data-change listener, so later changes to the point do not refresh
 * the controls. Edits write to the segment but call Update and UpdateEnd on the point.
 */
using UnityEngine;
using UnityEngine.UI;
public class PointPage :Page {

    [SerializeField]
    private Toggle toggleResult; //显示结果

    [SerializeField]
    private InputField inputFieldCal;

    [SerializeField]
    private Toggle toggleUIDisplay;
    //线段ID
    [SerializeField]
    private InputField pointParentID;
    //点位序号
    [SerializeField]
    private InputField pointSquenceID;

    [SerializeField]
    PathPoint currentSelectObject = null;

    [SerializeField]
    LineSegmentPath currentSelectLineSegmentObject = null;
    public PathPoint CurrentSelectObject {
        get { return currentSelectObject; }
        set
        {
           
            currentSelectObject = value;

        }
    }

    public LineSegmentPath CurrentSelectLineSegmentObject {
        get
        {
            return currentSelectLineSegmentObject;
        }

        set
        {
            currentSelectLineSegmentObject = value;
        }
    }



    public override void Start()
    {
        base.Start();


    }

    public override void InitPage()
    {
        base.InitPage();

        // Controls not assigned in the inspector are found by child name before their listeners
        // are added.
        if (!toggleResult) {
            toggleResult = ExtendTools.GetChildComponent<Toggle>(pageRoot,"Toggle_Result");

        }
        toggleResult.onValueChanged.AddListener(OnToggleResultChanged);

        if (!toggleUIDisplay)
        {
            toggleUIDisplay = ExtendTools.GetChildComponent<Toggle>(pageRoot, "Toggle_Display");

        }
        toggleUIDisplay.onValueChanged.AddListener(ToggleUiDisplayChanged);

        if (!inputFieldCal) {
            inputFieldCal = ExtendTools.GetChildComponent<InputField>(pageRoot, "inputFieldCal");
        }
        inputFieldCal.onEndEdit.AddListener(OnInputCalEndEdit);
    }


    public void Init(EObject eobject)
    {
        // The explicit cast throws for a non-null object that is not a PathPoint.
        CurrentSelectObject = (PathPoint)eobject;
        // LineSegmentID is only read when a point is selected; otherwise the segment is cleared. If
        // no segment matches, the result is null and the handlers below fail when they dereference
        // it.
        CurrentSelectLineSegmentObject = CurrentSelectObject != null ? ThemeData.Instance.LineSegmentData.FindLineSegmentFromList(CurrentSelectObject.LineSegmentID) : null;

        if (CurrentSelectObject != null)
        {
            OnEObjectValueChanged();
        }
        else
        {

            // With no point only the two ID fields are cleared; the toggles and calibration field
            // keep their last values.
            pointParentID.text = string.Empty;
            pointSquenceID.text = string.Empty;

        }

        Display(true);
        EnableUI(false);
    }



    private void OnToggleResultChanged(bool bVal) {

        if (CurrentSelectObject != null) {

            CurrentSelectLineSegmentObject.BResult = bVal;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }
    void ToggleUiDisplayChanged(bool state) {

        if (CurrentSelectObject != null) {

            CurrentSelectLineSegmentObject.BYiBiHua = state;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }

    }
    private void OnInputCalEndEdit(string arg0) {

        // float.Parse uses the current culture and throws on empty or non-numeric text; the catch
        // drops it, leaving FCal unchanged and the typed text in the field.
        try
        {
            if (CurrentSelectObject != null) {

                CurrentSelectLineSegmentObject.FCal = float.Parse(arg0);
                CurrentSelectObject.Update();
                CurrentSelectObject.UpdateEnd();
            }
        }
        catch (System.Exception)
        {
           
           
        }

    }

    private void OnEObjectValueChanged()
    {
        // Both ID fields are display-only: no end-edit listener is attached to them.
        pointParentID.text = CurrentSelectObject.LineSegmentID.ToString();
        pointSquenceID.text = CurrentSelectObject.SequenceID.ToString();
        toggleResult.isOn = CurrentSelectLineSegmentObject.BResult;
        toggleUIDisplay.isOn = CurrentSelectLineSegmentObject.BYiBiHua;
        inputFieldCal.text = CurrentSelectLineSegmentObject.FCal.ToString();
    }

    public void EnableUI(bool interactable)
    {
    }
}

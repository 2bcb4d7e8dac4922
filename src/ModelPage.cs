/*
 * Edits the common properties of the selected object: ID, name, position, rotation, scale, parent
 * ID and the freeze flag. Init binds an object through CurrentSelectObject, which moves the
 * OnDataChanged listener to it so later data changes refresh the fields. It then leaves the
 * controls disabled until EnableUI(true) is called. Each edit handler writes one property, then
 * calls Update followed by UpdateEnd on the object. The fields are also refreshed when
 * OperationRecord reports an operation change, which reruns Init with the same object.
 */
using UnityEngine;
using UnityEngine.UI;
public class ModelPage : Page
{
    [SerializeField]
    private InputField modelID;

    [SerializeField]
    private InputField modelName;

    [SerializeField]
    private InputFieldVector3 modelPos;

    [SerializeField]
    private InputFieldVector3 modelAngle;

    [SerializeField]
    private InputFieldVector3 modelScale;

    [SerializeField]
    private MyToggle toggle_Freeze;

    [SerializeField]
    private InputField modelParentID;

    [SerializeField]
    Button btnSetBeiJing;

    [SerializeField]
    private EObject currentSelectObject;

    /// <summary>
    /// Swapping the object removes the listener from the old one before adding it to the new one,
    /// so only the current object drives the fields; setting the same object again still leaves
    /// exactly one listener.
    /// </summary>
    public EObject CurrentSelectObject
    {
        get { return currentSelectObject; }
        set
        {
            if (currentSelectObject != null)
            {
                currentSelectObject.OnDataChanged.RemoveListener(OnEObjectValueChanged);
            }
            if (value != null)
            {
                value.OnDataChanged.AddListener(OnEObjectValueChanged);
            }
            currentSelectObject = value;
        }
    }

    public override void Start()
    {
        base.Start();
        modelID.onEndEdit.AddListener(OnIDEndEdit);
        modelName.onEndEdit.AddListener(OnNameEndEdit);
        modelPos.onEndEdit.AddListener(OnPosEndEdit);
        modelAngle.onEndEdit.AddListener(OnAngleEndEdit);
        modelScale.onEndEdit.AddListener(OnScaleEndEdit);
        modelParentID.onEndEdit.AddListener(OnParentIDEndEdit);
        toggle_Freeze.onValueChanged.AddListener(OnFreezeChanged);
        btnSetBeiJing.onClick.AddListener(OnClickSetBeiJingBtn);

        // ID, name and parent ID start read-only; EnableUI later opens ID and name but keeps the
        // parent ID locked in every case.
        modelID.interactable = false;
        modelName.interactable = false;
        modelParentID.interactable = false;
        // Any recorded operation rebinds the current object, which also redisplays the page and
        // disables its controls again.
        OperationRecord.Instance.OnOperationChanged.AddListener(RefreshUIData);
    }

    private void RefreshUIData()
    {
        Init(CurrentSelectObject);
    }


    /// <summary>
    /// Accepts null, which clears every field; in both cases the page ends displayed with its
    /// controls disabled.
    /// </summary>
    public void Init(EObject eobject)
    {
        CurrentSelectObject = eobject;

        if (CurrentSelectObject != null)
        {
            OnEObjectValueChanged();
        }
        else
        {
            modelID.text = string.Empty;
            modelName.text = string.Empty;
            modelPos.SetVector3(null, ControlDirection.None);
            modelAngle.SetVector3(null, ControlDirection.None);
            modelScale.SetVector3(null, ControlDirection.None);
            modelParentID.text = string.Empty;
        }

        Display(true);
        EnableUI(false);
    }

    /// <summary>
    /// 设置背景图按钮点击
    /// </summary>
    void OnClickSetBeiJingBtn() {
        if (CurrentSelectObject == null) return;
        // Moves the object to the origin and, when it has a RawImage_Content child, scales it so
        // that child fills 1920 by 1080; a 960 by 540 content gives a scale of (2, 2, 1).
        ThemeData.ChangeLayerEduToResourcesList(CurrentSelectObject, 0, true);
        //设置背景图坐标为0,0 ,0
        CurrentSelectObject.Position = new EVector3(0f,0f,0f);
      
        RectTransform content =  ExtendTools.GetChildComponent<RectTransform>(CurrentSelectObject.ETransform,"RawImage_Content");

        if (content)
        {
            CurrentSelectObject.LocalScale = new EVector3(1920f/content.sizeDelta.x,1080f/content.sizeDelta.y,1f);
        }
        CurrentSelectObject.Update();
        CurrentSelectObject.UpdateEnd();
       
    }
    public void EnableUI(bool interactable)
    {
        modelID.interactable = interactable;
        modelName.interactable = interactable;
        modelParentID.interactable = false;

        if (currentSelectObject != null)
        {
            // Transform fields open only when editing is enabled and the object is not frozen; on
            // two bools the non-short-circuit & gives the plain logical AND.
            modelPos.EnableUI(interactable & !currentSelectObject.Freeze);
            modelAngle.EnableUI(interactable & !currentSelectObject.Freeze);
            modelScale.EnableUI(interactable & !currentSelectObject.Freeze);
            toggle_Freeze.interactable = interactable;
        }
        else
        {
            modelPos.EnableUI(false);
            modelAngle.EnableUI(false);
            modelScale.EnableUI(false);
            toggle_Freeze.interactable =false;
        }

        if (CurrentSelectObject != null)
        {
            // The toggle shows the inverse of Freeze, so on means the object can be moved.
            toggle_Freeze.Init(!CurrentSelectObject.Freeze);
        }
    }

    public override void Display(bool state)
    {
        base.Display(state);
    }

    private void OnIDEndEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            // Rejects an empty or already used ID and puts the old ID back in the field; entering
            // the unchanged ID returns without an update.
            if (string.IsNullOrEmpty(arg0))
            {
                MessageBox.DisplayBox("编号不能为空!");
                modelID.text = CurrentSelectObject.ID;
                return;
            }

            if (arg0 == CurrentSelectObject.ID) return;

            // Any match found for the new ID belongs to another object, because the unchanged case
            // has already returned.
            if (ThemeData.Instance.ThemeResources.FindEObjectFromList(arg0) != null)
            {
                MessageBox.DisplayBox("已存在此编号！编号不能重复!");
                modelID.text = CurrentSelectObject.ID;
                return;
            }
            CurrentSelectObject.ID = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }
    private void OnNameEndEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.Name = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }
    private void OnPosEndEdit(EVector3 arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.Position = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }
    private void OnAngleEndEdit(EVector3 arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.EulerAngles = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }
    private void OnScaleEndEdit(EVector3 arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.LocalScale = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    private void OnFreezeChanged(bool arg0)
    {
        if (CurrentSelectObject != null)
        {
            // Objects without an ETransform ignore the toggle, leaving Freeze as it was.
            if (CurrentSelectObject.ETransform == null) return;
            CurrentSelectObject.Freeze = !arg0;
            if (arg0 == false)
            {
                // Only freezing calls SetDefaultControlAxis; the backing field is passed because a
                // property cannot be passed by ref.
                ControlAxis.SetDefaultControlAxis(ref currentSelectObject);
            }
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
            SelectObjectSingleton.CurrentSelectControl.Reset();
            SelectObjectSingleton.Active = true;

        }
    }
    private void OnParentIDEndEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.ParentID = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    private void OnEditorCabinetClick()
    {
        WorkCoordinate.GetInCoordinateTwo(CurrentSelectObject);
    }

    private void OnSelectedObject(SelectType arg0, SelectedEventArgs arg1)
    {
        if (arg1 != null && arg1.SelectedObject != null)
        {
            Init(arg1.SelectedObject);
        }
        else
        {
            CurrentSelectObject = null;
            Init(null);
        }
    }

    /// <summary>
    /// Only called with a bound object: Init checks for null, and the listener is attached only to
    /// non-null objects. The background button is hidden for PathPoint objects and shown for all
    /// others.
    /// </summary>
    private void OnEObjectValueChanged()
    {
        if (CurrentSelectObject is PathPoint)
        {
            ExtendTools.SetGameObjectActive(this.btnSetBeiJing.transform, false);

        }
        else
        {

            ExtendTools.SetGameObjectActive(this.btnSetBeiJing.transform, true);
        }
        modelID.text = CurrentSelectObject.ID;
        modelName.text = CurrentSelectObject.Name;
        // Each vector field receives the matching axis from EnbaleLocalControlAxis along with the
        // value.
        modelPos.SetVector3(CurrentSelectObject.Position, CurrentSelectObject.EnbaleLocalControlAxis.MoveAxis);
        modelAngle.SetVector3(CurrentSelectObject.EulerAngles, CurrentSelectObject.EnbaleLocalControlAxis.RotateAxis);
        modelScale.SetVector3(CurrentSelectObject.LocalScale, CurrentSelectObject.EnbaleLocalControlAxis.ScaleAxis);
        modelParentID.text = CurrentSelectObject.ParentID;
    }
}

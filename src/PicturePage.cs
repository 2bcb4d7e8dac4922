/*
 * Edits the source address and preview flag of a selected picture object, refreshing both controls
 * whenever the object's data changes. InitPage finds the controls by child name when they were not
 * assigned in the inspector and adds the listeners. Init then binds the object, leaving the
 * controls disabled until EnableUI(true).
 */
using UnityEngine;
using UnityEngine.UI;
public class PicturePage : Page
{
    [SerializeField]
    private InputField input_SourceUrl;

    [SerializeField]
    private Toggle toggle_Preview;

    [SerializeField]
    private PictureObject currentSelectObject;

    /// <summary>
    /// Moves the OnDataChanged listener from the old object to the new one, so only the bound
    /// picture refreshes the page.
    /// </summary>
    public PictureObject CurrentSelectObject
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

    private void OnEObjectValueChanged()
    {
        // Unity's null check skips a control that is missing.
        if (toggle_Preview)
        {
            toggle_Preview.isOn = CurrentSelectObject.IsPreview;
        }
        if (input_SourceUrl)
        {
            input_SourceUrl.text = CurrentSelectObject.SourceUrl;
        }
       
    }

    public override void InitPage()
    {
        base.InitPage();
        if (!toggle_Preview)
        {
            toggle_Preview = ExtendTools.GetChildComponent<Toggle>(pageRoot, "Toggle_Preview");
        }
        toggle_Preview.onValueChanged.AddListener(OnPreviewChanged);
        if (!input_SourceUrl)
        {
            input_SourceUrl = ExtendTools.GetChildComponent<InputField>(pageRoot, "InputField_SourceUrl");
        }
        input_SourceUrl.onEndEdit.AddListener(OnSourceUrlEdit);
    }


    public void Init(EObject eobject)
    {
        // Null passes through the cast; a non-null object that is not a PictureObject makes the
        // explicit cast throw, so callers pass only Picture objects.
        CurrentSelectObject = (PictureObject)eobject;
        if (CurrentSelectObject != null)
        {
            OnEObjectValueChanged();
        }
        Display(true);
        EnableUI(false);
    }

    private void OnSourceUrlEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {

            // Reads the field's text, which after end-edit matches arg0.
            CurrentSelectObject.SourceUrl = input_SourceUrl.text;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();

        }
    }

    private void OnPreviewChanged(bool state)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.IsPreview = state;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    public void EnableUI(bool interactable)
    {
        input_SourceUrl.interactable = interactable;
        toggle_Preview.interactable = interactable;
    }


}

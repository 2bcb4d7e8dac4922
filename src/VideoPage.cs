/*
 * Edits the loop flag, preview flag and source address of a selected video object. InitPage finds
 * any control not assigned in the inspector by child name and adds listeners. Init binds the
 * object through CurrentSelectObject, which moves the OnDataChanged listener so later changes
 * refresh the controls, and leaves the page disabled. Each edit writes one property and calls
 * Update then UpdateEnd.
 */
using UnityEngine;
using UnityEngine.UI;
public class VideoPage : Page
{
    [SerializeField]
    private InputField input_SourceUrl;

    [SerializeField]
    private Toggle toggle_Loop;

    [SerializeField]
    private Toggle toggle_Preview;
    [SerializeField]
    private VideoObject currentSelectObject;

    /// <summary>
    /// Removing before adding keeps one listener on the bound video only, even when the same object
    /// is set twice.
    /// </summary>
    public VideoObject CurrentSelectObject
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

    /// <summary>
    /// The loop toggle, preview toggle and source address are refreshed from the object.
    /// </summary>
    private void OnEObjectValueChanged()
    {
        if (toggle_Loop)
        {
            toggle_Loop.isOn = CurrentSelectObject.Loop;
        }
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
        if (!toggle_Loop)
        {
            toggle_Loop = ExtendTools.GetChildComponent<Toggle>(pageRoot, "Toggle_Loop");
        }
        toggle_Loop.onValueChanged.AddListener(OnLoopChanged);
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
        // Null passes the cast and leaves the controls showing earlier values; a non-null object
        // of another type makes the cast throw.
        CurrentSelectObject = (VideoObject)eobject;
        if (CurrentSelectObject != null)
        {
            OnEObjectValueChanged();
        }
        Display(true);
        EnableUI(false);
    }

    private void OnLoopChanged(bool arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.Loop = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    private void OnSourceUrlEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {

            // Uses the field's text, the same string end-edit passed as arg0.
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

    /// <summary>
    /// Only the source field and preview toggle change; the loop toggle's interactable state is
    /// left as it is.
    /// </summary>
    public void EnableUI(bool interactable)
    {
        input_SourceUrl.interactable = interactable;
        toggle_Preview.interactable = interactable;
    }


}

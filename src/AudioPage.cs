/*
 * Edits the loop, preview and source path settings of the selected audio object through three UI
 * controls. InitPage finds any unassigned control by its child name and attaches the listeners.
 * Init then binds an object, copies its values into the controls, shows the page and locks two of
 * the controls. Each listener writes its value to the object, then calls Update followed by
 * UpdateEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioPage : Page
{
    [SerializeField]
    private AudioObject currentSelectObject;

    [SerializeField]
    private InputField input_SourceUrl;
    [SerializeField]
    private Toggle toggle_Loop;
    [SerializeField]
    private Toggle toggle_Preview;

    public AudioObject CurrentSelectObject
    {
        get { return this.currentSelectObject; }
        set { this.currentSelectObject = value; }
    }

    public override void InitPage()
    {
        base.InitPage();


        // A control is looked up by name only when the serialized reference is empty, so an
        // Inspector assignment wins.
        if (!toggle_Loop)
        {
            toggle_Loop = pageRoot.GetChildComponent<Toggle>("Toggle_Loop");
        }

        toggle_Loop.onValueChanged.AddListener(OnLoopChanged);

        if (!toggle_Preview)
        {
            toggle_Preview = pageRoot.GetChildComponent<Toggle>("Toggle_Preview");
        }

        toggle_Preview.onValueChanged.AddListener(OnPreviewChanged);

        if (!input_SourceUrl)
        {
            input_SourceUrl = pageRoot.GetChildComponent<InputField>("InputField_SourceUrl");
        }
        input_SourceUrl.onEndEdit.AddListener(OnSourceUrlEdit);
    }

    public void Init(EObject eobject)
    {
        // A non-audio or null argument leaves the selection null; the controls keep their old
        // values and the page still opens.
        CurrentSelectObject = eobject as AudioObject;

        if (CurrentSelectObject != null)
        {
            OnEObjectValueChanged();
        }

        Display(true);

        // Only the path field and the preview toggle are locked; the loop toggle stays
        // interactable.
        EnableUI(false);
    }
    //无限循环
   private void OnLoopChanged(bool arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.Loop = arg0;

            this.CurrentSelectObject.Update();
            this.CurrentSelectObject.UpdateEnd();
        }
    }

    /// <summary>
    /// The loop toggle, preview toggle and source address are refreshed from the object.
    /// </summary>
    private void OnEObjectValueChanged()
    {
        if (toggle_Loop)
        {
            // Assigning isOn raises onValueChanged when the value differs, so this refresh can run
            // the toggle handlers and push the same value back.
            toggle_Loop.isOn = CurrentSelectObject.Loop;
        }
        if (toggle_Preview)
        {
            toggle_Preview.isOn = CurrentSelectObject.IsPreview;
        }

        if (input_SourceUrl)
        {
            input_SourceUrl.text = CurrentSelectObject.RefPrefabPath;
        }
    }

   

  

    private void OnSourceUrlEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.RefPrefabPath = input_SourceUrl.text;

            this.CurrentSelectObject.Update();
            this.CurrentSelectObject.UpdateEnd();
        }
    }

    private void OnPreviewChanged(bool state)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.IsPreview = state;

            this.CurrentSelectObject.Update();
            this.CurrentSelectObject.UpdateEnd();
        }
    }

    public void EnableUI(bool interactable)
    {
        input_SourceUrl.interactable = interactable;
        toggle_Preview.interactable = interactable;
    }
}

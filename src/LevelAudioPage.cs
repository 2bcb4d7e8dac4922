/*
 * Edits the level's right-answer and wrong-answer audio settings stored in
 * ThemeData.Instance.LevelData. Awake resolves each control and subscribes its handler.
 * Display(true) refreshes both wait-time fields and rebuilds both dropdowns from the theme's
 * VideoObjectList. Dropdown slot N maps to resource index N-1, with slot 0 the "无" entry stored as
 * -1. The preview toggles set IsPreview on the chosen resource and push it through Update then
 * UpdateEnd. The right and error halves mirror each other and read the same resource list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class LevelAudioPage : Page
{
    [SerializeField]
    private Dropdown dropdownRightAudioType;
    [SerializeField]
    private GameObject gameObjectRightAudio;
    [SerializeField]
    private Toggle toggleRightAudioPreview;
    [SerializeField]
    private InputField inputRightAudioWaitTime;

    [SerializeField]
    private Dropdown dropdownErrorAudioType;
    [SerializeField]
    private GameObject gameObjectErrorAudio;
    [SerializeField]
    private Toggle toggleErrorAudioPreview;
    [SerializeField]
    private InputField inputErrorAudioWaitTime;

    /// <summary>
    /// Each control is looked up by child name only when its serialized reference is empty, then
    /// its listener is attached. This must happen before Display(true), since the refresh writes to
    /// these fields.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        if (!gameObjectRightAudio)
        {
            gameObjectRightAudio = this.pageRoot.GetChild("Container_RightAudioContent").gameObject;
        }
        if (!toggleRightAudioPreview)
        {
            toggleRightAudioPreview = this.pageRoot.GetChildComponent<Toggle>("toggleRightAudioPreview");
        }
        toggleRightAudioPreview.onValueChanged.AddListener(OnToggleRightAduioPreviewClick);
        if (!inputRightAudioWaitTime)
        {
            inputRightAudioWaitTime = this.pageRoot.GetChildComponent<InputField>("InputFieldRightAudioWaitTime");
        }
        inputRightAudioWaitTime.onEndEdit.AddListener(OnRightAudioWaitTimeEndEdit);
        if (!dropdownRightAudioType)
        {
            dropdownRightAudioType = this.pageRoot.GetChildComponent<Dropdown>("DropdownRightAudioType");
        }
        dropdownRightAudioType.onValueChanged.AddListener(DropDwonRightAudioTypeValueChanged);

        if (!gameObjectErrorAudio)
        {
            gameObjectErrorAudio = this.pageRoot.GetChild("Container_ErrorAudioContent").gameObject;
        }
        if (!toggleErrorAudioPreview)
        {
            toggleErrorAudioPreview = this.pageRoot.GetChildComponent<Toggle>("toggleErrorAudioPreview");
        }
        toggleErrorAudioPreview.onValueChanged.AddListener(OnToggleErrorAduioPreviewClick);
        if (!inputErrorAudioWaitTime)
        {
            inputErrorAudioWaitTime = this.pageRoot.GetChildComponent<InputField>("InputFieldErrorAudioWaitTime");
        }
        inputErrorAudioWaitTime.onEndEdit.AddListener(OnErrorAudioWaitTimeEndEdit);
        if (!dropdownErrorAudioType)
        {
            dropdownErrorAudioType = this.pageRoot.GetChildComponent<Dropdown>("DropdownErrorAudioType");
        }
        dropdownErrorAudioType.onValueChanged.AddListener(DropDwonErrorAudioTypeValueChanged);
    }

    public override void Display(bool state)
    {
        base.Display(state);

        // The page refreshes only when shown, so changes made to the level data while it was
        // hidden appear on the next display.
        if(state)
        {
            OnEObjectValueChanged();
        }
    }

    #region RightAudio

    private void OnEObjectValueChanged()
    {
        // Wait times are turned into text by string concatenation, so a stored 1.5 shows as "1.5".
        inputRightAudioWaitTime.text = ThemeData.Instance.LevelData.AudioRightClass.IAudioWaitTime + "";
        inputErrorAudioWaitTime.text = ThemeData.Instance.LevelData.AudioErrorClass.IAudioWaitTime + "";

        UpdateDropDownRightAudioTypeOption();
        UpdateDropDownErrorAudioTypeOption();
    }

    private void OnToggleRightAduioPreviewClick(bool Eable)
    {
        // A negative index means the "无" slot is selected, so there is no resource to preview.
        if(ThemeData.Instance.LevelData.AudioRightClass.IAudioObjIndex < 0)
        {
            return;
        }
        // The same element is updated three times in a row: the preview flag is set first, then
        // Update and UpdateEnd apply it.
        ThemeData.Instance.ThemeResources.VideoObjectList[ThemeData.Instance.LevelData.AudioRightClass.IAudioObjIndex].IsPreview = Eable;
        ThemeData.Instance.ThemeResources.VideoObjectList[ThemeData.Instance.LevelData.AudioRightClass.IAudioObjIndex].Update();
        ThemeData.Instance.ThemeResources.VideoObjectList[ThemeData.Instance.LevelData.AudioRightClass.IAudioObjIndex].UpdateEnd();
    }

    private void OnRightAudioWaitTimeEndEdit(string arg0)
    {
        // Runs only when editing ends, not on every keystroke; float.Parse reads the text using
        // the current culture's number format.
        ThemeData.Instance.LevelData.AudioRightClass.IAudioWaitTime = float.Parse(arg0);
    }

    private void DropDwonRightAudioTypeValueChanged(int nIndex)
    {
        // The value shifts by one because slot 0 is "无". Slot 0 stores -1, and slot 3 stores
        // resource 2.
        ThemeData.Instance.LevelData.AudioRightClass.IAudioObjIndex = nIndex - 1;
    }

    private void UpdateDropDownRightAudioTypeOption()
    {
        // The list is built as "无" followed by every resource name, so it holds the resource count
        // plus one.
        List<string> vNameList = new List<string>();
        vNameList.Clear();

        vNameList.Add("无");
        for (int i = 0; i < ThemeData.Instance.ThemeResources.VideoObjectList.Count; i++)
        {
            vNameList.Add(ThemeData.Instance.ThemeResources.VideoObjectList[i].Name);
        }
        // Options are rebuilt from scratch on every refresh, so additions to or removals from
        // VideoObjectList show up on the next display.
        this.dropdownRightAudioType.options.Clear();
        for (int i = 0; i < vNameList.Count; i++)
        {
            Dropdown.OptionData v = new Dropdown.OptionData();
            v.text = vNameList[i];
            this.dropdownRightAudioType.options.Add(v);
        }
        if (vNameList.Count > 0)
        {
            // Converts the stored index back to a slot. For example, -1 gives slot 0. A stored 5
            // with 3 resources gives 6, which is at least the list size of 4, so it falls back to
            // slot 0.
            int nIndex = ThemeData.Instance.LevelData.AudioRightClass.IAudioObjIndex + 1;
            if (nIndex >= vNameList.Count)
                nIndex = 0;

            this.dropdownRightAudioType.captionText.text = vNameList[nIndex] + "";
            // Setting Dropdown.value invokes onValueChanged when the value differs. In the
            // fallback case this writes -1 back through DropDwonRightAudioTypeValueChanged.
            this.dropdownRightAudioType.value = nIndex;
        }
        else
        {
            this.dropdownRightAudioType.captionText.text = "无";
        }
    }
    #endregion

    #region ErrorAudio

    private void OnToggleErrorAduioPreviewClick(bool Eable)
    {
        // Mirrors the right-audio preview. A negative index means "无", so nothing is previewed.
        if (ThemeData.Instance.LevelData.AudioErrorClass.IAudioObjIndex < 0)
        {
            return;
        }
        ThemeData.Instance.ThemeResources.VideoObjectList[ThemeData.Instance.LevelData.AudioErrorClass.IAudioObjIndex].IsPreview = Eable;
        ThemeData.Instance.ThemeResources.VideoObjectList[ThemeData.Instance.LevelData.AudioErrorClass.IAudioObjIndex].Update();
        ThemeData.Instance.ThemeResources.VideoObjectList[ThemeData.Instance.LevelData.AudioErrorClass.IAudioObjIndex].UpdateEnd();
    }

    private void OnErrorAudioWaitTimeEndEdit(string arg0)
    {
        // Stores the wrong-answer wait time, parsed the same way as the right-answer field.
        ThemeData.Instance.LevelData.AudioErrorClass.IAudioWaitTime = float.Parse(arg0);
    }

    private void DropDwonErrorAudioTypeValueChanged(int nIndex)
    {
        // Uses the same one-slot shift as the right dropdown: slot 0 means no resource (-1).
        ThemeData.Instance.LevelData.AudioErrorClass.IAudioObjIndex = nIndex - 1;
    }

    private void UpdateDropDownErrorAudioTypeOption()
    {
        // Builds the same "无"-plus-names list as the right dropdown, from the same
        // VideoObjectList.
        List<string> vNameList = new List<string>();
        vNameList.Clear();

        vNameList.Add("无");
        for (int i = 0; i < ThemeData.Instance.ThemeResources.VideoObjectList.Count; i++)
        {
            vNameList.Add(ThemeData.Instance.ThemeResources.VideoObjectList[i].Name);
        }
        this.dropdownErrorAudioType.options.Clear();
        for (int i = 0; i < vNameList.Count; i++)
        {
            Dropdown.OptionData v = new Dropdown.OptionData();
            v.text = vNameList[i];
            this.dropdownErrorAudioType.options.Add(v);
        }
        if (vNameList.Count > 0)
        {
            // An out-of-range stored index falls back to slot 0. Assigning the value can then
            // write -1 back through the change handler.
            int nIndex = ThemeData.Instance.LevelData.AudioErrorClass.IAudioObjIndex + 1;
            if (nIndex >= vNameList.Count)
                nIndex = 0;

            this.dropdownErrorAudioType.captionText.text = vNameList[nIndex] + "";
            this.dropdownErrorAudioType.value = nIndex;
        }
        else
        {
            this.dropdownErrorAudioType.captionText.text = "无";
        }
    }
    #endregion
}

/*
 * Drives a property panel for one selected UIElementObject: widgets are bound to fields of the
 * object, its AnimationClass and its AudioClass, and are refreshed from the object whenever it
 * raises OnDataChanged. InitPage looks up, by child name, any widget not wired in the inspector
 * and subscribes one handler per widget; Init then sets the selection and fills the panel.
 * Handlers write the edited value back to the object, and many then call Update and UpdateEnd.
 * Preview plays the selected animation type through DOTween tweens, a spawned effect prefab, a
 * temporary UIAnimationManager or a scene jump, and completion callbacks restore the saved pose or
 * texture and clear isPreview. Two editing modes, flagged in SceneLogicData, decide whether move
 * poses are captured as begin or end values and whether the frame list controls are enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Edits reach the selected object in two ways: some handlers only assign a field, while others
/// also call Update and UpdateEnd. Values flow back into the widgets only through
/// OnEObjectValueChanged and the Show/Update helpers.
/// </summary>
public class EduElementPage : Page
{
    [SerializeField]
    private Transform dragColliderSetPanle;
    [SerializeField]
    private InputFieldVector3 dragColliderScale;
    [SerializeField]
    private Toggle toggleResult;
    [SerializeField]
    private Toggle toggleOptionResult;
    [SerializeField]
    private Toggle toggleCategroy;
    [SerializeField]
    private Dropdown dropdownCategroy;
    [SerializeField]
    private Toggle toggleCal;
    [SerializeField]
    private Toggle toggleUIDisplay;
    [SerializeField]
    private InputField inputFieldCal;

    [SerializeField]
    private Button btnLayerUp;
    [SerializeField]
    private Button btnLayerDown;

    [SerializeField]
    private InputField inputPixelwidth;
    [SerializeField]
    private InputField inputPixelheight;

    //Anim
    [SerializeField]
    private Toggle toggleEnableAnim;
    [SerializeField]
    private Toggle toggleLoopAnim;
    [SerializeField]
    private Dropdown dropdownAnimType;
    [SerializeField]
    private Dropdown dropdownAnimFrameType;
    /// <summary>
    /// One panel per UIAnimationType, indexed by the enum's integer value. ShowAnimationPlane
    /// relies on that order and needs an entry for every value it is given. This list is filled
    /// only in the inspector.
    /// </summary>
    [SerializeField]
    private List<GameObject> listGameObjects = new List<GameObject>();
    [SerializeField]
    private Toggle toggleDisplay;
    /// <summary>
    /// InitPage has no name lookup for this view, so it must be assigned in the inspector before
    /// InitPage subscribes to OnScrollValueChanged.
    /// </summary>
    [SerializeField]
    private FrameEditorUIView frameEditorView;
    [SerializeField]
    private Button BtnStartEditor;
    [SerializeField]
    private Button BtnEndEditor;
    [SerializeField]
    private InputField InputAnimFrameSpeed;
    [SerializeField]
    private Dropdown dropdownAnimFrameEditorResultIndex;
    [SerializeField]
    private Dropdown dropdownAnimSpecialType;
    /// <summary>
    /// Option labels for the frame-editor result dropdown. UpdateFrameViewElements rebuilds it as
    /// "0".."n-1", one label per frame item.
    /// </summary>
    [SerializeField]
    private List<string> listDropdownFrameEditorResultContent = new List<string>();
    [SerializeField]
    private GameObject gameObjectAnim;
    [SerializeField]
    private InputFieldVector3 inputBeginPos;
    [SerializeField]
    private InputFieldVector3 inputEndPos;
    [SerializeField]
    private InputFieldVector3 inputBeginAngle;
    [SerializeField]
    private InputFieldVector3 inputEndAngle;
    [SerializeField]
    private Button BtnMoveStartEditor;
    [SerializeField]
    private Button BtnMoveEndEditor;

    [SerializeField]
    private Button buttonPreview;
    [SerializeField]
    private InputField inputAnimWaitTime;
    [SerializeField]
    private InputField inputAnimTime;
    [SerializeField]
    private Dropdown dropdownAnimTrigger;
    /// <summary>
    /// Shared option labels for both the animation and the audio trigger dropdowns. Each trigger
    /// enum value is used as an index into this list, so it needs at least as many entries as the
    /// highest trigger value used, plus one.
    /// </summary>
    [SerializeField]
    private List<string> listDropdownTriggerContent = new List<string>();
    [SerializeField]
    private Toggle toggleEnableAudio;
    [SerializeField]
    private Toggle toggleLoopAudio;
    [SerializeField]
    private Dropdown dropdownAudioType;
    [SerializeField]
    private GameObject gameObjectAudio;
    [SerializeField]
    private Toggle toggleAudioPreview;
    [SerializeField]
    private InputField inputAudioWaitTime;
    [SerializeField]
    private Dropdown dropdownAudioTrigger;

    /// <summary>
    /// Backing field of CurrentSelectObject. Assigning this field directly skips the OnDataChanged
    /// listener swap done by the property setter.
    /// </summary>
    [SerializeField]
    private UIElementObject currentSelectObject;

    /// <summary>
    /// Pose captured at the start of a move preview. OnCompleteEvent writes these back so the
    /// element returns to where it was before the tween.
    /// </summary>
    private EVector3 eVTempPos = new EVector3(0, 0, 0);
    private EVector3 eVTempAngle = new EVector3(0, 0, 0);
    /// <summary>
    /// Scale captured before a disappear preview shrinks the element; OnDisappearCompleteEvent
    /// restores it.
    /// </summary>
    private EVector3 eVTempScale = new EVector3(1f, 1f, 1f);
    /// <summary>
    /// Texture the element showed before a frame-editor preview swapped frames into its RawImage;
    /// OnCompleteFrameEditorEvent puts it back.
    /// </summary>
    private Texture2D texCurrentObj;

    /// <summary>
    /// The setter moves the OnDataChanged subscription from the old object to the new one, so only
    /// the current selection refreshes the panel. Assigning the same object again removes and
    /// re-adds the listener, which leaves exactly one subscription.
    /// </summary>
    public UIElementObject CurrentSelectObject
    {
        get
        {
            return currentSelectObject;
        }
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
    /// True while a preview is running. OnPreviewClick refuses to start a second one and the audio
    /// preview toggle is ignored while it is set. Completion callbacks clear it, and the instant
    /// cases in Preview clear it at once.
    /// </summary>
    private bool isPreview;
    #region Attribute

    /// <summary>
    /// Wires every widget. Unity's overloaded bool test treats an unassigned or destroyed reference
    /// as false, so the inspector value wins and the child lookup under pageRoot is only a
    /// fallback. Each AddListener call appends a subscription, so one call of this method gives
    /// each widget exactly one handler.
    /// </summary>
    public override void InitPage()
    {
        if (!dragColliderSetPanle)
        {
            dragColliderSetPanle = pageRoot.GetChild("Container_BoxInfo");
        }
        if (!dragColliderScale)
        {
            dragColliderScale = pageRoot.GetChildComponent<InputFieldVector3>("EVector3Panel_Scale");
        }
        // InputFieldVector3 raises onEndEdit with the full EVector3, so the scale handler receives
        // all three axes at once.
        dragColliderScale.onEndEdit.AddListener(OnScaleEndEdit);
        if (!toggleResult)
        {
            toggleResult = pageRoot.GetChildComponent<Toggle>("Toggle_Result");
        }
        toggleResult.onValueChanged.AddListener(OnToggleResultChanged);

        if (!toggleOptionResult)
        {
            toggleOptionResult = pageRoot.GetChildComponent<Toggle>("Toggle_OptionResult");
        }
        toggleOptionResult.onValueChanged.AddListener(OnToggleOptionResultChanged);

        if (!toggleCategroy)
        {
            toggleCategroy = pageRoot.GetChildComponent<Toggle>("Toggle_Catgroy");
        }
        toggleCategroy.onValueChanged.AddListener(ToggleCateChanged);

        if (!toggleUIDisplay)
        {
            toggleUIDisplay = pageRoot.GetChildComponent<Toggle>("Toggle_Display");
        }
        toggleUIDisplay.onValueChanged.AddListener(ToggleUiDisplayChanged);

        if (!inputFieldCal)
        {
            inputFieldCal = pageRoot.GetChildComponent<InputField>("inputFieldCal");
        }
        inputFieldCal.onEndEdit.AddListener(OnInputCalEndEdit);

        if (!dropdownCategroy)
        {
            dropdownCategroy = pageRoot.GetChildComponent<Dropdown>("Dropdown");
        }
        dropdownCategroy.onValueChanged.AddListener(DropDwonValueChanged);

        //宽和高
        if (!inputPixelwidth)
        {
            inputPixelwidth = pageRoot.GetChildComponent<InputField>("InputFieldwidth");
        }
        inputPixelwidth.onEndEdit.AddListener(OnPiexlwidthEndEdit);

        if (!inputPixelheight)
        {
            inputPixelheight = pageRoot.GetChildComponent<InputField>("InputFieldheight");
        }
        inputPixelheight.onEndEdit.AddListener(OnPiexlheightEndEdit);

        if (!toggleEnableAnim)
        {
            toggleEnableAnim = pageRoot.GetChildComponent<Toggle>("Toggle_Anim");
        }
        toggleEnableAnim.onValueChanged.AddListener(ToggleAnimChanged);

        if (!toggleLoopAnim)
        {
            toggleLoopAnim = pageRoot.GetChildComponent<Toggle>("Toggle_LoopAnim");
        }
        toggleLoopAnim.onValueChanged.AddListener(ToggleLoopAnimChanged);

        if (!gameObjectAnim)
        {
            // The animation and audio containers are GameObjects rather than components because
            // they are only switched on and off as whole groups.
            gameObjectAnim = pageRoot.GetChild("Container_AnimContent").gameObject;
        }

        if (!inputBeginPos)
        {
            inputBeginPos = pageRoot.GetChildComponent<InputFieldVector3>("EVector3begin_Postition");
        }
        inputBeginPos.onEndEdit.AddListener(OnBeginPosEndEdit);

        if (!inputBeginAngle)
        {
            inputBeginAngle = pageRoot.GetChildComponent<InputFieldVector3>("EVector3begin_ElurAngles");
        }
        inputBeginAngle.onEndEdit.AddListener(OnBeginAngleEndEdit);

        if (!inputEndPos)
        {
            inputEndPos = pageRoot.GetChildComponent<InputFieldVector3>("EVector3End_Postition");
        }
        inputEndPos.onEndEdit.AddListener(OnEndPosEndEdit);

        if (!inputEndAngle)
        {
            inputEndAngle = pageRoot.GetChildComponent<InputFieldVector3>("EVector3End_ElurAngles");
        }
        inputEndAngle.onEndEdit.AddListener(OnEndAngleEndEdit);

        if (!buttonPreview)
        {
            buttonPreview = pageRoot.GetChildComponent<Button>("ButtonPreview");
        }
        buttonPreview.onClick.AddListener(OnPreviewClick);

        if (!inputAnimWaitTime)
        {
            inputAnimWaitTime = pageRoot.GetChildComponent<InputField>("InputFieldWaitTime");
        }
        inputAnimWaitTime.onEndEdit.AddListener(OnAnimWaitTimeEndEdit);

        if (!InputAnimFrameSpeed)
        {
            InputAnimFrameSpeed = pageRoot.GetChildComponent<InputField>("InputFieldFrameSpeed");
        }
        InputAnimFrameSpeed.onEndEdit.AddListener(OnAnimFrameSpeedEndEdit);

        if (!BtnMoveStartEditor)
        {
            BtnMoveStartEditor = pageRoot.GetChildComponent<Button>("StartMoveEditor");
        }
        BtnMoveStartEditor.onClick.AddListener(OnMoveStartEditorClick);

        if (!BtnMoveEndEditor)
        {
            BtnMoveEndEditor = pageRoot.GetChildComponent<Button>("EndMoveEditor");
        }
        BtnMoveEndEditor.onClick.AddListener(OnMoveEndEditorClick);

        if (!inputAnimTime)
        {
            inputAnimTime = pageRoot.GetChildComponent<InputField>("InputFieldTime");
        }
        inputAnimTime.onEndEdit.AddListener(OnAnimTimeEndEdit);

        if (!toggleDisplay)
        {
            toggleDisplay = pageRoot.GetChildComponent<Toggle>("Toggle_display");
        }
        toggleDisplay.onValueChanged.AddListener(ToggleDisplayChanged);


        if (!dropdownAnimTrigger)
        {
            dropdownAnimTrigger = pageRoot.GetChildComponent<Dropdown>("DropdownAnimTrigger");
        }

        dropdownAnimTrigger.onValueChanged.AddListener(DropDwonAnimTriggerValueChanged);


        if (!dropdownAnimType)
        {
            dropdownAnimType = pageRoot.GetChildComponent<Dropdown>("DropdownAnimType");
        }

        dropdownAnimType.onValueChanged.AddListener(DropDwonAnimTypeValueChanged);


        if (!dropdownAnimFrameType)
        {
            dropdownAnimFrameType = pageRoot.GetChildComponent<Dropdown>("DropdownAnimFrameType");
        }

        dropdownAnimFrameType.onValueChanged.AddListener(DropDwonAnimFrameTypeValueChanged);


        if (!dropdownAnimSpecialType)
        {
            dropdownAnimSpecialType = pageRoot.GetChildComponent<Dropdown>("DropdownAnimSpecialType");
        }

        dropdownAnimSpecialType.onValueChanged.AddListener(DropDwonAnimSpecialTypeValueChanged);

        if (!dropdownAnimFrameEditorResultIndex)
        {
            dropdownAnimFrameEditorResultIndex = pageRoot.GetChildComponent<Dropdown>("DropdownAnimFrameEditorResult");
        }

        dropdownAnimFrameEditorResultIndex.onValueChanged.AddListener(DropDwonAnimFrameEditorResultValueChanged);

        if (!btnLayerUp)
        {
            btnLayerUp = pageRoot.GetChildComponent<Button>("BtnLayerUp");
        }
        btnLayerUp.onClick.AddListener(OnLayerUpClick);

        if (!btnLayerDown)
        {
            btnLayerDown = pageRoot.GetChildComponent<Button>("BtnLayerDown");
        }
        btnLayerDown.onClick.AddListener(OnLayerDownClick);

        if (!BtnStartEditor)
        {
            BtnStartEditor = pageRoot.GetChildComponent<Button>("StartEditor");
        }
        BtnStartEditor.onClick.AddListener(OnFrameStartEditorClick);

        if (!BtnEndEditor)
        {
            BtnEndEditor = pageRoot.GetChildComponent<Button>("EndEditor");
        }
        BtnEndEditor.onClick.AddListener(OnFrameEndEditorClick);


        // The frame view reports an item index through OnScrollValueChanged, and that index is
        // treated as a request to delete the frame at that position.
        frameEditorView.OnScrollValueChanged.AddListener(OnDeleteItemClick);


        //audio

        if (!toggleEnableAudio)
        {
            toggleEnableAudio = pageRoot.GetChildComponent<Toggle>("Toggle_Audio");
        }
        toggleEnableAudio.onValueChanged.AddListener(ToggleAudioChanged);

        if (!toggleLoopAudio)
        {
            toggleLoopAudio = pageRoot.GetChildComponent<Toggle>("Toggle_LoopAudio");
        }
        toggleLoopAudio.onValueChanged.AddListener(ToggleLoopAudioChanged);

        if (!gameObjectAudio)
        {
            gameObjectAudio = pageRoot.GetChild("Container_AudioContent").gameObject;
        }

        if (!toggleAudioPreview)
        {
            toggleAudioPreview = pageRoot.GetChildComponent<Toggle>("toggleAudioPreview");
        }
        toggleAudioPreview.onValueChanged.AddListener(OnToggleAduioPreviewClick);

        if (!inputAudioWaitTime)
        {
            inputAudioWaitTime = pageRoot.GetChildComponent<InputField>("InputFieldAudioWaitTime");
        }
        inputAudioWaitTime.onEndEdit.AddListener(OnAudioWaitTimeEndEdit);

        if (!dropdownAudioTrigger)
        {
            dropdownAudioTrigger = pageRoot.GetChildComponent<Dropdown>("DropdownAudioTrigger");
        }

        dropdownAudioTrigger.onValueChanged.AddListener(DropDwonAudioTriggerValueChanged);


        if (!dropdownAudioType)
        {
            dropdownAudioType = pageRoot.GetChildComponent<Dropdown>("DropdownAudioType");
        }

        dropdownAudioType.onValueChanged.AddListener(DropDwonAudioTypeValueChanged);

    }

    /// <summary>
    /// Deletes the frame at the reported index and rebuilds the frame view and the result dropdown.
    /// An index outside the list makes RemoveAt throw ArgumentOutOfRangeException.
    /// </summary>
    private void OnDeleteItemClick(int arg0)
    {
        Debug.Log("删除选择的元素 argo:" + arg0);
        RemoveFrameEditorItemfromList(arg0);
    }
    #endregion

    #region FunctionControl
    /// <summary>
    /// Plays the selected object's animation once, branching on UiAnimationType. The tween and
    /// manager branches leave isPreview set until their completion callback runs; the other
    /// branches finish synchronously and clear it here. The method reads currentSelectObject
    /// without a null test, so OnPreviewClick's guard is what keeps it from running with no
    /// selection.
    /// </summary>
    public void Preview()
    {
        UIAnimationType type = currentSelectObject.AnimationClass.UiAnimationType;
        switch (type)
        {
            // A normal animation has nothing to play, so the preview ends immediately.
            case UIAnimationType.AnimNormol:
                isPreview = false;
                break;
            case UIAnimationType.AnimMove:
                {
                    // The current pose is saved before tweening, so the element can be snapped
                    // back when the move completes.
                    eVTempPos = CurrentSelectObject.Position;
                    eVTempAngle = CurrentSelectObject.EulerAngles;

                    var smove = CurrentSelectObject.ETransform.DOMove(CurrentSelectObject.AnimationClass.EVEndPos.ToVector3(), CurrentSelectObject.AnimationClass.IAnimTime);
                    // The rotation gets 0.01 s less than the move, so it ends before the move's
                    // completion callback restores the saved angles. For example, an IAnimTime of
                    // 2 gives a 2 s move and a 1.99 s rotation.
                    var sRotate = CurrentSelectObject.ETransform.DOLocalRotate(CurrentSelectObject.AnimationClass.EVEndAngel.ToVector3(), CurrentSelectObject.AnimationClass.IAnimTime - 0.01f);
                    // Only the move tween has a completion callback; it both restores the pose and
                    // clears isPreview.
                    smove.OnComplete(OnCompleteEvent);
                }
                break;
            case UIAnimationType.AnimDisapper:
                {
                    eVTempScale = CurrentSelectObject.LocalScale;

                    // An element flagged as displayed has no disappearing to preview. Otherwise it
                    // shrinks to 0.01 on every axis over IAnimTime, and its scale is restored when
                    // the tween completes.
                    if (currentSelectObject.AnimationClass.BIsDisplay == false)
                    {
                        var s = CurrentSelectObject.ETransform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), CurrentSelectObject.AnimationClass.IAnimTime);
                        s.OnComplete(OnDisappearCompleteEvent);
                    }
                    else
                    {
                        isPreview = false;
                    }
                }
                break;
            case UIAnimationType.AnimFrame:
                {
                    //播放帧动画
                    dropdownAnimFrameType.value = (int)CurrentSelectObject.AnimationClass.AnimFrameType;
                    // The frame-type dropdown has just been set to the stored type, which fires
                    // DropDwonAnimFrameTypeValueChanged when the value differs. The prefab path is
                    // built from that value, for example type 2 loads
                    // "ThemePrefabs/FrameEffect/effect2".
                    var path = "ThemePrefabs/FrameEffect/effect" + dropdownAnimFrameType.value.ToString();
                    // The effect is parented beside the element and placed at the element's local
                    // position so it plays on top of it. This method keeps no reference to the
                    // spawned object.
                    var go = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>(path), CurrentSelectObject.ETransform.parent);
                    go.GetComponent<RectTransform>().localPosition = CurrentSelectObject.ETransform.localPosition;
                    // The spawned effect runs on its own, so the panel is released from preview
                    // right away.
                    isPreview = false;
                }
                break;
            case UIAnimationType.AnimFrameEditor:
                {
                    // The RawImage's texture is cast to Texture2D and kept so it can be restored
                    // after the frames have overwritten it.
                    texCurrentObj = (Texture2D)CurrentSelectObject.ETransform.GetComponent<UIElementObjectController>().RawImage_Content.texture;
                    // A fresh UIAnimationManager is added for this one playback and destroyed in
                    // OnCompleteFrameEditorEvent, so repeated previews do not pile up managers.
                    UIAnimationManager animManager = CurrentSelectObject.ETransform.gameObject.AddComponent<UIAnimationManager>();
                    UIAnimationControl uIAnimationControl = new UIAnimationControl();
                    List<Texture2D> textures2D = new List<Texture2D>();
                    for (int i = 0; i < CurrentSelectObject.AnimationClass.FrameEditorUIItemInfoList.Count; i++)
                    {
                        textures2D.Add(CurrentSelectObject.AnimationClass.FrameEditorUIItemInfoList[i].Tex);
                    }
                    uIAnimationControl.Init(CurrentSelectObject.AnimationClass.UiAnimationType,
                        CurrentSelectObject.ETransform as RectTransform,
                        CurrentSelectObject.AnimationClass.AnimFrameSpeed,
                        CurrentSelectObject.ETransform.GetComponent<UIElementObjectController>().RawImage_Content,
                        textures2D);
                    animManager.UIAnimationList.Add(uIAnimationControl);
                    // The manager receives the frame textures through the single
                    // UIAnimationControl, plus IAnimTime and the callback that restores the
                    // texture. The first argument to Init is true; its meaning is not shown here.
                    animManager.Init(true, CurrentSelectObject.AnimationClass.IAnimTime, OnCompleteFrameEditorEvent);
                }
                break;
            case UIAnimationType.AnimSpecialEffect:
                // The special-effect preview runs in LevelScene. The BIsPreview flag in
                // SceneLogicData is what carries the preview request across the scene change.
                SceneLogicData.Instance.BIsPreview = true;
                SceneController.JumpToScene("LevelScene");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Completion of the disappear tween: the element gets back the scale saved in Preview and the
    /// panel leaves preview state.
    /// </summary>
    public void OnDisappearCompleteEvent()
    {
        CurrentSelectObject.LocalScale = eVTempScale;
        isPreview = false;
    }

    /// <summary>
    /// Completion of the move tween: position and angles are reset to the values saved before the
    /// tween started.
    /// </summary>
    public void OnCompleteEvent()
    {
        CurrentSelectObject.Position = eVTempPos;
        CurrentSelectObject.EulerAngles = eVTempAngle;
        //播放完之后切换到起点
        isPreview = false;
    }

    /// <summary>
    /// Completion of frame-editor playback: the original texture is restored first, then the
    /// temporary manager is removed, so the element is left showing its own image.
    /// </summary>
    public void OnCompleteFrameEditorEvent()
    {

        CurrentSelectObject.ETransform.GetComponent<UIElementObjectController>().RawImage_Content.texture = texCurrentObj;
        Destroy(CurrentSelectObject.ETransform.GetComponent<UIAnimationManager>());
        isPreview = false;
    }

    /// <summary>
    /// Starts a preview only when an element is selected and no preview is already running.
    /// isPreview is set before Preview runs so that a click during playback is ignored.
    /// </summary>
    private void OnPreviewClick()
    {
        if (CurrentSelectObject != null && isPreview == false)
        {
            isPreview = true;
            Preview();
        }
    }

    /// <summary>
    /// Routes the toggle state to the selected element's audio entry in ThemeData's
    /// VideoObjectList, chosen by IAudioObjIndex. It is ignored while an animation preview runs or
    /// nothing is selected.
    /// </summary>
    private void OnToggleAduioPreviewClick(bool Eable)
    {
        if (CurrentSelectObject != null && isPreview == false)
        {
            // IAudioObjIndex must be a valid index into VideoObjectList;
            // UpdateDropDownAudioTypeOption turns -1 into 0 before this is used.
            ThemeData.Instance.ThemeResources.VideoObjectList[CurrentSelectObject.AudioClass.IAudioObjIndex].IsPreview = Eable;
            ThemeData.Instance.ThemeResources.VideoObjectList[CurrentSelectObject.AudioClass.IAudioObjIndex].Update();
            ThemeData.Instance.ThemeResources.VideoObjectList[CurrentSelectObject.AudioClass.IAudioObjIndex].UpdateEnd();
        }
    }
    #region AnimMove

    //Btn
    private void OnMoveStartEditorClick()
    {
        // Entering move-edit mode makes later pose captures in ShowAnimationPlane, and typed end
        // values, go to the end pose instead of the begin pose.
        SceneLogicData.Instance.SceneAnimMoveData.IsEditorPlaying = true;
        SetMoveEditorUIState(SceneLogicData.Instance.SceneAnimMoveData.IsEditorPlaying);
    }
    /// <summary>
    /// Leaving move-edit mode snaps the element back to its stored begin angles and position, so
    /// the scene shows the start of the animation again.
    /// </summary>
    private void OnMoveEndEditorClick()
    {
        SceneLogicData.Instance.SceneAnimMoveData.IsEditorPlaying = false;
        SetMoveEditorUIState(SceneLogicData.Instance.SceneAnimMoveData.IsEditorPlaying);
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.EulerAngles = new EVector3(CurrentSelectObject.AnimationClass.EVBeginAngel);
            CurrentSelectObject.Position = new EVector3(CurrentSelectObject.AnimationClass.EVBeginPos);
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }
    /// <summary>
    /// The start and end buttons are mutually exclusive. The begin fields are disabled in both
    /// states and are only filled from the element's pose, while the end fields accept typing only
    /// during editing.
    /// </summary>
    private void SetMoveEditorUIState(bool visiable)
    {
        BtnMoveEndEditor.interactable = visiable;
        BtnMoveStartEditor.interactable = !visiable;
        inputBeginPos.EnableUI(false);
        inputBeginAngle.EnableUI(false);
        inputEndPos.EnableUI(visiable);
        inputEndAngle.EnableUI(visiable);
    }
    #endregion

    #region AnimFrameEditor
    //Btn
    private void OnFrameStartEditorClick()
    {
        SceneLogicData.Instance.SceneFrameEditorData.IsEditorPlaying = true;
        SetFrameEditorUIState(SceneLogicData.Instance.SceneFrameEditorData.IsEditorPlaying);
        // The frame list is redrawn from the selected object's FrameEditorUIItemInfoList on
        // entering edit mode.
        UpdateFrameViewElements(CurrentSelectObject.AnimationClass.FrameEditorUIItemInfoList);
    }

    /// <summary>
    /// Passes the selected object with an offset of -1 to ThemeData's layer change; OnLayerUpClick
    /// passes +1.
    /// </summary>
    private void OnLayerDownClick()
    {
        ThemeData.ChangeLayerEduToResourcesList(CurrentSelectObject, changeLayer: -1);
    }

    private void OnLayerUpClick()
    {
        ThemeData.ChangeLayerEduToResourcesList(CurrentSelectObject, changeLayer: 1);
    }

    /// <summary>
    /// Leaving frame-edit mode also rebuilds the view, which resets the result dropdown to its
    /// first entry.
    /// </summary>
    private void OnFrameEndEditorClick()
    {
        SceneLogicData.Instance.SceneFrameEditorData.IsEditorPlaying = false;
        SetFrameEditorUIState(SceneLogicData.Instance.SceneFrameEditorData.IsEditorPlaying);
        UpdateFrameViewElements(CurrentSelectObject.AnimationClass.FrameEditorUIItemInfoList);
    }
    /// <summary>
    /// The result dropdown and the frame speed input are editable only while frame editing is
    /// active.
    /// </summary>
    private void SetFrameEditorUIState(bool visiable)
    {
        BtnEndEditor.interactable = visiable;
        BtnStartEditor.interactable = !visiable;
        dropdownAnimFrameEditorResultIndex.interactable = visiable;
        InputAnimFrameSpeed.interactable = visiable;
    }
    #endregion
    #endregion

    #region AttributeUI
    /// <summary>
    /// Stores the typed begin position; the element itself is not moved.
    /// </summary>
    private void OnBeginPosEndEdit(EVector3 arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.EVBeginPos = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }
    /// <summary>
    /// Stores the end position. During move editing the element is also moved there, so the scene
    /// shows the pose being typed.
    /// </summary>
    private void OnEndPosEndEdit(EVector3 arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.EVEndPos = arg0;
            if (SceneLogicData.Instance.SceneAnimMoveData.IsEditorPlaying)
            {
                CurrentSelectObject.Position = arg0;
            }
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }
    private void OnBeginAngleEndEdit(EVector3 arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.EVBeginAngel = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }
    /// <summary>
    /// Same rule as the end position: during move editing the typed end angles are also applied to
    /// the element's current rotation.
    /// </summary>
    private void OnEndAngleEndEdit(EVector3 arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.EVEndAngel = arg0;
            if (SceneLogicData.Instance.SceneAnimMoveData.IsEditorPlaying)
            {
                CurrentSelectObject.EulerAngles = arg0;
            }
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    /// <summary>
    /// The collider scale is only reachable when the drag panel is shown, which
    /// OnEObjectValueChanged allows for result elements in the "drag" channel.
    /// </summary>
    private void OnScaleEndEdit(EVector3 arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.ColliderScale = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    private void OnToggleResultChanged(bool bVal)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.BResult = bVal;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    private void OnToggleOptionResultChanged(bool bVal)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.BOptionResult = bVal;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    /// <summary>
    /// The category dropdown's visibility follows the toggle even when nothing is selected.
    /// </summary>
    private void ToggleCateChanged(bool state)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.IsCategory = state;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
        this.dropdownCategroy.gameObject.SetActive(state);
    }

    private void ToggleUiDisplayChanged(bool state)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.BDisplayUI = state;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }
    /// <summary>
    /// float.Parse reads the text with the current culture. Text that does not parse is caught and
    /// ignored, leaving FCal unchanged. Unlike most handlers here, it does not call Update or
    /// UpdateEnd.
    /// </summary>
    private void OnInputCalEndEdit(string arg0)
    {
        try
        {
            if (CurrentSelectObject != null)
            {
                CurrentSelectObject.FCal = float.Parse(arg0);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Only records the display flag. Preview reads it later to decide whether a disappear
    /// animation has anything to shrink.
    /// </summary>
    private void ToggleDisplayChanged(bool state)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.BIsDisplay = state;
        }
    }
    /// <summary>
    /// Enabling animation shows the animation container and refills its widgets from the object.
    /// isPreview is cleared so a preview can start even if an earlier one never reported
    /// completion.
    /// </summary>
    private void ToggleAnimChanged(bool state)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.BEnaleAnim = state;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
        gameObjectAnim.SetActive(state);
        if (state)
        {
            isPreview = false;
            ShowAnimContent();
            UpdateDropDownAnimTriggerOption();
        }
    }

    private void ToggleLoopAnimChanged(bool state)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.Loop = state;
        }
    }

    /// <summary>
    /// Same pattern as the animation toggle, but for audio. Here the flag is stored without calling
    /// Update or UpdateEnd.
    /// </summary>
    private void ToggleAudioChanged(bool state)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.BEnaleAudio = state;
        }
        gameObjectAudio.SetActive(state);
        if (state)
        {
            ShowAudioContent();
            UpdateDropDownAudioTriggerOption();
            UpdateDropDownAudioTypeOption();
        }
    }

    private void ToggleLoopAudioChanged(bool state)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AudioClass.Loop = state;
        }
    }

    /// <summary>
    /// Shows exactly one panel: all are hidden first, then the one indexed by animType is activated
    /// when visible is true. The switch reads the object's stored type rather than animType, and it
    /// refreshes that type's widgets from the object.
    /// </summary>
    private void ShowAnimationPlane(UIAnimationType animType, bool visible)
    {
        for (int i = 0; i < listGameObjects.Count; i++)
        {
            listGameObjects[i].SetActive(false);
        }
        listGameObjects[(int)animType].SetActive(visible);
        switch (currentSelectObject.AnimationClass.UiAnimationType)
        {
            case UIAnimationType.AnimNormol:
                break;
            case UIAnimationType.AnimMove:
                // In move-edit mode the element's current pose becomes the end pose; otherwise it
                // becomes the begin pose. For example, with editing on and the element at (5,0,0),
                // EVEndPos becomes (5,0,0) and EVBeginPos is kept.
                if (SceneLogicData.Instance.SceneAnimMoveData.IsEditorPlaying)
                {
                    CurrentSelectObject.AnimationClass.EVEndPos = new EVector3(CurrentSelectObject.Position.X, CurrentSelectObject.Position.Y, CurrentSelectObject.Position.Z);
                    CurrentSelectObject.AnimationClass.EVEndAngel = new EVector3(CurrentSelectObject.EulerAngles.X, CurrentSelectObject.EulerAngles.Y, CurrentSelectObject.EulerAngles.Z);
                    Debug.Log("11111111111111111EVEndPos: " + CurrentSelectObject.AnimationClass.EVEndPos.ToVector3() + ",EVBeginPos:" + CurrentSelectObject.AnimationClass.EVBeginPos.ToVector3());
                }
                else
                {
                    CurrentSelectObject.AnimationClass.EVBeginPos = new EVector3(CurrentSelectObject.Position.X, CurrentSelectObject.Position.Y, CurrentSelectObject.Position.Z);
                    CurrentSelectObject.AnimationClass.EVBeginAngel = new EVector3(CurrentSelectObject.EulerAngles.X, CurrentSelectObject.EulerAngles.Y, CurrentSelectObject.EulerAngles.Z);
                    Debug.Log("22222222222222EVEndPos: " + CurrentSelectObject.AnimationClass.EVEndPos.ToVector3() + ",EVBeginPos:" + CurrentSelectObject.AnimationClass.EVBeginPos.ToVector3());
                }
                Debug.Log("EVEndPos: " + CurrentSelectObject.AnimationClass.EVEndPos.ToVector3() + ",EVBeginPos:" + CurrentSelectObject.AnimationClass.EVBeginPos.ToVector3());
                // The fields are filled with the element's enabled move and rotate axes as a mask;
                // begin fields stay read-only and end fields editable.
                this.inputBeginPos.SetVector3(CurrentSelectObject.AnimationClass.EVBeginPos, CurrentSelectObject.EnbaleLocalControlAxis.MoveAxis);
                this.inputEndPos.SetVector3(CurrentSelectObject.AnimationClass.EVEndPos, CurrentSelectObject.EnbaleLocalControlAxis.MoveAxis);
                this.inputBeginAngle.SetVector3(CurrentSelectObject.AnimationClass.EVBeginAngel, CurrentSelectObject.EnbaleLocalControlAxis.RotateAxis);
                this.inputEndAngle.SetVector3(CurrentSelectObject.AnimationClass.EVEndAngel, CurrentSelectObject.EnbaleLocalControlAxis.RotateAxis);
                this.inputBeginPos.EnableUI(false);
                this.inputEndPos.EnableUI(true);
                this.inputBeginAngle.EnableUI(false);
                this.inputEndAngle.EnableUI(true);
                break;
            case UIAnimationType.AnimDisapper:
                toggleDisplay.isOn = CurrentSelectObject.AnimationClass.BIsDisplay;
                break;
            case UIAnimationType.AnimFrame:
                dropdownAnimFrameType.value = (int)CurrentSelectObject.AnimationClass.AnimFrameType;
                break;
            case UIAnimationType.AnimFrameEditor:
                // Switching to the frame editor always starts outside edit mode, so the result
                // dropdown and speed input begin locked.
                SceneLogicData.Instance.SceneFrameEditorData.IsEditorPlaying = false;
                SetFrameEditorUIState(SceneLogicData.Instance.SceneFrameEditorData.IsEditorPlaying);
                InputAnimFrameSpeed.text = currentSelectObject.AnimationClass.AnimFrameSpeed.ToString();
                UpdateFrameViewElements(CurrentSelectObject.AnimationClass.FrameEditorUIItemInfoList);
                break;
            case UIAnimationType.AnimSpecialEffect:
                dropdownAnimSpecialType.value = (int)CurrentSelectObject.AnimationClass.AnimSpecialType;
                break;
            default:
                break;
        }
    }

    #region Dropdown
    /// <summary>
    /// The dropdown index is stored directly as the category number.
    /// </summary>
    void DropDwonValueChanged(int nIndex)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.NCategory = nIndex;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    /// <summary>
    /// The dropdown index is cast straight to AnimTriggerType, so the option order in
    /// listDropdownTriggerContent must match the enum's order. The audio trigger below relies on
    /// the same order.
    /// </summary>
    void DropDwonAnimTriggerValueChanged(int nIndex)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.IAnimTriggerEventType = (AnimTriggerType)nIndex;
        }
    }
    void DropDwonAudioTriggerValueChanged(int nIndex)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AudioClass.IAnimTriggerEventType = (AnimTriggerType)nIndex;
        }
    }

    void DropDwonAnimSpecialTypeValueChanged(int nIndex)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.AnimSpecialType = (AnimSpecialType)nIndex;
        }
    }

    void DropDwonAnimFrameEditorResultValueChanged(int nIndex)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.FrameEditorDataIndex = nIndex;
        }
    }

    /// <summary>
    /// Changing the type both stores it and swaps in the matching panel, which also recaptures the
    /// move pose or refreshes that type's widgets.
    /// </summary>
    void DropDwonAnimTypeValueChanged(int nIndex)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.UiAnimationType = (UIAnimationType)nIndex;
            ShowAnimationPlane(currentSelectObject.AnimationClass.UiAnimationType, true);
        }
    }

    /// <summary>
    /// For audio the dropdown index is itself the index into VideoObjectList, since the options are
    /// built from that list in order.
    /// </summary>
    void DropDwonAudioTypeValueChanged(int nIndex)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AudioClass.IAudioObjIndex = nIndex;
        }
    }

    void DropDwonAnimFrameTypeValueChanged(int nIndex)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.AnimFrameType = (AnimFrameType)nIndex;
        }
    }

    #endregion

    //显示当前element对象的内容
    private void OnEObjectValueChanged()
    {
        // Copies the object's values into the widgets. Setting a Toggle's isOn or a Dropdown's
        // value fires the handlers registered in InitPage when the value differs, and those
        // handlers write the same values back. Enabling animation this way can therefore run
        // ShowAnimContent twice: once through ToggleAnimChanged and once below.
        toggleResult.isOn = CurrentSelectObject.BResult;
        toggleOptionResult.isOn = CurrentSelectObject.BOptionResult;
        toggleUIDisplay.isOn = currentSelectObject.BDisplayUI;
        inputFieldCal.text = currentSelectObject.FCal.ToString();
        toggleCategroy.isOn = CurrentSelectObject.IsCategory;
        toggleEnableAnim.isOn = CurrentSelectObject.BEnaleAnim;

        this.inputPixelwidth.text = CurrentSelectObject.IImagePixelWidth.ToString();
        this.inputPixelheight.text = CurrentSelectObject.IImagePixelHeight.ToString();

        // The category dropdown is shown or hidden from the toggle's new state before its value is
        // set, then RefreshShownValue updates its caption text.
        this.dropdownCategroy.gameObject.SetActive(toggleCategroy.isOn);
        dropdownCategroy.value = CurrentSelectObject.NCategory;
        dropdownCategroy.RefreshShownValue();
        // The collider panel is shown only for elements marked as results when the menu channel is
        // exactly "drag"; in every other case it is hidden.
        if (ThemeData.Instance.EduMenuData.Channel == "drag" && CurrentSelectObject.BResult == true)
        {
            dragColliderSetPanle.SetGameObjectActive(true);
            dragColliderScale.SetVector3(CurrentSelectObject.ColliderScale, ControlDirection.XYZ);
            this.dragColliderScale.EnableUI(true);
        }
        else
        {
            dragColliderSetPanle.SetGameObjectActive(false);
        }
        // The loop toggle is set before the container's visibility, so it holds the right value
        // even while the container is hidden.
        toggleLoopAnim.isOn = CurrentSelectObject.AnimationClass.Loop;
        gameObjectAnim.SetActive(CurrentSelectObject.BEnaleAnim);
        if (CurrentSelectObject.BEnaleAnim)
        {
            ShowAnimContent();
            UpdateDropDownAnimTriggerOption();
        }
        toggleLoopAudio.isOn = CurrentSelectObject.AudioClass.Loop;
        // The audio widgets follow the same order as animation: enabled flag, container
        // visibility, then content and both dropdowns when enabled.
        toggleEnableAudio.isOn = CurrentSelectObject.BEnaleAudio;
        gameObjectAudio.SetActive(CurrentSelectObject.BEnaleAudio);
        if (CurrentSelectObject.BEnaleAudio)
        {
            ShowAudioContent();
            UpdateDropDownAudioTriggerOption();
            UpdateDropDownAudioTypeOption();
        }
    }

    /// <summary>
    /// int.Parse throws on text that is not an integer, in which case the index is not assigned and
    /// no update runs.
    /// </summary>
    private void OnSlibingIndexEndEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.ISlibingIndex = int.Parse(arg0);
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    /// <summary>
    /// Same parsing rule as the index handler: non-integer text throws before IImagePixelWidth is
    /// set.
    /// </summary>
    private void OnPiexlwidthEndEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.IImagePixelWidth = int.Parse(arg0);
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    private void OnPiexlheightEndEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.IImagePixelHeight = int.Parse(arg0);
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    /// <summary>
    /// Wait time, frame speed and animation time are stored without calling Update. float.Parse
    /// throws on non-numeric text before any of them is assigned.
    /// </summary>
    private void OnAnimWaitTimeEndEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.IAnimWaitTime = float.Parse(arg0);
        }
    }

    private void OnAudioWaitTimeEndEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AudioClass.IAudioWaitTime = float.Parse(arg0);
        }
    }

    private void OnAnimFrameSpeedEndEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.AnimFrameSpeed = float.Parse(arg0);
        }
    }

    private void OnAnimTimeEndEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.AnimationClass.IAnimTime = float.Parse(arg0);
        }
    }



    #region DropDown
    /// <summary>
    /// Sets the type dropdown's caption from its own options before setting its value, so the
    /// caption is right even when the value is already equal and no change event fires.
    /// </summary>
    private void ShowAnimContent()
    {
        if (CurrentSelectObject != null)
        {
            dropdownAnimType.captionText.text = dropdownAnimType.options[(int)CurrentSelectObject.AnimationClass.UiAnimationType].text;
            dropdownAnimType.value = (int)currentSelectObject.AnimationClass.UiAnimationType;
        }
        // Called even when the value assignment above already triggered
        // DropDwonAnimTypeValueChanged, so the panel can be refreshed twice.
        ShowAnimationPlane(currentSelectObject.AnimationClass.UiAnimationType, true);
        inputAnimWaitTime.text = currentSelectObject.AnimationClass.IAnimWaitTime.ToString();
        inputAnimTime.text = currentSelectObject.AnimationClass.IAnimTime.ToString();
    }

    /// <summary>
    /// Rebuilds the trigger options from listDropdownTriggerContent on every call, so edits to that
    /// list show up the next time animation content is shown.
    /// </summary>
    private void UpdateDropDownAnimTriggerOption()
    {
        dropdownAnimTrigger.options.Clear();
        for (int i = 0; i < listDropdownTriggerContent.Count; i++)
        {
            var optionData = new Dropdown.OptionData();
            optionData.text = listDropdownTriggerContent[i];
            dropdownAnimTrigger.options.Add(optionData);
        }
        if (CurrentSelectObject != null)
        {
            // The stored trigger enum value indexes the label list directly; a value at or beyond
            // the list's count throws.
            dropdownAnimTrigger.captionText.text = listDropdownTriggerContent[((int)CurrentSelectObject.AnimationClass.IAnimTriggerEventType)];
            dropdownAnimTrigger.value = (int)CurrentSelectObject.AnimationClass.IAnimTriggerEventType;
        }
    }

    private void ShowAudioContent()
    {
        inputAudioWaitTime.text = currentSelectObject.AudioClass.IAudioWaitTime.ToString();
        // The audio preview toggle is reset to off whenever audio content is shown, which fires
        // OnToggleAduioPreviewClick if it was on.
        toggleAudioPreview.isOn = false;
    }

    /// <summary>
    /// Mirrors the animation trigger rebuild but targets the audio trigger dropdown and
    /// AudioClass's trigger value.
    /// </summary>
    private void UpdateDropDownAudioTriggerOption()
    {
        dropdownAudioTrigger.options.Clear();
        for (int i = 0; i < listDropdownTriggerContent.Count; i++)
        {
            var optionData = new Dropdown.OptionData();
            optionData.text = listDropdownTriggerContent[i];
            dropdownAudioTrigger.options.Add(optionData);
        }
        if (CurrentSelectObject != null)
        {
            dropdownAudioTrigger.captionText.text = listDropdownTriggerContent[((int)CurrentSelectObject.AudioClass.IAnimTriggerEventType)];
            dropdownAudioTrigger.value = (int)CurrentSelectObject.AudioClass.IAnimTriggerEventType;
        }
    }

    /// <summary>
    /// Builds the audio choices from the names in VideoObjectList, keeping the same order so a
    /// dropdown index equals a list index.
    /// </summary>
    private void UpdateDropDownAudioTypeOption()
    {
        var listOptionStr = new List<string>();
        listOptionStr.Clear();
        for (int i = 0; i < ThemeData.Instance.ThemeResources.VideoObjectList.Count; i++)
        {
            listOptionStr.Add(ThemeData.Instance.ThemeResources.VideoObjectList[i].Name);
        }
        dropdownAudioType.options.Clear();
        for (int i = 0; i < listOptionStr.Count; i++)
        {
            var optionData = new Dropdown.OptionData();
            optionData.text = listOptionStr[i];
            dropdownAudioType.options.Add(optionData);
        }
        if (CurrentSelectObject != null)
        {
            if (listOptionStr.Count > 0)
            {
                // A stored index past the end is shown as entry 0. For example, with 2 entries and
                // index 5 the dropdown shows the first entry, and the stored index changes only if
                // setting the dropdown value fires DropDwonAudioTypeValueChanged.
                int n = CurrentSelectObject.AudioClass.IAudioObjIndex;
                if (n >= listOptionStr.Count)
                {
                    n = 0;
                }
                // An index of -1 is treated as "no audio chosen" and is written back as 0 on the
                // object, so it becomes a real selection.
                if (listOptionStr.Count > 0 && CurrentSelectObject.AudioClass.IAudioObjIndex == -1)
                {
                    CurrentSelectObject.AudioClass.IAudioObjIndex = 0;
                    n = 0;
                }
                dropdownAudioType.captionText.text = listOptionStr[n].ToString();
                dropdownAudioType.value = n;
            }
            else
            {
                // With no audio entries, a fixed placeholder caption is shown and the dropdown
                // value is left untouched.
                dropdownAudioType.captionText.text = "无";
            }
        }
    }


    /// <summary>
    /// Rebuilds the result options from listDropdownFrameEditorResultContent and, with a selection,
    /// resets the dropdown to 0. That reset fires DropDwonAnimFrameEditorResultValueChanged when
    /// the value was not already 0, storing 0 as FrameEditorDataIndex.
    /// </summary>
    private void UpdateDropDownAnimFrameEditorResultOption()
    {
        dropdownAnimFrameEditorResultIndex.options.Clear();
        for (int i = 0; i < listDropdownFrameEditorResultContent.Count; i++)
        {
            var optionData = new Dropdown.OptionData();
            optionData.text = listDropdownFrameEditorResultContent[i];
            dropdownAnimFrameEditorResultIndex.options.Add(optionData);
        }
        if (CurrentSelectObject != null)
        {
            dropdownAnimFrameEditorResultIndex.captionText.text = 0.ToString();
            dropdownAnimFrameEditorResultIndex.value = 0;
        }
    }

    /// <summary>
    /// Rebuilds the result labels and the scroll view from the given list. For example, three
    /// frames give the options "0", "1" and "2". The view receives the list itself as ViewContent.
    /// </summary>
    public void UpdateFrameViewElements(List<FrameEditorUIItemInfo> elements)
    {
        listDropdownFrameEditorResultContent.Clear();
        for (int i = 0; i < elements.Count; i++)
        {
            listDropdownFrameEditorResultContent.Add(i.ToString());
        }
        UpdateDropDownAnimFrameEditorResultOption();
        
        // The old items are cleared before the new content is assigned, so InitScrollView starts
        // from an empty view.
        frameEditorView.ClearContent();
        frameEditorView.ViewContent = elements;
        frameEditorView.InitScrollView();
    }

    #endregion

    #region FrameEditor_MethodControlUIData
    /// <summary>
    /// Empties only the view; the selected object's frame list is not changed.
    /// </summary>
    public void InitFrameView()
    {
        frameEditorView.ClearContent();
    }

    /// <summary>
    /// Appends to the selected object's frame list, then redraws, so the view and result dropdown
    /// stay in step with the list.
    /// </summary>
    public void AddFrameEditorItemToList(FrameEditorUIItemInfo item)
    {
        CurrentSelectObject.AnimationClass.FrameEditorUIItemInfoList.Add(item);
        UpdateFrameViewElements(CurrentSelectObject.AnimationClass.FrameEditorUIItemInfoList);
    }

    /// <summary>
    /// List.Remove returns false when the item is absent; the view is rebuilt either way.
    /// </summary>
    public void RemoveFrameEditorItemfromList(FrameEditorUIItemInfo item)
    {
        CurrentSelectObject.AnimationClass.FrameEditorUIItemInfoList.Remove(item);
        UpdateFrameViewElements(CurrentSelectObject.AnimationClass.FrameEditorUIItemInfoList);
    }
    /// <summary>
    /// Index-based removal used by OnDeleteItemClick; RemoveAt throws ArgumentOutOfRangeException
    /// outside 0..Count-1.
    /// </summary>
    public void RemoveFrameEditorItemfromList(int index)
    {
        CurrentSelectObject.AnimationClass.FrameEditorUIItemInfoList.RemoveAt(index);
        UpdateFrameViewElements(CurrentSelectObject.AnimationClass.FrameEditorUIItemInfoList);
    }

    #endregion

    /// <summary>
    /// Entry point when an element is selected. The cast throws InvalidCastException for an EObject
    /// that is not a UIElementObject, while null passes and leaves the drag collider panel hidden.
    /// </summary>
    public void Init(EObject eobject)
    {
        // This calls the base Page implementation rather than this class's override.
        base.InitPage();
        // Going through the property moves the OnDataChanged listener to the new object before the
        // panel is filled.
        CurrentSelectObject = (UIElementObject)eobject;

        if (CurrentSelectObject != null)
        {
            OnEObjectValueChanged();
        }
        else
        {
            dragColliderSetPanle.SetGameObjectActive(false);
        }
        // The panel is made visible only after its widgets hold the new object's values.
        Display(true);
        EnableUI(false);
    }

    public void EnableUI(bool interactable)
    {
    }
    #endregion
}

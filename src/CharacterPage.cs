/*
 * Edits the animation speed and the five slot images of the selected character object. InitPage
 * resolves the controls, collects the five RawImages under BackImage in the order of rawImageName
 * and gives each slot button a fixed index. Init binds an object, fills the speed field, queues a
 * download for each slot image, shows the page and leaves editing off. The Start and End editing
 * buttons toggle interactability and the scene's editor-playing flag. Clicking a slot selects the
 * index that ModifyCharacterImage later writes into both the slot texture and the object's image
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class CharacterPage : Page
{

    [SerializeField]
    private CharacterObject currentSelectObject;
    [SerializeField]
    private InputField input_AnimSpeed;
    [SerializeField]
    private List<RawImage> rawImageList = new List<RawImage>();

    /// <summary>
    /// Names are read by position, so index 0 to 4 here is the slot index used by the list, the
    /// button listeners, iEditorIndex and CharacterImageList.
    /// </summary>
    string[] rawImageName = new string[] { "Buttonshang", "Buttonxia", "Buttonleft", "Buttonright", "ButtonDefault" };
    [SerializeField]
    private Button BtnStartEditor;
    [SerializeField]
    private Button BtnEndEditor;
    /// <summary>
    /// Starts at 0 and keeps its value across Init calls until another slot is clicked.
    /// </summary>
    int iEditorIndex;

    public CharacterObject CurrentSelectObject
    {
        get { return this.currentSelectObject; }
        set { this.currentSelectObject = value; }
    }

    public List<RawImage> RawImageList
    {
        get { return this.rawImageList; }
        set { this.rawImageList = value; }
    }

    public override void InitPage()
    {
        base.InitPage();

        if (!input_AnimSpeed)
        {
            input_AnimSpeed = pageRoot.GetChildComponent<InputField>("InputField_Speed");
        }
        input_AnimSpeed.onEndEdit.AddListener(OnAnimSpeedEdit);


        // Fetched before the loop below, which expects all five named images under this child.
        Transform trans = pageRoot.GetChild("BackImage");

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

        RawImageList.Clear();
        for (int i = 0; i < 5; i++)
        {
            RawImage ri = trans.GetChildComponent<RawImage>(rawImageName[i]);
            RawImageList.Add(ri);
        }

        // Each listener passes its own fixed index, so slot i always selects index i.
        RawImageList[0].GetComponent<Button>().onClick.AddListener(() => OnButtonClick(0));
        RawImageList[1].GetComponent<Button>().onClick.AddListener(() => OnButtonClick(1));
        RawImageList[2].GetComponent<Button>().onClick.AddListener(() => OnButtonClick(2));
        RawImageList[3].GetComponent<Button>().onClick.AddListener(() => OnButtonClick(3));
        RawImageList[4].GetComponent<Button>().onClick.AddListener(() => OnButtonClick(4));
    }

    public void Init(EObject eobject)
    {
        CurrentSelectObject = eobject as CharacterObject;

        if (CurrentSelectObject != null)
        {
            OnEObjectValueChanged();
        }

        Display(true);

        EnableUI(false);
    }

    private void OnEObjectValueChanged()
    {
        if (input_AnimSpeed)
        {
            input_AnimSpeed.text = CurrentSelectObject.Speed;
        }
        // Each image is applied to the slot whose path it was loaded from.
        // Needs CharacterImageList to have at least as many entries as RawImageList, or indexing
        // throws.
        for (int i = 0; i < RawImageList.Count; i++)
        {
            WwwImage wwwI = new WwwImage();
            wwwI.SourceUrl = CurrentSelectObject.CharacterImageList[i].Path;
            if (string.IsNullOrEmpty(wwwI.SourceUrl))
            {
                continue;
            }
            if (!wwwI.SourceUrl.Contains("http"))
            {
                // A path without the text http is treated as a local file.
                wwwI.LocalData = true;
            }
            else
            {
                wwwI.LocalData = false;
            }
            WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwI, null, null, OnLoadEnd);
        }
    }

    void OnLoadEnd(WwwObject arg0)
    {
        // A failed or empty load fills no slot; other images keep their own slots.
        if (arg0.NoneError)
        {
            WwwImage result = arg0 as WwwImage;
            if (result.ImageContent != null)
            {
                for (int i = 0; i < RawImageList.Count; i++)
                {
                    // Matches by path against the object selected now, so a load queued for an
                    // earlier selection fills only slots whose current path equals its source; two
                    // slots sharing a path both receive it.
                    if (CurrentSelectObject != null && CurrentSelectObject.CharacterImageList[i].Path == result.SourceUrl)
                    {
                        RawImageList[i].texture = result.ImageContent;
                    }
                }
            }
        }
    }

    void OnButtonClick(int index)
    {
        iEditorIndex = index;
    }

    private void OnAnimSpeedEdit(string arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.Speed = arg0;

            this.CurrentSelectObject.Update();
            this.CurrentSelectObject.UpdateEnd();
        }
    }

    void OnFrameStartEditorClick()
    {
        EnableUI(true);
    }

    void OnFrameEndEditorClick()
    {

        EnableUI(false);
    }

    public void ModifyCharacterImage(CharacterImage item)
    {
        if (CurrentSelectObject == null)
        {
            return;
        }
        RawImageList[iEditorIndex].texture = item.Tex;
        // The entry is replaced by reference at the selected index, and the list length does not
        // change.
        CurrentSelectObject.CharacterImageList[iEditorIndex] =item;
    }

    public void EnableUI(bool interactable)
    {
        // The editing state is also written to the scene's editor data, and the Start button is
        // always the inverse of the other controls.
        SceneLogicData.Instance.SceneCharacterEditorData.IsEditorPlaying = interactable;
        input_AnimSpeed.interactable = interactable;
        BtnEndEditor.interactable = interactable;
        BtnStartEditor.interactable = !interactable;
        for (int i = 0; i < RawImageList.Count; i++)
        {
            RawImageList[i].GetComponent<Button>().interactable = interactable;
        }
        
    }
}

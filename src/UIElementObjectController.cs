/*
 * Drives a UI image element in two modes chosen by the active scene. In LevelScene it attaches the
 * interaction components that the element's flags ask for and hides or fades its content; in any
 * other scene it shows answer and option icons, keeps the theme's result lists in step with the
 * flags and applies editor visuals. Both modes then fill RawImage_Content from RefPrefabPath, and
 * OnLoadEnd sets the texture and marks the object loaded in LevelScene. Setup waits 0.1 s after
 * Start and runs again whenever an edit ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIElementObjectController : EBaseController<UIElementObject>, IEController
{
    [SerializeField]
    private RawImage rawImage_Content;

    [SerializeField]
    private RawImage rawImage_OptionIcon;
    [SerializeField]
    private RawImage rawImage_AnswerIcon;

    [SerializeField]
    private WwwImage wwwImage = new WwwImage();

    public RawImage RawImage_Content
    {
        get { return this.rawImage_Content; }
        set { this.rawImage_Content = value; }
    }
    public RawImage RawImage_AnswerIcon
    {
        get { return rawImage_AnswerIcon; }
        set { rawImage_AnswerIcon = value; }
    }
    public RawImage RawImage_OptionIcon
    {
        get { return rawImage_OptionIcon; }
        set { rawImage_OptionIcon = value; }
    }

    public void Start()
    {
        StartCoroutine(Init());
    }
    IEnumerator Init()
    {
        // Subscription and the first setup happen only after a 0.1 second wait, so nothing here
        // reads BaseObject during that time.
        yield return new WaitForSeconds(0.1f);
        BaseObject.OnDataChangedEnd.AddListener(OnEObjectValueEnd);
        InitController();
    }
    public void InitController()
    {
        if (RawImage_Content == null)
        {
            RawImage_Content = transform.GetChildComponent<RawImage>("RawImage_Content");
        }

        if (SceneController.IsScene("LevelScene"))
        {
            // In LevelScene the element's Selectable is destroyed, and the interaction components
            // below are added only while no EduObjectControll is attached.
            Destroy(gameObject.GetComponent<Selectable>());
            if (!gameObject.GetComponent<EduObjectControll>())
            {
                // The menu channel picks the component: choice adds a click handler for option
                // elements, and drag adds a drop handler for option elements that are not also
                // answers.
                if (ThemeData.Instance.EduMenuData.Channel == "choice" && BaseObject.BOptionResult)
                {
                    gameObject.AddComponent<ClickEduObjectControll>().Init(BaseObject);
                }
                if (ThemeData.Instance.EduMenuData.Channel == "drag" && BaseObject.BOptionResult && !BaseObject.BResult)
                {
                    gameObject.AddComponent<DropEduObjectControll>().Init(BaseObject);
                }
                // The re-check lets only one of the audio and animation branches add an
                // EduObjectControll when both flags are set.
                if (BaseObject.BEnaleAudio && !gameObject.GetComponent<EduObjectControll>())
                {
                    gameObject.AddComponent<EduObjectControll>().Init(BaseObject);
                }
                if (BaseObject.BEnaleAnim && !gameObject.GetComponent<EduObjectControll>())
                {
                    gameObject.AddComponent<EduObjectControll>().Init(BaseObject);
                }
            }

            if (!BaseObject.BDisplayUI)
            {
                // Hidden answer or option elements stay active with alpha 0, so they remain in the
                // scene invisibly; any other hidden element has its content deactivated.
                if (BaseObject.BResult || BaseObject.BOptionResult)
                {
                    RawImage_Content.color = new Color(255, 255, 255, 0);
                }
                else
                {
                    RawImage_Content.SetGameObjectActive(BaseObject.BDisplayUI);
                }
            }
        }
        if (!SceneController.IsScene("LevelScene"))
        {

            if (RawImage_AnswerIcon == null)
            {
                RawImage_AnswerIcon = transform.GetChildComponent<RawImage>("RawImage_AnswerIcon");
            }

            RawImage_AnswerIcon.transform.SetGameObjectActive(BaseObject.BResult);

            if (RawImage_OptionIcon == null)
            {
                RawImage_OptionIcon = transform.GetChildComponent<RawImage>("RawImage_OptionIcon");
            }
            RawImage_OptionIcon.transform.SetGameObjectActive(BaseObject.BOptionResult);
            if (BaseObject.BResult)
            {
                // The icon's scale is the reciprocal of the object's scale on each axis, so the
                // two multiply to 1 and the icon keeps its own size however the element is scaled.
                RawImage_AnswerIcon.transform.localScale = new Vector3(1/ BaseObject.LocalScale.X, 1 / BaseObject.LocalScale.Y, 1 / BaseObject.LocalScale.Z);
                // Adding or removing on every setup keeps the theme's answer list matching BResult
                // after each edit; the option list below follows BOptionResult the same way.
                ThemeData.Instance.ThemeResources.AddResultToResourcesList(BaseObject);
            }
            else
            {
                ThemeData.Instance.ThemeResources.DelResultToResourcesList(BaseObject);
            }
            if (BaseObject.BOptionResult)
            {
                RawImage_OptionIcon.transform.localScale = new Vector3(1 / BaseObject.LocalScale.X, 1 / BaseObject.LocalScale.Y, 1 / BaseObject.LocalScale.Z);
                ThemeData.Instance.ThemeResources.AddOptionResultToResourcesList(BaseObject);
            }
            else
            {
                ThemeData.Instance.ThemeResources.DelOptionResultToResourcesList(BaseObject);
            }
			// Outside LevelScene a hidden element is drawn at 30% opacity instead of disappearing,
			// so it stays visible for editing; its RGB is kept.
			if (!BaseObject.BDisplayUI) {
				RawImage_Content.color = new Color (RawImage_Content.color.r, RawImage_Content.color.g, RawImage_Content.color.b, 0.3f);
			} else {
				RawImage_Content.color = new Color (RawImage_Content.color.r, RawImage_Content.color.g, RawImage_Content.color.b, 1f);
			}

            if (SceneLogicData.Instance.DisplayUIBox)
            {
                Transform temp = RawImage_Content.transform.GetChild("RawImageBox");
                if (temp)
                {
                    // The box child is sized from ColliderScale, as in SetEditorStateChange.
                    temp.localScale = BaseObject.ColliderScale.ToVector3();
                }
            }
        }
        // Loading happens only when no texture is set yet; an element that already has one skips
        // straight to the loaded state in LevelScene.
        if (!RawImage_Content.texture)
        {
            if (SceneController.IsScene("LevelScene"))
            {
                wwwImage.SourceUrl = BaseObject.RefPrefabPath;
                // Any path without the text http is marked as local data and still goes through
                // the download queue.
                if (!wwwImage.SourceUrl.Contains("http"))
                {
                    wwwImage.LocalData = true;
                }
                if (wwwImage.ImageContent == null)
                {
                    WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwImage, null, OnLoading, OnLoadEnd);
                }
                else
                {
                    // A texture already cached in wwwImage is applied at once without another
                    // queue entry.
                    OnLoadEnd(wwwImage);
                }
            }
            else
            {
                wwwImage.SourceUrl = BaseObject.RefPrefabPath;
                if (wwwImage.SourceUrl.Contains("http"))
                {
                    if (wwwImage.ImageContent == null)
                    {
                        WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwImage, null, OnLoading, OnLoadEnd);
                    }
                    else
                    {
                        OnLoadEnd(wwwImage);
                    }
                }
                else
                {
                    // In the editor a non-http path is a Resources asset path; if the asset is not
                    // found, nothing is applied and nothing is logged.
                    Texture2D temp = Resources.Load<Texture2D>(wwwImage.SourceUrl);
                    if (temp)
                    {
                        wwwImage.ImageContent = temp;
                        wwwImage.LoadError = string.Empty;
                        OnLoadEnd(wwwImage);
                    }
                }
            }
        }
        else
        {
            if (SceneController.IsScene("LevelScene"))
            {
                // Sets BLoaded as OnLoadEnd would, since no load runs in this branch.
                BaseObject.BLoaded = true;
            }
        }
    }

    private void OnLoading(float arg0)
    {
    }

    private void OnLoadEnd(WwwObject arg0)
    {
        // A successful result sets the texture and resizes the RawImage to the texture's pixel
        // size; in LevelScene BLoaded is set even if the image came back empty, while a failed
        // load is logged and shown in a message box and leaves BLoaded unchanged.
        if (arg0.NoneError)
        {
            WwwImage temp = (WwwImage)arg0;
            if(temp.ImageContent != null)
            {
                if(RawImage_Content)
                {
					RawImage_Content.texture = temp.ImageContent;
                    RawImage_Content.SetNativeSize();
                }
            }
            else
            {
				LogModel.Log("load texture failed111...");
            }
            if (SceneController.IsScene("LevelScene"))
            {
                BaseObject.BLoaded = true;
            }
        }
        else
        {
            LogModel.Log("load texture failed..."+"url:"+arg0.SourceUrl);
            MessageBox.DisplayBox("load texture failed...url:" + arg0.SourceUrl);
        }
    }
    public void SetEditorStateChange(bool isEable)
    {
        // Editor only: each overlay is shown only when isEable is true and its SceneLogicData
        // switch is on, and hidden otherwise; a missing child is skipped. The box is resized
        // before it is shown.
        if (!SceneController.IsScene("LevelScene"))
        {
            Transform select = RawImage_Content.transform.GetChild("RawImage");
            if (select)
            {
                if (isEable && SceneLogicData.Instance.DisplaySelectUIteffect)
                {
                    select.SetGameObjectActive(true);
                }
                else
                {
                    select.SetGameObjectActive(false);
                }
            }

            Transform temp = RawImage_Content.transform.GetChild("VirtualLine");
            if (temp)
            {
                if (isEable && SceneLogicData.Instance.DisplauUIVirtualLine)
                {
                    temp.SetGameObjectActive(true);
                }
                else
                {
                    temp.SetGameObjectActive(false);
                }
            }
            
            Transform box = RawImage_Content.transform.GetChild("RawImageBox");
            if (box)
            {
                if (isEable && SceneLogicData.Instance.DisplayUIBox)
                {
                    box.localScale = BaseObject.ColliderScale.ToVector3();
                    box.SetGameObjectActive(true);
                }
                else
                {
                    box.SetGameObjectActive(false);
                }
            }
        }
    }
    public void SetObjectSelectEffect(bool isEable)
    {
        // Play-mode counterpart that toggles only the selection highlight, with no settings
        // switch.
        if (SceneController.IsScene("LevelScene"))
        {
            Transform select = RawImage_Content.transform.GetChild("RawImage");
            if (select)
            {
                if (isEable)
                {
                    select.SetGameObjectActive(true);
                }
                else
                {
                    select.SetGameObjectActive(false);
                }
            }
        }
    }
    private void OnEObjectValueEnd()
    {
        InitController();
        Debug.Log("选中");
    }
    public override void DestroyEobject()
    {
        // In the editor the object is first taken out of the answer, option and combined lists;
        // the general resources removal runs in every scene.
        if (!SceneController.IsScene("LevelScene"))
        {
            if (BaseObject.BResult)
            {
                ThemeData.Instance.ThemeResources.DelResultToResourcesList(BaseObject);
            }
            if (BaseObject.BOptionResult)
            {
                ThemeData.Instance.ThemeResources.DelOptionResultToResourcesList(BaseObject);
            }
            ThemeData.Instance.ThemeResources.DelResultListOptionListToResourcesList(BaseObject);

        }
      
        ThemeData.RemoveFromResourcesList(BaseObject);
    }

    void OnDestroy()
    {
        // Frees the image held by wwwImage when the component goes away.
        wwwImage.Dispose();
        wwwImage = null;
    }
}

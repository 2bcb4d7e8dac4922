/*
 * Routes the current selection to a set of property-editing pages, showing the pages that fit the
 * selected object's type and filling them from it. Selection events from SelectObjectSingleton and
 * the model tab toggle both hide every page first. They then show the model page plus one
 * type-specific page and call Init on each. The level tab instead shows the level audio page,
 * adding the line segment page for the "line" channel. Because each page's Init leaves its
 * controls disabled, EnableEditor runs afterwards to switch them back on. The selected object is
 * kept in a field so tab changes can rebuild the pages, and static helpers reach the edu element
 * and character pages through the single instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttributePanel : Page
{
    /// <summary>
    /// Set in Awake and read by the static methods below; they assume one panel exists and that its
    /// Awake has run before any of them is called.
    /// </summary>
    private static AttributePanel instance;

    [SerializeField]
    private Toggle toggleModel;

    [SerializeField]
    private Toggle Toggle_Level; //楼栋tab按钮

    [SerializeField]
    private ModelPage modelPage;

    [SerializeField]
    private LightPage lightPage;
    //视频编辑页面
    [SerializeField]
    private VideoPage videoPage;
    //图片编辑页面
    [SerializeField]
    private PicturePage picturePage;

    /// <summary>
    /// Last object routed to the pages, kept so the model tab can rebuild the same pages and so
    /// EnableEditor knows which pages to switch. It is cleared only when a selection event arrives
    /// without an object.
    /// </summary>
    [SerializeField]
    private EObject currentSelectedObject;
    //教育元素
    [SerializeField]
    private EduElementPage eduElementPage;
    //音视频编辑页面
    [SerializeField]
    private AudioPage audioPage;
    //人物编辑页面
    [SerializeField]
    private CharacterPage characterPage;

    //点管理界面
    [SerializeField]
    private PointPage pointPage;

    //线段管理界面
    [SerializeField]
    private LineSegmentPage lineSegmentPage;

    //整体音频界面
    [SerializeField]
    private LevelAudioPage levelAudioPage;

    public override void Awake()
    {
        base.Awake();
        instance = this;
    }

    public override void Start()
    {
        base.Start();
        // SelectObjectSingleton's control is dereferenced here, so it must exist by Start; every
        // later selection change arrives in OnSelectedObject.
        SelectObjectSingleton.CurrentSelectControl.SelectedEvent.AddListener(OnSelectedObject);
        modelPage.Display(true);
        // ResetAllPage hides the model page again, so the panel starts with every page hidden
        // until the first selection or tab change.
        ResetAllPage();
    }

    /// <summary>
    /// Hides all ten pages; Start and every handler that shows pages call this first, so no page
    /// from an earlier selection stays visible.
    /// </summary>
    private void ResetAllPage()
    {
        modelPage.Display(false);
        lightPage.Display(false);
        videoPage.Display(false);
        picturePage.Display(false);
        eduElementPage.Display(false);
        audioPage.Display(false);
        characterPage.Display(false);
        pointPage.Display(false);
        lineSegmentPage.Display(false);
        levelAudioPage.Display(false);
    }

    public override void InitPage()
    {
        base.InitPage();

        // Tab listeners are added here; both handlers act only when their toggle turns on and
        // ignore it turning off.
        toggleModel.onValueChanged.AddListener(OnModelValueChanged);
        Toggle_Level.onValueChanged.AddListener(OnLevelValueChanged);

    }


    /// <summary>
    /// arg0 is not read; only the event arguments decide which pages appear.
    /// </summary>
    private void OnSelectedObject(SelectType arg0, SelectedEventArgs arg1)
    {
        ResetAllPage();
        if (arg1 != null && arg1.SelectedObject != null)
        {
            currentSelectedObject = arg1.SelectedObject;

            // Each case shows the model page plus at most one type page, for example a Light
            // object gets modelPage and lightPage, both initialized with the same object. A type
            // with no case leaves every page hidden, and EnableEditor then does nothing for it
            // either.
            switch (currentSelectedObject.Type)
            {
                case EObjectType.Normal:
                    {
                        modelPage.Display(true);
                        modelPage.Init(currentSelectedObject);
                    }
                    break;
                case EObjectType.Light:
                    {
                        modelPage.Display(true);
                        modelPage.Init(currentSelectedObject);
                        lightPage.Display(true);
                        lightPage.Init(currentSelectedObject);
                    }
                    break;
                case EObjectType.Video:
                    {
                        modelPage.Display(true);
                        modelPage.Init(currentSelectedObject);
                        videoPage.Display(true);
                        videoPage.Init(currentSelectedObject);
                    }
                    break;
                case EObjectType.Picture:
                    {
                        modelPage.Display(true);
                        modelPage.Init(currentSelectedObject);
                        picturePage.Display(true);
                        picturePage.Init(currentSelectedObject);
                    }
                    break;
                case EObjectType.Edu:
                    {
                        modelPage.Display(true);
                        modelPage.Init(currentSelectedObject);
                        eduElementPage.Display(true);
                        eduElementPage.Init(currentSelectedObject);
                    }
                    break;
                case EObjectType.Audio:
                    {
                        modelPage.Display(true);
                        modelPage.Init(currentSelectedObject);
                        audioPage.Display(true);
                        audioPage.Init(currentSelectedObject);

                    }
                    break;
                case EObjectType.Character:
                    {
                        modelPage.Display(true);
                        modelPage.Init(currentSelectedObject);
                        characterPage.Display(true);
                        characterPage.Init(currentSelectedObject);

                    }
                    break;

                case EObjectType.LinePoint:
                    {
                        modelPage.Display(true);
                        modelPage.Init(currentSelectedObject);
                        // PointPage.Init displays the point page itself, so no separate Display
                        // call is made here.
                        pointPage.Init(currentSelectedObject);
                    }
                    break;


            }
            // Runs after all Init calls because each page's Init ends by disabling its controls;
            // reversing the order would leave the pages read-only.
            EnableEditor(true);
        }
        else
        {
            modelPage.Display(true);
            // The assignment inside the argument clears the stored selection and passes null, so
            // the model page shows empty fields with its controls disabled.
            modelPage.Init(currentSelectedObject = null);
            // These pages were already hidden by ResetAllPage at the start of the handler.
            lightPage.Display(false);
            videoPage.Display(false);
            audioPage.Display(false);
            picturePage.Display(false);
        
            characterPage.Display(false);
            lineSegmentPage.Display(false);
            levelAudioPage.Display(false);
            pointPage.Display(false);



        }

    }

    /// <summary>
    /// Re-selecting the model tab rebuilds the pages the same way as a new selection, and then
    /// calls EnableEditor so the controls are editable again.
    /// </summary>
    private void OnModelValueChanged(bool arg0)
    {
        // The object stored by the last selection event is reused, so switching back from the
        // level tab restores the same pages without a new selection.
        if (arg0)
        {
            ResetAllPage();
            if (currentSelectedObject != null)
            {
                switch (currentSelectedObject.Type)
                {
                    case EObjectType.Normal:
                        {
                            modelPage.Display(true);
                            modelPage.Init(currentSelectedObject);
                        }
                        break;
                    case EObjectType.Light:
                        {
                            modelPage.Display(true);
                            modelPage.Init(currentSelectedObject);
                            lightPage.Display(true);
                            lightPage.Init(currentSelectedObject);
                        }
                        break;
                    case EObjectType.Video:
                        {
                            modelPage.Display(true);
                            modelPage.Init(currentSelectedObject);
                            videoPage.Display(true);
                            videoPage.Init(currentSelectedObject);
                        }
                        break;
                    case EObjectType.Picture:
                        {
                            modelPage.Display(true);
                            modelPage.Init(currentSelectedObject);
                            picturePage.Display(true);
                            picturePage.Init(currentSelectedObject);
                        }
                        break;
                    case EObjectType.Edu:
                        {
                            modelPage.Display(true);
                            modelPage.Init(currentSelectedObject);
                            eduElementPage.Display(true);
                            eduElementPage.Init(currentSelectedObject);
                        }
                        break;
                    case EObjectType.Audio:
                        {
                            modelPage.Display(true);
                            modelPage.Init(currentSelectedObject);
                            audioPage.Display(true);
                            audioPage.Init(currentSelectedObject);

                        }
                        break;
                    case EObjectType.Character:
                        {
                            modelPage.Display(true);
                            modelPage.Init(currentSelectedObject);
                            characterPage.Display(true);
                            characterPage.Init(currentSelectedObject);

                        }
                        break;

                    case EObjectType.LinePoint:
                        {
                            modelPage.Display(true);
                            modelPage.Init(currentSelectedObject);
                            pointPage.Init(currentSelectedObject);
                        }
                        break;


                }
                EnableEditor(true);
            }
            else
            {
                modelPage.Display(true);
                modelPage.Init(currentSelectedObject = null);
                lightPage.Display(false);
                videoPage.Display(false);
                audioPage.Display(false);
                picturePage.Display(false);
        
                characterPage.Display(false);
                lineSegmentPage.Display(false);
                levelAudioPage.Display(false);
                pointPage.Display(false);
            }

        }
    }

    private void OnLevelValueChanged(bool arg0)
    {
        if (arg0)
        {
            ResetAllPage();

            // Compares the channel of the theme's edu menu data with "line"; only that channel
            // also shows the line segment page, while every channel shows the level audio page.
            if (ThemeData.Instance.EduMenuData.Channel == "line") {
                lineSegmentPage.Display(true);
                levelAudioPage.Display(true);
            }else
            levelAudioPage.Display(true);
        }
    }

    /// <summary>
    /// 任务使用编辑器开关
    /// </summary>
    /// <param name="state"></param>
    public static void EnableEditor(bool state)
    {
        // Returns early when nothing is selected, and a type without a case below is left
        // unchanged too. Both state values go through the same cases, so passing false disables
        // exactly the pages that true would enable.
        if (instance.currentSelectedObject == null) return;
        switch (instance.currentSelectedObject.Type)
        {
            case EObjectType.Normal:
                {
                    instance.modelPage.EnableUI(state);
                }
                break;
            case EObjectType.Light:
                {
                    instance.modelPage.EnableUI(state);
                    instance.lightPage.EnableUI(state);
                }
                break;
            case EObjectType.Video:
                {
                    instance.modelPage.EnableUI(state);
                    instance.videoPage.EnableUI(state);
                }
                break;
            case EObjectType.Picture:
                {
                    instance.modelPage.EnableUI(state);
                    instance.picturePage.EnableUI(state);
                }
                break;
            case EObjectType.Audio:
                {
                    instance.modelPage.EnableUI(state);
                    instance.audioPage.EnableUI(state);
                }
                break;
            case EObjectType.Edu:
                {
                    instance.modelPage.EnableUI(state);
                    instance.eduElementPage.EnableUI(state);
                }
                break;
            case EObjectType.Character:
                {
                    instance.modelPage.EnableUI(state);
                    instance.characterPage.EnableUI(state);

                }
                break;
            case EObjectType.LinePoint:
                {
                    instance.modelPage.EnableUI(state);
                    instance.pointPage.EnableUI(state);
                }
                break;

        }
    }

    public static  void AddFrameUIItem(FrameEditorUIItemInfo item) {
        // The guard checks only that something is selected, not its type; the item reaches the edu
        // element page's list whatever was selected.
        if (instance.currentSelectedObject == null) return;

        instance.eduElementPage.AddFrameEditorItemToList(item);
    }

    /// <summary>
    /// index is passed through unchecked to the edu element page.
    /// </summary>
    public static void RemoveFrameUIItem(int index) {
        if (instance.currentSelectedObject == null) return;

        instance.eduElementPage.RemoveFrameEditorItemfromList(index);
    }

    /// <summary>
    /// Forwards to the character page under the same selection guard, so calls made while nothing
    /// is selected are dropped.
    /// </summary>
    public static void ModifyCharacterImage(CharacterImage item) {
        if (instance.currentSelectedObject == null) return;

        instance.characterPage.ModifyCharacterImage(item);
    }
}

/*
 * Runs the screen logic shared by teaching game stages. Awake finds the countdown text, pause page
 * and buttons and wires the buttons. Start calls Init and clears leftover progress toggles, and
 * the TimeManager event scheduled by AddTimeEvent calls GameBegin. Result data, options, cards and
 * events are static, so every stage instance and any code reading them see the same state.
 * GameOver raises GameEnd and then Reset, which detaches every runtime listener from the choice
 * and animation events. The click audio and card shuffling handlers come back only when Init runs
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BaseStage : MonoBehaviour, IBaseStage {

    /// <summary>
    /// Progress markers made by CreateToggle. ClickRight turns them on one at a time, and Start
    /// empties the list after destroying the toggle objects.
    /// </summary>
    public List<Toggle>          toggleList = new List<Toggle>();
    public Transform             tranTestUI;                    //引用一个变形，设置该变形下的所有子UI均为测试UI            

    /// <summary>
    /// Last positive countdown value seen by Update. It keeps that value once TimeManager reaches
    /// zero or below.
    /// </summary>
    private float currentTime;

    private Text            text_CountDownTime;

    private Button          button_Back;
    private Button          button_Pause;
    private Button          button_Relisten;
    public  Button          button_Preview;

    private GamePausePage   pausePage;

    private AudioSource     rightAudioSource;
    private AudioSource     errAudioSource;

    /// <summary>
    /// Static, so the flag outlives this instance. Reset sets it back to false.
    /// </summary>
    private static bool bFirstChoice = false;              //保存是否为第一次点击
    /// <summary>
    /// One result record shared by every stage. GameBegin resets it and fills in the start time,
    /// the correct answer count and one line entry per draw-line answer.
    /// </summary>
    private static GameResultData gameResultData = new GameResultData();

    /// <summary>
    /// Static, so listeners added by any stage instance stay on these events across scene loads.
    /// </summary>
    private static EventOnChoice    eventOnChoice = new EventOnChoice();
    private static EventAnimTrigger eventAnimTrigger = new EventAnimTrigger();
    private static EventCharacterAnim eventCharacterAnim = new EventCharacterAnim();

    /// <summary>
    /// Nothing in this class adds to it. Reset clears it.
    /// </summary>
    private static List<UIElementObject> optionList = new List<UIElementObject>();

    private static AudioSource audioSource_BG;
    /// <summary>
    /// Card transforms whose positions ResortCard shuffles among themselves. Start clears the list
    /// for each new stage.
    /// </summary>
    private static List<Transform> cardObjectList = new List<Transform>();
    private Transform textureGroup;

    private GameObject toggleGo;

    /// <summary>
    /// Loads the finish toggle prefab from Resources on first access and keeps it, so later
    /// CreateToggle calls reuse the same prefab.
    /// </summary>
    public GameObject ToggleGo
    {
        get
        {
            if (!toggleGo)
            {
                toggleGo = Resources.Load<GameObject>("UIPrefabs/Toggle_Finish");
            }
            return toggleGo;
        }
        set
        {
            toggleGo = value;
        }
    }
    /// <summary>
    /// Finds the child named TextureGroup on first access. If none exists, the field stays null and
    /// the search repeats on every read.
    /// </summary>
    public Transform TextureGroup
    {
        get
        {
            if (textureGroup == null)
            {
                TextureGroup = transform.Find("TextureGroup");
            }
            return textureGroup;
        }
        set
        {
            textureGroup = value;
        }
    }

    public static GameResultData GameResultData
    {
        get
        {
            return BaseStage.gameResultData;
        }
        set
        {
            BaseStage.gameResultData = value;
        }
    }
    public GamePausePage PausePage                                 //得到暂停面板的的引用
    {
        get
        {
            return pausePage;
        }
    }                                 
    public static EventOnChoice EventOnChoice                           //引用选择触发事件
    {
        get
        {
            return BaseStage.eventOnChoice;
        }
        set
        {
            BaseStage.eventOnChoice = value;
        }
    }
    public static EventAnimTrigger EventAnimTrigger                    //引用动作触发事件
    {
        get
        {
            return BaseStage.eventAnimTrigger;
        }
        set
        {
            BaseStage.eventAnimTrigger = value;
        }
    }
    public static bool BFirstChoice                                         //是否为第一次点击时间
    {
        get
        {
            return BaseStage.bFirstChoice;
        }
        set
        {
            BaseStage.bFirstChoice = value;
        }
    }
    public static EventCharacterAnim EventCharacterAnim
    {
        get
        {
            return BaseStage.eventCharacterAnim;
        }
        set
        {
            BaseStage.eventCharacterAnim = value;
        }
    }
    public static List<UIElementObject> OptionList
    {
        get
        {
            return BaseStage.optionList;
        }
        set
        {
            BaseStage.optionList = value;
        }
    }
    public static AudioSource AudioSource_BG
    {
        get
        {
            return BaseStage.audioSource_BG;
        }
        set
        {
            BaseStage.audioSource_BG = value;
        }
    }
    public static List<Transform> CardObjectList
    {
        get
        {
            return BaseStage.cardObjectList;
        }
        set
        {
            BaseStage.cardObjectList = value;
        }
    }

    /// <summary>
    /// Awake runs before Start, so the buttons found here exist when Init shows or hides them. Each
    /// button gets one listener per Awake.
    /// </summary>
    public virtual void Awake()
    {
        pausePage = transform.GetChild("GamePausePage").GetComponent<GamePausePage>();
        text_CountDownTime=transform.GetChildComponent<Text>("Text_CountDownTime");
        button_Pause=transform.GetChildComponent<Button>("Button_Pause");
        button_Relisten = transform.GetChildComponent<Button>("Button_Relisten");
        button_Back = transform.GetChildComponent<Button>("Button_Back");
        button_Preview = transform.GetChildComponent<Button>("Button_Preview");

        button_Pause.onClick.AddListener(GamePause);
        button_Relisten.onClick.AddListener(GameReListen);
        button_Back.onClick.AddListener(GameBack);
        button_Preview.onClick.AddListener(GamePreview);
    }

	public virtual void Start () {
        Init();
        //初始化静态资源
        AudioSource_BG = null;
        CardObjectList.Clear();

        // Destroy takes effect at the end of the frame, so the loop still walks every toggle.
        // toggleList is cleared separately because it holds the same components.
        TextureGroup.gameObject.SetActive(true);
        //清空Toggle列表信息
        foreach (var item in TextureGroup.gameObject.GetComponentsInChildren<Toggle>())
        {
            GameObject.Destroy(item.transform.gameObject);
        }
        toggleList.Clear();
    }

    /// <summary>
    /// Start calls this before it clears the static card list and the toggles.
    /// </summary>
    public virtual void Init()
    {
        //设置预览按键的可用性
        if (SceneLogicData.Instance.BIsPreview)
        {
            button_Preview.gameObject.SetActive(true); //如果是预览按键则允许其显示
        }
        else
        {
            button_Preview.gameObject.SetActive(false);//如果不是预览按键则不显示预览UI
        }
        //设置播放按键的可用性
        button_Relisten.gameObject.SetActive(false);//首先将播放按键设置为不可用
        if (ThemeData.Instance.LevelData.BAudioPlay) //如果该页面播放声音
        {
            button_Relisten.gameObject.SetActive(true);//将音乐出发按键设置为可用
        }
        // Listeners stay attached until Reset or OnDestroy removes them. Calling Init again without a Reset
        // would add the handlers a second time.
        eventAnimTrigger.AddListener(GameClickAudio);
        eventAnimTrigger.AddListener(ResortCard);
    }
    /// <summary>
    /// 重新排列UI的点击动作
    /// </summary>
    /// <param name="type"></param>
    private void ResortCard(AnimTriggerType type,EObject eobject)
    {
        // Only error clicks shuffle, and only when the level enables option reset. Positions are
        // copied first, then each card takes a random unused copy, so the cards end in a
        // permutation of their old places: cards at A, B, C might become C, A, B, but never two on
        // one spot.
        if (type == AnimTriggerType.GameClickError)
        {
            if (ThemeData.Instance.LevelData.BResetOption)
            {
                List<Vector3> listPosition = new List<Vector3>();
                for (int i = 0; i < cardObjectList.Count; i++)
                {
                    listPosition.Add(cardObjectList[i].localPosition);
                }
                for (int i = 0; i < cardObjectList.Count; i++)
                {
                    // The int overload of Range excludes the maximum, so the index always falls
                    // inside the shrinking list.
                    var index = UnityEngine.Random.Range(0, listPosition.Count);
                    cardObjectList[i].localPosition = listPosition[index];
                    listPosition.RemoveAt(index);
                }
            }
        }
    }
    /// <summary>
    /// 是否需要播放音频（用于游戏结果以及操作错误的时候）
    /// </summary>
    /// <param name="type"></param>
    private void GameClickAudio(AnimTriggerType type,EObject eo)
    {
        // The first configured error sound is looked up once, registered with AudioManager and
        // cached in errAudioSource, and later errors replay the cache. An index of -1 with nothing
        // cached falls back to the default wrong click.
        if (type == AnimTriggerType.GameClickError)
        {
            if (ThemeData.Instance.LevelData.AudioErrorClass.IAudioObjIndex != -1 && errAudioSource == null)
            {
                // The AudioSource sits on the RawImage_Content child of the video object that the
                // index points to.
                errAudioSource = ThemeData.Instance.ThemeResources.VideoObjectList[ThemeData.Instance.LevelData.AudioErrorClass.IAudioObjIndex].ETransform.GetChildComponent<AudioSource>("RawImage_Content");
                errAudioSource.loop = ThemeData.Instance.LevelData.AudioErrorClass.Loop;
                AudioManager.Instance.AddAudioSource(errAudioSource);
                errAudioSource.Play();
            }
            else if (errAudioSource != null)
            {
                errAudioSource.Play();
            }
            else//如果没有配置声音 则播放默认声音
            {
                AudioManager.Instance.PlayClickAudio(AudioClickType.ClickWrong);
            }
        }
        else if (type == AnimTriggerType.GameClickRight)
        {
            // && binds tighter than ||, so right-click audio plays only when the level has answers
            // for its mode: normal results outside the line channel, or draw-line results inside
            // it.
            if (ThemeData.Instance.LevelData.ResultData.Result.Count > 0 && ThemeData.Instance.EduMenuData.Channel != "line"
                || ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count > 0 && ThemeData.Instance.EduMenuData.Channel == "line")
            {
                if (ThemeData.Instance.LevelData.AudioRightClass.IAudioObjIndex != -1 && rightAudioSource == null)
                {
                    rightAudioSource = ThemeData.Instance.ThemeResources.VideoObjectList[ThemeData.Instance.LevelData.AudioRightClass.IAudioObjIndex].ETransform.GetChildComponent<AudioSource>("RawImage_Content");
                    rightAudioSource.loop = ThemeData.Instance.LevelData.AudioRightClass.Loop;
                    AudioManager.Instance.AddAudioSource(rightAudioSource);
                    rightAudioSource.Play();
                    // Gives TimeManager the configured wait plus the clip length, e.g. 1.5 s + 3 s
                    // = 4.5 s. Only this first play sets it, not the cached replays.
                    TimeManager.SetOverAudioTime(ThemeData.Instance.LevelData.AudioRightClass.IAudioWaitTime + rightAudioSource.clip.length);
                }
                else if (rightAudioSource != null)
                {
                    rightAudioSource.Play();
                }
                else//如果没有配置声音 则播放默认声音
                {
                    AudioManager.Instance.PlayClickAudio(AudioClickType.ClickRight);
                }
            }
        }
    }
    /// <summary>
    /// 动态创建Toggle 选项，用于进度判断
    /// </summary>
    public void CreateToggle()
    {
        // Each call adds one unchecked marker under TextureGroup.
        GameObject tog = GameObject.Instantiate(ToggleGo);
        tog.transform.parent = TextureGroup;
        tog.GetComponent<Toggle>().isOn = false;
        toggleList.Add( tog.GetComponent<Toggle>());
        // Assigning transform.parent keeps the world scale, so the local scale is reset to one to
        // match the group.
        tog.transform.localScale = Vector3.one;
    }

    public void ClickRight(AnimTriggerType type,EObject eo)
    {
        // Turns on the first unchecked toggle only. With three toggles and one on, the second
        // turns on; once all are on, further right clicks change nothing.
        if (toggleList.Count > 0 && type == AnimTriggerType.GameClickRight)
        {
            foreach (var item in toggleList)
            {
                if (!item.isOn)
                {
                    item.isOn = true;
                    break;
                }
            }
        }
    }

    public void GameBack()
    {
        // Preview sessions stay on the current scene.
        if(SceneLogicData.Instance.BIsPreview)
        {
            return;
        }
        //如果回退则回退到Stage的第一页
        StageLoadManager.Instance.StageHallContinueLoad();
        SceneController.JumpToScene("Home2");                 //跳转到Home2场景
    }
    public void GamePreview()
    {
        //引导场景预览也要设置一下
        SceneLogicData.Instance.CanScaleDistance = true;
        // Timers, audio and loaded theme resources are cleared before the editor scene loads, so
        // none of them carry over.
        TimeManager.Reset();
        AudioManager.Instance.Clear();
        ThemeData.ClearResourcesList();
        SceneController.JumpToScene("TDEditor_Marry");
    }

    public virtual void AddTimeEvent()
    {
        // Schedules GameBegin after the level's DelayTime through TimeManager.
        TimeManager.AddTimeEvent(ThemeData.Instance.LevelData.DelayTime, GameBegin);
    }
    public virtual void GamePause()
    {
        if (SceneLogicData.Instance.BIsPreview)                            //如果当前为预览状态则不允许暂停
        {
            return;
        }

        pausePage.Display(true);
        // A time scale of 0 stops scaled time for the whole game, and nothing in this class sets
        // it back. BPause is toggled rather than set to true.
        Time.timeScale = 0f;
        TimeManager.BPause = !TimeManager.BPause;
    }
    public virtual void GameReListen()
    {
        // Replays only when the level uses audio and a background source has been assigned. Start
        // sets that source back to null for each stage.
        if (ThemeData.Instance.LevelData.BAudioPlay && AudioSource_BG!=null)
        {
            AudioSource_BG.Play();
        }
    }

    /// <summary>
    /// 启动游戏关卡
    /// </summary>
    /// <param name="time"></param>
    public virtual void GameBegin(float time)
    {
        // Reset also replaces the line data, so the list filled below starts empty.
        GameResultData.Reset();
        // dt is the Unix epoch in local time, so the difference from DateTime.Now is the Unix
        // timestamp, cut to whole seconds by the int cast.
        DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        GameResultData.GameStartTime = (int)(DateTime.Now - dt).TotalSeconds;
        GameResultData.CorrectAnswerCount = ThemeData.Instance.LevelData.ResultData.GetResultCount();
        //教学游戏--画线--解析数据存储--Begin
        for (int i = 0; i < ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count; i++)
        {
            // One empty LineParameters per draw-line answer, so the result holds a slot for each
            // line.
            LineParameters line = new LineParameters();
            GameResultData.LineParametersInfo.LineParametersList.Add(line);
        }
        //教学游戏--画线--解析数据存储--End
        eventAnimTrigger.Invoke(AnimTriggerType.GameBegin, null);
    }

    public virtual void GameOver(float time)
    {
        // GameEnd is raised before Reset, because Reset strips all runtime listeners from
        // eventAnimTrigger and the event would then reach no one.
        eventAnimTrigger.Invoke(AnimTriggerType.GameEnd, null);
        Reset();
    }

    public virtual void Reset()
    {
        BFirstChoice = false;           //将是不是第一次触发设置为false，以统计完成时间
        //暂停面板的复位
        if (PausePage.IsDisplaying)
        {
            PausePage.Display(false);
        }
        // Both events are static, so listeners attached by other components are removed too.
        // eventCharacterAnim keeps its listeners.
        optionList.Clear();
        eventOnChoice.RemoveAllListeners();
        eventAnimTrigger.RemoveAllListeners();
    }

    protected virtual void OnDestroy()
    {
        // Removes only this instance's handlers and leaves other listeners on the shared static
        // events in place.
        eventAnimTrigger.RemoveListener(GameClickAudio);
        eventAnimTrigger.RemoveListener(ResortCard);
        eventOnChoice.RemoveListener(Action);
        eventAnimTrigger.RemoveListener(ClickRight);
    }

    public virtual void Update()
    {
        // Only positive times are copied and the int cast truncates, so 3.7 shows 3. The text
        // stays at the last positive value once time runs out.
        if (TimeManager.CurrentTime > 0)
        {
            currentTime = TimeManager.CurrentTime;
        }
        text_CountDownTime.text = ((int)currentTime).ToString();
    }

    /// <summary>
    /// Empty hook with the choice event signature. OnDestroy detaches it from eventOnChoice.
    /// </summary>
    public virtual void Action(UIElementObject uiObject)
    {
        
    }

}

/// <summary>
/// Concrete subclasses give each generic UnityEvent a nameable type for the static event fields
/// above.
/// </summary>
public class EventOnChoice : UnityEvent<UIElementObject>
{
       
}

public class EventAnimTrigger : UnityEvent<AnimTriggerType,EObject>
{

}

public class EventCharacterAnim : UnityEvent<Vector2>
{

}

/*
 * Plays a serialized list of UIAnimationControl entries in turn on this object's RectTransform.
 * Init subscribes OnPlayAnim to each entry's event, records the starting localPosition or
 * localScale for move and scale entries, and starts entry 0. Each End advances indexAnim. After
 * the last entry the sequence restarts if loop is set, otherwise AnimEndEvent fires and the object
 * is destroyed if bIsEndDestory is set. Update steps every entry's frames and, when fAnimMaxTime
 * is positive, ends the sequence after that many seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIAnimationManager : MonoBehaviour
{
    [SerializeField]
    private List<UIAnimationControl> uiAnimationList;

    public List<UIAnimationControl> UIAnimationList
    {
        get
        {
            if (uiAnimationList == null)
            {
                uiAnimationList = new List<UIAnimationControl>();
            }
            return uiAnimationList;
        }
        set { uiAnimationList = value; }
    }

    /// <summary>
    /// Index of the entry whose End is awaited. Only the loop restart sets it back to 0.
    /// </summary>
    [SerializeField]
    private int indexAnim;

    [SerializeField]
    private bool loop;

    private UnityEvent animEndEvent = new UnityEvent();

    public UnityEvent AnimEndEvent
    {
        get { return animEndEvent; }
        set { animEndEvent = value; }
    }

    private bool isPlaying;
    /// <summary>
    /// Seconds counted while isPlaying, compared with fAnimMaxTime in Update.
    /// </summary>
    private float fAnimDurationTime;
    /** 动画播放时长：如果设置的时间大于maxTime为0出错 直接估忽略。并且只有loop为true时才生效 否则按演出时间来算	 */
    [SerializeField]
    private bool bIsEndDestory;

    /// <summary>
    /// -1, or any value at or below 0, turns off the time limit in Update.
    /// </summary>
    [SerializeField]
    private float fAnimMaxTime = -1f;

    void Awake()
    {
        Init();
    }

    void Start()
    {
    }

    public void Init()
    {
        // Clearing first stops repeated Init calls from subscribing OnPlayAnim twice, but it also
        // drops any other listeners on the entries' events.
        for (var i = 0; i < UIAnimationList.Count; i++)
        {
            UIAnimationList[i].OnUIAnimPlaying.RemoveAllListeners();
            UIAnimationList[i].OnUIAnimPlaying.AddListener(OnPlayAnim);
            if (UIAnimationList[i].uIAnimationType == UIAnimationType.AnimMove)
            {
                UIAnimationList[i].VecSelf = this.GetComponent<RectTransform>().localPosition;
            }
            if (UIAnimationList[i].uIAnimationType == UIAnimationType.AnimDisapper)
            {
                UIAnimationList[i].VecSelf = this.GetComponent<RectTransform>().localScale;
            }
        }
        if (UIAnimationList.Count > 0)
        {
            // Only entry 0 starts here. The rest start in turn from OnPlayAnim as each End
            // arrives.
            UIAnimationList[0].Play(0f);
            isPlaying = true;
        }
    }

    /// <summary>
    /// ua is added alongside earlier listeners, so calling this twice runs both callbacks at the
    /// end.
    /// </summary>
    public void Init(bool loop = false, float fAnimMaxTime = -1, UnityAction ua = null)
    {
        this.loop = loop;
        this.fAnimMaxTime = fAnimMaxTime;
        if (ua != null)
        {
            AnimEndEvent.AddListener(ua);
        }
        Init();
    }

    public void OnPlayAnim(UIAnimState arg0)
    {
        switch (arg0)
        {
            case UIAnimState.Begin:
                break;
            case UIAnimState.End:
            {
                // With three entries, End from entry 2 makes indexAnim 3. That leads to the loop
                // restart or the finish branch.
                indexAnim++;
                if (indexAnim < UIAnimationList.Count)
                {
                    UIAnimationList[indexAnim].Play(0f);
                }
                else if (loop)
                {
                    indexAnim = 0;
                    if (UIAnimationList[indexAnim].uIAnimationType == UIAnimationType.AnimMove)
                    {
                        this.GetComponent<RectTransform>().anchoredPosition = UIAnimationList[indexAnim].VecSelf;
                    }
                    if (UIAnimationList[indexAnim].uIAnimationType == UIAnimationType.AnimDisapper)
                    {
                        this.GetComponent<RectTransform>().localScale = UIAnimationList[indexAnim].VecSelf;
                    }
                    UIAnimationList[indexAnim].Play(0f);
                }
                else
                {
                    isPlaying = false;
                    if (animEndEvent != null)
                    {
                        animEndEvent.Invoke();
                    }

                    // Destroy runs after AnimEndEvent, so its listeners still see the object.
                    if (bIsEndDestory)
                    {
                        Destroy(this.gameObject);
                    }
                }
            }
                break;
        }
    }

    void Update()
    {
        for (var i = 0; i < UIAnimationList.Count; i++)
        {
            // Every entry is updated, not just the current one. AnimUpdate returns at once unless
            // that entry is frame-playing.
            UIAnimationList[i].AnimUpdate();
        }
        if (isPlaying)
        {
            fAnimDurationTime += Time.deltaTime;
            // A max time of 0 or less leaves the finish to the entries' own End events.
            if (fAnimMaxTime <= 0f)
                return;
            if (fAnimDurationTime > fAnimMaxTime)
            {
                isPlaying = false;
                if (indexAnim < UIAnimationList.Count)
                {
                    // Pause stops frame stepping and clears a tween's loop flag, but a running
                    // tween is not stopped.
                    UIAnimationList[indexAnim].Pause();
                }
                if (animEndEvent != null)
                {
                    animEndEvent.Invoke();
                }
                if (bIsEndDestory)
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }
}

/*
 * Runs a level's countdown in static state that every TimeManager shares. SetInitTime loads
 * LineTime and CurrentTime, and while BStart is set and BPause is not, Update lowers both by frame
 * time. Each frame it also fires timed events from AddTimeEvent whose second matches the truncated
 * LineTime. CutDownTime takes off penalty time or ends the game after too many errors. After
 * CurrentTime passes zero, the clock keeps running until it is past the longer of OverAnimTime and
 * OverAudioTime. Reset then records PassTime and clears the events and flags, which stops Update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TimeManager : MonoBehaviour
{
    static TimeManager instance;
    public static TimeManager Instance
    {
        get
        {
            // A TimeManager already active in the scene always wins. Only when none is found and
            // none is held is the prefab loaded from Resources, with the component added if the
            // prefab lacks it. A failed load logs an error and returns no instance.
            if (FindObjectOfType<TimeManager>())
            {
                instance = FindObjectOfType<TimeManager>();
            }
            if (instance == null)
            {
                GameObject timeController = Instantiate(Resources.Load<GameObject>("QingBao/Prefabs/TimeManager"));
                if (timeController)
                {
                    timeController.name = "TimeManager";
                    instance = timeController.GetComponent<TimeManager>();
                    if (instance == null)
                    {
                        instance = timeController.AddComponent<TimeManager>();
                    }
                }
                else
                {
                    Debug.LogError("时间管理器丢失!");
                }
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }
    static List<TimeEvent> timeEventList = new List<TimeEvent>();
    public static List<TimeEvent> TimeEventList
    {
        get
        {
            return timeEventList;
        }
        set
        {
            timeEventList = value;
        }
    }

    //计时
    static float lineTime = 0f;
    public static float LineTime
    {
        get
        {
            return lineTime;
        }
        set
        {
            lineTime = value;
        }
    }

    static float currentTime = 0f;
    public static float CurrentTime
    {
        get
        {
            return currentTime;
        }
        set
        {
            currentTime = value;
        }
    }


    //动效结束时间
    static float overAnimTime = 0;
    public static float OverAnimTime
    {
        get
        {
            return overAnimTime;
        }
        set
        {
            overAnimTime = value;
        }
    }

    //game结束时间
    static float overAudioTime = 0;
    public static float OverAudioTime
    {
        get
        {
            return overAudioTime;
        }
        set
        {
            overAudioTime = value;
        }
    }
    static float passTime = 0;
    public static float PassTime
    {
        get
        {
            return passTime;
        }
        set
        {
            passTime = value;
        }
    }
    //是否暂停
    static bool bPause = false;
    public static bool BPause
    {
        get
        {
            return bPause;
        }
        set
        {
            bPause = value;
        }
    }
    //判定倒计时是否开始
    static bool bStart = false;
    public static bool BStart
    {
        get
        {
            return bStart;
        }
        set
        {
            bStart = value;
        }
    }

    public static void SetOverAnimTime(float time)
    {
        // Keeps the largest time reported; calls with 1.5 and then 0.8 leave 1.5.
        if (time > OverAnimTime)
            OverAnimTime = time;
    }

    public static void SetOverAudioTime(float time)
    {
        if (time > OverAudioTime)
            OverAudioTime = time;
    }

    public static void SetInitTime(float time)
    {
        LineTime = time;
        CurrentTime = time;
        // A PassTime of 0 means it has not been recorded yet, so Reset and Update will fill it in.
        PassTime = 0;
    }

    //添加某个特定时间执行的委托
    public static void AddTimeEvent(float time, UnityAction<float> eventInTime)
    {
        TimeEvent timeEvent = new TimeEvent();
        timeEvent.CountDownTime = time;
        timeEvent.CurrentTimeEvent.AddListener(eventInTime);
        TimeEventList.Add(timeEvent);
    }

    //删除timeManager  事件
    public static void Reset()
    {
        if (PassTime == 0)
        {
            // Elapsed time is DelayTime minus the LineTime still left, worked out only once.
            PassTime = ThemeData.Instance.LevelData.DelayTime - LineTime;
        }
        TimeEventList.Clear();
        BStart = false;
        BPause = false;
        Time.timeScale = 1f;
        OverAnimTime = 0;
        overAudioTime = 0;
    }

    //减少指定时间
    public static void CutDownTime(int wrongClick)
    {
        // Example: with MaxErrorTime 3 and CutdownTime 5, errors one and two each take off 5
        // seconds, and the third sets the time to zero and fires GameError.
        if (wrongClick >= ThemeData.Instance.LevelData.MaxErrorTime)
        {
            CurrentTime = 0;
            BaseStage.EventAnimTrigger.Invoke(AnimTriggerType.GameError, null);
        }
        else
        {
            CurrentTime -= ThemeData.Instance.LevelData.CutdownTime;
        }
    }

    //执行定时事件
    void ExcuteEvent()
    {
        // LineTime is truncated, so an event set for 4 fires once, on the first frame LineTime is
        // between 4 and just under 5, and is then removed from the list.
        for (int i = 0; i < TimeEventList.Count; i++)
        {
            if ((int)LineTime == TimeEventList[i].CountDownTime)
            {
                // Removing the entry and stepping i back before invoking keeps the next entry from
                // being skipped.
                TimeEvent timeEvent = TimeEventList[i];
                TimeEventList.RemoveAt(i);
                i--;
                timeEvent.CurrentTimeEvent.Invoke(CurrentTime);
            }
        }
    }

    private void Update()
    {
        if (!BPause && BStart)
        {
            ExcuteEvent();
            CurrentTime -= Time.deltaTime;
            LineTime -= Time.deltaTime;
            if (CurrentTime <= 0f)
            {
                if (PassTime == 0)
                {
                    PassTime = ThemeData.Instance.LevelData.DelayTime - LineTime;
                }
                // Setting LineTime to the slightly negative CurrentTime lets events set for second
                // 0 fire, since -0.02 truncates to 0.
                LineTime = CurrentTime;
                ExcuteEvent();
                
            }
            // Example: with an animation end of 2 and an audio end of 3, Reset runs once
            // CurrentTime drops below -3.
            if (OverAnimTime > OverAudioTime)
            {
                if (CurrentTime < -OverAnimTime)
                {
                    Reset();
                }
            }
            else
            {
                if (CurrentTime < -OverAudioTime)
                {
                    Reset();
                }
            }
        }
    }
}

/// <summary>
/// Pairs a trigger second with an event that receives the CurrentTime at the moment it fires.
/// </summary>
[System.Serializable]
public class TimeEvent
{
    [SerializeField]
    float countDownTime;
    public float CountDownTime
    {
        get
        {
            return countDownTime;
        }
        set
        {
            countDownTime = value;
        }
    }

    [SerializeField]
    EventInTime currentTimeEvent = new EventInTime();
    public EventInTime CurrentTimeEvent
    {
        get
        {
            return currentTimeEvent;
        }
        set
        {
            currentTimeEvent = value;
        }
    }
}

/// <summary>
/// A concrete subclass of the generic UnityEvent, which lets Unity serialize the float event.
/// </summary>
public class EventInTime : UnityEvent<float>
{

}

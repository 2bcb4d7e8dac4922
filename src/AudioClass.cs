using System;
using UnityEngine;

/// <summary>
/// 音效类
/// </summary>
[Serializable]
public class AudioClass
{
    /// <summary>
    /// 动画前需要等待的时间
    /// </summary>
    [SerializeField]
    private float iAudioWaitTime;

    /// <summary>
    /// 动画前需要等待的时间
    /// </summary>
    public float IAudioWaitTime
    {
        get { return iAudioWaitTime; }
        set { iAudioWaitTime = value; }
    }

    /// <summary>
    /// 动画是否循环播放
    /// </summary>
    [SerializeField]
    private bool loop;

    /// <summary>
    /// 动画是否循环播放
    /// </summary>
    public bool Loop
    {
        get { return loop; }
        set { loop = value; }
    }

    /// <summary>
    /// 动画类型
    /// 播放音乐需要的条件   动画名字
    /// </summary>
    [SerializeField]
    private AnimTriggerType iAnimTriggerEventType;

    /// <summary>
    /// 动画类型
    /// </summary>
    public AnimTriggerType IAnimTriggerEventType
    {
        get { return iAnimTriggerEventType; }
        set { iAnimTriggerEventType = value; }
    }
    
    /// <summary>
    /// 音效类型
    /// 特点：动画动画开始 音效播放 。结束关闭
    /// 策划技术标号
    /// </summary>
    [SerializeField]
    private int iAudioObjIndex = -1;

    /// <summary>
    /// 音效类型
    /// Tag 音效标识 
    /// 特点：动画动画开始 音效播放 。结束关闭
    /// </summary>
    public int IAudioObjIndex
    {
        get { return iAudioObjIndex; }
        set { iAudioObjIndex = value; }
    }
}

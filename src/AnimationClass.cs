/*
 * Serializable settings for one UI animation. Unity saves each private [SerializeField] field, and
 * a public property reads and writes it with no checks. The settings cover wait and run times,
 * loop and display flags, the trigger, special-effect, frame and UI type selectors, frame speed,
 * frame-editor entries with an index, and begin and end position and angle vectors. The four
 * EVector3 properties create an empty instance when their field is null, so reading them never
 * yields null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动画类
/// </summary>
[Serializable]
public class AnimationClass
{
    /// <summary>
    /// 动画前需要等待的时间
    /// </summary>
    [SerializeField]
    private float iAnimWaitTime;

    /// <summary>
    /// 动画前需要等待的时间
    /// </summary>
    public float IAnimWaitTime
    {
        get { return iAnimWaitTime; }
        set { iAnimWaitTime = value; }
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
    /// Defaults to true, so a new entry is displayed at animation start unless this is cleared.
    /// </summary>
    [SerializeField]
    private bool bIsDisplay = true;

    /// <summary>
    /// 是否在动画开始时需要显示动画
    /// </summary>
    public bool BIsDisplay
    {
        get { return bIsDisplay; }
        set { bIsDisplay = value; }
    }
    /// <summary>
    /// 动画类型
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
    /// 动画特效类型
    /// </summary>
    [SerializeField]
    private AnimSpecialType animSpecialType;

    /// <summary>
    /// 动画特效类型
    /// </summary>
    public AnimSpecialType AnimSpecialType
    {
        get { return animSpecialType; }
        set { animSpecialType = value; }
    }

    /// <summary>
    /// 动画类型
    /// </summary>
    [SerializeField]
    private AnimFrameType animFrameType;

    /// <summary>
    /// 动画类型
    /// </summary>
    public AnimFrameType AnimFrameType
    {
        get { return animFrameType; }
        set { animFrameType = value; }
    }

    /// <summary>
    /// 动画播放速度
    /// </summary>
    [SerializeField]
    private float animFrameSpeed = 10f;

    /// <summary>
    /// 动画播放速度
    /// </summary>
    public float AnimFrameSpeed
    {
        get { return animFrameSpeed; }
        set { animFrameSpeed = value; }
    }

    /// <summary>
    /// 帧动画列表 用于帧动画Editor
    /// </summary>
    [SerializeField]
    private List<FrameEditorUIItemInfo> frameEditorUIItemInfoList = new List<FrameEditorUIItemInfo>();

    /// <summary>
    /// 帧动画列表 用于帧动画Editor
    /// </summary>
    public List<FrameEditorUIItemInfo> FrameEditorUIItemInfoList
    {
        // The getter returns the stored reference even if it is null. Unlike the EVector3
        // properties below, nothing creates a new list here.
        get { return frameEditorUIItemInfoList; }
        set { frameEditorUIItemInfoList = value; }
    }

    /// <summary>
    /// Nothing here checks this index against FrameEditorUIItemInfoList. Keeping it within 0 to
    /// Count-1 is up to whoever sets it.
    /// </summary>
    [SerializeField]
    private int frameEditorDataIndex;

    public int FrameEditorDataIndex
    {
        get { return frameEditorDataIndex; }
        set { frameEditorDataIndex = value; }
    }
    /// <summary>
    /// UI动画类型
    /// </summary>
    [SerializeField]
    private UIAnimationType uiAnimationType;

    /// <summary>
    /// UI动画类型
    /// </summary>
    public UIAnimationType UiAnimationType
    {
        get { return uiAnimationType; }
        set { uiAnimationType = value; }
    }

    /// <summary>
    /// Starts at 1 and is stored as given, so zero and negative values are kept.
    /// </summary>
    [SerializeField]
    private float iAnimTime = 1f;

    public float IAnimTime
    {
        get { return iAnimTime; }
        set { iAnimTime = value; }
    }

    //起始- 位移动画
    [SerializeField]
    private EVector3 eVBeginPos;

    public EVector3 EVBeginPos
    {
        get
        {
            // A null field, whether Unity left it empty or the setter stored null, is replaced by
            // a fresh EVector3 on first read. Later reads return that same instance.
            if (eVBeginPos == null)
            {
                eVBeginPos = new EVector3();
            }
            return eVBeginPos;
        }
        // Storing null is allowed. The next read then creates a new empty EVector3.
        set { eVBeginPos = value; }
    }

    //终点- 位移动画
    [SerializeField]
    private EVector3 eVEndPos;

    public EVector3 EVEndPos
    {
        get
        {
            // Same null-to-new-instance rule as EVBeginPos. EVBeginAngel and EVEndAngel below
            // follow it as well.
            if (eVEndPos == null)
            {
                eVEndPos = new EVector3();
            }
            return eVEndPos;
        }
        set { eVEndPos = value; }
    }

    //起始- （比例[0-1])
    [SerializeField]
    private EVector3 eVBeginAngel;

    public EVector3 EVBeginAngel
    {
        get
        {
            if (eVBeginAngel == null)
            {
                eVBeginAngel = new EVector3();
            }
            return eVBeginAngel;
        }
        set { eVBeginAngel = value; }
    }

    //终点- (比例[0-1])
    [SerializeField]
    private EVector3 eVEndAngel;

    public EVector3 EVEndAngel
    {
        get
        {
            if (eVEndAngel == null)
            {
                eVEndAngel = new EVector3();
            }
            return eVEndAngel;
        }
        set { eVEndAngel = value; }
    }
}

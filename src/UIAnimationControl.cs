/*
 * Drives one UI animation on a RectTransform. It either runs a DOTween tween (anchored move,
 * scale, or a local Y rotation to 360 degrees) or swaps textures frame by frame on a RawImage. An
 * Init overload sets the type, target and parameters. Play raises Begin and starts the tween, but
 * for frame types it only sets IsPlaying, so that AnimUpdate, called by the owner each frame,
 * steps the frames. Finished tweens and non-looping frame runs go through AnimationFinsh, which
 * raises End or, for looping tweens, resets the transform from VecSelf and restarts.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UIAnimationControl
{
    /*----------------- 动画播放*/
    [SerializeField] private RawImage imageSource;

    /*----------------- 动画播放*/
    private int mCurFrame;
    /// <summary>
    /// Seconds gathered toward the next frame step. It is set back to 0 at every step.
    /// </summary>
    private float mDelta;
    /// <summary>
    /// Seconds of frame playback, counted only when iAnimTime is positive and reset when it passes
    /// iAnimTime.
    /// </summary>
    private float ftotalDelta;
    [HideInInspector, SerializeField] private bool isPlaying; //是否正处于播放状态    
    [SerializeField] private bool loop; //循环播放动画
    /// <summary>
    /// Start position or scale written back to the transform before each looped tween restart.
    /// UIAnimationManager.Init fills it in.
    /// </summary>
    [HideInInspector, SerializeField] private Vector3 vecSelf;

    [SerializeField]
    private List<Texture2D> spriteFrames; //动画帧图片
    [SerializeField] public UIAnimationType uIAnimationType;
    [HideInInspector, SerializeField] public AnimSpecialType animSpecialType;

    /**动画移动目标点*/
    [SerializeField] public Vector3 vEndPos;

    /**动画移动目标比例*/
    [SerializeField] public Vector3 vEndScale;

    /**角度缩放目标*/
    [SerializeField] public Vector3 vEndAngel;

    /**动画播放速度*/
    [SerializeField] public float animSpeed = 0.3f;

    /**动画播放时间*/
    [SerializeField] private float iAnimTime;

    /// <summary>
    /// Play(float) and Pause() do nothing while this is null.
    /// </summary>
    [SerializeField] private RectTransform tran;
    [HideInInspector, SerializeField] private bool foward = true; //动画方向： 正向播放 or 逆向播放
    /// <summary>
    /// Receives Begin from Play, and End from finished or cut-off animations. Dispose removes every
    /// listener.
    /// </summary>
    [SerializeField] private UIAnimEvent onUIAnimPlaying = new UIAnimEvent();

    /*------ Get Set --------*/
    public float AnimSpeed
    {
        get { return animSpeed; }
        set { animSpeed = value; }
    }

    public UIAnimEvent OnUIAnimPlaying
    {
        get { return onUIAnimPlaying; }
        set { onUIAnimPlaying = value; }
    }

    /**释放*/

    public void Dispose()
    {
        OnUIAnimPlaying.RemoveAllListeners();
    }

    public int FrameCount
    {
        // Needs a non-null SpriteFrames. The third Init overload stores null when no frames are
        // passed.
        get { return SpriteFrames.Count; }
    }

    public RawImage ImageSource
    {
        get { return imageSource; }
        set { imageSource = value; }
    }

    public bool IsPlaying
    {
        get { return isPlaying; }
        set { isPlaying = value; }
    }

    public bool Foward
    {
        get { return foward; }
        set { foward = value; }
    }

    public bool Loop
    {
        get { return loop; }
        set { loop = value; }
    }

    //动画
    public List<Texture2D> SpriteFrames
    {
        get { return spriteFrames; }
        set { spriteFrames = value; }
    }


    public Vector3 VecSelf
    {
        get { return vecSelf; }
        set { vecSelf = value; }
    }

    /**初始化*/

    public void Init(UIAnimationType uIAnimationType, RectTransform objTran, Vector3 vEndScale, float iAnimTime,
        bool loop = false, bool forward = false)
    {
        // Setup for scale tweens: DOScale runs to vEndScale over iAnimTime seconds.
        this.uIAnimationType = uIAnimationType;
        this.tran = objTran;
        this.Loop = loop;
        this.iAnimTime = iAnimTime;
        this.vEndScale = vEndScale;
    }

    /**帧动画*/

    public void Init(UIAnimationType uIAnimationType, RectTransform objTran, float fAnimSpeed, RawImage image, List<Texture2D> SpriteFrames, bool forward = false, bool loop = false)
    {
        this.uIAnimationType = uIAnimationType;
        this.tran = objTran;
        this.Loop = loop;
        this.animSpeed = fAnimSpeed;
        // Values of 0 or below become 0.1, which is one frame every 10 seconds. This keeps 1f /
        // AnimSpeed in AnimUpdate finite.
        if (fAnimSpeed <= 0f)
        {
            this.animSpeed = 0.1f;
        }
        this.ImageSource = image;
        this.SpriteFrames = SpriteFrames;
    }

    /// <summary>
    /// General setup for move and rotation tweens, optionally with frames. iAnimTime is the tween
    /// duration, and for frame types it is the cutoff in AnimUpdate. fAnimSpeed is stored as
    /// passed, without the 0.1 minimum.
    /// </summary>
    public void Init(UIAnimationType uIAnimationType, RectTransform objTran, Vector3 vEndPos, Vector3 vEndAngel,
        float iAnimTime, bool loop = false, RawImage image = null, List<Texture2D> SpriteFrames = null,
        float fAnimSpeed = 0.3f, bool forward = false)
    {
        this.uIAnimationType = uIAnimationType;
        this.tran = objTran;
        this.vEndPos = vEndPos;
        this.Loop = loop;
        this.vEndAngel = vEndAngel;
        this.animSpeed = fAnimSpeed;
        this.iAnimTime = iAnimTime;
        this.ImageSource = image;
        this.SpriteFrames = SpriteFrames;
    }

    /***
     * 开始动画
     * 
     * **/

    public void Play(float f)
    {
        // Starts the configured type only once a RectTransform has been assigned.
        if (tran != null)
        {
            Play(uIAnimationType);
        }
    }

    //根据动画类型 进行动画
    public void Play(UIAnimationType uIAnimationType)
    {
        // Begin fires before the switch for every type. AnimNormol then starts nothing, so no End
        // follows from it.
        AnimationStart();
        switch (uIAnimationType)
        {
            case UIAnimationType.AnimNormol:
                break;
            case UIAnimationType.AnimMove:
            {
                // Moves anchoredPosition linearly to vEndPos over iAnimTime seconds. Completion
                // chains into AnimationFinsh.
                Tweener tweener = tran.DOAnchorPos(vEndPos, iAnimTime);
                tweener.SetEase(Ease.Linear);
                tweener.OnComplete(AnimationFinsh);
            }
                break;
            case UIAnimationType.AnimDisapper:
            {
                Tweener tween = tran.DOScale(vEndScale, iAnimTime);
                tween.OnComplete(AnimationFinsh);
            }
                break;
            case UIAnimationType.AnimFrame:
                // Frame types start nothing here. AnimUpdate steps forward while IsPlaying is
                // true.
                IsPlaying = true;
                Foward = true;
                break;
            case UIAnimationType.AnimFrameEditor:
                IsPlaying = true;
                Foward = true;
                break;
            case UIAnimationType.AnimSpecialEffect: //UI特效 - 现在以旋转为例
            {
                Tweener tween = tran.DOLocalRotate(new Vector3(0f, 360f, 0f), iAnimTime);
                tween.OnComplete(AnimationFinsh);
            }
                break;
        }
    }

    /**暂停动画*/

    public void Pause()
    {
        if (tran != null)
        {
            Pause(uIAnimationType);
        }
    }

    public void Pause(UIAnimationType uIAnimationType)
    {
        // Clearing loop makes a running tween raise End when it completes instead of restarting.
        // The tween itself keeps running.
        loop = false;
        switch (uIAnimationType)
        {
            case UIAnimationType.AnimNormol:
                break;
            case UIAnimationType.AnimMove:
                break;
            case UIAnimationType.AnimDisapper:
                break;
            case UIAnimationType.AnimFrame:
                // Frame stepping stops at the current texture. Play sets Foward back to true.
                IsPlaying = false;
                Foward = false;
                break;
            case UIAnimationType.AnimFrameEditor:
                IsPlaying = false;
                Foward = false;
                break;
        }
    }

    private void AnimationStart()
    {
        OnUIAnimPlaying.Invoke(UIAnimState.Begin);
    }

    private void AnimationFinsh()
    {
        // Without looping, End is raised whatever the type. A non-looping frame run reports its
        // end this way too.
        if (!loop)
        {
            OnUIAnimPlaying.Invoke(UIAnimState.End);
            return;
        }

        switch (uIAnimationType)
        {
            case UIAnimationType.AnimNormol:
                break;
            case UIAnimationType.AnimMove:
            {
                // The position is reset through localPosition while the tween animates
                // anchoredPosition. UIAnimationManager fills VecSelf from localPosition.
                tran.localPosition = VecSelf;
                Tweener tween = tran.DOAnchorPos(vEndPos, iAnimTime);
                tween.SetEase(Ease.Linear);
                tween.OnComplete(AnimationFinsh);
            }
                break;
            case UIAnimationType.AnimDisapper:
            {
                tran.localScale = VecSelf;
                Tweener tween = tran.DOScale(vEndScale, iAnimTime);
                tween.OnComplete(AnimationFinsh);
            }
                break;
            case UIAnimationType.AnimSpecialEffect:
            {
                // Rotation resets to identity before the same 360-degree tween restarts.
                tran.localRotation = Quaternion.Euler(Vector3.zero);
                Tweener tween =
                    tran.DOLocalRotate(new Vector3(0f, 360f, 0f), iAnimTime, RotateMode.Fast);
                tween.OnComplete(AnimationFinsh);
            }
                break;
        }
    }

    public void AnimUpdate()
    {
        if (!IsPlaying)
            return;
        // With a positive iAnimTime, frame playback stops after that many seconds even when Loop
        // is set. End is raised and frame 0 is shown.
        if (iAnimTime > 0f)
        {
            ftotalDelta += Time.deltaTime;
            if (ftotalDelta > iAnimTime)
            {
                ftotalDelta = 0f;
                mDelta = 0f;
                IsPlaying = false;
                mCurFrame = 0;
                OnUIAnimPlaying.Invoke(UIAnimState.End);
                SetSprite(mCurFrame);
                return;
            }
        }
        mDelta += Time.deltaTime;
        // Steps once more than 1/AnimSpeed seconds have gathered. For example, AnimSpeed 10 steps
        // after just over 0.1 s, and any leftover time is dropped because mDelta returns to 0.
        if (this.mDelta > 1f / this.AnimSpeed)
        {
            mDelta = 0f;
            if (Foward)
            {
                mCurFrame++;
            }
            else
            {
                mCurFrame--;
            }

            //动画已到末端的处理
            if (mCurFrame >= FrameCount)
            {
                if (Loop)
                {
                    mCurFrame = 0;
                }
                else
                {
                    IsPlaying = false;
                    mCurFrame = 0;
                    AnimationFinsh();
                    SetSprite(mCurFrame);
                    return;
                }
            }
            else if (mCurFrame < 0)
            {
                if (Loop)
                {
                    mCurFrame = FrameCount - 1;
                }
                else
                {
                    IsPlaying = false;
                    mCurFrame = 0;
                    AnimationFinsh();
                    SetSprite(mCurFrame);
                    return;
                }
            }
            SetSprite(mCurFrame);
        }
    }

    private void SetSprite(int idx)
    {
        if (ImageSource != null)
        {
            // idx must lie within SpriteFrames. Even the stop paths show frame 0, so an empty list
            // cannot be shown here.
            ImageSource.texture = SpriteFrames[idx];
        }
    }
}

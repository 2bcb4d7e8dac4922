/*
 * Serializable settings for one page animation (type, enabled flag and duration), plus the event
 * Page.DisplayAnim raises with Begin, Animing and End. PageAnimEvent is that event type, carrying
 * a PageAnimState argument.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 页面动画控制器
/// </summary>
[Serializable]
public class PageAnimControl
{
    [SerializeField]
    private PageAnimType pageAnimType;

    public PageAnimType PageAnimType
    {
        get { return pageAnimType; }
        set { pageAnimType = value; }
    }

    [SerializeField]
    private bool enabled = true;

    /// <summary>
    /// A duration in seconds, not a rate: it is used as both the tween time and the wait time.
    /// </summary>
    [SerializeField]
    private float animSpeed = 0.15f;

    /// <summary>
    /// 动画速度控制
    /// </summary>
    public float AnimSpeed
    {
        get { return animSpeed; }
        set { animSpeed = value; }
    }

    [SerializeField]
    private PageAnimEvent onPageAnimPlaying = new PageAnimEvent();

    /// <summary>
    /// 动画播放监听事件
    /// </summary>
    public PageAnimEvent OnPageAnimPlaying
    {
        get { return onPageAnimPlaying; }
        set { onPageAnimPlaying = value; }
    }

    public bool Enabled
    {
        get
        {
            return enabled;
        }

        set
        {
            enabled = value;
        }
    }

    public void Dispose()
    {
        // This also removes the listeners Page.InitPage added.
        OnPageAnimPlaying.RemoveAllListeners();
    }
}

/// <summary>
/// 页面动画监听事件
/// </summary>
public class PageAnimEvent : UnityEvent<PageAnimState>
{

}

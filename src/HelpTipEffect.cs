/*
 * Slides the page root up when the help toggle turns on and down when it turns off. Turning it on
 * also starts a timed coroutine that shakes three pointer transforms in turn: left, then right,
 * then middle. Start subscribes OnHelpClick to the toggle. OnHelpClick stops any running sequence
 * before it might start a new one, so each toggle-on replays the animation from the beginning.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

//提示特效
public class HelpTipEffect : Page
{
    [SerializeField]
    private RectTransform rt_Light;
    [SerializeField]
    private RectTransform rt_PointL;
    [SerializeField]
    private RectTransform rt_PointR;
    [SerializeField]
    private RectTransform rt_PointM;

    [SerializeField]
    private MyToggle toggle_Help;

    public override void Start()
    {
        base.Start();
        // If the toggle is unassigned, no listener is added, and the page never moves or animates.
        if (toggle_Help)
        {
            toggle_Help.onValueChanged.AddListener(OnHelpClick);
        }
    }

    void OnHelpClick(bool arg0)
    {
        if (pageRoot)
        {
            // A true toggle tweens the anchored Y to 30, and false tweens it to -150, over 0.25
            // seconds; a new call replaces the target even mid-tween.
            pageRoot.DOAnchorPosY(arg0 ? 30 : -150, 0.25f);
            // 停止所有协程
            StopAllCoroutines();
            // 如果点击了help按钮,那么就执行动画,否则就停止
            if (arg0)
            {
                // Started by name, so StopAllCoroutines above is what cancels it; shake tweens
                // already running are DOTween tweens and finish on their own.
                StartCoroutine("PlayAnim");
            }
        }
    }

    /// <summary>
    /// Runs once with no loop. The first shake starts at 1s, the second left shake at 1.5s (just as
    /// the first ends), the right shakes at 2.5s and 3.0s, and the middle shakes at 4.0s and 4.5s,
    /// so the sequence ends at 5.0s.
    /// </summary>
    IEnumerator PlayAnim()
    {
        // 等待1秒钟
        yield return new WaitForSeconds(1f);
        // 左手手指抖动
        rt_PointL.DOShakeScale(0.5f,1,10,90,true);
        // 延时0.5f秒
        yield return new WaitForSeconds(0.5f);
        // 左手手指抖动
        rt_PointL.DOShakeScale(0.5f, 1, 10, 90, true);

        yield return new WaitForSeconds(1f);
        // 右手手指抖动
        rt_PointR.DOShakeScale(0.5f, 1, 10, 90, true);
        // 延时0.5f秒
        yield return new WaitForSeconds(0.5f);
        // 右手手指抖动
        rt_PointR.DOShakeScale(0.5f, 1, 10, 90, true);

        yield return new WaitForSeconds(1f);
        // 中间手指抖动
        rt_PointM.DOShakeScale(0.5f, 1, 10, 90, true);
        // 延时0.5f秒
        yield return new WaitForSeconds(0.5f);
        // 中间手指抖动
        rt_PointM.DOShakeScale(0.5f, 1, 10, 90, true);
    }
}

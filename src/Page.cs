/*
 * Base class for UI pages. Awake makes sure pageRoot is set and runs InitPage, which fills missing
 * references (the CanvasGroup and the back and close buttons, found by child name). InitPage also
 * hooks the open and close animation events to this page's callbacks and syncs isDisplaying with
 * the root's active state. Each Display overload records the requested state, activates the root
 * when showing, and runs DisplayAnim as a coroutine on App.Instance. The callbacks lock input
 * while an animation plays and deactivate the root when a close finishes, and fromPage lets the
 * back button return to the page that opened this one.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 页面基类
/// </summary>
public class Page : MonoBehaviour, IPage
{
    [SerializeField]
    internal RectTransform pageRoot;
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private PageIdentify identify;

    [SerializeField]
    private bool isDisplaying;
    internal WwwText WwwRequest
    {
        get { return wwwRequest; }
        set { wwwRequest = value; }
    }
    public bool IsDisplaying
    {
        get { return isDisplaying; }
    }

    [SerializeField]
    private bool useUpdate;

    public bool UseUpdate
    {
        get { return useUpdate; }
        set { useUpdate = value; }
    }

    [SerializeField]
    private Page fromPage;

    [SerializeField]
    private Page nextPage;

    [SerializeField]
    private PageAnimControl openAnimControl = new PageAnimControl();

    [SerializeField]
    private PageAnimControl closeAnimControl = new PageAnimControl();

    [SerializeField]
    private Button button_Back;

    [SerializeField]
    private Button button_Close;

    [SerializeField]
    private UnityEvent onInitPageEnd = new UnityEvent();//初始化函数执行完毕监听函数

    [SerializeField]
    private WwwText wwwRequest = new WwwText();

    public virtual void Awake()
    {
        if (!pageRoot)
        {
            pageRoot = GetComponent<RectTransform>();
        }
        // Display calls Awake again while pageRoot is missing, which reruns InitPage.
        InitPage();
    }

    public virtual void Start()
    {
        if (button_Back) { button_Back.onClick.AddListener(OnButtonBack_Click); }
        if (button_Close) { button_Close.onClick.AddListener(OnButtonClose_Click); }
    }

    public virtual void InitPage()
    {
        if (!canvasGroup)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }

        // canvasGroup must exist because the animation callbacks write its interactable flag
        // without a null check.
        if (!canvasGroup)
        {
            canvasGroup = pageRoot.gameObject.AddComponent<CanvasGroup>();
        }

        if (!button_Back)
        {
            button_Back = pageRoot.GetChildComponent<Button>("Button_Back");
        }

        if (!button_Close)
        {
            button_Close = pageRoot.GetChildComponent<Button>("Button_Close");
        }

        openAnimControl.OnPageAnimPlaying.AddListener(OnPageOpenAnim);
        closeAnimControl.OnPageAnimPlaying.AddListener(OnPageCloseAnim);

        // Listeners run before the visibility sync below, so they see isDisplaying as it was last
        // serialized or set.
        onInitPageEnd.Invoke();

        if (pageRoot)
        {
            // The assignment inside the call stores activeInHierarchy and reapplies it. For
            // example, a page under an inactive parent gets isDisplaying false and has its own
            // root deactivated as well.
            pageRoot.gameObject.SetActive(isDisplaying = pageRoot.gameObject.activeInHierarchy);
        }
    }

    public virtual void Display(bool state, Page fromPage = null)
    {
        // Overwritten even with null, so showing a page this way without a source clears its back
        // target.
        this.fromPage = fromPage;
        if (!pageRoot)
        {
            Awake();
        }

        if (pageRoot)
        {
            isDisplaying = state;
            if (isDisplaying)
            {
                pageRoot.SetGameObjectActive(isDisplaying);
                // Runs on App.Instance so the coroutine does not depend on this page's own
                // GameObject being active.
                App.Instance.StartCoroutine(DisplayAnim(openAnimControl));
            }
            else
            {
                // The root stays active until the close animation's End callback turns it off.
                App.Instance.StartCoroutine(DisplayAnim(closeAnimControl));
            }
        }
        else
        {
            Debug.Log("页面丢失!");
        }
    }

    /// <summary>
    /// Unlike the overload above, this one leaves fromPage as it is.
    /// </summary>
    public virtual void Display(bool state)
    {
        if (!pageRoot)
        {
            Awake();
        }

        if (pageRoot)
        {
            isDisplaying = state;
            if (isDisplaying)
            {
                pageRoot.SetGameObjectActive(isDisplaying);
                App.Instance.StartCoroutine(DisplayAnim(openAnimControl));
            }
            else
            {
                App.Instance.StartCoroutine(DisplayAnim(closeAnimControl));
            }
        }
        else
        {
            Debug.Log("页面丢失!");
        }
    }

    public virtual void Display(bool state, Transform parent)
    {
        if (!pageRoot)
        {
            Awake();
        }

        if (pageRoot)
        {
            isDisplaying = state;
            if (isDisplaying)
            {
                // Reparented before activation so the page appears under the new parent.
                pageRoot.SetParent(parent);
                pageRoot.SetGameObjectActive(isDisplaying);
                App.Instance.StartCoroutine(DisplayAnim(openAnimControl));
            }
            else
            {
                App.Instance.StartCoroutine(DisplayAnim(closeAnimControl));
            }
        }
        else
        {
            Debug.Log("页面丢失!");
        }
    }

    #region 显示动画处理

    /// <summary>
    /// 动画处理
    /// </summary>
    /// <param name="pac"></param>
    /// <returns></returns>
    private IEnumerator DisplayAnim(PageAnimControl pac)
    {
        // Begin and End are always raised, and Animing only when the control is enabled; when it
        // is disabled, Begin and End fire in the same frame.
        pac.OnPageAnimPlaying.Invoke(PageAnimState.Begin);

        if (pac.Enabled)
        {
            pac.OnPageAnimPlaying.Invoke(PageAnimState.Animing);
            switch (pac.PageAnimType)
            {
                case PageAnimType.MaxToMin:
                    {
                        break;
                    }
                case PageAnimType.MinToMax:
                    {
                        yield return App.Instance.StartCoroutine(PlayPageMinToMaxAnim(pac));
                        break;
                    }
            }
            yield return null;
        }
        pac.OnPageAnimPlaying.Invoke(PageAnimState.End);
    }

    private IEnumerator PlayPageMinToMaxAnim(PageAnimControl pac)
    {
        // Display sets isDisplaying before starting the coroutine, so the direction follows the
        // request: showing scales from 0 to 1 and hiding from 1 to 0, both over AnimSpeed seconds
        // (0.15 by default).
        if (IsDisplaying)
        {
            pageRoot.localScale = Vector3.zero;
            pageRoot.DOScale(1, pac.AnimSpeed);
        }
        else
        {
            pageRoot.localScale = Vector3.one;
            pageRoot.DOScale(0, pac.AnimSpeed);
        }
        yield return new WaitForSeconds(pac.AnimSpeed);
    }

    /// <summary>
    /// 打开页面的动画回调
    /// </summary>
    /// <param name="arg0"></param>
    public virtual void OnPageOpenAnim(PageAnimState arg0)
    {
        if (arg0 == PageAnimState.Begin)
        {
            // Input stays locked from Begin to End of the opening animation.
            canvasGroup.interactable = false;
        }
        if (arg0 == PageAnimState.End)
        {
            canvasGroup.interactable = true;
        }
    }

    /// <summary>
    /// 关闭页面的动画回调
    /// </summary>
    /// <param name="arg0"></param>
    public virtual void OnPageCloseAnim(PageAnimState arg0)
    {
        if (arg0 == PageAnimState.Begin)
        {
            canvasGroup.interactable = false;
        }
        if (arg0 == PageAnimState.End)
        {
            // Uses the current flag, so if Display(true) was called during the close, the root
            // stays active.
            pageRoot.SetGameObjectActive(isDisplaying);
        }
    }
    #endregion

    public virtual void Display(Page page)
    {
        fromPage = page;
        Display(true);
    }

    public virtual void Pause(bool pause)
    {
        if (canvasGroup)
        {
            // The argument is copied as is into interactable.
            canvasGroup.interactable = pause;
        }
    }

    void FixedUpdate()
    {
        if (UseUpdate)
        {
            // Called at the fixed timestep with the time since startup, only when UseUpdate is
            // set.
            UpdatePage(Time.time);
        }
    }

    public virtual void UpdatePage(float time)
    {

    }

    public virtual void BackToUpPage()
    {
        if (fromPage)
        {
            Display(false);
            // Display(Page) makes this page the previous page's fromPage, so going back from there
            // returns here. Nothing happens when fromPage is unset.
            fromPage.Display(this);
        }
    }

    public virtual void GoToNextPage()
    {

    }

    public virtual void OnButtonBack_Click()
    {
        BackToUpPage();
    }

    public virtual void OnButtonClose_Click()
    {
        Display(false);
    }

    public PageIdentify GetPage()
    {
        return identify;
    }

    public void Dispose()
    {
        // Removes the callbacks InitPage attached and destroys the page object at once; the Page
        // must not be used afterwards.
        openAnimControl.Dispose();
        closeAnimControl.Dispose();
        onInitPageEnd.RemoveAllListeners();
        WwwRequest.Dispose();
        if (this.gameObject)
        {
            DestroyImmediate(this.gameObject);
        }
    }
}

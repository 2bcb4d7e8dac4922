/*
 * Drives a clickable choice card and an optional flip to a back face. Init wires the content
 * image's Button to EventOnClick when the element is an option result. In FanZhuan mode it
 * disables that button, creates a back-side image and starts a coroutine that waits for
 * TimeManager to start, then for the configured time, then shrinks the front on X and grows the
 * back. The button is re-enabled after the flip. A click disables it again, fires the click
 * animation and audio, and reports the choice on BaseStage.EventOnChoice. With BResetOption the
 * card is also registered in BaseStage.CardObjectList.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ClickEduObjectControll : EduObjectControll
{
    Transform imageTrans;
    GameObject fanzhuanObject;
    /// <summary>
    /// Total flip duration; each half, front shrink and back grow, takes half of it, 0.3 s.
    /// </summary>
    float iAnimTime = 0.6f;

    /// <summary>
    /// Seconds the front stays visible after the timer starts; the default of 8 is also used when
    /// the level's value is under 1.5.
    /// </summary>
    float waitTimeForFanzhuan = 8;

    public override void Init(UIElementObject uiObject)
    {
        base.Init(uiObject);

        imageTrans = transform.Find("RawImage_Content");

        if (uiObject.BOptionResult)
        {
            if (!transform.Find("RawImage_Content").gameObject.GetComponent<Button>())
            {
                transform.Find("RawImage_Content").gameObject.AddComponent<Button>().onClick.AddListener(EventOnClick);
            }
            else
            {
                // An existing Button keeps its other listeners; EventOnClick is added alongside
                // them.
                transform.Find("RawImage_Content").gameObject.GetComponent<Button>().onClick.AddListener(EventOnClick);
            }
        }

        if (ThemeData.Instance.LevelData.AnimationClass.AnimSpecialType == AnimSpecialType.FanZhuan)
        {
            // In flip mode a Button exists only when the BOptionResult branch
            // added one.
            Button contentButton = transform.Find("RawImage_Content").gameObject.GetComponent<Button>();
            if (contentButton != null)
            {
                contentButton.enabled = false;
            }

            TimeManager.SetOverAnimTime(1);

            waitTimeForFanzhuan = ThemeData.Instance.LevelData.AnimationClass.IAnimTime;
            // Example: an IAnimTime of 1 gives an 8 second wait; an IAnimTime of 3 gives 3
            // seconds.
            if (waitTimeForFanzhuan < 1.5f)
            {
                waitTimeForFanzhuan = 8;
            }

            FanZhuan();

        }

        if (ThemeData.Instance.LevelData.BResetOption)
        {
            BaseStage.CardObjectList.Add(this.transform);
        }
    }

    
    void FanZhuan()
    {
        fanzhuanObject = new GameObject("BG_FanZhuan");
        fanzhuanObject.transform.parent = transform;
        // Starts at zero X scale so the back stays invisible until the flip grows it to 1.
        fanzhuanObject.transform.localScale=new Vector3(0,1,1);
        fanzhuanObject.AddComponent<RectTransform>().anchorMin = new Vector2(0f, 0);
        fanzhuanObject.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 0f);

        fanzhuanObject.transform.localPosition = Vector2.zero;
        fanzhuanObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("CharacterTex/FanZhuan_BG");
        fanzhuanObject.GetComponent<Image>().SetNativeSize();
        fanzhuanObject.GetComponent<Image>().raycastTarget = false;
        // Copies the size of RawImage_Content under uiObject.ETransform, replacing the native size
        // set just above.
        fanzhuanObject.GetComponent<RectTransform>().sizeDelta = uiObject.ETransform.Find("RawImage_Content").GetComponent<RectTransform>().sizeDelta ;



        StartCoroutine(FanZhuanDelay());

    }
   

    System.Collections.IEnumerator FanZhuanDelay()
    {

        // Polls every 0.1 s until the stage timer starts, so the wait below counts from the start
        // of play.
        while (!TimeManager.BStart)
        {
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(waitTimeForFanzhuan);
        //如果是翻转，动画结束翻转背面

        var tweener = imageTrans.DOScaleX(0, iAnimTime/2);
        // The back grows only after the front has finished shrinking, so the two halves run one
        // after the other.
        tweener.OnComplete(() =>
        {

            fanzhuanObject.transform.DOScaleX(1, iAnimTime/2);

        });


        // After the full flip time the front's scale is restored; the back, added as the last
        // child, is drawn over it.
        yield return new WaitForSeconds(iAnimTime);

        imageTrans.localScale = Vector3.one;
        Button contentButton = transform.Find("RawImage_Content").gameObject.GetComponent<Button>();
        if (contentButton != null)
        {
            contentButton.enabled = true;
        }
    }

    void EventOnClick()
    {
        // Disabling the button blocks repeat clicks on the same card.
        transform.Find("RawImage_Content").gameObject.GetComponent<Button>().enabled = false;
        UIAnimationTrigger(AnimTriggerType.GameClick, uiObject);
        UIAudioTrigger(AnimTriggerType.GameClick, uiObject);

        BaseStage.EventOnChoice.Invoke(uiObject);
        
        
    }
}

/*
 * Init keeps the element and subscribes to the stage's trigger event. Each trigger passes a filter
 * and then two separate checks, one for animation and one for sound. Each check starts a coroutine
 * that waits its own delay before acting. OnDestroy removes the listener. Sounds are not loaded
 * here: the sound element found by index in the theme's VideoObjectList has its AudioSource
 * played.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// An element's part in a level: it plays the element's animation and sound when their trigger
/// comes, after their wait time. A game trigger (begin, end, right, error) reaches every element,
/// a click trigger only the element it is about.
/// </summary>
public class EduObjectControll : MonoBehaviour
{
    protected UIElementObject uiObject;
    public bool bChoice;

    public virtual void Init(UIElementObject uiObject)
    {
        this.uiObject = uiObject;
        BaseStage.EventAnimTrigger.AddListener(OnStageTrigger);
    }

    void OnDestroy()
    {
        BaseStage.EventAnimTrigger.RemoveListener(OnStageTrigger);
    }

    private void OnStageTrigger(AnimTriggerType type, EObject eo)
    {
        // This relies on the enum's order. Values from GameClick upward are click triggers and
        // pass only for their own element, while lower values pass for every element.
        if (type >= AnimTriggerType.GameClick && eo != uiObject)
        {
            return;
        }
        UIAnimationTrigger(type, uiObject);
        UIAudioTrigger(type, uiObject);
    }

    public void UIAnimationTrigger(AnimTriggerType type, UIElementObject ui)
    {
        // The trigger must equal the element's chosen one, so each trigger starts at most one
        // animation coroutine per element.
        if (ui != null && ui.BEnaleAnim && ui.AnimationClass.IAnimTriggerEventType == type)
        {
            StartCoroutine(PlayAnimation(ui));
        }
    }

    /// <summary>
    /// Without an element, the sound is this object's own (a sound element that was clicked).
    /// </summary>
    public void UIAudioTrigger(AnimTriggerType type, UIElementObject ui)
    {
        if (ui == null)
        {
            StartCoroutine(PlayAudio(transform.GetChildComponent<AudioSource>("RawImage_Content"), 0, false));
            return;
        }
        int index = ui.AudioClass.IAudioObjIndex;
        // The index must fall inside VideoObjectList; -1, or an index one past the end, plays
        // nothing.
        if (ui.BEnaleAudio && ui.AudioClass.IAnimTriggerEventType == type && index >= 0 && index < ThemeData.Instance.ThemeResources.VideoObjectList.Count)
        {
            AudioSource source = ThemeData.Instance.ThemeResources.VideoObjectList[index].ETransform.GetChildComponent<AudioSource>("RawImage_Content");
            StartCoroutine(PlayAudio(source, ui.AudioClass.IAudioWaitTime, ui.AudioClass.Loop));
        }
    }

    private IEnumerator PlayAnimation(UIElementObject ui)
    {
        AnimationClass anim = ui.AnimationClass;
        yield return new WaitForSeconds(anim.IAnimWaitTime);
        switch (anim.UiAnimationType)
        {
            case UIAnimationType.AnimMove:
                ui.ETransform.DOMove(anim.EVEndPos.ToVector3(), anim.IAnimTime);
                ui.ETransform.DOLocalRotate(anim.EVEndAngel.ToVector3(), anim.IAnimTime);
                break;
            case UIAnimationType.AnimDisapper:
                if (!anim.BIsDisplay)
                {
                    // The element shrinks to a hundredth of its size rather than to zero, and
                    // nothing happens when BIsDisplay is set.
                    ui.ETransform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), anim.IAnimTime);
                }
                break;
            case UIAnimationType.AnimFrame:
                // The prefab is picked by the frame type's number, for example "effect2" for value
                // 2. It is placed under the element's parent at the element's local position, so
                // it overlaps the element.
                GameObject effect = Instantiate(Resources.Load<GameObject>("ThemePrefabs/FrameEffect/effect" + (int)anim.AnimFrameType), ui.ETransform.parent);
                effect.GetComponent<RectTransform>().localPosition = ui.ETransform.localPosition;
                break;
            case UIAnimationType.AnimFrameEditor:
                // Each play adds another UIAnimationManager component to the element.
                UIAnimationManager animManager = ui.ETransform.gameObject.AddComponent<UIAnimationManager>();
                UIAnimationControl control = new UIAnimationControl();
                control.Init(anim.UiAnimationType, ui.ETransform as RectTransform, anim.AnimFrameSpeed,
                    ui.ETransform.GetComponent<UIElementObjectController>().RawImage_Content,
                    anim.FrameEditorUIItemInfoList.ConvertAll(frame => frame.Tex), false, anim.Loop);
                animManager.UIAnimationList.Add(control);
                animManager.Init(anim.Loop, anim.IAnimTime);
                break;
        }
    }

    private IEnumerator PlayAudio(AudioSource source, float wait, bool loop)
    {
        yield return new WaitForSeconds(wait);
        // When no AudioSource was found, the wait still passes and nothing plays.
        if (source != null)
        {
            source.loop = loop;
            source.Play();
        }
    }
}

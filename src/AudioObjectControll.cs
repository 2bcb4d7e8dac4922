/*
 * Makes the content image of an audio element clickable by adding a Button only when none exists,
 * and plays the element's click-triggered audio when it is pressed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AudioObjectControll : EduObjectControll
{
    public override void Init(UIElementObject uiObject)
    {
        base.Init(uiObject);
        //音频组件
        if (!transform.Find("RawImage_Content").gameObject.GetComponent<Button>())
        {
            transform.Find("RawImage_Content").gameObject.AddComponent<Button>().onClick.AddListener(EventOnClick);
        }
    }

    void EventOnClick()
    {
        UIAudioTrigger(AnimTriggerType.GameClick, null);
    }
}

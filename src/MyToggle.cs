/*
 * A toggle-like selectable that flips its state on each pointer click. It keeps an optional check
 * image, and, when hideBackGround is set, its target graphic, in step with that state. The IsOn
 * setter always raises onValueChanged, even when the value does not change. Init applies the same
 * visuals without raising it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class MyToggle : Selectable, IPointerClickHandler
{

    [SerializeField]
    private Image image_IsOn;
    [SerializeField]
    private bool hideBackGround;
    [SerializeField]
    private bool isOn;

    public Toggle.ToggleEvent onValueChanged = new Toggle.ToggleEvent();

    public bool IsOn
    {
        get
        {
            return isOn;
        }

        set
        {
            isOn = value;
            if (image_IsOn)
            {
                image_IsOn.enabled = isOn;
            }
            if (hideBackGround)
            {
                // When hideBackGround is set, targetGraphic must be assigned, because it is used
                // here without a check.
                targetGraphic.enabled = !isOn;
            }
            onValueChanged.Invoke(isOn);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        IsOn = !IsOn;
    }

    /// <summary>  
    /// 初始化开关状态  
    /// 只设定状态，不回调动作  
    /// </summary>  
    /// <param name="v"></param>  
    internal void Init(bool v)
    {
        // Writes the field directly rather than through IsOn, so no listener is notified.
        isOn = v;

        if (image_IsOn)
        {
            image_IsOn.enabled = isOn;
        }
        if (hideBackGround)
        {
            targetGraphic.enabled = !isOn;
        }
    }
}

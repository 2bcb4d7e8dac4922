/*
 * Turns one slider into a light rotation and a display number, scaling the slider value linearly
 * across two separate ranges.
 */
using UnityEngine;
using UnityEngine.UI;

public class SunSet : MonoBehaviour
{
    [SerializeField]
    private bool time;
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private Text text_Value;

    [SerializeField]
    private Vector2 range_Angle;
    [SerializeField]
    private Vector2 range_Display;


    [SerializeField]
    private Vector3 dir;

    [SerializeField]
    private string danwei=string.Empty;

    private void Start()
    {
        slider.onValueChanged.AddListener(OnValueChanged);
    }

    private void OnValueChanged(float arg0)
    {
        //角度显示
        float value = Mathf.Abs(range_Angle.y - range_Angle.x);
        // Mathf.Abs makes the span positive, and the start is always range_Angle.x. For example,
        // range (10, 70) with slider 0.5 gives 0.5*60+10 = 40; with dir (1,0,0) that becomes
        // Euler(40,0,0).
        float value2 = slider.value * value + range_Angle.x;
        Vector3 dir2= dir * value2;
        // The time flag selects which transform turns: the light root when set, the lightC
        // transform otherwise.
        if (time)
        {
            LightInit.Instance.lightRoot.localRotation = Quaternion.Euler(dir2);
        }
        else
        {
            LightInit.Instance.lightC.transform.localRotation = Quaternion.Euler(dir2);
        }

        //文字显示
        float value3 = Mathf.Abs(range_Display.y - range_Display.x);
        float value4 = slider.value * value3 + range_Display.x;
        // The "f0" format rounds to a whole number before the danwei suffix is appended, e.g. 12.6
        // shows as 13.
        text_Value.text = value4.ToString("f0") + danwei;
    }
}

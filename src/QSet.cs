/*
 * Copies the slider's value into the text label, followed by a fixed suffix, each time the slider
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class QSet : MonoBehaviour
{
    [SerializeField]
    private Slider slider;
    [SerializeField]
    private Text text_V;

    private void Start()
    {
        slider.onValueChanged.AddListener(OnValueChanged);
    }

    private void OnValueChanged(float arg0)
    {
        text_V.text = arg0.ToString() + "级";
    }
}

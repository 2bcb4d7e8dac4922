/*
 * Edits the selected light object's LightData and beam settings. Init stores the selection, and
 * the property setter moves the OnDataChanged listener onto it so the controls follow later
 * changes. Init then fills or resets the controls, shows the page and leaves the controls locked
 * through EnableUI(false). Each control handler writes into the selected object and calls Update
 * then UpdateEnd. InitPage must run before Init, since it resolves the controls and sets the
 * slider ranges.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LightPage : Page
{
    [SerializeField]
    private LightObject currentSelectObject;
    /// <summary>
    /// The setter removes the listener from the old object before adding it to the new one, so only
    /// the current selection refreshes the page. Assigning the same object removes the listener,
    /// then adds it back.
    /// </summary>
    public LightObject CurrentSelectObject
    {
        get
        {
            return currentSelectObject;
        }
        set
        {
            if(currentSelectObject != null)
            {
                currentSelectObject.OnDataChanged.RemoveListener(OnEObjectValueChanged);
            }
            if(value != null)
            {
                value.OnDataChanged.AddListener(OnEObjectValueChanged);
            }
            currentSelectObject = value;
        }
    }

    [Space(2f)]
    [Header("[以下为灯光数据]")]
    [SerializeField]
    private Dropdown dropdown_LightType;
    [SerializeField]
    private Slider slider_Range;
    [SerializeField]
    private Text text_Range;
    [SerializeField]
    private Slider slider_SpotAngle;
    [SerializeField]
    private Text text_SpotAngle;
    [SerializeField]
    private Slider slider_Intensity;
    [SerializeField]
    private Text text_Intensity;
    [SerializeField]
    private Button button_Color;
    [SerializeField]
    private Image image_Color;
    [SerializeField]
    private Dropdown dropdown_BeamType;

    /// <summary>
    /// Requires a non-null selection. Light types other than Spot and Point leave the type dropdown
    /// as it was. Setting a slider's value invokes its onValueChanged when the value changes, so
    /// the handlers write the clamped value back. For example, a Range of 30 on the 1–25 slider
    /// becomes 25.
    /// </summary>
    private void OnEObjectValueChanged()
    {
        if(CurrentSelectObject.LightData.LightingType == UnityEngine.LightType.Spot)
        {
            dropdown_LightType.value = 0;
        }
        else if(CurrentSelectObject.LightData.LightingType == UnityEngine.LightType.Point)
        {
            dropdown_LightType.value = 1;
        }
        slider_Range.value = CurrentSelectObject.LightData.Range;
        // The labels are refreshed only here, with one decimal and a metre or degree suffix. A
        // range of 7.46 shows as "7.5米".
        text_Range.text = CurrentSelectObject.LightData.Range.ToString("f1") + "米";
        slider_SpotAngle.value = CurrentSelectObject.LightData.SpotAngle;
        text_SpotAngle.text = CurrentSelectObject.LightData.SpotAngle.ToString("f1") + "度";
        slider_Intensity.value = CurrentSelectObject.LightData.Intensity;
        text_Intensity.text = CurrentSelectObject.LightData.Intensity.ToString("f1");
        image_Color.color = CurrentSelectObject.LightData.Color.ToColor();
        dropdown_BeamType.value = (int)CurrentSelectObject.BeamType;
    }

    /// <summary>
    /// Controls are always looked up by child name, replacing any Inspector references. Intensity
    /// sets only a maximum and keeps the slider's existing minimum.
    /// </summary>
    public override void InitPage()
    {
        base.InitPage();
        dropdown_LightType = pageRoot.GetChildComponent<Dropdown>("Dropdown_LightType");
        slider_Range = pageRoot.GetChildComponent<Slider>("Slider_Range");
        slider_SpotAngle = pageRoot.GetChildComponent<Slider>("Slider_SpotAngle");
        slider_Intensity = pageRoot.GetChildComponent<Slider>("Slider_Intensity");
        text_Range = pageRoot.GetChildComponent<Text>("Label_Range");
        text_SpotAngle = pageRoot.GetChildComponent<Text>("Label_SpotAngle");
        text_Intensity = pageRoot.GetChildComponent<Text>("Label_Intensity");
        button_Color = pageRoot.GetChildComponent<Button>("Button_Color");
        image_Color = pageRoot.GetChildComponent<Image>("Image_Color");
        dropdown_BeamType = pageRoot.GetChildComponent<Dropdown>("Dropdown_BeamType");

        dropdown_LightType.onValueChanged.AddListener(OnLightTypeChanged);
        slider_Range.minValue = 1;
        slider_Range.maxValue = 25;
        slider_Range.onValueChanged.AddListener(OnRangeChanged);
        slider_SpotAngle.minValue = 10;
        slider_SpotAngle.maxValue = 60;
        slider_SpotAngle.onValueChanged.AddListener(OnAngleChanged);
        slider_Intensity.maxValue = 10;
        slider_Intensity.onValueChanged.AddListener(OnIntensityChanged);
        button_Color.onClick.AddListener(ShowColorPanel);
        dropdown_BeamType.onValueChanged.AddListener(OnBeamTypeChanged);
    }

    public void Init(EObject eobject)
    {
        // The cast accepts null. A non-null EObject that is not a LightObject throws
        // InvalidCastException.
        CurrentSelectObject = (LightObject)eobject;
        if (CurrentSelectObject != null)
        {
            OnEObjectValueChanged();
        }
        else
        {
            // With no selection the controls are reset. The sliders clamp the zeros to their
            // minimums, so range shows 1 and angle shows 10. The handlers do nothing because the
            // selection is null.
            dropdown_LightType.value = 0;
            slider_Range.value = 0;
            slider_SpotAngle.value = 0;
            slider_Intensity.value = 0;
            dropdown_BeamType.value = 0;
            image_Color.color = Color.white;
        }
        this.Display(true);
        // Controls stay non-interactable after Init until EnableUI(true) is called. The light-type
        // dropdown is not among the controls EnableUI toggles.
        EnableUI(false);
    }

    public override void Display(bool state)
    {
        base.Display(state);
        if (state && CurrentSelectObject != null)
        {
            // The spot-angle and beam rows (the controls' parents) are shown only for Spot lights.
            // Their visibility is recalculated only when Display(true) runs.
            slider_SpotAngle.transform.parent.SetGameObjectActive(CurrentSelectObject.LightData.LightingType == UnityEngine.LightType.Spot);
            dropdown_BeamType.transform.parent.SetGameObjectActive(CurrentSelectObject.LightData.LightingType == UnityEngine.LightType.Spot);
        }
    }

    private void OnLightTypeChanged(int arg0)
    {
        if (CurrentSelectObject != null)
        {
            // Slot 0 is Spot and slot 1 is Point, matching OnEObjectValueChanged. Any other slot
            // keeps the type but still runs Update.
            if (arg0 == 0)
            {
                CurrentSelectObject.LightData.LightingType = UnityEngine.LightType.Spot;
            }
            if (arg0 == 1)
            {
                CurrentSelectObject.LightData.LightingType = UnityEngine.LightType.Point;
            }
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    private void OnRangeChanged(float arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.LightData.Range = arg0;
            // The beam length follows the light range one to one.
            CurrentSelectObject.BeamSettingsData.Length = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    private void OnAngleChanged(float arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.LightData.SpotAngle = arg0;
            // The beam's bottom radius comes from the angle. An angle of 60 gives about 5.45, and
            // 10 gives about 0.91.
            CurrentSelectObject.BeamSettingsData.RadiusBottom = arg0 / 11f;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    private void OnIntensityChanged(float arg0)
    {
        if (CurrentSelectObject != null)
        {
            CurrentSelectObject.LightData.Intensity = arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    private void ShowColorPanel()
    {
        // Opens the picker anchored at the color button, starting from the light's current color.
        // The chosen color arrives in OnColorSelectEnd.
        ColorPanel.Display(CurrentSelectObject.LightData.Color, button_Color.GetComponent<RectTransform>(), OnColorSelectEnd);
    }

    private void OnColorSelectEnd(Color arg0)
    {
        if (CurrentSelectObject != null)
        {
            // The picked color is copied into the existing color object. The swatch image is not
            // set in this handler.
            CurrentSelectObject.LightData.Color.CopyValue(arg0);
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    private void OnBeamTypeChanged(int arg0)
    {
        if (CurrentSelectObject != null)
        {
            // The dropdown slot is cast directly to LightBeamType, so the option order must match
            // the enum order.
            CurrentSelectObject.BeamType = (LightBeamType)arg0;
            CurrentSelectObject.Update();
            CurrentSelectObject.UpdateEnd();
        }
    }

    public void EnableUI(bool interactable)
    {
        slider_Range.interactable = interactable;
        slider_SpotAngle.interactable = interactable;
        slider_Intensity.interactable = interactable;
        button_Color.interactable = interactable;
        dropdown_BeamType.interactable = interactable;
    }
}

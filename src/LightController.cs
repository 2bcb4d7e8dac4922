/*
 * Drives a light prefab from a LightObject. InitController finds child parts by name when they are
 * not assigned, copies LightData onto the Light and the bulb material, creates or replaces the
 * beam mesh to match BeamType and its settings, and shows or disables the flare. Start runs it
 * once and subscribes, so every finished data change runs it again. Update swings the arm and head
 * back and forth within the spot light angle ranges each frame, while the animation type is Spray
 * and its settings are enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class LightController : EBaseController<LightObject>, IEController
{
    [SerializeField]
    private new Light lightComponent;

	[SerializeField]
	private MeshRenderer dengPao;

    [SerializeField]
    private Transform lightArm;

    [SerializeField]
    private Transform lightHead;

	[SerializeField]
	private Transform lightBeamRoot;

	[SerializeField]
	private Lightbeam lightBeam;

	[SerializeField]
	private Transform lightFlareRoot;

	[SerializeField]
	private LightFlare lightFlare;

    public Light LightComponent
    {
        get
        {
            return lightComponent;
        }

        set
        {
            lightComponent = value;
        }
    }

    public Transform LightArm
    {
        get
        {
            return lightArm;
        }

        set
        {
            lightArm = value;
        }
    }

    public Transform LightHead
    {
        get
        {
            return lightHead;
        }

        set
        {
            lightHead = value;
        }
    }

	public Lightbeam LightBeam
	{
		get
		{
			return lightBeam;
		}

		set
		{
			lightBeam = value;
		}
	}

	public Transform LightBeamRoot
	{
		get
		{
			return lightBeamRoot;
		}

		set
		{
			lightBeamRoot = value;
		}
	}

	public Transform LightFlareRoot
	{
		get
		{
			return lightFlareRoot;
		}

		set
		{
			lightFlareRoot = value;
		}
	}

	// Use this for initialization
	public void Start () {
        InitController();
		// The first initialization runs directly; later ones come from OnDataChangedEnd.
		BaseObject.OnDataChanged.AddListener(OnEObjectValueChanged);
        BaseObject.OnDataChangedEnd.AddListener(OnEObjectValueEnd);
    }

    /// <summary>
    /// 初始化灯光组件
    /// </summary>
    public void InitController()
	{
		// Child lookups by name happen only when a field is empty, so references set in the
		// Inspector take priority.
		if (!LightComponent)
		{
			LightComponent = ExtendTools.GetChildComponent<Light>(transform, "LightComponent");
		}
		if (LightComponent) {
			LightComponent.type = BaseObject.LightData.LightingType;
			LightComponent.range = BaseObject.LightData.Range;
            LightComponent.color = BaseObject.LightData.Color.ToColor();
			LightComponent.spotAngle = BaseObject.LightData.SpotAngle;
			LightComponent.intensity = BaseObject.LightData.Intensity;
			LightComponent.shadows = BaseObject.LightData.Shadow;
		}

		if (dengPao == null) {
			dengPao = ExtendTools.GetChildComponent<MeshRenderer> (transform, "DengPao");


		}
		if (dengPao) {
			// Using material rather than sharedMaterial gives this renderer its own material
			// instance, so tinting one bulb leaves other lights unchanged.
			dengPao.material.color = BaseObject.LightData.Color.ToColor();
		}

		if (!LightArm)
		{
			LightArm = ExtendTools.GetChildComponent<Transform>(transform, "LightArm");
		}
		if (!LightHead)
		{
			LightHead = ExtendTools.GetChildComponent<Transform>(transform, "LightHead");
		}

		if(!LightBeamRoot)
		{
			LightBeamRoot = ExtendTools.GetChildComponent<Transform>(transform, "LightBeamRoot");
		}

		if (!LightFlareRoot) {
			LightFlareRoot = ExtendTools.GetChildComponent<Transform> (transform, "LightFlareRoot");
		}

		if (LightBeamRoot) {
			if (LightBeam) {

				// A beam of the wrong type is destroyed. After DestroyImmediate, a Unity object
				// compares as null, so the check below loads a fresh beam of the current type.
				if (LightBeam.BeamType != BaseObject.BeamType) {
					DestroyImmediate (LightBeam.gameObject);
				}
			}

			if (!LightBeam) {
				LightBeam = Lightbeam.LoadResources (BaseObject.BeamType);
			}
			if (LightBeam) {
				// With BeamType None, any beam that is held or was just loaded is destroyed,
				// leaving no beam.
				if (BaseObject.BeamType == LightBeamType.None) {
					DestroyImmediate (LightBeam.gameObject);
				} else {
					ExtendTools.SetGameObjectActive (LightBeam, true);
					// The beam sits at the root's origin, rotated -90 degrees about X. Radii and
					// length are set before GenerateBeam, and the color is applied after it.
					LightBeam.transform.SetParent (LightBeamRoot);
					LightBeam.transform.localPosition = Vector3.zero;
					LightBeam.transform.localEulerAngles = new Vector3 (-90, 0f, 0f);
					LightBeam.RadiusTop = BaseObject.BeamSettingsData.RadiusTop;
					LightBeam.RadiusBottom = BaseObject.BeamSettingsData.RadiusBottom;
					LightBeam.Length = BaseObject.BeamSettingsData.Length;
					LightBeam.GenerateBeam ();
					LightBeam.SetBeamColor (BaseObject.LightData.Color.ToColor ());
				}

			}
		}

		// A flare is shown only when DrawFlare is on and a flare root exists; otherwise an
		// existing flare is disabled but kept for reuse.
		if (BaseObject.DrawFlare && LightFlareRoot) {
			if (!lightFlare) {
				lightFlare = LightFlare.LoadReources ();
			}
			if (LightFlareRoot) {
				ExtendTools.SetGameObjectActive (lightFlare, true);
				lightFlare.transform.SetParent (LightFlareRoot);
				lightFlare.transform.localPosition = Vector2.zero;
				lightFlare.transform.localEulerAngles = Vector3.zero;
				lightFlare.SetEnabled (true);
				lightFlare.SetFlareColor (BaseObject.LightData.Color.ToColor ());
			} else {
				ExtendTools.SetGameObjectActive (lightFlare, false);
			}
		} else {
			if (lightFlare) {
				lightFlare.SetEnabled (false);
			}
		}
    }

    void OnEObjectValueChanged()
    {

    }

    void Update()
    {
        // The frame is skipped until the data is bound to a transform and both the arm and the
        // head have been found.
        if (BaseObject == null|| !BaseObject.ETransform||!LightArm||!LightHead)
        {
            return;
        }
        switch(BaseObject.AnimationType)
        {
            case LightAnimationType.Spray:
                if (BaseObject.SpotLight.Enabled)
                {
                    Vector2 armAngleRange = BaseObject.SpotLight.ArmAngleRange;
                    // For example, ArmAngleRange (10, 70) with Speed 1 and ArmSpeed 5 ping-pongs
                    // over a 60-degree span: it reaches 70 after 12 seconds and is back at 10
                    // after 24.
                    if (armAngleRange.y - BaseObject.SpotLight.ArmAngleRange.x > 0)
                    {
                        LightArm.localEulerAngles = new Vector3(0, Mathf.PingPong(Time.time * BaseObject.SpotLight.Speed * BaseObject.SpotLight.ArmSpeed, (BaseObject.SpotLight.ArmAngleRange.y - BaseObject.SpotLight.ArmAngleRange.x)) + BaseObject.SpotLight.ArmAngleRange.x, 0);
                    }
                    else
                    {
                        // An empty or inverted range holds the arm fixed at x.
                        LightArm.localEulerAngles = new Vector3(0, BaseObject.SpotLight.ArmAngleRange.x, 0);
                    }
                    Vector2 headAngleRange = BaseObject.SpotLight.HeadAngleRange;
                    if (headAngleRange.y - BaseObject.SpotLight.HeadAngleRange.x > 0)
                    {
                        // The head swings around its local X axis in the same way, using
                        // HeadSpeed.
                        LightHead.localEulerAngles = new Vector3(Mathf.PingPong(Time.time * BaseObject.SpotLight.Speed * BaseObject.SpotLight.HeadSpeed, (BaseObject.SpotLight.HeadAngleRange.y - BaseObject.SpotLight.HeadAngleRange.x)) + BaseObject.SpotLight.HeadAngleRange.x, 0, 0);
                    }
                    else
                    {
                        LightHead.localEulerAngles = new Vector3(BaseObject.SpotLight.HeadAngleRange.x, 0, 0);
                    }
                }
                break;
            case LightAnimationType.Follow:
                if(BaseObject.LightFollow.Enabled)
                {
                }
                break;
        }
        switch(BaseObject.ColorType)
        {
            case LightColorAnimType.Normal:
                break;
            case LightColorAnimType.Twinkle:
                break;
            case LightColorAnimType.Shade:
                break;
			case LightColorAnimType.Mix:
				break;
        }
    }

    /// <summary>
    /// 当数据发生改变时
    /// </summary>
    void OnEObjectValueEnd()
    {
        // Rebuilds everything, including destroying and reloading the beam when BeamType has
        // changed.
        InitController();
    }

    /// <summary>
    /// Declared without override, so it hides the base method; both versions remove BaseObject from
    /// the resource list.
    /// </summary>
    public void DestroyEobject()
    {
        ThemeData.RemoveFromResourcesList(BaseObject);
    }

    public EObject GetEObject()
    {
        return BaseObject;
    }
}

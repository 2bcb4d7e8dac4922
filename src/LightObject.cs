/*
 * Holds the serializable settings of one light: the light component values, the spot-light swing,
 * follow and colour-shade animations, and the flare and beam options, each exposed through a plain
 * get/set property. CopyValue runs the base EObject copy first. When the source is also a
 * LightObject, it then writes every value into this object's own nested data objects instead of
 * taking over the source's instances. RecordOperation hands the current object to a new
 * LightOperation through SetRecordValue.
 */
using UnityEngine;

/// <summary>
/// 灯光数据
/// </summary>
[System.Serializable]
public class LightObject : EObject
{

    #region 灯光动画数据

    /// <summary>
    /// 灯光动画类型
    /// </summary>
    [Space(2)]
    [Header("[以下为灯光动画数据]")]
    [SerializeField]
    LightAnimationType lightAnimType = LightAnimationType.Spray;

    #endregion

    #region 灯光颜色数据

    /// <summary>
    /// 灯光颜色类型
    /// </summary>
    [Space(2)]
    [Header("[以下为灯光颜色数据]")]
    [SerializeField]
    LightColorAnimType colorType;
    #endregion

    #region 灯光组件数据
    /// <summary>
    /// 灯光数据
    /// </summary>
    [Space(4)]
    [Header("[以下为灯光组件数据]")]
    [SerializeField]
    LightComponentData lightData = new LightComponentData();

    /// <summary>
    /// 聚光灯动画
    /// </summary>
    [SerializeField]
    SpotLightAnimData spotLight = new SpotLightAnimData();

    /// <summary>
    /// 灯光跟踪
    /// </summary>
    [SerializeField]
    LightFollowAnimData lightFollow = new LightFollowAnimData();

    /// <summary>
    /// 灯光颜色渐变数据
    /// </summary>
    [SerializeField]
    LightColorShadeData colorShade = new LightColorShadeData();
    #endregion

    #region 灯光特效数据
    /// <summary>
    /// 是否绘制光斑效果
    /// </summary>
    [Space(2)]
    [Header("[以下为灯光特效数据]")]
    [SerializeField]
    bool drawFlare = true;

    /// <summary>
    /// 灯光束类型
    /// </summary>
    [SerializeField]
    LightBeamType beamType = LightBeamType.Normal;

    /// <summary>
    /// 灯光束等数据
    /// </summary>
    [SerializeField]
    BeamSettings beamSettingsData = new BeamSettings();
    #endregion

    #region Property

    /// <summary>
    /// 灯光动画类型
    /// </summary>
    public LightAnimationType AnimationType
    {
        get
        {
            return lightAnimType;
        }

        set
        {
            lightAnimType = value;
        }
    }

    /// <summary>
    /// 灯光颜色变化模式
    /// </summary>
    public LightColorAnimType ColorType
    {
        get
        {
            return colorType;
        }

        set
        {
            colorType = value;
        }
    }

    /// <summary>
    /// 聚光灯动画数据
    /// </summary>
    public SpotLightAnimData SpotLight
    {
        get
        {
            return spotLight;
        }

        // Assigning here replaces the whole nested object, so this light and the caller then hold
        // the same SpotLightAnimData instance; CopyValue avoids that by writing member by member.
        set
        {
            spotLight = value;
        }
    }

    /// <summary>
    /// 灯光跟随动画数据
    /// </summary>
    public LightFollowAnimData LightFollow
    {
        get
        {
            return lightFollow;
        }

        set
        {
            lightFollow = value;
        }
    }

    /// <summary>
    /// 灯光颜色渐变数据
    /// </summary>
    public LightColorShadeData ColorShade
    {
        get
        {
            return colorShade;
        }

        set
        {
            colorShade = value;
        }
    }

    /// <summary>
    /// 灯光束数据
    /// </summary>
    public BeamSettings BeamSettingsData
    {
        get
        {
            return beamSettingsData;
        }

        set
        {
            beamSettingsData = value;
        }
    }

    /// <summary>
    /// 灯光束类型
    /// </summary>
    public LightBeamType BeamType
    {
        get
        {
            return beamType;
        }

        set
        {
            beamType = value;
        }
    }
    /// <summary>
    /// 是否绘制光斑
    /// </summary>
    public bool DrawFlare
    {
        get
        {
            return drawFlare;
        }

        set
        {
            drawFlare = value;
        }
    }

    /// <summary>
    /// 灯光组件数据
    /// </summary>
    public LightComponentData LightData
    {
        get
        {
            return lightData;
        }

        set
        {
            lightData = value;
        }
    }
    #endregion


    #region Function

    /// <summary>
    /// The new LightOperation is held only in a local, so the effect of this method is whatever
    /// SetRecordValue does with the object passed in.
    /// </summary>
    internal override void RecordOperation()
    {
        LightOperation operation = new LightOperation();
        operation.SetRecordValue(this);
    }

    /// <summary>
    /// 重写赋值
    /// </summary>
    /// <param name="e"></param>
    /// <param name="copyall">属性是否整个拷贝</param>
    public override void CopyValue(EObject e, bool copyall = false)
    {
        // The base copy runs before the type test, so the shared EObject values are copied even
        // when e turns out not to be a LightObject.
        base.CopyValue(e, copyall);
        if (e is LightObject)
        {
            LightObject o = (LightObject)e;

            // Light component values are written into this object's existing LightData; the colour
            // goes through its own CopyValue, so this light keeps its own colour instance rather
            // than sharing the source's.
            this.LightData.LightingType = o.LightData.LightingType;
            this.LightData.Range = o.LightData.Range;
            this.LightData.SpotAngle = o.LightData.SpotAngle;
            this.LightData.Color.CopyValue(o.LightData.Color);
            this.LightData.Intensity = o.LightData.Intensity;
            this.LightData.Shadow = o.LightData.Shadow;

            this.lightAnimType = o.lightAnimType;
            // Spot-light swing settings (overall speed plus arm and head angle ranges and speeds)
            // are copied onto the existing SpotLight object.
            this.SpotLight.Enabled = o.SpotLight.Enabled;
            this.SpotLight.Speed = o.SpotLight.Speed;
            this.SpotLight.ArmAngleRange = o.SpotLight.ArmAngleRange;
            this.SpotLight.ArmSpeed = o.SpotLight.ArmSpeed;
            this.SpotLight.HeadAngleRange = o.SpotLight.HeadAngleRange;
            this.SpotLight.HeadSpeed = o.SpotLight.HeadSpeed;

            this.LightFollow.Enabled = o.LightFollow.Enabled;
            this.LightFollow.Speed = o.LightFollow.Speed;
            // The follow target is copied as an ID, so both lights end up naming the same target.
            this.LightFollow.TargetID = o.LightFollow.TargetID;

            this.ColorType = o.ColorType;
            this.ColorShade.Enabled = o.ColorShade.Enabled;
            this.ColorShade.Speed = o.ColorShade.Speed;
            this.ColorShade.Interval = o.ColorShade.Interval;
            // Clearing before refilling keeps this light's own list object; a source with three
            // shade colours leaves exactly three entries here, in the same order, whatever was
            // there before.
            this.ColorShade.ShadeColorList.Clear();
            foreach (var c in o.ColorShade.ShadeColorList)
            {
                this.ColorShade.ShadeColorList.Add(c);
            }
            this.ColorShade.Type = o.ColorShade.Type;


            this.DrawFlare = o.DrawFlare;
            this.BeamType = o.BeamType;
            // Beam geometry (length, bottom and top radius, and the two subdivision counts) is
            // copied field by field into the existing BeamSettingsData.
            this.BeamSettingsData.Length = o.BeamSettingsData.Length;
            this.BeamSettingsData.RadiusBottom = o.BeamSettingsData.RadiusBottom;
            this.BeamSettingsData.RadiusTop = o.BeamSettingsData.RadiusTop;
            this.BeamSettingsData.Subdivisions = o.BeamSettingsData.Subdivisions;
            this.BeamSettingsData.SubdivisionsHeight = o.BeamSettingsData.SubdivisionsHeight;
        }
        else
        {
            // Reached when e is not a LightObject, including null, since the is test fails on
            // null; by this point the base copy has already run.
            EditorDebug.Log("类型不对!");
        }
    }
    #endregion
}

/*
 * Serializable light settings. LightComponentData holds the values applied to a Unity Light.
 * LightAnimationData is the base for animation settings, with enabled and playing flags and a
 * speed multiplier. The subclasses add arm and head angle ranges and speeds for swinging, a target
 * ID for following, intervals for flashing and shading with a color list and repeat mode, and a
 * swing range for projectors. LightController reads the spot light ranges to drive a
 * back-and-forth swing.
 */
using System.Collections.Generic;
using UnityEngine;
using System;



[Serializable]
public class LightComponentData
{
    /// <summary>
    /// The type defaults to the enum's value 0, LightType.Spot, and shadows default to
    /// LightShadows.None.
    /// </summary>
    [SerializeField]
    private LightType lightingType;

    [SerializeField]
    private LightShadows shadow;

    /// <summary>
    /// A new light starts with range 10, spot angle 30 and intensity 5; the color starts as white
    /// through EColor's defaults.
    /// </summary>
    [SerializeField]
    private float range = 10;

    [SerializeField]
    private float spotAngle = 30f;

    [SerializeField]
    private EColor color = new EColor();

    [SerializeField]
    private float intensity = 5;


    public LightType LightingType
    {
        get
        {
            return lightingType;
        }

        set
        {
            lightingType = value;
        }
    }


    public float Range
    {
        get
        {
            return range;
        }

        set
        {
            range = value;
        }
    }

    public EColor Color
    {
        get
        {
            return color;
        }

        set
        {
            color = value;
        }
    }

    public float Intensity
    {
        get
        {
            return intensity;
        }

        set
        {
            intensity = value;
        }
    }

    public LightShadows Shadow
    {
        get
        {
            return shadow;
        }

        set
        {
            shadow = value;
        }
    }

    public float SpotAngle
    {
        get
        {
            return spotAngle;
        }

        set
        {
            spotAngle = value;
        }
    }
}
/// <summary>
/// 灯光动画组
/// </summary>
[Serializable]
public class LightAnimationData
{
    [SerializeField]
    private bool isPlaying;

    [SerializeField]
    private bool enabled = true;

    /// <summary>
    /// A multiplier on each subclass's own speeds. LightController multiplies Time.time by Speed
    /// and ArmSpeed, so Speed 2 with ArmSpeed 5 sweeps at 10 degrees per second.
    /// </summary>
    [SerializeField]
    private float speed = 1;

    public bool Enabled
    {
        get
        {
            return enabled;
        }

        set
        {
            enabled = value;
        }
    }

    public float Speed
    {
        get
        {
            return speed;
        }

        set
        {
            speed = value;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return isPlaying;
        }

        set
        {
            isPlaying = value;
        }
    }
}

/// <summary>
/// 灯光动画
/// </summary>
[Serializable]
public class SpotLightAnimData : LightAnimationData
{
    [SerializeField]
    [Tooltip("对象Y轴范围")]
    private Vector2 armAngleRange = Vector2.zero;

    [SerializeField]
    private float armSpeed = 5;

    [SerializeField]
    [Tooltip("对象X轴范围")]
    private Vector2 headAngleRange = Vector2.zero;

    [SerializeField]
    private float headSpeed = 5;

    public Vector2 ArmAngleRange
    {
        get
        {
            return armAngleRange;
        }

        set
        {
            armAngleRange = value;
        }
    }

    public float ArmSpeed
    {
        get
        {
            return armSpeed;
        }

        set
        {
            armSpeed = value;
        }
    }

    public Vector2 HeadAngleRange
    {
        get
        {
            return headAngleRange;
        }

        set
        {
            headAngleRange = value;
        }
    }

    public float HeadSpeed
    {
        get
        {
            return headSpeed;
        }

        set
        {
            headSpeed = value;
        }
    }

}
[Serializable]
public class LightFollowAnimData:LightAnimationData
{
    [SerializeField]
    private string targetID;
    public string TargetID
    {
        get { return targetID; }
        set { targetID = value; }
    }
}

[Serializable]
public class LightColorFlashData : LightAnimationData
{
    /// <summary>
    /// Defaults to 0.5; the unit is set by whatever reads it.
    /// </summary>
    [SerializeField]
    private float interval = 0.5f;
    public float Interval
    {
        get { return interval; }
        set { interval = value; }
    }
}
[Serializable]
public class LightColorShadeData : LightAnimationData
{
    public enum ShadeType
    {
        Once,
        Loop,
        PingPong, 
        Random
    }
    [SerializeField]
    private float interval = 0.5f;
    public float Interval
    {
        get { return interval; }
        set { interval = value; }
    }

    [SerializeField]
    private List<Color> shadeColorList = new List<Color>();

    public List<Color> ShadeColorList
    {
        get { return shadeColorList; }
        set { shadeColorList = value; }
    }

    [SerializeField]
    private ShadeType type = ShadeType.Loop;
    public ShadeType Type
    {
        get
        {
            return type;
        }

        set
        {
            type = value;
        }
    }
}
[Serializable]
public class ProjectorAnim:LightAnimationData
{
    [SerializeField]
    private bool swing = true;
    [SerializeField]
    private float swingSpeed = 5;

    /// <summary>
    /// Defaults to 30 to 120, unlike the spot ranges, which start at zero.
    /// </summary>
    [SerializeField]
    private Vector2 swingRange = new Vector2(30, 120);

    public bool Swing
    {
        get
        {
            return swing;
        }

        set
        {
            swing = value;
        }
    }

    public Vector2 SwingRange
    {
        get
        {
            return swingRange;
        }

        set
        {
            swingRange = value;
        }
    }

    public float SwingSpeed
    {
        get
        {
            return swingSpeed;
        }

        set
        {
            swingSpeed = value;
        }
    }
}

/*
 * Extends ModelControlAxis with three handle sets, for moving, rotating and scaling, and adds
 * AxisColor, which turns color enum values into Unity colors. Each set overrides DisplayAxis to
 * call the base version first and then show or hide its own extra objects. Each set also overrides
 * ActiveAxis to set the Active property of every trigger it uses from a single ControlDirection
 * value. DisplayAxis changes whether objects are active in the scene, while ActiveAxis writes only
 * the triggers' Active property. AxisColor keeps a normal, a highlight and a disabled color choice
 * and resolves each one to a surface color and an emission color whenever a property is read.
 */
using UnityEngine;
using System;

/// <summary>
/// Adds three two-axis plane triggers and one all-axis trigger to the inherited x, y and z
/// triggers. Serializable lets Unity store an instance inside a component's serialized fields.
/// </summary>
[Serializable]
public class MoveControlAxis : ModelControlAxis
{   
    public ModelControlTrigger xyAxis;
    public ModelControlTrigger yzAxis;
    public ModelControlTrigger zxAxis;
    public ModelControlTrigger xyzAxis;

    /// <summary>
    /// The base call runs first, so the inherited handles change together with these. Unity's
    /// object-to-bool test skips any trigger that is unassigned or destroyed, so missing handles
    /// are tolerated here.
    /// </summary>
    public override void DisplayAxis (bool show)
    {
        base.DisplayAxis (show);
        if (xyAxis)
            xyAxis.gameObject.SetActive (show);

        if (yzAxis)
            yzAxis.gameObject.SetActive (show);

        if (zxAxis)
            zxAxis.gameObject.SetActive (show);

        if (xyzAxis)
            xyzAxis.gameObject.SetActive (show);

    }

    /// <summary>
    /// Every branch writes all seven flags, so the result depends only on cd and not on earlier
    /// calls. A value with no case leaves every flag as it was. No trigger is null-checked here, so
    /// all seven must be assigned before this is called.
    /// </summary>
    public override void ActiveAxis (ControlDirection cd)
    {
        switch (cd) {
        case ControlDirection.None: 
            {
                xAxis.Active = false;
                yAxis.Active = false;
                zAxis.Active = false;
                
                xyAxis.Active = false;
                yzAxis.Active = false;
                zxAxis.Active = false;
                
                xyzAxis.Active = false;
            }
            break;
        // A single-axis direction enables just that axis trigger and keeps every plane trigger and
        // xyzAxis off.
        case ControlDirection.X: 
            {
                xAxis.Active = true;
                yAxis.Active = false;
                zAxis.Active = false;
                
                xyAxis.Active = false;
                yzAxis.Active = false;
                zxAxis.Active = false;
                
                xyzAxis.Active = false;
            }
            break;
        case ControlDirection.Y: 
            {
                xAxis.Active = false;
                yAxis.Active = true;
                zAxis.Active = false;
                
                xyAxis.Active = false;
                yzAxis.Active = false;
                zxAxis.Active = false;
                
                xyzAxis.Active = false;
            }
            break;                
        case ControlDirection.Z: 
            {
                xAxis.Active = false;
                yAxis.Active = false;
                zAxis.Active = true;
                
                xyAxis.Active = false;
                yzAxis.Active = false;
                zxAxis.Active = false;
                
                xyzAxis.Active = false;
            }
            break;
        // A plane direction enables its two axes and its own plane trigger. For example, XY turns
        // on x, y and xyAxis and leaves z, yzAxis, zxAxis and xyzAxis off.
        case ControlDirection.XY: 
            {
                xAxis.Active = true;
                yAxis.Active = true;
                zAxis.Active = false;
                
                xyAxis.Active = true;
                yzAxis.Active = false;
                zxAxis.Active = false;
                
                xyzAxis.Active = false;
            }
            break;
        case ControlDirection.YZ: 
            {
                xAxis.Active = false;
                yAxis.Active = true;
                zAxis.Active = true;
                
                xyAxis.Active = false;
                yzAxis.Active = true;
                zxAxis.Active = false;
                
                xyzAxis.Active = false;
            }
            break;
        case ControlDirection.ZX: 
            {
                xAxis.Active = true;
                yAxis.Active = false;
                zAxis.Active = true;
                
                xyAxis.Active = false;
                yzAxis.Active = false;
                zxAxis.Active = true;
                
                xyzAxis.Active = false;
            }
            break;                
        // Only XYZ enables xyzAxis, and it enables all seven triggers along with it.
        case ControlDirection.XYZ: 
            {
                xAxis.Active = true;
                yAxis.Active = true;
                zAxis.Active = true;
                
                xyAxis.Active = true;
                yzAxis.Active = true;
                zxAxis.Active = true;
                
                xyzAxis.Active = true;
            }
            break;
        }
    }   
}

/// <summary>
/// Adds a second trigger per axis (xMAxis, yMAxis, zMAxis) and one line GameObject per axis. The
/// line objects are only shown or hidden and have no Active flag.
/// </summary>
[Serializable]
public class RotateControlAxis : ModelControlAxis
{   
    public ModelControlTrigger xMAxis;
    public ModelControlTrigger yMAxis;
    public ModelControlTrigger zMAxis;

    public GameObject rXLine;
    public GameObject rYLine;
    public GameObject rZLine;
    
    /// <summary>
    /// The line fields are plain GameObjects, not triggers, so SetActive is called on them directly
    /// rather than through a component.
    /// </summary>
    public override void DisplayAxis (bool show)
    {
        base.DisplayAxis (show);
        if (xMAxis)
            xMAxis.gameObject.SetActive (show);
        
        if (yMAxis)
            yMAxis.gameObject.SetActive (show);
        
        if (zMAxis)
            zMAxis.gameObject.SetActive (show);

        if (rXLine)
            rXLine.SetActive(show);

        if (rYLine)
            rYLine.SetActive(show);

        if (rZLine)
            rZLine.SetActive(show);
    }

    /// <summary>
    /// Each M trigger always matches its axis trigger, so a combined direction such as ZX enables x
    /// and z in both groups and disables y in both. There are no plane triggers, so XY, YZ and ZX
    /// each enable only two axes. Every branch writes all six flags, and all six must be assigned.
    /// </summary>
    public override void ActiveAxis (ControlDirection cd)
    {
        switch (cd) {
        case ControlDirection.None: 
            {
                xMAxis.Active = false;
                yMAxis.Active = false;
                zMAxis.Active = false;

                xAxis.Active = false;
                yAxis.Active = false;
                zAxis.Active = false;
            }
            break;
        case ControlDirection.X: 
            {
                xMAxis.Active = true;
                yMAxis.Active = false;
                zMAxis.Active = false;
                
                xAxis.Active = true;
                yAxis.Active = false;
                zAxis.Active = false;
            }
            break;
        case ControlDirection.Y: 
            {
                xMAxis.Active = false;
                yMAxis.Active = true;
                zMAxis.Active = false;
                
                xAxis.Active = false;
                yAxis.Active = true;
                zAxis.Active = false;
            }
            break;                
        case ControlDirection.Z: 
            {
                xMAxis.Active = false;
                yMAxis.Active = false;
                zMAxis.Active = true;
                
                xAxis.Active = false;
                yAxis.Active = false;
                zAxis.Active = true;
            }
            break;
        case ControlDirection.XY: 
            {
                xMAxis.Active = true;
                yMAxis.Active = true;
                zMAxis.Active = false;
                
                xAxis.Active = true;
                yAxis.Active = true;
                zAxis.Active = false;
            }
            break;
        case ControlDirection.YZ: 
            {
                xMAxis.Active = false;
                yMAxis.Active = true;
                zMAxis.Active = true;
                
                xAxis.Active = false;
                yAxis.Active = true;
                zAxis.Active = true;
            }
            break;
        case ControlDirection.ZX: 
            {
                xMAxis.Active = true;
                yMAxis.Active = false;
                zMAxis.Active = true;
                
                xAxis.Active = true;
                yAxis.Active = false;
                zAxis.Active = true;
            }
            break;                
        case ControlDirection.XYZ: 
            {
                xMAxis.Active = true;
                yMAxis.Active = true;
                zMAxis.Active = true;
                
                xAxis.Active = true;
                yAxis.Active = true;
                zAxis.Active = true;
            }
            break;
        }
    }
}

/// <summary>
/// Adds one all-axis trigger to the inherited x, y and z triggers and has no plane triggers.
/// </summary>
[Serializable]
public class ScaleControlAxis : ModelControlAxis
{   
    public ModelControlTrigger xyzAxis;
    
    public override void DisplayAxis (bool show)
    {
        base.DisplayAxis (show);
        if (xyzAxis)
            xyzAxis.gameObject.SetActive (show);
    }
    
    /// <summary>
    /// Two-axis directions enable only their two axis triggers, because this set has no plane
    /// handles. xyzAxis turns on only for XYZ. All four triggers must be assigned, and a value with
    /// no case changes nothing.
    /// </summary>
    public override void ActiveAxis (ControlDirection cd)
    {
        switch (cd) {
        case ControlDirection.None: 
            {
                xAxis.Active = false;
                yAxis.Active = false;
                zAxis.Active = false;
                
                xyzAxis.Active = false;
            }
            break;
        case ControlDirection.X: 
            {
                xAxis.Active = true;
                yAxis.Active = false;
                zAxis.Active = false;
                
                xyzAxis.Active = false;
            }
            break;
        case ControlDirection.Y: 
            {
                xAxis.Active = false;
                yAxis.Active = true;
                zAxis.Active = false;
                
                xyzAxis.Active = false;
            }
            break;                
        case ControlDirection.Z: 
            {
                xAxis.Active = false;
                yAxis.Active = false;
                zAxis.Active = true;
                
                xyzAxis.Active = false;
            }
            break;
        case ControlDirection.XY: 
            {
                xAxis.Active = true;
                yAxis.Active = true;
                zAxis.Active = false;
                
                xyzAxis.Active = false;
            }
            break;
        case ControlDirection.YZ: 
            {
                xAxis.Active = false;
                yAxis.Active = true;
                zAxis.Active = true;
                
                xyzAxis.Active = false;
            }
            break;
        case ControlDirection.ZX: 
            {
                xAxis.Active = true;
                yAxis.Active = false;
                zAxis.Active = true;
                
                xyzAxis.Active = false;
            }
            break;                
        case ControlDirection.XYZ: 
            {
                xAxis.Active = true;
                yAxis.Active = true;
                zAxis.Active = true;
                
                xyzAxis.Active = true;
            }
            break;
        }
    }
}

/// <summary>
/// Stores three AxisColorType choices and converts them on every property read, so a value given to
/// one of the write-only setters shows up on the next read. Only normalColor carries
/// SerializeField. The highlight and disable choices are private without it, so Unity does not save
/// them, and they start as Yellow and GrayAlpha unless code sets them.
/// </summary>
[Serializable]
public class AxisColor
{
    [SerializeField] private AxisColorType normalColor;
    public AxisColorType NormalColor { set { normalColor = value; } }
    public Color NormalToColor { get { return ToColor (normalColor); } }
    public Color NormalToEmission { get { return ToEmissinColor(normalColor); } }

    private AxisColorType highlightColor = AxisColorType.Yellow;
    public AxisColorType HighlightColor { set { highlightColor = value; } }
    public Color HighlightToColor { get { return ToColor (highlightColor); } }
    public Color HighlightToEmission { get { return ToEmissinColor(highlightColor); } }
    
    private AxisColorType disableColor = AxisColorType.GrayAlpha;
    public AxisColorType DisableColor { set { disableColor = value; } }
    public Color DisableToColor { get { return ToColor (disableColor); } }
    public Color DisableToEmission { get { return ToEmissinColor(disableColor); } }

    /// <summary>
    /// Maps each enum value to a fixed RGBA color. An Alpha variant keeps its base hue with alpha
    /// 0.5; for example, BlueAlpha gives (0.12, 0.24, 0.9, 0.5). Any value without a case falls
    /// back to opaque white.
    /// </summary>
    private Color ToColor (AxisColorType act)
    {
        Color retC = Color.white;
        switch (act) {
        case AxisColorType.White:
        {
                retC = Color.white;
        }
            break;
        case AxisColorType.WhiteAlpha:
        {
            retC = Color.white;
            retC.a = 0.5f;
        }
            break;
        // Emission entries use the three-argument Color constructor, so their alpha is 1. They are
        // reached through ToEmissinColor as well as directly.
        case AxisColorType.WhiteEmission:
        {
            retC = new Color (0.3f, 0.3f, 0.3f);
        }
            break;
        case AxisColorType.Red:
        {
            retC = new Color (0.9f, 0.24f, 0.12f, 1.0f);
        }
            break;
        case AxisColorType.RedAlpha:
        {
            retC = new Color (0.9f, 0.24f, 0.12f, 0.5f);
        }
            break;
        case AxisColorType.RedEmission:
        {
            retC = new Color (0.3f, 0.1f, 0.1f);
        }
            break;
        case AxisColorType.Blue:
        {
             retC = new Color (0.12f, 0.24f, 0.9f, 1.0f);
        }
            break;
        case AxisColorType.BlueAlpha:
        {
            retC = new Color (0.12f, 0.24f, 0.9f, 0.5f);
        }
            break;
        case AxisColorType.BlueEmission:
        {
            retC = new Color (0.1f, 0.1f, 0.3f);
        }
            break;
        case AxisColorType.Green:
        {
            retC = new Color (0.12f, 0.9f, 0.24f, 1.0f);
        }
            break;
        case AxisColorType.GreenAlpha:
        {
            retC = new Color (0.12f, 0.9f, 0.24f, 0.5f);
        }
            break;
        case AxisColorType.GreenEmission:
        {
            retC = new Color (0.1f, 0.3f, 0.1f);
        }
            break;
        case AxisColorType.Yellow:
        {
            retC = new Color (0.9f, 0.9f, 0.12f, 1.0f);
        }
            break;
        case AxisColorType.YellowAlpha:
        {
            retC = new Color (0.9f, 0.9f, 0.12f, 0.5f);
        }
            break;
        case AxisColorType.YellowEmission:
        {
            retC = new Color (0.3f, 0.3f, 0.1f);
        }
            break;
        case AxisColorType.Gray:
        {
            retC = new Color (0.5f, 0.5f, 0.5f, 1.0f);
        }
            break;
        case AxisColorType.GrayAlpha:
        {
            retC = new Color (0.5f, 0.5f, 0.5f, 0.5f);
        }
            break;
        case AxisColorType.GrayEmission:
        {
            retC = new Color (0.2f, 0.2f, 0.2f);
        }
            break;
        }
        return retC;
    }
    
    /// <summary>
    /// Collapses a color and its Alpha variant onto the matching Emission entry. For example,
    /// RedAlpha resolves to ToColor(RedEmission), which is (0.3, 0.1, 0.1, 1). Yellow, YellowAlpha
    /// and every value without a case go to the default, including the Emission values themselves
    /// such as WhiteEmission. All of these yield the yellow emission (0.3, 0.3, 0.1, 1).
    /// </summary>
    private Color ToEmissinColor (AxisColorType act)
    {
        Color retE = Color.white;
        switch (act) {
        case AxisColorType.White:
        case AxisColorType.WhiteAlpha:
            retE = ToColor (AxisColorType.WhiteEmission);
            break;
        case AxisColorType.Red:
        case AxisColorType.RedAlpha:
            retE = ToColor (AxisColorType.RedEmission);
            break;
        case AxisColorType.Blue:
        case AxisColorType.BlueAlpha:
            retE = ToColor (AxisColorType.BlueEmission);
            break;
        case AxisColorType.Green:
        case AxisColorType.GreenAlpha:
            retE = ToColor (AxisColorType.GreenEmission);
            break;
        case AxisColorType.Gray:
        case AxisColorType.GrayAlpha:
            retE = ToColor (AxisColorType.GrayEmission);
            break;
        default:
            retE = ToColor (AxisColorType.YellowEmission);
            break;
        }
        return retE;
    }
}

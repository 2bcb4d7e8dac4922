/*
 * Holds which move, rotate and scale directions are allowed for an object, as three
 * ControlDirection values that Unity serializes. The static SetDefaultControlAxis fills both the
 * global and the local ControlAxis of an EObject from the object's Type, so each kind of object
 * gets its own limits on its editing handles. Normal, Light, Video and Picture get XYZ for move,
 * rotate and local scale. Edu, Audio, Character and LinePoint narrow move to XY and limit or
 * remove rotation and scaling.
 */
using System;
using UnityEngine;


[Serializable]
public class ControlAxis
{
    [SerializeField]
    private ControlDirection moveAxis;

    [SerializeField]
    private ControlDirection rotateAxis;

    [SerializeField]
    private ControlDirection scaleAxis;

    public ControlAxis()
    {

    }

    public ControlDirection MoveAxis
    {
        get
        {
            return moveAxis;
        }
        set
        {
            moveAxis = value;
        }
    }
    public ControlDirection RotateAxis
    {
        get
        {
            return rotateAxis;
        }
        set
        {
            rotateAxis = value;
        }
    }
    public ControlDirection ScaleAxis
    {
        get
        {
            return scaleAxis;
        }
        set
        {
            scaleAxis = value;
        }
    }

    /// <summary>
    /// Takes the object by ref so that a null argument can be replaced: a new EObject is created
    /// and written back to the caller before its Type is read. Move and rotate are set on the
    /// global and the local axes through chained assignment. Scale is written only on the local
    /// axes, so the global scale axis keeps whatever it held. A Type not listed in the switch
    /// leaves both axis sets unchanged. Example: an Audio object ends with move XY, and with rotate
    /// and local scale set to None.
    /// </summary>
    public static void SetDefaultControlAxis(ref EObject eo)
    {
        if (eo == null)
        {
            eo = new EObject();
        }

        switch (eo.Type)
        {
            case EObjectType.Normal:
                eo.EnbaleGlobalControlAxis.MoveAxis = eo.EnbaleLocalControlAxis.MoveAxis = ControlDirection.XYZ;
                eo.EnbaleGlobalControlAxis.RotateAxis = eo.EnbaleLocalControlAxis.RotateAxis = ControlDirection.XYZ;
                eo.EnbaleLocalControlAxis.ScaleAxis = ControlDirection.XYZ;
                break;
            case EObjectType.Light:
                eo.EnbaleGlobalControlAxis.MoveAxis = eo.EnbaleLocalControlAxis.MoveAxis = ControlDirection.XYZ;
                eo.EnbaleGlobalControlAxis.RotateAxis = eo.EnbaleLocalControlAxis.RotateAxis = ControlDirection.XYZ;
                eo.EnbaleLocalControlAxis.ScaleAxis = ControlDirection.XYZ;
                break;
            case EObjectType.Video:
                eo.EnbaleGlobalControlAxis.MoveAxis = eo.EnbaleLocalControlAxis.MoveAxis = ControlDirection.XYZ;
                eo.EnbaleGlobalControlAxis.RotateAxis = eo.EnbaleLocalControlAxis.RotateAxis = ControlDirection.XYZ;
                eo.EnbaleLocalControlAxis.ScaleAxis = ControlDirection.XYZ;
                break;
            case EObjectType.Picture:
                eo.EnbaleGlobalControlAxis.MoveAxis = eo.EnbaleLocalControlAxis.MoveAxis = ControlDirection.XYZ;
                eo.EnbaleGlobalControlAxis.RotateAxis = eo.EnbaleLocalControlAxis.RotateAxis = ControlDirection.XYZ;
                eo.EnbaleLocalControlAxis.ScaleAxis = ControlDirection.XYZ;
                break;
            // Edu objects may move in X and Y, may rotate only about Z, and keep full local
            // scaling.
            case EObjectType.Edu:
                eo.EnbaleGlobalControlAxis.MoveAxis = eo.EnbaleLocalControlAxis.MoveAxis = ControlDirection.XY;
                eo.EnbaleGlobalControlAxis.RotateAxis = eo.EnbaleLocalControlAxis.RotateAxis = ControlDirection.Z;
                eo.EnbaleLocalControlAxis.ScaleAxis = ControlDirection.XYZ;
                break;
            case EObjectType.Audio:
                eo.EnbaleGlobalControlAxis.MoveAxis = eo.EnbaleLocalControlAxis.MoveAxis = ControlDirection.XY;
                eo.EnbaleGlobalControlAxis.RotateAxis = eo.EnbaleLocalControlAxis.RotateAxis = ControlDirection.None;
                eo.EnbaleLocalControlAxis.ScaleAxis = ControlDirection.None;            
                break;
            // A Character may move in X and Y and be scaled, but it cannot be rotated.
            case EObjectType.Character:
                eo.EnbaleGlobalControlAxis.MoveAxis = eo.EnbaleLocalControlAxis.MoveAxis = ControlDirection.XY;                
                eo.EnbaleGlobalControlAxis.RotateAxis = eo.EnbaleLocalControlAxis.RotateAxis = ControlDirection.None;
                eo.EnbaleLocalControlAxis.ScaleAxis = ControlDirection.XYZ;
                break;

            case EObjectType.LinePoint:
                eo.EnbaleGlobalControlAxis.MoveAxis = eo.EnbaleLocalControlAxis.MoveAxis = ControlDirection.XY;
                eo.EnbaleGlobalControlAxis.RotateAxis = eo.EnbaleLocalControlAxis.RotateAxis = ControlDirection.None;
                eo.EnbaleLocalControlAxis.ScaleAxis = ControlDirection.None;
                break;
        }
    }
}

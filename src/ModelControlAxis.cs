/*
 * Holds the X, Y and Z handle triggers of a model's control gizmo and shows or hides them
 * together. ActiveAxis is an empty virtual hook for subclasses.
 */
using System;
using UnityEngine;


[Serializable]
public class ModelControlAxis : MonoBehaviour
{
    public ModelControlTrigger xAxis;
    public ModelControlTrigger yAxis;
    public ModelControlTrigger zAxis;
    public float speed = 1f;

    public virtual void DisplayAxis(bool show)
    {
        if (xAxis)
            xAxis.gameObject.SetActive(show);
        if (yAxis)
            yAxis.gameObject.SetActive(show);
        if (zAxis)
            zAxis.gameObject.SetActive(show);
    }

    public virtual void ActiveAxis(ControlDirection cd)
    {
    }
}

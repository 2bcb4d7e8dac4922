/*
 * Event data for picking. Assigning Hit looks up an IEController on the hit transform and stores
 * it, and that setter in turn stores the controller's EObject, so one assignment updates all
 * three. An empty hit, or a transform without a controller, sets both to null.
 */
using System;
using UnityEngine;

/// <summary>
/// 选中物体的arg
/// </summary>
[Serializable]
public class SelectedEventArgs : EventArgs
{
    /// <summary>
    /// 射线
    /// </summary>
    [SerializeField]
    private Ray selectRay = new Ray();
    /// <summary>
    /// 当前碰撞到物体
    /// </summary>
    [SerializeField]
    private RaycastHit hit = new RaycastHit();
    /// <summary>
    /// 选中物体控制
    /// </summary>
    [SerializeField]
    private IEController hitEController;
    /// <summary>
    /// 选中物体
    /// </summary>
    [SerializeField]
    private EObject selectedObject = new EObject();
    /// <summary>
    /// 射线
    /// </summary>
    public Ray SelectRay
    {
        get
        {
            return selectRay;
        }
        set
        {
            selectRay = value;
        }
    }
    /// <summary>
    /// 碰撞到的物体
    /// </summary>
    public RaycastHit Hit
    {
        get
        {
            return hit;
        }
        set
        {
            hit = value;
            if (hit.transform != null)
            {
                HitEController = hit.transform.GetComponent<IEController>();
            }
            else
            {
                HitEController = null;
            }
        }
    }
    /// <summary>
    /// 选中物体控制
    /// </summary>
    public IEController HitEController
    {
        get
        {
            return hitEController;
        }
        internal set
        {
            hitEController = value;
            if (hitEController != null)
            {
                SelectedObject = hitEController.GetEObject();
            }
            else
            {
                SelectedObject = null;
            }
        }
    }
    /// <summary>
    /// 选中物体
    /// </summary>
    public EObject SelectedObject
    {
        get
        {
            return selectedObject;
        }
        // Until Hit or HitEController is first assigned, this holds a default-constructed EObject
        // rather than null, so null checks such as the one in SelectControl.Reset pass on a fresh
        // instance. It can also be set on its own without changing Hit.
        set
        {
            selectedObject = value;
        }
    }
}

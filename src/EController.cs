/*
 * A controller for a plain EObject; its only behaviour moves the object to a world position and
 * raises OnObjectMove with the object's type.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using DG.Tweening;

public class EController : EBaseController<EObject>, IEController
{
    public void Start()
    {

    }

    public void InitController()
    {
        
    }
    
    public void SetTranFromChange(Vector3 pos)
    {
        BaseObject.ETransform.position = pos;
        OnObjectMove.Invoke(BaseObject.Type, transform);
    }
}

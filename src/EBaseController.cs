/*
 * A generic MonoBehaviour base that owns one data object of type T and a move event. In Awake it
 * binds the data to this GameObject's transform unless a transform is already set. DestroyEobject
 * removes the data from the theme resource list.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

public abstract class EBaseController<T> : MonoBehaviour where T : EObject, new()
{
    [SerializeField]
    private T baseObject = new T();
    [SerializeField]
    private ObjectMoveEvent onObjectMove = new ObjectMoveEvent();

    public virtual void Awake()
    {
        // Assigning ETransform also copies the transform's position, rotation and scale into the
        // data and sets its layer.
        if (!BaseObject.ETransform)
        {
            BaseObject.ETransform = transform;
        }
    }

    public T BaseObject
    {
        get
        {
            return baseObject;
        }

        set
        {
            baseObject = value;
        }
    }

    public ObjectMoveEvent OnObjectMove
    {
        get
        {
            return onObjectMove;
        }

        set
        {
            onObjectMove = value;
        }
    }

    public virtual EObject GetEObject()
    {
        return baseObject;
    }

    public virtual void DestroyEobject()
    {
        ThemeData.RemoveFromResourcesList(BaseObject);
    }
}
[Serializable]
public class ObjectMoveEvent : UnityEvent<EObjectType, Transform>
{

}

/*
 * Holds a single serialized integer count with a pass-through property.
 */
using System;
using UnityEngine;

[Serializable]
public class UserClassInfo
{
    [SerializeField]
    private int iCount;

    public int ICount
    {
        get { return iCount; }
        set { iCount = value; }
    }
}

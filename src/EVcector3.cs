/*
 * A serializable three-float vector used to save positions, rotations and scales. Its constructors
 * and CopyValue overloads copy the components from an EVector3 or a Vector3, and the extension
 * methods convert to and from Vector3. Zero and One build a new instance on each access, so
 * callers may change the result without affecting anything else.
 */
using UnityEngine;
using System;

[Serializable]
public class EVector3
{
    [SerializeField]
    private float xfloat;
    [SerializeField]
    private float yfloat;
    [SerializeField]
    private float zfloat;

    public EVector3()
    {
        xfloat = 0f;
        yfloat = 0f;
        zfloat = 0f;
    }
    public EVector3(float x, float y, float z)
    {
        xfloat = x;
        yfloat = y;
        zfloat = z;
    }

    /// <summary>
    /// The copy constructor copies values into an independent instance; EObject.CopyValue relies on
    /// this to avoid sharing caches between objects.
    /// </summary>
    public EVector3(EVector3 v)
    {
        CopyValue(v);
    }

    public EVector3(Vector3 pos)
    {
        xfloat = pos.x;
        yfloat = pos.y;
        zfloat = pos.z;
    }
    public float X
    {
        get
        {
            return xfloat;
        }

        set
        {
            xfloat = value;
        }
    }

    public float Y
    {
        get
        {
            return yfloat;
        }

        set
        {
            yfloat = value;
        }
    }

    public float Z
    {
        get
        {
            return zfloat;
        }

        set
        {
            zfloat = value;
        }
    }

    public static EVector3 Zero
    {
        get
        {
            return new EVector3(0, 0, 0);
        }
    }

    public static EVector3 One
    {
        get
        {
            return new EVector3(1, 1, 1);
        }
    }

    public void CopyValue(Vector3 pos)
    {
        xfloat = pos.x;
        yfloat = pos.y;
        zfloat = pos.z;
    }
    public void CopyValue(EVector3 pos)
    {
        xfloat = pos.X;
        yfloat = pos.Y;
        zfloat = pos.Z;
    }
}
public static class EVectorExtend
{
    /// <summary>
    /// Both conversions create new values; the result does not track later changes to the source.
    /// </summary>
    public static Vector3 ToVector3(this EVector3 target)
    {
        Vector3 vector3 = new Vector3(target.X, target.Y, target.Z);
        return vector3;
    }

    public static EVector3 ToEVector3(this Vector3 target)
    {
        EVector3 vector3 = new EVector3(target.x, target.y, target.z);
        return vector3;
    }
}

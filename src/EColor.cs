/*
 * A serializable RGBA color whose float channels default to 1, which is opaque white. It converts
 * to and from UnityEngine.Color through ToColor and ToEColor. Both CopyValue overloads copy the
 * four channel values, so the source and this object stay independent afterwards.
 */
using UnityEngine;
using System;

[Serializable]
public class EColor
{
    [SerializeField]
    private float r = 1;
    [SerializeField]
    private float g = 1;
    [SerializeField]
    private float b = 1;
    [SerializeField]
    private float a = 1;

    public EColor()
    {

    }

    /// <summary>
    /// The copy constructor copies channel values; a null argument throws inside CopyValue.
    /// </summary>
    public EColor(EColor v)
    {
        CopyValue(v);
    }

    public EColor(Color v)
    {
        r = v.r;
        g = v.g;
        b = v.b;
        a = v.a;
    }

    public float R
    {
        get
        {
            return r;
        }

        set
        {
            r = value;
        }
    }

    public float G
    {
        get
        {
            return g;
        }

        set
        {
            g = value;
        }
    }

    public float B
    {
        get
        {
            return b;
        }

        set
        {
            b = value;
        }
    }

    public float A
    {
        get
        {
            return a;
        }

        set
        {
            a = value;
        }
    }

    public Color ToColor()
    {
        return new Color(r, g, b, a);
    }
    public void CopyValue(EColor c)
    {
        r = c.r;
        g = c.g;
        b = c.b;
        a = c.a;
    }

    public void CopyValue(Color c)
    {
        r = c.r;
        g = c.g;
        b = c.b;
        a = c.a;
    }
}

public static class EColorExtend
{
    public static EColor ToEColor(this Color target)
    {
        EColor vector3 = new EColor(target);
        return vector3;
    }
}

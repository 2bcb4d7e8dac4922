using System;
using UnityEngine;

/// <summary>
/// The shape of a light's beam: its length, its radius at the lamp (top) and at the far end
/// (bottom), and how finely its mesh is divided around and along it. The defaults are those of the
/// Lightbeam component itself.
/// </summary>
[Serializable]
public class BeamSettings
{
    [SerializeField]
    private float length = 5f;
    [SerializeField]
    private float radiusBottom = 1f;
    [SerializeField]
    private float radiusTop = 0.1f;
    [SerializeField]
    private int subdivisions = 16;
    [SerializeField]
    private int subdivisionsHeight = 1;

    public float Length
    {
        get { return length; }
        set { length = value; }
    }

    public float RadiusBottom
    {
        get { return radiusBottom; }
        set { radiusBottom = value; }
    }

    public float RadiusTop
    {
        get { return radiusTop; }
        set { radiusTop = value; }
    }

    public int Subdivisions
    {
        get { return subdivisions; }
        set { subdivisions = value; }
    }

    public int SubdivisionsHeight
    {
        get { return subdivisionsHeight; }
        set { subdivisionsHeight = value; }
    }
}

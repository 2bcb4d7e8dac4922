// Stand-in for the "Lightbeam" asset-store volumetric beam with the project's additions (LoadResources,
// BeamType, SetBeamColor): GenerateBeam builds the beam's cone mesh (RadiusTop at the origin, RadiusBottom
// at Length along +Z) and SetBeamColor colours its material; there is no renderer to draw it.
using System;
using UnityEngine;

public class Lightbeam : MonoBehaviour
{
    const int Sides = 16;

    public float RadiusTop = 0.1f;
    public float RadiusBottom = 1f;
    public float Length = 5f;

    /// <summary>The project's LightBeamType the beam was loaded for. The type lives in the project, which this library
    /// cannot name, so the value is held as a BeamKind that compares with any enum value.</summary>
    public BeamKind BeamType { get; private set; }

    /// <summary>A new beam object of the given type (the project passes a LightBeamType).</summary>
    public static Lightbeam LoadResources(Enum type)
    {
        var go = new GameObject("Lightbeam_" + type, typeof(MeshFilter), typeof(MeshRenderer));
        var beam = go.AddComponent<Lightbeam>();
        beam.BeamType = type;
        return beam;
    }

    public void GenerateBeam()
    {
        var vertices = new Vector3[Sides * 2];
        var triangles = new int[Sides * 6];
        for (int i = 0; i < Sides; i++)
        {
            float a = i * 2 * Mathf.PI / Sides, x = Mathf.Cos(a), y = Mathf.Sin(a);
            vertices[i] = new Vector3(x * RadiusTop, y * RadiusTop, 0);
            vertices[Sides + i] = new Vector3(x * RadiusBottom, y * RadiusBottom, Length);
            int next = (i + 1) % Sides;
            new[] { i, Sides + i, next, next, Sides + i, Sides + next }.CopyTo(triangles, i * 6);
        }
        var mesh = new Mesh { name = "Lightbeam", vertices = vertices, triangles = triangles };
        mesh.RecalculateBounds();
        (GetComponent<MeshFilter>() ?? gameObject.AddComponent<MeshFilter>()).mesh = mesh;
    }

    public void SetBeamColor(Color color) => (GetComponent<MeshRenderer>() ?? gameObject.AddComponent<MeshRenderer>()).material.color = color;
}

/// <summary>An enum value of any enum type, compared by type and value, so that `beam.BeamType != LightBeamType.X` compiles
/// in the project (each enum value converts to it implicitly).</summary>
public readonly struct BeamKind : IEquatable<BeamKind>
{
    readonly Enum value;
    BeamKind(Enum value) { this.value = value; }
    public static implicit operator BeamKind(Enum value) => new BeamKind(value);
    public static bool operator ==(BeamKind a, BeamKind b) => a.Equals(b);
    public static bool operator !=(BeamKind a, BeamKind b) => !a.Equals(b);
    public bool Equals(BeamKind other) => Equals(value, other.value);
    public override bool Equals(object obj) => obj is BeamKind other && Equals(other);
    public override int GetHashCode() => value?.GetHashCode() ?? 0;
    public override string ToString() => value?.ToString() ?? "";
}

using UnityEngine;

/// <summary>
/// The scene's sun: the root that turns with the time of day, and the light under it that turns
/// with the sun's height.
/// </summary>
public class LightInit : MonoBehaviour
{
    public static LightInit Instance;

    public Transform lightRoot;
    public Light lightC;

    void Awake()
    {
        Instance = this;
    }
}

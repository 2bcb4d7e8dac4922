using UnityEngine;

/// <summary>
/// The glare of a stage lamp, placed at the lamp's head: switched on or off and tinted with the
/// lamp's colour.
/// </summary>
public class LightFlare : MonoBehaviour
{
    [SerializeField]
    private bool flareEnabled;
    [SerializeField]
    private Color flareColor = Color.white;

    public static LightFlare LoadReources()
    {
        GameObject go = Instantiate(Resources.Load<GameObject>("ThemePrefabs/LightFlare"));
        return go.AddComponent<LightFlare>();
    }

    public void SetEnabled(bool value)
    {
        flareEnabled = value;
    }

    public void SetFlareColor(Color color)
    {
        flareColor = color;
    }
}

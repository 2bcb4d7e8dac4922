using UnityEngine;

/// <summary>
/// The 3-D viewer's start-up: on entering the scene, and again on each reload, it loads the theme
/// picked before the jump (StageRuntimeData.ThemeActiveInfo) into the scene.
/// </summary>
public class Init3DView : MonoBehaviour
{
    public static Init3DView Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        LoadingTheme();
    }

    public void LoadingTheme()
    {
        ThemeLoader.LoadThemeObjects(StageRuntimeData.ThemeActiveInfo);
    }
}

using UnityEngine;

/// <summary>
/// The app's own object, kept across scene loads: it reads the settings when it starts, and hosts
/// the coroutines of work that must outlive a page and of classes that are not MonoBehaviours.
/// </summary>
public class App : MonoBehaviour
{
    private static App instance;

    public static App Instance
    {
        get
        {
            if (instance == null)
            {
                new GameObject("App").AddComponent<App>();
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        // The settings first, so that every request goes where they say.
        new VersionManager().LoadInnerVersion();
    }
}

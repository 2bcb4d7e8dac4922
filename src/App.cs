using UnityEngine;

/// <summary>
/// The app's own object, kept across scene loads: the coroutine host for work that must outlive a
/// page, and for classes that are not MonoBehaviours.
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
    }
}

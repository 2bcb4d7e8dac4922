using UnityEngine;

/// <summary>
/// The hall's own object, kept across scene loads: it asks for the company's info when it starts.
/// </summary>
public class SceneMain : MonoBehaviour
{
    private static SceneMain instance;
    private CompanyManager comMgr = new CompanyManager();

    public static SceneMain Instance
    {
        get
        {
            if (instance == null)
            {
                new GameObject("SceneMain").AddComponent<SceneMain>();
            }
            return instance;
        }
    }

    public CompanyManager ComMgr
    {
        get { return comMgr; }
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
        comMgr.RequestCompanyInfo();
    }
}

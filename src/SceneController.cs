/*
 * Drives a loading scene. JumpToScene stores the target scene name or build index in static
 * fields, which survive the scene change, and spawns a JumpController that loads the Jump scene.
 * When a SceneController wakes, it drops its references to materials and textures, recycles the
 * Www memory pool and forces garbage collection. Start then loads the stored target asynchronously
 * after half a second, while Update eases the progress slider toward the load progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
/// <summary>
/// 场景控制器
/// </summary>
public class SceneController : MonoBehaviour
{
    /// <summary>
    /// Used if nothing set a target before the first load; a non-empty name always wins over the
    /// index.
    /// </summary>
    static string targetSceneName = "Home2";
    static int targetSceneNo = -1;

    [SerializeField]
    private Slider sliderProgress;
    [SerializeField]
    private Text textProgress;

    private AsyncOperation loadingOperation;

    /// <summary>
    /// Starts at 10, so before loading begins the bar eases toward 10 percent.
    /// </summary>
    [SerializeField]
    private int progressValue = 10;

    void Awake()
    {
        //释放资源
        Object[] allMaterial = Resources.FindObjectsOfTypeAll<Material>();
        for (int i = 0; i < allMaterial.Length; i++)
        {
            allMaterial[i] = null;
        }

        //释放资源
        Object[] allTexture = Resources.FindObjectsOfTypeAll<Texture>();
        for (int i = 0; i < allTexture.Length; i++)
        {
            allTexture[i] = null;
        }

        //释放内存
        WwwMemeryPool.RecycleMemery();

        System.GC.Collect();
        // The second collection picks up objects released by finalizers that the first collection
        // queued.
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine("LoadSceneAnysc");
        sliderProgress.value = 0;
    }

    IEnumerator LoadSceneAnysc()
    {
        yield return new WaitForSeconds(0.5F);
        // C# allows no yield return inside a try block that has a catch clause, so the waiting
        // loop sits after it. Only UnityException is caught here.
        try
        {
            if (!string.IsNullOrEmpty(targetSceneName))
            {
                LogModel.Log(targetSceneName);
                loadingOperation = SceneManager.LoadSceneAsync(targetSceneName);
            }
            else
            {
                if (targetSceneNo > -1)
                {
                    loadingOperation = SceneManager.LoadSceneAsync(targetSceneNo);
                }
                else
                {
                    LogModel.Log("目标场景错误!");
                }
            }
        }
        catch (UnityException e)
        {
            LogModel.Log(e.ToString());
        }
       
        if (loadingOperation != null)
        {
            // Checked once per frame until the scene has loaded and been activated.
            while (loadingOperation.isDone == false)
            {
                yield return null;
            }
        }
    }

    internal static bool IsScene(string scenename)
    {
        if (!string.IsNullOrEmpty(scenename))
        {
            // Compared case-insensitively, so home matches an active scene named Home; null or
            // empty input returns false.
            if (SceneManager.GetActiveScene().name.ToLower().Equals(scenename.ToLower()))
            {
                return true;
            }
        }
        return false;
    }
    // Update is called once per frame
    void Update()
    {
        if (loadingOperation != null)
        {
            // progress runs from 0 to 0.9, so this gives 10 to 100, matching the percentage the
            // slider expects.
            progressValue = (int)((loadingOperation.progress + 0.1F) * 100);
            Debug.Log("loadingOperation.progress:" + loadingOperation.progress);
        }

        // Moves by a fraction Time.deltaTime of the remaining gap each frame. At 60 frames per
        // second that is about 1.7 percent, so going from 0 toward 1.0, the first frame reaches
        // about 0.017.
        sliderProgress.value = Mathf.Lerp(sliderProgress.value, progressValue / 100F, Time.deltaTime);
    }

    /// <summary>
    /// 进入场景
    /// </summary>
    /// <param name="scene"></param>
    public static void JumpToScene(string scene)
    {
        //释放Tilte监听事件 (the learning app's scenes have no title bar)
        if (TitleUI.Instance != null)
        {
            TitleUI.Instance.ClearBindingEvent();
        }
        targetSceneName = scene;
        // Both statics are rewritten on each jump so an earlier target cannot carry over into this
        // one.
        targetSceneNo = -1;
        // JumpController's Start loads the Jump scene; the targets set above are read when a
        // SceneController's coroutine runs.
        var jump = new GameObject("JumpController", typeof(JumpController));
        jump.SetActive(true);
    }

    /// <summary>
    /// 进入场景
    /// </summary>
    /// <param name="scene"></param>
    public static void JumpToScene(int scene)
    {
        //释放Tilte监听事件
        TitleUI.Instance.ClearBindingEvent();

        targetSceneNo = scene;
        targetSceneName = string.Empty;
        var jump = new GameObject("JumpController", typeof(JumpController));
        jump.SetActive(true);
    }

    /// <summary>
    /// 获取当前场景名称
    /// </summary>
    /// <returns></returns>
    public static string GetActiveSceneName()
    {
        return SceneManager.GetActiveScene().name;
    }
}

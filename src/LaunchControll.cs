/*
 * Runs the launch screen. OnEnable and Start each post a check through the shared wt, and the
 * version reply sets isRightVersion, which gates Update. Update fills the progress bar slowly
 * until 80%, then shows QiDongPanel. From there the bar moves only once LoadLogonScene has started
 * the scene load, after which it follows the load and the text shows the percentage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class LaunchControll : MonoBehaviour
{
    [SerializeField]
    Slider sliderProgress;
    [SerializeField]
    Text textProgress;

    AsyncOperation loadingOperation;
    //进度值
    [SerializeField]
    int progressValue = 10;
  
    /// <summary>
    /// The name is non-empty, so LoadSceneAnysc loads by name. targetSceneNo is used only when the
    /// name is empty and the number is 0 or more.
    /// </summary>
    static string targetSceneName = "Home2";
    static int targetSceneNo = -1;

    //首屏界面
    [SerializeField]
    GameObject QiDongPanel;
    [SerializeField]
    Text versionNum;


    /// <summary>
    /// Shared by both checks. Each result handler reads wt rather than its argument.
    /// </summary>
    WwwText wt = new WwwText();

    //是否进入首屏
    bool willEnterLogon = true;

    bool isRightVersion = false;
    bool isUpdateQiDong = false;

    // Use this for initialization
    void OnEnable()
    {

        initCheckUpdateQiDong();
    }

    void initCheckVersion()
    {
        wt.SourceUrl = @"https://www.baidu.com/";
        WWWForm form = new WWWForm();
        form.AddField("version", "0.0.1");
        WwwUpload.Post(wt, form, null, ResultCheckVersion);
    }

    void ResultCheckVersion(WwwObject obj)
    {
        if (wt.NoneError)
        {
            isRightVersion = true;
        }
        else
        {
            isRightVersion = true;
            Debug.Log("版本需要更新");
        }
    }


    void initCheckUpdateQiDong()
    {
        wt.SourceUrl = @"https://www.baidu.com/";
        WWWForm form = new WWWForm();
        form.AddField("version", "0.0.1");
        WwwUpload.Post(wt, form, null, ResultUpdateQiDong);
    }

    void ResultUpdateQiDong(WwwObject obj)
    {
        if (wt.NoneError)
        {
            isUpdateQiDong = true;
        }
        else
        {
            isUpdateQiDong = false;
            Debug.Log("启动页不需要更新");
        }
    }

    // Use this for initialization
    void Start()
    {
        initCheckVersion();
    }

    /// <summary>
    /// Waits half a second, starts a single-mode load by name or by index, then yields each frame
    /// until the load is done.
    /// </summary>
    IEnumerator LoadSceneAnysc()
    {
        yield return new WaitForSeconds(0.5f);

        try
        {
            if (!string.IsNullOrEmpty(targetSceneName))
            {
                EditorDebug.Log(targetSceneName);
                loadingOperation = SceneManager.LoadSceneAsync(targetSceneName, LoadSceneMode.Single);
            }
            else if (targetSceneNo > -1)
            {
                loadingOperation = SceneManager.LoadSceneAsync(targetSceneNo, LoadSceneMode.Single);
            }
            else
            {
                Debug.LogWarning("目标场景错误!");
            }
        }
        catch (UnityException e)
        {
            Debug.Log(e);
        }


        if (loadingOperation != null)
        {
            while (loadingOperation.isDone == false)
                yield return null;
        }
    }





    // Update is called once per frame
    void Update()
    {
        if (!isRightVersion)
        {
            return;
        }

        // Once the bar is full, Update returns early, so the text stays at its last value.
        if (sliderProgress.value >= 1)
        {
            return;
        }

        if (willEnterLogon)
        {
            // At a deltaTime of about 0.016, Lerp gives roughly 0.0106 per frame, so reaching 0.8
            // takes about 75 frames.
            sliderProgress.value += Mathf.Lerp(0.01f, 0.05f, Time.deltaTime);
        }
        else
        {
            if (loadingOperation != null)
            {
                // A load progress of 0.5 adds (0.5 + 10) * 0.01 = 0.105 in one frame.
                sliderProgress.value += (loadingOperation.progress + 10) * 0.01f;
            }
        }

        // Crossing 0.8 switches to load-driven filling and shows the startup panel once.
        if (sliderProgress.value >= 0.8f && willEnterLogon)
        {
            willEnterLogon = false;
            QiDongPanel.SetActive(true);
        }

        if (sliderProgress.value >= 1)
        {
            sliderProgress.value = 1;
        }

        // A bar value of 0.8 becomes "80%".
        progressValue = (int)(sliderProgress.value * 100);
        textProgress.text = progressValue.ToString() + "%";
        sliderProgress.gameObject.SetActive(true);
        textProgress.gameObject.SetActive(true);
    }

    public void LoadLogonScene()
    {
        // The coroutine is started by its string name, so the method must keep the name
        // LoadSceneAnysc.
        StartCoroutine("LoadSceneAnysc");
    }
}

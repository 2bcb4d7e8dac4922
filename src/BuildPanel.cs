/*
 * Exports the project to a folder the user chooses. Awake publishes the newest instance as the
 * static Instance, and Start wires the buttons and fields. Each build button records the target
 * platform in intPlatform (1 or 2). It then starts the BuildProject coroutine directly, or, when
 * the host address, port or station field is empty, first asks for confirmation and starts it only
 * on OK. The coroutine copies StreamingAssets, writes the serialized theme data, copies one model
 * data file per reference prefab and reports progress between steps, then hides the panel, opens
 * the folder and resets intPlatform to 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class BuildPanel : Page
{
    [SerializeField]
    private InputField hostAddress;
    [SerializeField]
    private InputField hostPort;
    [SerializeField]
    private InputField hostDetailAddress;
    [SerializeField]
    private InputField stationID;
    [SerializeField]
    private Button button_Build;
    [SerializeField]
    private Button button_Cancel;
    [SerializeField]
    private Button button_BuildAndroid;

    //生成的目标平台
    private int intPlatform;

    static private BuildPanel instance;

    static public BuildPanel Instance
    {
        get { return instance; }
    }

    public override void Awake()
    {
        base.Awake();
        // Each Awake overwrites the static reference, so with several panels the last one to wake
        // becomes Instance.
        instance = this;
    }

    public override void Start()
    {
        base.Start();

        button_Build.onClick.AddListener(OnBuildClick);
        button_BuildAndroid.onClick.AddListener(OnBuildAndroidClick);
        button_Cancel.onClick.AddListener(OnCancelClick);
        hostAddress.onEndEdit.AddListener(OnHostAddressEndEdit);
        hostPort.onEndEdit.AddListener(OnHostPortEndEdit);
        hostDetailAddress.onEndEdit.AddListener(OnHostDetailAddressEnd);
        stationID.onEndEdit.AddListener(OnStationIDEnd);
    }

    public override void Display(bool state)
    {
        base.Display(state);

        if (state)
        {
        }
    }

    private void OnHostAddressEndEdit(string arg0)
    {
    }


    private void OnHostPortEndEdit(string arg0)
    {
    }

    private void OnHostDetailAddressEnd(string arg0)
    {
    }

    private void OnStationIDEnd(string arg0)
    {
    }

    private void OnBuildClick()
    {
        intPlatform = 1;
        if (string.IsNullOrEmpty(hostAddress.text) || string.IsNullOrEmpty(hostPort.text))
        {
            MessageBox.DisplayBox("警告", "服务器地址未设置！是否继续？", new string[] { "继续", "取消" }, OnWarningEnd);
        }
        else if (string.IsNullOrEmpty(stationID.text))
        {
            MessageBox.DisplayBox("警告", "服务器地址未设置！是否继续？", new string[] { "继续", "取消" }, OnWarningEnd);
        }
        else
        {
            StartCoroutine(BuildProject());
        }
    }
    private void OnBuildAndroidClick()
    {
        intPlatform = 2;
        if (string.IsNullOrEmpty(hostAddress.text) || string.IsNullOrEmpty(hostPort.text))
        {
            MessageBox.DisplayBox("警告", "服务器地址未设置！是否继续？", new string[] { "继续", "取消" }, OnWarningEnd);
        }
        else if (string.IsNullOrEmpty(stationID.text))
        {
            MessageBox.DisplayBox("警告", "服务器地址未设置！是否继续？", new string[] { "继续", "取消" }, OnWarningEnd);
        }
        else
        {
            StartCoroutine(BuildProject());
        }
    }

    private void OnWarningEnd(MessageResult arg0)
    {
        // Any result other than OK ends here, and intPlatform keeps the value set by the click.
        if (arg0 == MessageResult.OK)
        {
            StartCoroutine(BuildProject());
        }
    }

    private IEnumerator BuildProject()
    {
        string path = FileFrom.SaveFolder("导出工程文件", false, "文件夹\0*.wjjgl\0", "wjjgl");

        if (string.IsNullOrEmpty(path))
        {
            MessageBox.DisplayBox("取消");
            yield break;
        }

        // The extension text is split off the chosen path to form the output folder, e.g. a
        // selection ending in proj.wjjgl yields a folder path ending in proj; a path without that
        // text is used whole.
        string[] strs = path.Split(new string[] { ".wjjgl" }, System.StringSplitOptions.RemoveEmptyEntries);
        string targetRootDir = strs[0];

        MessageBox.DisplayProgress("发布中", "当前任务进度：" + 10 + "%", 0.1f);
        // Yielding one frame lets the progress box render before the blocking directory copy.
        yield return null;
        string filedefault = Application.dataPath + "/StreamingAssets";
        FileHelper.CopyDir(filedefault, targetRootDir);

        string content = JsonAnalysis.ToJson<ThemeData>(ThemeData.Instance);

        FileHelper.WriteIntoFile(targetRootDir + "\\AssetBundles\\Texts\\configuration.yjh", content);
        MessageBox.DisplayProgress("发布中", "当前任务进度：" + 30 + "%", 0.3f);
        yield return null;
        for (int i = 0; i < ThemeData.Instance.ReferencePrefab.ReferencePrefabList.Count; i++)
        {
            string srcPath = string.Empty;
            // Platform 2 copies the file variant with the _ar suffix; any other value, including
            // 0, copies the plain .md file.
            if (intPlatform == 2)
            {
                srcPath = Application.dataPath + "/DataBase/ModelData/" + ThemeData.Instance.ReferencePrefab.ReferencePrefabList[i].PrefabName + "_ar.md";
            }
            else
            {
                srcPath = Application.dataPath + "/DataBase/ModelData/" + ThemeData.Instance.ReferencePrefab.ReferencePrefabList[i].PrefabName + ".md";
            }
            FileHelper.CopyFile(srcPath, targetRootDir + "\\AssetBundles\\GameObjects\\Resources\\", FileExistType.Overlay);
            // The loop spans 30% to 100% of the bar: with 4 prefabs, i = 0 gives p = 0 and shows
            // 30.0%, and i = 3 gives p = 0.525 and shows 82.5%.
            float p = i / (float)ThemeData.Instance.ReferencePrefab.ReferencePrefabList.Count * 0.7f;
            MessageBox.DisplayProgress("发布中", "当前任务进度：" + ((0.3f + p) * 100f).ToString("f1") + "%", 0.3f + p);
            yield return null;
        }
        Display(false);
        Application.OpenURL(targetRootDir);
        MessageBox.DisplayBoxDelay("发布成功", 1.0f);
        intPlatform = 0;
    }


    private void OnCancelClick()
    {
    }

}

/*
 * Loads the 3D stage when the scene starts, then fetches the data dictionary. Start picks one of
 * three routes: a preview held in memory, a stage fetched from the web by level ID, or the stage
 * already set as active. LoadEditorStateID posts the ID, stores the returned StageInfo in
 * StageRuntimeData, then calls LoadingStage, which starts InitViewAnysc. Both loading routes parse
 * a ThemeData, let StageLoader build the objects, then put the parsed theme back as
 * ThemeData.Instance while taking ReferencePrefab, ThemeResources and LineSegmentData from the
 * instance StageLoader left. WaitForUpdateResult then refreshes the result panel.
 */
using UnityEngine;
using System.Collections;

public class Init3DStage : MonoBehaviour
{
    /// <summary>
    /// Raw JSON text of the last successful stage-info response received by LoadEditorStateID.
    /// </summary>
    public static string percnt;
    #region Field

    /// <summary>
    /// One request object shared by the dictionary post and the stage-info post; each callback
    /// reads its NoneError and TextContent.
    /// </summary>
    [SerializeField]
    private WwwText wt = new WwwText();
    #endregion
    #region Method
    private void Awake()
    {
  
    }
    
    /// <summary>
    /// The one-second waits are fixed delays, not waits on the requests. The dictionary request is
    /// therefore sent after one second, whether or not the stage load has finished.
    /// </summary>
    IEnumerator Start()
    {
        if (SceneLogicData.Instance.BIsPreview) //预览情况
        {
            LoadingStage();
            yield return new WaitForSeconds(1.0f);
        }
        else if (!string.IsNullOrEmpty(SceneLogicData.Instance.EditorLevelID))//关卡编辑的情况
        {
            LoadEditorStateID(SceneLogicData.Instance.EditorLevelID);
            yield return new WaitForSeconds(1.0f);
        }
        else
        {
            LoadingStage();
            yield return new WaitForSeconds(1.0f);
        }
        OnSumbitGetDataDict();
    }


    /// <summary>
    /// 获取字典数据
    /// </summary>
    private void OnSumbitGetDataDict()
    {
        WWWForm data = new WWWForm(); 
        wt.SourceUrl = WebPath.GetDataDict();
        Debug.Log("获取字典数据url:" + wt.SourceUrl);

        WwwUpload.Post(wt, data, null, (arg0) =>
        {
            if (wt.NoneError)
            {
                // On success the parsed list replaces SceneLogicData.Instance.DataDictAllList, and
                // LoadDataDictFinish is broadcast so that listeners know the list is ready. On
                // failure only a message box is shown.
                DataDictSourceAnalysis dataDictAnalysis = JsonAnalysis.FromJson<DataDictSourceAnalysis>(wt.TextContent);
                SceneLogicData.Instance.DataDictAllList = dataDictAnalysis.Data;
                Messenger.Broadcast(Events.EditorEvent.LoadDataDictFinish);
            }
            else
            {
                MessageBox.DisplayBox("获取字典数据，请稍后再试");
            }

        },true,true);
    }

    /// <summary>
    /// 加载关卡信息
    /// </summary>
    private void LoadEditorStateID(string stageID)//在web端的操作
    {
        WWWForm data = new WWWForm();
        wt.SourceUrl = WebPath.findGameStageInfoPath();
        LogModel.Log("获取关卡信息 url:" + wt.SourceUrl);

        data.AddField("id", stageID);
        WwwUpload.Post(wt, data, null, (arg0) =>
        {
            if (wt.NoneError)
            {
                Debug.Log("获取关卡信息：" + wt.TextContent);
                LogModel.Log("获取关卡简要信息成功");

                StageInfoAnalysis sourceAnalysis = JsonAnalysis.FromJson<StageInfoAnalysis>(wt.TextContent);
                // If parsing yields null, the stage is simply not loaded and no message is shown.
                if (sourceAnalysis != null)
                {
                    percnt = wt.TextContent;
                    StageRuntimeData.StageActiveInfo = sourceAnalysis.Data;
                    // BIsPreview is cleared so that InitViewAnysc takes the StageActiveInfo route
                    // instead of the preview route.
                    SceneLogicData.Instance.BIsPreview = false;
                    LoadingStage();
                }
            }
            else
            {
                MessageBox.DisplayBox("获取关卡信息，请稍后再试");
            }
        }, true, true);
    }

    public void LoadingStage()//加载关卡
    {
        StartCoroutine("InitViewAnysc");
    }

    IEnumerator InitViewAnysc()//异步加载场景
    {
        if (SceneLogicData.Instance.BIsPreview)
        {
            ThemeData.Instance = JsonAnalysis.FromJson<ThemeData>(SceneLogicData.Instance.SStageContent);//主题预览

            // Instance is cleared before StageLoader runs and swapped back afterwards. The parsed
            // theme becomes Instance again but takes over the three members that StageLoader
            // built, so ThemeData.Instance must be non-null when LoadStageObjects returns.
            ThemeData tmpTheme = ThemeData.Instance;
            ThemeData.Instance = null;

            StageLoader.LoadStageObjects(tmpTheme,false);

            ThemeData tmpT = ThemeData.Instance;
            ThemeData.Instance = tmpTheme;

            ThemeData.Instance.ReferencePrefab = tmpT.ReferencePrefab;
            ThemeData.Instance.ThemeResources = tmpT.ThemeResources;
            ThemeData.Instance.LineSegmentData = tmpT.LineSegmentData;

            StartCoroutine("WaitForUpdateResult");

            // Clearing the flag here means that a later LoadingStage call takes the stage-file
            // route.
            SceneLogicData.Instance.BIsPreview = false;
        }
        else if (StageRuntimeData.StageActiveInfo != null && !string.IsNullOrEmpty(StageRuntimeData.StageActiveInfo.ConfigUrl))//主题
        {
            #region 异步回调
            // Progress reported by StageLoader is passed to OnLoadIng, which shows it in a
            // progress box.
            StageLoader.OnLoadStageProgress.AddListener(new UnityEngine.Events.UnityAction<float>(OnLoadIng));
            LoadStageInfoFile(StageRuntimeData.StageActiveInfo);

            #endregion
        }

        yield return new WaitForSeconds(2.0f);
    }

    private void OnLoadIng(float arg0)
    {
        Debug.Log("arg0:"+ arg0);
        MessageBox.DisplayProgress("加载主题中......", arg0);
    }

    public void LoadStageInfoFile(StageInfo stage)//下载当前关卡文件
    {
        if (string.IsNullOrEmpty(stage.ConfigUrl))
        {
            MessageBox.DisplayBox("关卡为空，加载失败!");
            return;
        }
        // This download uses a local WwwText, so it does not share the wt field with the other two
        // requests.
        WwwText wt = new WwwText();
        wt.SourceUrl = stage.ConfigUrl;
        LogModel.Log("下载关卡信息文件SourceUrl:" + wt.SourceUrl);
        WwwUpload.Get(wt, null, (arg0) =>
        {
            if (wt.NoneError)
            {
                LogModel.Log("获取下载关卡信息文件成功");

                ThemeData theme = new ThemeData();

                if (wt.TextContent != null)
                {
                    // Any exception thrown while parsing, loading or copying is only logged; no
                    // message box is shown.
                    try
                    {
                        ThemeData.Instance = null;
                        theme = JsonAnalysis.FromJson<ThemeData>(wt.TextContent);

                        StageLoader.LoadStageObjects(theme,false);

                        ThemeData tmp1 = ThemeData.Instance;
                        ThemeData.Instance = theme;

                        ThemeData.Instance.ReferencePrefab = tmp1.ReferencePrefab;
                        ThemeData.Instance.ThemeResources = tmp1.ThemeResources;
                        ThemeData.Instance.LineSegmentData = tmp1.LineSegmentData;

                        // Copies fields from the active StageInfo into the newly installed theme;
                        // this runs only after Instance has been swapped back.
                        ThemeData.CopyStageInfoToStageData(StageRuntimeData.StageActiveInfo);

                        StartCoroutine("WaitForUpdateResult");
                    }
                    catch (System.Exception ex)
                    {
                        LogModel.Log("关卡下载失败LoadFail" + ex);
                    }
                }
            }
            else
            {
                LogModel.Log("关卡下载下载失败LoadFail");
            }
        },true,true);
    }
    
    /// <summary>
    /// Waits 1.5 seconds after being started and then asks ResultPanel to recompute its result
    /// info.
    /// </summary>
    public IEnumerator WaitForUpdateResult()
    {
        yield return new WaitForSeconds(1.5f);
        ResultPanel.Instance.UpdateResultInfo();
        yield return null;
    }
    #endregion
}

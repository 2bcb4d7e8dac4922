/*
 * Manages how stage data is loaded: it picks which stages to fetch, downloads each stage's theme
 * JSON, caches it on disk and builds the stage's scene objects from it. StageLoadManager is a
 * lazily created singleton that starts, continues, pauses and stops three PreLoadSystem runs,
 * using coroutines hosted on App.Instance. StageLoader holds the static pipeline. LoadStageObject
 * either reuses a cached stage or downloads it, the string overload of LoadStageObjects parses and
 * saves the JSON, and LoadStageFinish records the stage and moves on to the next one. All of these
 * steps share one StageLoaderData object, whose Index walks through CurrentStageInfoList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// Serializable record of one stage. JsonUtility writes these private [SerializeField] fields, so
/// they are what the per-target StageInfoList files hold. Apart from BLoaded and BLoadSuccess,
/// every value is stored as a string.
/// </summary>
[Serializable]
public class StageInfo
{
    /// <summary>
    /// LoadStageFinish sets this flag once the stage's theme file has been saved locally.
    /// LoadStageObject only reuses a local entry when the flag is true.
    /// </summary>
    [SerializeField]
    bool bLoaded = false;
    [SerializeField]
    string stageId;
    public string StageId
    {
        get { return stageId; }
        set { stageId = value; }
    }
    [SerializeField]
    string name;
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    [SerializeField]
    string target;
    public string Target
    {
        get { return target; }
        set { target = value; }
    }
    [SerializeField]
    string problem;
    public string Problem
    {
        get { return problem; }
        set { problem = value; }
    }
    [SerializeField]
    string chooseWay;
    public string ChooseWay
    {
        get { return chooseWay; }
        set { chooseWay = value; }
    }
    [SerializeField]
    string type;
    public string Type
    {
        get { return type; }
        set { type = value; }
    }
    [SerializeField]
    string difficulty;
    public string Difficulty
    {
        get { return difficulty; }
        set { difficulty = value; }
    }
    [SerializeField]
    string state;
    public string State
    {
        get { return state; }
        set { state = value; }
    }

    [SerializeField]
    string gameLength;
    public string GameLength
    {
        get { return gameLength; }
        set { gameLength = value; }
    }
    [SerializeField]
    string punishmentGameLength;
    public string PunishmentGameLength
    {
        get { return punishmentGameLength; }
        set { punishmentGameLength = value; }
    }
    [SerializeField]
    string maxError;
    public string MaxError
    {
        get { return maxError; }
        set { maxError = value; }
    }
    [SerializeField]
    string suitablAge;
    public string SuitablAge
    {
        get { return suitablAge; }
        set { suitablAge = value; }
    }
    [SerializeField]
    string canTest;
    public string CanTest
    {
        get { return canTest; }
        set { canTest = value; }
    }
    [SerializeField]
    string code;
    public string Code
    {
        get { return code; }
        set { code = value; }
    }
    [SerializeField]
    string configUrl;
    public string ConfigUrl
    {
        // Reading this property has a side effect. When the value is non-empty and contains
        // "http", it is passed through StringChinaeseTounicode and the result is written back into
        // the field. Later reads and JSON serialization then see the converted form. Local file
        // paths without "http" are returned unchanged.
        get {
            if (!string.IsNullOrEmpty(configUrl) && configUrl.Contains("http"))
            {
                configUrl = configUrl.StringChinaeseTounicode();
            }
            return configUrl;
        }
        set { configUrl = value; }
    }
    [SerializeField]
    string configoldUrl;
    public string ConfigoldUrl
    {
        get { return configoldUrl; }
        set { configoldUrl = value; }
    }
    [SerializeField]
    string schoolAges;
    public string SchoolAges
    {
        get { return schoolAges; }
        set { schoolAges = value; }
    }
    [SerializeField]
    string psychologicalRate;
    public string PsychologicalRate
    {
        get { return psychologicalRate; }
        set { psychologicalRate = value; }
    }
    [SerializeField]
    string attentionRate;
    public string AttentionRate
    {
        get { return attentionRate; }
        set { attentionRate = value; }
    }
    [SerializeField]
    string resultsId;
    public string ResultsId
    {
        get { return resultsId; }
        set { resultsId = value; }
    }
    [SerializeField]
    string finished;
    public string Finished
    {
        get { return finished; }
        set { finished = value; }
    }
    [SerializeField]
    string sort;
    public string Sort
    {
        get { return sort; }
        set { sort = value; }
    }
    public bool BLoaded
    {
        get { return bLoaded; }
        set { bLoaded = value; }
    }
    [SerializeField]
    bool bLoadSuccess;

    public bool BLoadSuccess
    {
        get { return bLoadSuccess; }
        set { bLoadSuccess = value; }
    }

    [SerializeField]
    string batchesNumber;

    public string BatchesNumber
    {
        get { return batchesNumber; }
        set { batchesNumber = value; }
    }

    [SerializeField]
    string standardGameLength;
    public string StandardGameLength
    {
        get { return standardGameLength; }
        set { standardGameLength = value; }
    }

    [SerializeField]
    string strLoaderror=string.Empty;
    public string StrLoaderror
    {
        get { return strLoaderror; }
        set { strLoaderror = value; }
    }    
}
/// <summary>
/// Wraps the list in an object because JsonUtility cannot serialize a bare List at the top level.
/// LoadStageFinish serializes this wrapper.
/// </summary>
[Serializable]
public class StageInfoListJson
{
    [SerializeField]
    List<StageInfo> stageInfoList = new List<StageInfo>();

    public List<StageInfo> StageInfoList
    {
        get { return stageInfoList; }
        set { stageInfoList = value; }
    }
    
}
/// <summary>
/// Coordinates three independent PreLoadSystem runs: one for test mode (training mode 0), one for
/// class mode (1), and one for loads started by a click.
/// </summary>
public class StageLoadManager
{
    private static StageLoadManager instance;
    private PreLoadSystem preLoadClassManager = new PreLoadSystem();
    private PreLoadSystem preLoadTestManager = new PreLoadSystem();
    private PreLoadSystem clickLoadManager = new PreLoadSystem();
    public StageLoadManager() { }
    /// <summary>
    /// Created on first access and reused afterwards; every call in this file goes through this
    /// property.
    /// </summary>
    public static StageLoadManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StageLoadManager();
            }
            return StageLoadManager.instance;
        }
    }
    /// <summary>
    /// Both preload runs start one second later through coroutines on App.Instance, test mode 0 and
    /// class mode 1, so the caller returns immediately.
    /// </summary>
    public void StagePreLoad()
    {
        App.Instance.StartCoroutine(PreLoadTestIEnum());
        App.Instance.StartCoroutine(PreLoadClassIEnum());
    }
    IEnumerator PreLoadClassIEnum()
    {
        yield return new WaitForSeconds(1);
        preLoadClassManager.Start(LoadMode.PreLoad,1);
        yield return null;
    }
    IEnumerator PreLoadTestIEnum()
    {
        yield return new WaitForSeconds(1);
        preLoadTestManager.Start(LoadMode.PreLoad,0);
        yield return null;
    }
    public void StageClickLoad(int trainingMode)
    {
        clickLoadManager.Start(LoadMode.ClickLoad, trainingMode);
    }
    /// <summary>
    /// Training mode 0 resumes the test run; any other value resumes the class run with the given
    /// target index. Both resume only after a five-second wait.
    /// </summary>
    public void StageGameContinueLoad(int trainingMode,int iTargetIndex=0)
    {
        if (trainingMode == 0)
        {
            App.Instance.StartCoroutine(ContinueLoadTestIEnum(trainingMode, iTargetIndex));
        }
        else
        {
            App.Instance.StartCoroutine(ContinueLoadClassIEnum(trainingMode, iTargetIndex));
        }
    }
    /// <summary>
    /// After a two-second wait, both preload runs call BackHallContinueLoad with their own mode
    /// numbers.
    /// </summary>
    public void StageHallContinueLoad()
    {
        App.Instance.StartCoroutine(ContinueHallLoadTestIEnum());
        App.Instance.StartCoroutine(ContinueHallLoadClassIEnum());
    }
    IEnumerator ContinueHallLoadClassIEnum()
    {
        yield return new WaitForSeconds(2);
        preLoadClassManager.BackHallContinueLoad(LoadMode.PreLoad, 1);
        yield return null;
    }
    IEnumerator ContinueHallLoadTestIEnum()
    {
        yield return new WaitForSeconds(2);
        preLoadTestManager.BackHallContinueLoad(LoadMode.PreLoad, 0);
        yield return null;
    }
    IEnumerator ContinueLoadClassIEnum(int trainingMode, int iTargetIndex)
    {
        yield return new WaitForSeconds(5);
        preLoadClassManager.ContinueLoad(LoadMode.PreLoad, trainingMode, iTargetIndex);
        yield return null;
    }
    IEnumerator ContinueLoadTestIEnum(int trainingMode, int iTargetIndex)
    {
        yield return new WaitForSeconds(5);
        // The test run always resumes at target index 0, whatever index was passed in.
        preLoadTestManager.ContinueLoad(LoadMode.PreLoad, trainingMode, 0);
        yield return null;
    }
    /// <summary>
    /// Only the click-load run receives this request; the preload runs are not affected.
    /// </summary>
    public void ClickLoadPointData(int index)
    {
        clickLoadManager.LoadPointData(index);
    }
    /// <summary>
    /// Calls Destory on both preload runs; the click-load run is left as it is.
    /// </summary>
    public void StopPreLoad()
    {
        preLoadTestManager.Destory();
        preLoadClassManager.Destory();
    }
    /// <summary>
    /// Pauses only the two preload runs. OnClickLoadStage calls this before it starts a click load.
    /// </summary>
    public void PausePreLoad()
    {
        preLoadTestManager.PauseLoad();
        preLoadClassManager.PauseLoad();
    }
}
/// <summary>
/// Static loading pipeline. Every method reads and writes the one shared StageLoaderData, so only
/// one stage sequence can be in progress at a time.
/// </summary>
public class StageLoader
{
    /// <summary>
    /// The channel's folder under StageAsset.
    /// </summary>
    public const string CHANNELQB = "QingBao";
    private static WwwText wt = new WwwText();


    //上传数据进度(0-1)
    private static ProgressingEvent onLoadStageProgress = new ProgressingEvent();
    private static StageLoaderData stageLoaderData = new StageLoaderData();

    /// <summary>
    /// 加载数据类型(关卡)
    /// </summary>
    public static StageLoaderData StageLoaderData
    {
        get { return StageLoader.stageLoaderData; }
        set { StageLoader.stageLoaderData = value; }
    }
    /// <summary>
    /// 上传数据进度(0-1)
    /// </summary>
    public static ProgressingEvent OnLoadStageProgress
    {
        get { return StageLoader.onLoadStageProgress; }
        set { StageLoader.onLoadStageProgress = value; }
    }
    /// <summary>
    /// Cached parent transform for created objects; filled on first access of CreateRoot.
    /// </summary>
    private static Transform createRoot;
    /// <summary>
    /// 创建对象父类
    /// </summary>
    public static Transform CreateRoot
    {
        get {
            if (createRoot == null)
            {
                // Looked up by hierarchy path on first use and then cached. If that path is not in
                // the scene, Find returns null and reading .transform throws.
                createRoot = GameObject.Find("Canvas_Editor/EditorArea/EditorMask/EditorPanel").transform;
            }
            return createRoot; }
    }
    /// <summary>
    /// 点击加载
    /// </summary>
    public static void OnClickLoadStage(int mode,string target=null)
    {
        // Acts as a one-shot gate: the first call sets BClick, and any later call returns at once
        // while it stays true. Nothing in this class clears it.
        if (!StageLoaderData.BClick)
        {
            StageLoaderData.BClick = true;
        }
        else
        {
            return;
        }
        StageLoadManager.Instance.PausePreLoad();
        SceneLogicData.Instance.BAppointStage = false;
        StageLoaderData.LoadMode = LoadMode.ClickLoad;
        // The target string is parsed as an index into TargetList. For example, "2" selects "C" as
        // TrainTarget and sets BPreIndex to 2. A non-numeric string throws FormatException, and an
        // index outside 0-8 throws ArgumentOutOfRangeException.
        if (!string.IsNullOrEmpty(target))
        {
            StageLoaderData.TrainTarget = StageLoaderData.TargetList[int.Parse(target)];
            StageLoaderData.BPreIndex = int.Parse(target);
        }
        StageLoadManager.Instance.StageClickLoad(mode);
    }
    /// <summary>
    /// Records the current stage as cached and then continues the sequence. Both the local-hit path
    /// of LoadStageObject and StageObjectWriter flows lead here. It does nothing when
    /// CurrentStageInfoList is empty.
    /// </summary>
    public static void LoadStageFinish()
    {
        if (StageLoaderData.CurrentStageInfoList.Count > 0)
        {
            LogModel.Log(StageLoaderData.Index + "下载成功一关");
            // From now on the stage points at its local theme file,
            // persistentDataPath/StageAsset/QingBao/ThemeDatas/{StageId}/ThemeData, so the saved
            // list refers to the disk copy.
            StageLoaderData.CurrentStageInfo.ConfigUrl = Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoaderData.CurrentStageInfo.StageId + "/ThemeData";
            StageLoaderData.CurrentStageInfo.BLoaded = true;

            // StageInfo does not override Equals, so this is a reference check. A different
            // StageInfo object with the same StageId is still added.
            if (!StageLoaderData.LocalStageInfoList.Contains(StageLoaderData.CurrentStageInfo))
            {
                StageLoaderData.LocalStageInfoList.Add(StageLoaderData.CurrentStageInfo);
            }
            StageInfoListJson sfj = new StageInfoListJson();
            sfj.StageInfoList = StageLoaderData.LocalStageInfoList;
            // The whole local list is rewritten on every finish, into one file per training target
            // named StageInfoList_{TrainTarget}.
            string jsonData = JsonUtility.ToJson(sfj);
            FileHelper.CreateFolder(Application.persistentDataPath + "/StageAsset/QingBao/StageInfoList");
            FileHelper.WriteIntoFile(Application.persistentDataPath + "/StageAsset/QingBao/StageInfoList/StageInfoList_" + StageLoaderData.TrainTarget, jsonData);
            // This advances the sequence. With 3 stages and Index 1, Index becomes 2 and the next
            // load begins. At Index 2, 3 < 3 fails and the chain ends. When stages are cached,
            // this calls back through LoadStageObject synchronously, so a run of cached stages
            // recurses.
            if ((StageLoaderData.Index + 1) < StageLoaderData.CurrentStageInfoList.Count)
            {
                StageLoaderData.Index += 1;
                LoadStageObject();
            }
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Loads the stage at Index: it reuses a matching local copy if one exists, otherwise it
    /// downloads the stage.
    /// </summary>
    public static void LoadStageObject()
    {
        if (StageLoaderData.LocalStageInfoList.Count > 0)
        {
            for(int i = 0; i < StageLoaderData.LocalStageInfoList.Count; i++)
            {
                // A local copy counts only if StageId and Code both match and the copy is marked
                // loaded. A stage whose Code has changed is therefore downloaded again.
                if(StageLoaderData.CurrentStageInfo.StageId == StageLoaderData.LocalStageInfoList[i].StageId && StageLoaderData.CurrentStageInfo.Code == StageLoaderData.LocalStageInfoList[i].Code&&StageLoaderData.LocalStageInfoList[i].BLoaded)
                {
                    //本地有该关卡
                    StageLoaderData.CurrentStageInfo.ConfigUrl = StageLoaderData.LocalStageInfoList[i].ConfigUrl;
                    LoadStageFinish();
                    return;
                }
            }
        }
        // With no URL the chain stops here. Index is not advanced and no progress is reported.
        if (string.IsNullOrEmpty(StageLoaderData.CurrentStageInfo.ConfigUrl))
        {
            return;
        }
        Debug.Log(StageLoaderData.Index+"本地没有该关卡，下载" + StageLoaderData.CurrentStageInfo.ConfigUrl);
        LoadStageObjects(StageLoaderData.CurrentStageInfo);
    }

    /// <summary>
    /// 从网络加载数据并写入本地，再从本地加载
    /// </summary>
    /// <param name="stage"></param>
    public static void LoadStageObjects(StageInfo stage)
    {
        if (string.IsNullOrEmpty(stage.ConfigUrl))
        {
            MessageBox.DisplayBox("关卡为空，加载失败!");
            return;
        }
        // Each request gets its own WwwText; the static wt field is not used here.
        WwwText wt = new WwwText();
        wt.SourceUrl = stage.ConfigUrl;
        // One delegate instance is created lazily and reused for every download.
        if (onLoadEndAction == null)
        {
            onLoadEndAction = new UnityAction<WwwObject>(OnLoadEnd);
        }
        WwwUpload.Get(wt, null, onLoadEndAction, true, true);
    }
    /// <summary>
    /// On success the text goes to the string overload. On failure the stage is dropped and the
    /// sequence moves to the next one.
    /// </summary>
    private static void OnLoadEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            WwwText tex = (WwwText)arg0;
            Debug.Log("wt.TextContent:" + tex.TextContent);
            LoadStageObjects(tex.TextContent);
        }
        else
        {
            StageDownloadErr();
            Debug.Log("ThemeData下载失败");
        }
    }

    /// <summary>
    /// 从本地加载数据
    /// </summary>
    /// <param name="stagestr"></param>
    public static void LoadStageObjects(string stagestr=null)
    {
        ThemeData stage = new ThemeData();
        if (stagestr != null)
        {
            try
            {
                stage = JsonAnalysis.FromJson<ThemeData>(stagestr);
                // An appointed stage only replaces ThemeData.Instance. Nothing is written to disk
                // and no objects are created.
                if (SceneLogicData.Instance.BAppointStage)
                {
                    ThemeData.Instance = stage;
                    return;
                }
                // The raw text is saved, not a reserialized ThemeData, and ConfigUrl is then
                // pointed at the saved file.
                FileHelper.CreateFolder(Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/", StageLoaderData.CurrentStageInfo.StageId);
                FileHelper.WriteIntoFile(Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoaderData.CurrentStageInfo.StageId + "/ThemeData", stagestr);
                StageLoaderData.CurrentStageInfo.ConfigUrl = Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoaderData.CurrentStageInfo.StageId + "/ThemeData";
            }
            catch(Exception er)
            {
                // StageDownloadErr may already start the next stage before progress 1 is reported
                // here.
                Debug.Log(er);
                //删除下载失败的
                StageDownloadErr();
                OnLoadStageProgress.Invoke(1);
                MessageBox.DisplayBox("主题加载失败,文件已损坏!已取消！");
                return;
            }
        }
        else
        {
            StageDownloadErr();
            MessageBox.DisplayBox("主题加载失败,文件未找到!已取消！");
            OnLoadStageProgress.Invoke(1);
            return;
        }
        // Reached only after a successful parse and save.
        App.Instance.StartCoroutine(WriteStageObjectAsyn(stage));
    }
    /// <summary>
    /// Drops the failed stage and continues with whatever now sits at Index. For example, with 3
    /// stages, a failure at Index 1 leaves 2 stages, and the old third stage is now at Index 1,
    /// which gets loaded. A failure at the last index ends the chain. When the list is non-empty,
    /// Index must lie inside it.
    /// </summary>
    static void StageDownloadErr()
    {
        if (StageLoaderData.CurrentStageInfoList.Count > 0)
        {
            //删除下载失败
            StageLoaderData.CurrentStageInfoList.RemoveAt(StageLoaderData.Index);
        }
        if (StageLoaderData.Index < StageLoaderData.CurrentStageInfoList.Count)
        {
            LoadStageObject();
        }
    }

    /// <summary>
    /// Unity runs a coroutine up to its first yield inside StartCoroutine, so the write happens
    /// right away; only the end of the coroutine is deferred by one frame.
    /// </summary>
    static IEnumerator WriteStageObjectAsyn(ThemeData stageData)
    {
        StageObjectWriter.WriteStageObject(stageData);
        yield return null;
    }
    static UnityAction<WwwObject> onLoadEndAction;
    /// <summary>
    /// Rebuilds the scene from theme data. It clears the previous resources, creates one object per
    /// entry in four lists, and registers each created object. Progress is curCount / count as a
    /// float; for example, with 8 resources it reports 0.25 after two objects.
    /// </summary>
    public static void LoadStageObjects(ThemeData stage,bool modelPreview=false)
    {
        ThemeData.ClearResourcesList();
        int count = stage.ThemeResources.TotalCount;
        // A zero total would give no useful fraction, so completion is reported at once.
        if (count == 0)
        {
            OnLoadStageProgress.Invoke(1);
        }
        int curCount = 0;
        // Normal objects are not parented to CreateRoot, unlike the other three kinds.
        if (stage.ThemeResources.NormalObjectList != null && stage.ThemeResources.NormalObjectList.Count > 0)
        {
            foreach (var item in stage.ThemeResources.NormalObjectList)
            {
                switch (item.Type)
                {
                    default:
                        EObject eObject = CreateEObject.CreateBoxObjectByType(item.Type);
                        eObject.CopyValue(item,true);
                        ThemeData.AddToResourcesList(eObject);
                        eObject.EnableCollider(true);
                        curCount++;
                        OnLoadStageProgress.Invoke((curCount * 1f) / count);
                        break;
                }
            }
        }
        if (stage.ThemeResources.VideoObjectList != null && stage.ThemeResources.VideoObjectList.Count > 0)
        {
            foreach (var item in stage.ThemeResources.VideoObjectList)
            {
                switch (item.Type)
                {
                    default:
                        // The cast assumes the factory returns an AudioObject for these types; any
                        // other type throws InvalidCastException.
                        AudioObject eObject = (AudioObject)CreateEObject.CreateBoxObjectByType(item.Type);
                        eObject.ETransform.SetParent(CreateRoot);
                        eObject.CopyValue(item, true);
                        ThemeData.AddToResourcesList(eObject);
                        eObject.EnableCollider(true);
                        curCount++;
                        OnLoadStageProgress.Invoke((curCount * 1f) / count);
                        break;
                }
            }
        }
        // Reset before counting, so the result holds only this theme's option results.
        BaseStage.GameResultData.OptionsNumber = 0;
        if (stage.ThemeResources.EduObjectList != null && stage.ThemeResources.EduObjectList.Count > 0)
        {
            for (int i = 0; i <stage.ThemeResources.EduObjectList.Count; i++)
            {
                var item = stage.ThemeResources.EduObjectList[i];
                // Entries with an empty ID create no object but still advance the progress count.
                if (!string.IsNullOrEmpty(item.ID))
                {
                    switch (item.Type)
                    {
                        default:
                            UIElementObject eObject = (UIElementObject)CreateEObject.CreateBoxObjectByType(item.Type);
                            eObject.ISlibingIndex = i;
                            eObject.ETransform.SetParent(CreateRoot);
                            eObject.LocalScale = EVector3.One;
                            eObject.CopyValue(item, true);
                            // Set again after CopyValue so the list position wins even if
                            // CopyValue changes the sibling index.
                            eObject.ISlibingIndex = i;
                            ThemeData.AddToResourcesList(eObject);
                            eObject.EnableCollider(true);
                            if (eObject.BOptionResult)
                            {
                                BaseStage.GameResultData.OptionsNumber += 1;
                            }
                            break;
                    }
                }
                curCount++;
                OnLoadStageProgress.Invoke((curCount * 1f) / count);
            }
        }
        if (stage.ThemeResources.CharacterObjectList != null && stage.ThemeResources.CharacterObjectList.Count > 0)
        {
            foreach (var item in stage.ThemeResources.CharacterObjectList)
            {
                switch (item.Type)
                {
                    default:
                        CharacterObject eObject = (CharacterObject)CreateEObject.CreateBoxObjectByType(item.Type);
                        eObject.ETransform.SetParent(CreateRoot);
                        eObject.LocalScale = EVector3.One;
                        eObject.CopyValue(item, true);
                        ThemeData.AddToResourcesList(eObject);
                        eObject.EnableCollider(true);
                        curCount++;
                        OnLoadStageProgress.Invoke((curCount * 1f) / count);
                        break;
                }
            }
        }
        // Paths are drawn only for themes whose channel equals "line", and never when the current
        // scene is "LevelScene".
        if (stage.EduMenuData.Channel == EduMenuChannel.line.ToString() && !SceneController.IsScene("LevelScene"))
        {
            DrawPathManager.Instance.InstantiatePathByLineData(stage.LineSegmentData);
        }
        // Sent even when the counted total does not match the objects processed, so listeners
        // always see completion. With a zero total they receive 1 twice.
        OnLoadStageProgress.Invoke(1);
    }
}

/// <summary>
/// Shared state for StageLoader. It holds the stage queue, the on-disk cache list, the current
/// position and the click and mode flags.
/// </summary>
public class StageLoaderData
{
    /// <summary>
    /// Stages to load in this sequence, in order; StageDownloadErr removes failed entries from it.
    /// </summary>
    List<StageInfo> currentStageInfoList;
    public List<StageInfo> CurrentStageInfoList
    {
        get { return currentStageInfoList; }
        set { currentStageInfoList = value; }
    }
    /// <summary>
    /// Stages already saved locally. LoadStageObject searches it and LoadStageFinish appends to it
    /// and persists it.
    /// </summary>
    List<StageInfo> localStageInfoList;
    public List<StageInfo> LocalStageInfoList
    {
        get { return localStageInfoList; }
        set { localStageInfoList = value; }
    }

    /// <summary>
    /// Position in CurrentStageInfoList. LoadStageFinish advances it; StageDownloadErr leaves it
    /// unchanged after a removal.
    /// </summary>
    private int index;
    public int Index
    {
        get { return index; }
        set { index = value; }
    }
    int gameIndex;

    public int GameIndex
    {
        get { return gameIndex; }
        set { gameIndex = value; }
    }
    List<string> targetList;
    public List<string> TargetList
    {
        get { return targetList; }
        set { targetList = value; }
    }
    int trainingMode;
    public int TrainingMode
    {
        get { return trainingMode; }
        set { trainingMode = value; }
    }
    string trainTarget;
    public string TrainTarget
    {
        get { return trainTarget; }
        set { trainTarget = value; }
    }
    StageInfo currentStageInfo;
    /// <summary>
    /// 当前加载的关卡
    /// </summary>
    public StageInfo CurrentStageInfo
    {
        // Returns the list entry at Index while Index is in range and caches it. Out of range, it
        // returns the last cached entry, or the empty StageInfo created in the constructor if none
        // was cached. For example, with 2 stages and Index 2, it returns the stage that was read
        // last.
        get {
            if (currentStageInfoList.Count > 0&&Index<currentStageInfoList.Count)
            {
                currentStageInfo = currentStageInfoList[Index];
            }
            return currentStageInfo; }
        set { currentStageInfo = value; }
    }

    //点击某个前置题开始游戏
    private bool bClick;
    public bool BClick
    {
        get { return bClick; }
        set { bClick = value; }
    }
    int bPreIndex;

    public int BPreIndex
    {
        get { return bPreIndex; }
        set { bPreIndex = value; }
    }
    int stageSize;

    public int StageSize
    {
        get { return stageSize; }
        set { stageSize = value; }
    }
    private ThemeData themeData;
    public ThemeData ThemeData
    {
        get { return themeData; }
        set { themeData = value; }
    }
    private LoadMode loadMode;
    public LoadMode LoadMode
    {
        get { return loadMode; }
        set { loadMode = value; }
    }
    private int finishSize;
    public int FinishSize
    {
        get { return finishSize; }
        set { finishSize = value; }
    }
    bool bPausePreLoad;
    public bool BPausePreLoad
    {
        get { return bPausePreLoad; }
        set { bPausePreLoad = value; }
    }
    bool bIsInGame;

    public bool BIsInGame
    {
        get { return bIsInGame; }
        set { bIsInGame = value; }
    }

    public StageLoaderData()
    {
        currentStageInfoList = new List<StageInfo>();
        localStageInfoList = new List<StageInfo>();
        // Nine target codes; OnClickLoadStage reads them by the numeric position passed as its
        // target argument.
        targetList = new List<string> { "M", "I", "C", "L", "T", "O", "TS", "YZ", "SX" };
        trainTarget = string.Empty;
        currentStageInfo = new StageInfo();
        stageSize = 120;
        themeData = new ThemeData();
        // Loads start in preload mode; OnClickLoadStage switches this to ClickLoad.
        loadMode = global::LoadMode.PreLoad;
    }
}

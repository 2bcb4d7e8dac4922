/*
 * Runs the play scene: picks a loader by mode, loads stages one by one from StageLoader's list,
 * builds each stage's component, times it, posts the result for scoring and then moves to the next
 * stage or the end pages. Index is the cursor into CurrentStageInfoList; it starts at -1, and
 * TryLoadStage raises it before each load, while the scoring and summary methods read the same
 * index. ThemeData.Instance is shared state: each load path parses stage data, lets
 * StageLoader.LoadStageObjects build a fresh instance, then moves that instance's prefab
 * references and resources onto the parsed data. Control runs EnterStage and GameStart, then the
 * GameOver time event leads through WaitGameOver, SendcalculateScore and OnHandlecalculateScore to
 * GameSummary and back to TryLoadStage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Extensions.Base;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Needs a GameView on the same GameObject, which Start fetches.
/// </summary>
public class GameManager : MonoBehaviour
{
    [SerializeField] 
    private GameObject go_Stage;    
    /// <summary>
    /// Setting Index also writes StageLoaderData.GameIndex, so the loader sees the same cursor; -1
    /// means no stage has started.
    /// </summary>
    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            StageLoader.StageLoaderData.GameIndex = value;
            index = value;
        }
    }
    public string LoadStageID
    {
        get
        {
            // Re-reads the view's text on every get, so a value set earlier is replaced; it needs
            // gameView, which Start assigns before the loader choice reads this.
            loadStageID = gameView.text_LoadStage.text;
            return loadStageID;
        }
        set
        {
            loadStageID = value;
        }
    }
    /// <summary>
    /// Score of the finished stage, kept by GameSummary for SummaryAndLoadNext.
    /// </summary>
    private int currentScore;
    public int AnimTime
    {
        get
        {
            // Reads the stored count from PlayerPrefs (default 0) and passes it through the
            // setter, which writes it back, so the progress video count persists between runs.
            AnimTime = PlayerPrefs.GetInt("AnimTime", 0);
            return animTime;
        }
        set
        {
            PlayerPrefs.SetInt("AnimTime", value);
            animTime = value;
        }
    }
    private int animTime;

    private BaseStage currentStage;
    private GameView gameView;
    private DateTime startTime;//开始时间
    private string loadStageID;
    private int index = -1;
    /// <summary>
    /// Shared request object for the score post; OnHandlecalculateScore reads the response from
    /// this field rather than from its argument.
    /// </summary>
    WwwText wt = new WwwText();

    private void Start()
    {
        // Reset runs first, so Index is -1 and BAppointStage is false before a loader may set it
        // to true.
        Reset();
        gameView = GetComponent<GameView>();
        ScreenResolution.CheckResolution();
        // The run starts by its mode: the editor's preview, one stage by its id, or the stage list.
        GameLoader gameLoader = SceneLogicData.Instance.BIsPreview ? new PreviewLoader(this)
            : string.IsNullOrEmpty(LoadStageID) ? new TestModeLoader(this) : new LoadPointLoader(this);
        gameLoader.GameInit();
    }

    #region LoadStageOnePageFunction 加载关卡一页功能
    /// <summary>
    /// 尝试载入关卡
    /// </summary>
    public void TryLoadStage()
    {
        try
        {
            // The first call moves Index from -1 to 0; once Index passes the last entry, the run
            // returns to Home2.
            Index += 1;
            if (Index >= StageLoader.StageLoaderData.CurrentStageInfoList.Count)
            {
                SceneController.JumpToScene("Home2");
            }
            else
            {
                StartCoroutine(LoadStage());
            }
        }
        catch (Exception)
        {
            // On a failure the current stage is skipped: the recursive call raises Index again and
            // ends at Home2 once the list runs out.
            MessageBox.DisplaySimpleMessage("载入关卡失败", 1f);
            TryLoadStage();
        }
    }


    private IEnumerator LoadStage()
    {
        // The counter shows the overall stage number: with Index 2 and FinishSize 5 the page reads
        // 8 of StageSize. It is shown before the list count is checked.
        gameView.ShowBufferPage(Index + 1 + StageLoader.StageLoaderData.FinishSize, true);
        if (StageLoader.StageLoaderData.CurrentStageInfoList.Count > 0)
        {
            // Background preloading is paused while this stage loads and is resumed half a second
            // after it starts.
            StageLoadManager.Instance.PausePreLoad();
            ThemeData themeData = new ThemeData();
            if (StageLoader.StageLoaderData.CurrentStageInfoList[Index].BLoaded && StageLoader.StageLoaderData.CurrentStageInfoList[Index].BLoadSuccess)
            {
                // A stage marked loaded whose config file is gone ends the coroutine here.
                if (!FileHelper.ExitFile(StageLoader.StageLoaderData.CurrentStageInfoList[Index].ConfigUrl))
                {
                    yield break;
                }
                // loadUrl holds the file's JSON text, not an address.
                string loadUrl = FileHelper.ReadFromFile(StageLoader.StageLoaderData.CurrentStageInfoList[Index].ConfigUrl);
                themeData = JsonAnalysis.FromJson<ThemeData>(loadUrl);
            }
            else
            {
                float spanTime = 0;
                // Requests this stage from the load manager, then polls each frame until the entry
                // reports both loaded and successful.
                StageLoadManager.Instance.ClickLoadPointData(Index);
                Debug.Log("加载当前关卡：" + StageLoader.StageLoaderData.CurrentStageInfoList[Index].Name);
                while (!StageLoader.StageLoaderData.CurrentStageInfoList[Index].BLoaded || !StageLoader.StageLoaderData.CurrentStageInfoList[Index].BLoadSuccess)
                {
                    // spanTime sums frame times, so the limit is about 15 s; on timeout the entry
                    // is saved as failed under its StageId in persistent storage, and the error
                    // box sends the player home through InterErr.
                    if (spanTime >= 15f)
                    {
                        Debug.Log("error level:" + StageLoader.StageLoaderData.CurrentStageInfoList[Index].Name);
                        StageInfo _stageInfo = StageLoader.StageLoaderData.CurrentStageInfoList[Index];
                        _stageInfo.BLoadSuccess = false;
                        string strJsonStageInfo = JsonUtility.ToJson(_stageInfo);
                        FileHelper.WriteIntoFile(Application.persistentDataPath + "/StageAsset/QingBao/StageInfoList/" + StageLoader.StageLoaderData.CurrentStageInfoList[Index].StageId, strJsonStageInfo);
                        // The stored error text is used if present; otherwise a default message is
                        // stored and shown.
                        if (StageLoader.StageLoaderData.CurrentStageInfoList[Index].StrLoaderror == string.Empty)
                        {
                            StageLoader.StageLoaderData.CurrentStageInfoList[Index].StrLoaderror = "网速太慢，正在加载中，请稍后再试";
                        }
                        MessageBox.DisplayBox(StageLoader.StageLoaderData.CurrentStageInfoList[Index].StrLoaderror, InterErr);
                        yield break;
                    }
                    spanTime += Time.deltaTime;
                    yield return new WaitForSeconds(Time.deltaTime);
                }
                string loadUrl = FileHelper.ReadFromFile(StageLoader.StageLoaderData.CurrentStageInfoList[Index].ConfigUrl);
                themeData = JsonAnalysis.FromJson<ThemeData>(loadUrl);
            }
                // Clearing the instance makes LoadStageObjects build a new one; the swap below
                // then keeps the parsed themeData as ThemeData.Instance but moves over the new
                // instance's ReferencePrefab and ThemeResources.
                ThemeData.ClearResourcesList();
                ThemeData.Instance = null;
                try
                {
                    StageLoader.LoadStageObjects(themeData, false);
                }
                catch (Exception)
                {
                    MessageBox.DisplaySimpleMessage("载入关卡失败", 1f);
                    // A failure here starts the next stage and ends this coroutine.
                    TryLoadStage();
                    yield break;
                }
                ThemeData themeDataTemp = ThemeData.Instance;
                ThemeData.Instance = themeData;
                ThemeData.Instance.ReferencePrefab = themeDataTemp.ReferencePrefab;
                ThemeData.Instance.ThemeResources = themeDataTemp.ThemeResources;
                ThemeData.CopyStageInfoToStageData(StageLoader.StageLoaderData.CurrentStageInfoList[Index]);

                bool loaded = false;
                float waittime = 0;
                // Waits until every EduObjectList entry has BLoaded set, checking once per frame;
                // after 15 s of summed frame time the stage is stored as failed and the player is
                // sent home as above. An empty list passes at once.
                while (!loaded)
                {
                    loaded = true;
                    for (int i = 0; i < ThemeData.Instance.ThemeResources.EduObjectList.Count; i++)
                    {
                        if (!ThemeData.Instance.ThemeResources.EduObjectList[i].BLoaded)
                        {
                            loaded = false;
                            break;
                        }
                    }
                    waittime += Time.deltaTime;
                    if (waittime > 15)
                    {
                        StageInfo _stageInfo = StageLoader.StageLoaderData.CurrentStageInfoList[Index];
                        _stageInfo.BLoadSuccess = false;
                        string strJsonStageInfo = JsonUtility.ToJson(_stageInfo);
                        FileHelper.WriteIntoFile(Application.persistentDataPath + "/StageAsset/QingBao/StageInfoList/" + StageLoader.StageLoaderData.CurrentStageInfoList[Index].StageId, strJsonStageInfo);
                        MessageBox.DisplayBox("网络异常，请稍后再试", InterErr);
                        yield break;
                    }
                    yield return new WaitForSeconds(Time.deltaTime);
                }
                // Keeps the buffer page up for a minimum time: after 1.2 s of waiting it waits
                // another 2.8 s, 4 s in all; past 3 s no extra wait is added.
                if (3f - waittime >= 0f)
                {
                    yield return new WaitForSeconds(4f - waittime);
                }
                // Holds the new stage while the previous stage's summary page is still shown,
                // checking every 0.1 s.
                while (gameView.BSummaryClickShow())
                {
                    yield return new WaitForSeconds(.1f);
                }
                // Order matters: the stage component must exist before EnterStage calls its
                // AddTimeEvent, and GameStart starts the clock only after the view hides the
                // buffer and summary pages.
                AddStageComponent(ThemeData.Instance.EduMenuData.Channel);
                EnterStage();
                gameView.StageLoad();
                GameStart();
                // After half a second, preloading resumes from index 0 when no TrainTarget is set,
                // and otherwise from BPreIndex.
                yield return new WaitForSeconds(.5f);
                //预加载开始
                if (string.IsNullOrEmpty(StageLoader.StageLoaderData.TrainTarget))
                {
                    StageLoadManager.Instance.StageGameContinueLoad(StageLoader.StageLoaderData.TrainingMode, 0);
                }
                else
                {
                    StageLoadManager.Instance.StageGameContinueLoad(StageLoader.StageLoaderData.TrainingMode, StageLoader.StageLoaderData.BPreIndex);
                }
                yield return null;
        }
    }

    #endregion

    #region PreviewLoadStageOnePageFunction 预览加载关卡一页功能
    /// <summary>
    /// 尝试载入预览关卡
    /// </summary>
    public IEnumerator LoadStagePreview()
    {
        // Preview path: the editor's data already in ThemeData.Instance is the stage data, so no
        // download or resource wait happens; the same instance swap runs, followed by a fixed 3 s
        // buffer before the game starts.
        gameView.ShowBufferPage(1, true);
        ThemeData themeData = ThemeData.Instance;
        ThemeData.Instance = null;
        StageLoader.LoadStageObjects(themeData, false);
        ThemeData themeDataTemp = new ThemeData();

        themeDataTemp = ThemeData.Instance;
        ThemeData.Instance = themeData;
        ThemeData.Instance.ReferencePrefab = themeDataTemp.ReferencePrefab;
        ThemeData.Instance.ThemeResources = themeDataTemp.ThemeResources;
        AddStageComponent(ThemeData.Instance.EduMenuData.Channel);
        EnterStage();
        yield return new WaitForSeconds(3f);
        gameView.ShowBufferPage(1, false);
        GameStart();
        yield return null;
    }
    #endregion

    /// <summary>
    /// Returns the manager to its starting state: no stage index, no appointed stage, stage
    /// textures hidden and the timer reset.
    /// </summary>
    public void Reset()
    {
        Index = -1;
        SceneLogicData.Instance.BAppointStage = false;
        ExtendTools.GetChild(go_Stage, "TextureGroup").gameObject.SetActive(false);
        TimeManager.Reset();
    }

    /// <summary>
    /// Replaces the stage behaviour on go_Stage according to the menu channel; Destroy removes the
    /// old component only at the end of the frame. Values other than the three channels add nothing
    /// and leave currentStage as it was.
    /// </summary>
    private void AddStageComponent(string channel)
    {
        if (go_Stage.GetComponent<BaseStage>())
        {
            Destroy(go_Stage.GetComponent<BaseStage>());
        }
        switch (channel)
        {
            case "choice":
                currentStage = go_Stage.AddComponent<ChoiceStage>();
                break;
            case "drag":
                currentStage = go_Stage.AddComponent<DropStage>();
                break;
            case "line":
                currentStage = go_Stage.AddComponent<LineStage>();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Needs currentStage from AddStageComponent and ThemeData.Instance.LevelData. Sets the timer's
    /// start from DelayTime and registers GameOver as a time event at minus OverAnimTime, cast to
    /// int, so 2.7 becomes -2.
    /// </summary>
    public void EnterStage()
    {
        TimeManager.SetInitTime(ThemeData.Instance.LevelData.DelayTime);
        TimeManager.AddTimeEvent(-(int)TimeManager.OverAnimTime, GameOver);   //timeManager  计时器控制结束时间    
        Debug.Log("游戏结束时等待时长：" + TimeManager.OverAnimTime);
        currentStage.AddTimeEvent();

    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    private void GameStart()
    {
        // startTime is the base for the play duration that WaitGameOver adds to UserGameTime.
        startTime = DateTime.Now;
        TimeManager.BStart = true;
    }
    /// <summary>
    /// 动画结束
    /// </summary>
    private IEnumerator WaitGameOver(float waitTime)
    {
        TimeManager.Reset();       
        yield return new WaitForSeconds(waitTime);
        AudioManager.Instance.Clear();
        // Preview ends with a box whose answer quits to the editor scene; a normal run records the
        // play time and posts the score.
        if (SceneLogicData.Instance.BIsPreview)
        {
            MessageBox.DisplayBox("游戏结束", OnQuitGame);
        }
        else
        {
            Debug.Log("游戏结束"+TimeManager.LineTime);
            TimeManager.Reset();

            TimeSpan ts;
            DateTime end = System.DateTime.Now;
            ts = end.Subtract(startTime);
            double totalSeconds = ts.TotalSeconds;
            // Elapsed time is truncated to whole seconds: 95.8 s adds 95.
            UserModel.Instance.UserGameTime += (int)totalSeconds;
            Debug.Log("当前关卡游戏时长totalSeconds：" + totalSeconds);                
            UserModel.Instance.RecordDate = System.DateTime.Now.ToString();
            // The save time is the sum of hour, minute and second as text, so 14:05:30 gives 49.
            BaseStage.GameResultData.ResultsSaveTime = (DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second).ToString();
            // On a good reply, the score post leads to GameSummary.
            SendcalculateScore();
        }
        yield return null;
    }
    /// <summary>
    /// 游戏结束方法
    /// </summary>   
    public virtual void GameOver(float time)
    {
        UnityEngine.Debug.Log("GameOver");
        float waitTime = 0;
        // The extra wait is how far the end audio outlasts the end animation: audio of 5 s and
        // animation of 3 s give 2 s; otherwise it is 0.
        if (TimeManager.OverAnimTime < TimeManager.OverAudioTime)
        {
            waitTime = TimeManager.OverAudioTime - TimeManager.OverAnimTime;
        }
        Debug.Log("TimeManager.OverAudioTime:" + TimeManager.OverAudioTime+",TimeManager.OverAnimTime:"+ TimeManager.OverAnimTime);
        Debug.Log("waitTime:" + waitTime);
        StartCoroutine(WaitGameOver(waitTime));
    }

    private void OnQuitGame(MessageResult arg0)
    {
        // Only OK and Cancel leave the scene; other results keep it open.
        if (arg0 == MessageResult.OK || arg0 == MessageResult.Cancel)
        {
            SceneLogicData.Instance.CanScaleDistance = true;

            ThemeData.ClearResourcesList();
            SceneController.JumpToScene("TDEditor_Marry");
        }
    }

    /// <summary>
    /// 游戏结束方法
    /// </summary>       
    private void GameSummary(int score)
    {
        // BAppointStage is true for a single stage loaded by id; that path only shows the summary
        // without a result and clears the flag. Otherwise the stage is ended, and the run either
        // finishes or continues.
        if (!SceneLogicData.Instance.BAppointStage)
        {
            currentStage.GameOver(0);
            currentScore = score;
            // On the last stage in the list, test mode (0) resets AnimTime for the next run and
            // ends through the third progress video, while training mode ends after 2.5 s.
            if (Index + 1 >= StageLoader.StageLoaderData.CurrentStageInfoList.Count)
            {       
                if (StageLoader.StageLoaderData.TrainingMode == 0)
                {
                    AnimTime = 0;
                    gameView.GamingSummary(BaseStage.GameResultData.FinishedTime, currentScore, true, true);
                    StartCoroutine(ShowTestGameOverPage(score));
                }
                else
                {
                    gameView.GamingSummary(BaseStage.GameResultData.FinishedTime, currentScore, true, true);
                    StartCoroutine(ShowTrainingGameOverPage(score));
                }
            }
            else
            {
                //检查播放游戏过程动态
                ShowGameProcess();
            }
        }
        else
        {
            gameView.GamingSummary(BaseStage.GameResultData.FinishedTime, score, false, true);
            SceneLogicData.Instance.BAppointStage = false;
        }
    }
    /// <summary>
    /// 显示测试模式游戏过程动态
    /// </summary>
    /// <param name="score"></param>
    /// <returns></returns>
    private IEnumerator ShowTestGameOverPage(int score)
    {
        // Lets the summary show for 3 s before the final video; the game over page is passed as
        // the video callback.
        yield return new WaitForSeconds(3);
        gameView.ShowGameProcess(3, () =>
        {
            gameView.GameOver(score);
        });
    }
    /// <summary>
    /// 显示训练模式游戏过程动态
    /// </summary>
    /// <param name="score"></param>
    /// <returns></returns>
    private IEnumerator ShowTrainingGameOverPage(int score)
    {
        yield return new WaitForSeconds(2.5f);
        gameView.GameOver(score);
        yield return null;
    }
    #region Calculate Score
    private void SendcalculateScore()
    {
        try
        {
            WWWForm wf = new WWWForm();
            // For line stages, errorClick becomes errors minus successes, never below 0: 7 and 4
            // give 3. This changes GameResultData itself, so later logs show the adjusted value.
            if (ThemeData.Instance.EduMenuData.Channel == "line")
            {
                BaseStage.GameResultData.ErrorClick = BaseStage.GameResultData.ErrorClick - BaseStage.GameResultData.SuccessClick;
                if (BaseStage.GameResultData.ErrorClick < 0)
                {
                    BaseStage.GameResultData.ErrorClick = 0;
                }
            }
            wf.AddField("gameStageId", StageLoader.StageLoaderData.CurrentStageInfoList[Index].StageId);
            // Finished time is sent with two decimals, for example 12.5 as 12.50.
            wf.AddField("finishedTime", BaseStage.GameResultData.FinishedTime.ToString("f2"));
            wf.AddField("numberOfClick", BaseStage.GameResultData.NumberOfClick.ToString());
            wf.AddField("successClick", BaseStage.GameResultData.SuccessClick.ToString());
            wf.AddField("errorClick", BaseStage.GameResultData.ErrorClick.ToString());
            wf.AddField("childId", UserModel.Instance.UserChildInfo.Id);
            wf.AddField("playerAge", UserModel.Instance.UserChildInfo.Age);
            wf.AddField("gameTime", ThemeData.Instance.LevelData.NormolTime);
            wf.AddField("correctAnswerCount", BaseStage.GameResultData.CorrectAnswerCount.ToString());
            wf.AddField("playerRightCount", BaseStage.GameResultData.SuccessClick.ToString());
            wf.AddField("firstClickTime", BaseStage.GameResultData.FirstClickTime.ToString());
            wf.AddField("gameStartTime", BaseStage.GameResultData.GameStartTime.ToString());
            wf.AddField("punishmentTime", BaseStage.GameResultData.PunishmentTime.ToString());
            wf.AddField("equipment", "phone");
            wf.AddField("id", StageLoader.StageLoaderData.CurrentStageInfoList[Index].ResultsId);
            wf.AddField("type", ThemeData.Instance.EduMenuData.IScorEarithmetic);
            // Types 8 and 9 post line parameters to the CalGameScore address; other types post
            // optionsNumber to GenerateGameScore.
            if (ThemeData.Instance.EduMenuData.IScorEarithmetic == 8 || ThemeData.Instance.EduMenuData.IScorEarithmetic == 9)
            {
                wt.SourceUrl = WebPath.CalGameScore();
                string lineParameters = JsonUtility.ToJson(BaseStage.GameResultData.LineParametersInfo);
                // JsonUtility writes {"lineParametersList":[...]}; dropping the last character and
                // the key prefix leaves only the array [...]. This relies on the field name in
                // LineParametersInfo.
                lineParameters = lineParameters.Substring(0, lineParameters.Length - 1);
                string strKey = "{\"lineParametersList\":";
                lineParameters = lineParameters.Replace(strKey, string.Empty);
                wf.AddField("lineParameters", lineParameters);
                Debug.Log("发送数据lineParameters:" + lineParameters);
            }
            else
            {
                wf.AddField("optionsNumber", BaseStage.GameResultData.OptionsNumber.ToString());
                wt.SourceUrl = WebPath.GenerateGameScore();
            }

            // The reply arrives in OnHandlecalculateScore.
            WwwUpload.Post(wt, wf, null, OnHandlecalculateScore);
            Debug.Log("发送数据");
        }
        catch (Exception)
        {
            // Any exception while building the form shows an error box that sends the player home
            // through InterErr.
            MessageBox.DisplayBox("网络异常，请稍后再试!", InterErr);
        }
    }

    private void OnHandlecalculateScore(WwwObject arg0)
    {
        Debug.Log("接收数据:" + wt.TextContent);
        // Only a reply with no transport error, a parsed body, Success() true and Data set reaches
        // GameSummary; all other cases log the sent fields and show an error box that leads home.
        if (wt.NoneError)
        {
            StageScoreAnalysis _stageScoreAnalysis = JsonAnalysis.FromJson<StageScoreAnalysis>(wt.TextContent);
            if (_stageScoreAnalysis != null && _stageScoreAnalysis.Success() && _stageScoreAnalysis.Data != null)
            {
                Debug.Log("游戏得分：" + _stageScoreAnalysis.Data.Score + ",孩子id:" + UserModel.Instance.UserChildInfo.Id);
                //在loader预览模式下
                GameSummary(_stageScoreAnalysis.Data.Score);
            }
            else
            {
                Debug.Log("网络异常请求数据：gameStageId："
                    + StageLoader.StageLoaderData.CurrentStageInfoList[Index].StageId
            + ", finishedTime:" + BaseStage.GameResultData.FinishedTime
            + ",numberOfClick:" + BaseStage.GameResultData.NumberOfClick
            + ",successClick:" + BaseStage.GameResultData.SuccessClick
            + ",errorClick:" + BaseStage.GameResultData.ErrorClick
            + ",childId:" + UserModel.Instance.UserChildInfo.Id
            + ",playerAge:" + UserModel.Instance.UserChildInfo.Age
            + ",gameTime:" + StageLoader.StageLoaderData.CurrentStageInfoList[Index].GameLength
            + ",correctAnswerCount:" + BaseStage.GameResultData.CorrectAnswerCount
            + ",playerRightCount:" + BaseStage.GameResultData.SuccessClick
            + ",firstClickTime:" + BaseStage.GameResultData.FirstClickTime
            + ",gameStartTime:" + BaseStage.GameResultData.GameStartTime
            + ",punishmentTime:" + BaseStage.GameResultData.PunishmentTime
            + ",equipment: phone"
            + ",id:" + StageLoader.StageLoaderData.CurrentStageInfoList[Index].ResultsId
            + ",type:" + ThemeData.Instance.EduMenuData.IScorEarithmetic +
             ",optionsNumber:" + ThemeData.Instance.LevelData.ResultData.OptionResult.Count);
                MessageBox.DisplayBox("网络异常，请稍后再尝试", InterErr);
            }
        }
        else
        {
            Debug.Log("操作失败");
            MessageBox.DisplayBox("网络异常，请稍后再尝试。", InterErr);
            Debug.Log("网络异常请求数据：gameStageId："
            + StageLoader.StageLoaderData.CurrentStageInfoList[Index].StageId
            + ", finishedTime:" + BaseStage.GameResultData.FinishedTime
            + ",numberOfClick:" + BaseStage.GameResultData.NumberOfClick
            + ",successClick:" + BaseStage.GameResultData.SuccessClick
            + ",errorClick:" + BaseStage.GameResultData.ErrorClick
            + ",childId:" + UserModel.Instance.UserChildInfo.Id
            + ",playerAge:" + UserModel.Instance.UserChildInfo.Age
            + ",gameTime:" + StageLoader.StageLoaderData.CurrentStageInfoList[Index].GameLength
            + ",correctAnswerCount:" + BaseStage.GameResultData.CorrectAnswerCount
            + ",playerRightCount:" + BaseStage.GameResultData.SuccessClick
            + ",firstClickTime:" + BaseStage.GameResultData.FirstClickTime
            + ",gameStartTime:" + BaseStage.GameResultData.GameStartTime
            + ",punishmentTime:" + BaseStage.GameResultData.PunishmentTime
            + ",equipment: phone"
            + ",id:" + StageLoader.StageLoaderData.CurrentStageInfoList[Index].ResultsId
            + ",type:" + ThemeData.Instance.EduMenuData.IScorEarithmetic +
             ",optionsNumber:" + ThemeData.Instance.LevelData.ResultData.OptionResult.Count);
        }
    }
    #endregion

    #region game processing show game处理过程
    /// <summary>
    /// 显示游戏中的动画
    /// </summary>
    private void ShowGameProcess()
    {
        // Only test mode (0) plays progress videos; len is the share of stages done: Index 2,
        // FinishSize 1 and StageSize 10 give 0.4.
        if (StageLoader.StageLoaderData.TrainingMode == 0)
        {
            float len = (float)(Index + 1f + StageLoader.StageLoaderData.FinishSize) / StageLoader.StageLoaderData.StageSize;
            // Video 1 plays once between 30% and 60% and video 2 once between 60% and 90%, guarded
            // by AnimTime 0 and 1, with TryLoadStage as the callback, so no summary is shown for
            // that stage.
            if (len >= 0.3 && len < 0.6 && AnimTime == 0)
            {
                AnimTime += 1;
                gameView.ShowGameProcess(1, TryLoadStage);
            }
            else if (len >= 0.6 && len < 0.9 && AnimTime == 1)
            {
                AnimTime += 1;
                gameView.ShowGameProcess(2, TryLoadStage);
            }
            else
            {
                SummaryAndLoadNext();
            }
        }
        else
        {
            SummaryAndLoadNext();
        }
    }

    /// <summary>
    /// Shows the summary and then starts the next load, which waits in LoadStage until the summary
    /// page closes.
    /// </summary>
    private void SummaryAndLoadNext()
    {
        gameView.GamingSummary(BaseStage.GameResultData.FinishedTime, currentScore, true, true);
        TryLoadStage();
    }

    #endregion 
    /// <summary>
    /// Callback for every error box here: resumes hall preloading and returns to Home2, whatever
    /// the box's result.
    /// </summary>
    private void InterErr(MessageResult mr)
    {
        StageLoadManager.Instance.StageHallContinueLoad();
        SceneController.JumpToScene("Home2");
    }

    /// <summary>
    /// 临时加载
    /// </summary>
    /// <returns></returns>
    public IEnumerator LoadForTest()
    {
        // Path for one stage by id: loads StageActiveInfo, waits 3 s, then treats the instance
        // that load left as the stage data and runs the same swap as LoadStage.
        TimeManager.Reset();
        ThemeData themeData = new ThemeData();
        StageLoader.LoadStageObjects(StageRuntimeData.StageActiveInfo);
        yield return new WaitForSeconds(3f);
        themeData = ThemeData.Instance;
        ThemeData.Instance = null;
        StageLoader.LoadStageObjects(themeData, false);
        ThemeData themeDataTemp = ThemeData.Instance;
        ThemeData.Instance = themeData;
        ThemeData.Instance.ReferencePrefab = themeDataTemp.ReferencePrefab;
        ThemeData.Instance.ThemeResources = themeDataTemp.ThemeResources;
        // A locked stage (Open is 1) shows a notice but still loads and starts.
        if (ThemeData.Instance.EduMenuData.Open == "1")
        {
            MessageBox.DisplaySimpleMessage("当前关卡未解锁", 1F);
        }
        // Hides the buffer page and sets its counter.
        gameView.ShowBufferPage(Index + 1 + StageLoader.StageLoaderData.FinishSize, false);
        AddStageComponent(ThemeData.Instance.EduMenuData.Channel);
        // Waits 2 s after adding the stage component before starting the timer and the game.
        yield return new WaitForSeconds(2f);
        EnterStage();
        GameStart();
        yield return null;
    }
    /// <summary>
    /// Adds call to the parent-info page's click event each time it runs.
    /// </summary>
    public void ParentKnowAddListener(UnityAction call)
    {
        gameView.ParentKnowShow(call);
    }
}
/// <summary>
/// 按顺序的参数
/// </summary>
[Serializable]
public class LineParameters
{
    /// <summary>
    /// JsonUtility writes these private SerializeField fields under these names.
    /// </summary>
    [SerializeField] int startPointStatus;//点击初始点状态
    [SerializeField] int totalPointCount;//总共触碰数
    [SerializeField] int correctPointCount;//正确触碰数
    public int StartPointStatus { get { return startPointStatus; } set { startPointStatus = value; } }
    public int TotalPointCount { get { return totalPointCount; } set { totalPointCount = value; } }
    public int CorrectPointCount { get { return correctPointCount; } set { correctPointCount = value; } }
}
/// <summary>
/// 整体结果
/// </summary>
[Serializable]
public class LineParametersInfo
{
    /// <summary>
    /// The field name must stay lineParametersList, because SendcalculateScore strips that exact
    /// key from the JSON.
    /// </summary>
    [SerializeField] List<LineParameters> lineParametersList = new List<LineParameters>();
    public LineParametersInfo()
    {
        lineParametersList.Clear();
    }
    public List<LineParameters> LineParametersList { get { return lineParametersList; } set { lineParametersList = value; } }
}

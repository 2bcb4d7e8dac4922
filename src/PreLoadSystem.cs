/*
 * Owns the preload state machine: one instance of each state, registered under its PreLoadState
 * key, all reading one StageLoaderData. Start, ContinueLoad and BackHallContinueLoad set the mode
 * flags and run the stage-list state. LoadPointData jumps straight to the theme download for one
 * stage. JumpToState records success and the error text on the current StageInfo, then runs the
 * next state's Handle synchronously. PauseLoad only sets a flag that the finish state checks.
 */
using System.Collections.Generic;
using UnityEngine;


public class PreLoadSystem
{
    private PreLoadBaseState currentState;
    private StageLoaderData stageLoadData = new StageLoaderData();
    private Dictionary<PreLoadState, PreLoadBaseState> stateDict = new Dictionary<PreLoadState, PreLoadBaseState>();
    List<PreLoadBaseState> statelist = new List<PreLoadBaseState>();

    public PreLoadSystem()
    {
        Init();
    }

    public StageLoaderData StageLoadData
    {
        get { return stageLoadData; }
        set { stageLoadData = value; }
    }

    /// <summary>
    /// The order of adds matters: statelist[0] must be GetSimpleInfoState and statelist[1]
    /// DownLoadThemeState, because Start, the continue methods and LoadPointData call them by
    /// position.
    /// </summary>
    public void Init()
    {
        //状态的初始化 ---》得到信息
        statelist.Add(new GetSimpleInfoState(this));

        stateDict.Add(PreLoadState.GetSimpleInfoList, statelist[statelist.Count - 1]);
        //-------》下载主题信息  ThemeData形成新的链接地址
        statelist.Add(new DownLoadThemeState(this));

        stateDict.Add(PreLoadState.DownLoadThemeData, statelist[statelist.Count - 1]);
        statelist.Add(new DownLoadResourceState(this));
        stateDict.Add(PreLoadState.DownLoadResource, statelist[statelist.Count - 1]);

        statelist.Add(new LoadFinishState(this));
        stateDict.Add(PreLoadState.DownLoadFinish, statelist[statelist.Count - 1]);

        statelist.Add(new LoadNextTargetState(this));
        stateDict.Add(PreLoadState.LoadNexTarget, statelist[statelist.Count - 1]);
    }

    public void Start(LoadMode mode, int trainingMode = 0)
    {
        stageLoadData.LoadMode = mode;
        stageLoadData.BPausePreLoad = false;
        stageLoadData.BIsInGame = false;
        if (mode == LoadMode.PreLoad)
        {
            stageLoadData.BPreIndex = 0;
            stageLoadData.TrainingMode = trainingMode;
        }
        else if (mode == LoadMode.ClickLoad)
        {
            if (trainingMode == 0)
            {
                // Click loading asks for 120 levels in test mode and 100 in daily mode; other modes
                // keep the previous size.
                stageLoadData.StageSize = 120;
            }
            else if (trainingMode == 1)
            {
                stageLoadData.StageSize = 100;
            }

            stageLoadData.BIsInGame = true;

            stageLoadData.TrainingMode = trainingMode;
            // TrainTarget is copied from the global StageLoader data before that global is
            // replaced by this system's object, after which both refer to the same instance.
            stageLoadData.TrainTarget = StageLoader.StageLoaderData.TrainTarget;
            //设置进行重新赋值stageLoaderData
            StageLoader.StageLoaderData = stageLoadData;
        }
        statelist[0].Handle();
    }

    /// <summary>
    /// 目的：进入游戏后，点击过5个（预加载状态）的目标后，返回主界面调用继续加载函数，重新开始预加载，
    /// 但是stageLoaderData.BPreIndex 已经被当前游戏赋值为最后的BpreIndex 所以需要一个Targetindex来记录主界面
    /// </summary>
    public void ContinueLoad(LoadMode mode, int trainingMode = 0, int Targetindex = 0)
    {
        stageLoadData.LoadMode = mode;
        stageLoadData.BPausePreLoad = false;
        stageLoadData.BIsInGame = true;
        stageLoadData.BPreIndex = Targetindex;
        stageLoadData.TrainingMode = trainingMode;
        statelist[0].Handle();
    }

    public void BackHallContinueLoad(LoadMode mode, int trainingMode = 0)
    {
        stageLoadData.LoadMode = mode;
        stageLoadData.BPausePreLoad = false;
        stageLoadData.BIsInGame = false;
        stageLoadData.BPreIndex = 0;
        stageLoadData.TrainingMode = trainingMode;
        statelist[0].Handle();
    }

    /// <summary>
    /// 加载到样式图片，开始加载stageLoaderData.CurrentStageInfo里面的URL
    /// </summary>
    /// <param name="Index"></param>
    public void LoadPointData(int Index = 0)
    {
        // Index is stored before the range check, so a call with 5 when there are three stages
        // leaves Index at 5 and starts nothing.
        stageLoadData.Index = Index;
        if (Index >= stageLoadData.CurrentStageInfoList.Count) return;

        // Switching to ClickLoad makes LoadFinishState stop after this one stage.
        stageLoadData.LoadMode = LoadMode.ClickLoad;
        statelist[1].Handle();
    }

    public void JumpToState(PreLoadState state, bool bLoadSuccess = false, string strLoadError = "")
    {
        // Unknown states are ignored, and the current state is left unchanged.
        if (stateDict.ContainsKey(state))
        {
            currentState = stateDict[state];

            // Success is only ever set to true here, so a later false does not clear it.
            // StrLoaderror is overwritten on every transition, including with an empty string.
            if (bLoadSuccess)
            {
                currentState.StageLoaderData.CurrentStageInfo.BLoadSuccess = true;
            }
            currentState.StageLoaderData.CurrentStageInfo.StrLoaderror = strLoadError;
        }
        else
        {
            return;
        }
        currentState.Handle(); //本次处理下状态结束后，到下一个状态
    }

    public void Destory()
    {
        for (int i = 0; i < stateDict.Count; i++)
        {
            stateDict.Clear();
        }
    }

    public void PauseLoad()
    {
        // Only sets the flag; LoadFinishState reads it before each preload transition, and the
        // start and continue methods clear it.
        stageLoadData.BPausePreLoad = true;
    }
}

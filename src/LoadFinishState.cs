/*
 * Runs after each stage ends, successfully or not, and decides what loads next. It points the
 * stage's ConfigUrl at the local ThemeData copy. For a freshly downloaded stage, it stores the
 * StageInfo as JSON under StageInfoList so DownLoadThemeState can skip that stage next time. In
 * preload mode it advances Index and restarts the theme download; background loading is limited to
 * indices up to 3 before moving to the next target. BPausePreLoad blocks every preload transition.
 */
using UnityEngine;
using UnityEngine.Events;
using LitJson;


public class LoadFinishState : PreLoadBaseState
{
    public LoadFinishState(PreLoadSystem manager) : base(manager)
    {
    }

    public override void Handle()
    {
        base.Handle();
        // With an empty list there is no current stage and nothing happens.
        if (StageLoaderData.CurrentStageInfoList.Count>0)
        {
            LogModel.Log(StageLoaderData.Index+"下载成功一关:"+ StageLoaderData.CurrentStageInfo.Name);
            StageLoaderData.CurrentStageInfo.ConfigUrl = Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" +
                "ThemeDatas/" + StageLoaderData.CurrentStageInfo.StageId + "/" + "ThemeData";

            // BLoaded is false only when DownLoadThemeState fetched the config this time; a reused
            // cached stage keeps it true and skips the write.
            if (StageLoaderData.CurrentStageInfo.BLoaded == false)
            {
                //设置当前下载过StageInfo里面的信息
                StageLoaderData.CurrentStageInfo.BLoaded = true;
                StageInfo info = new StageInfo();
                info = StageLoaderData.CurrentStageInfo;
                string jsonInfo = JsonUtility.ToJson(info);
                FileHelper.CreateFolder(Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" + "StageInfoList");
                FileHelper.WriteIntoFile(Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" +"StageInfoList/" + StageLoaderData.CurrentStageInfo.StageId,
                    jsonInfo);
            }

            // In click mode nothing follows: only the single requested stage is loaded.
            if (StageLoaderData.LoadMode == LoadMode.ClickLoad)
            {

            }
            else
            {
                //点击进入游戏 场景调度
                if (StageLoaderData.Index + 1 < StageLoaderData.CurrentStageInfoList.Count)
                {
                    StageLoaderData.Index++;
                    if (StageLoaderData.LoadMode == LoadMode.PreLoad)
                    {
                        if (!StageLoaderData.BIsInGame)   //当前项目在后台加载
                        {
                            // Background preloading stops after Index 3. With six stages, indices
                            // 0 to 3 are loaded; then Index becomes 4, fails the check and the
                            // next target is requested.
                            if(StageLoaderData.Index <= 3)
                            {
                               if(!this.StageLoaderData.BPausePreLoad) Transition(PreLoadState.DownLoadThemeData, false, string.Empty);
                            }
                            else
                            {
                                //当前不在游戏内加载 而且加载所有完毕  准备加载下一组数据
                                if (!this.StageLoaderData.BPausePreLoad) Transition(PreLoadState.LoadNexTarget, false, string.Empty);
                            }

                        }
                        if (StageLoaderData.BIsInGame)  //当前项目在当前游戏内加载
                        {
                            if(!this.StageLoaderData.BPausePreLoad) Transition(PreLoadState.DownLoadThemeData, false, string.Empty);
                        }
                    }
                    else
                    {
                        Transition(PreLoadState.DownLoadThemeData, false, string.Empty);
                    }
                }
                else if(StageLoaderData.LoadMode == LoadMode.PreLoad)
                {
                    // Last stage reached: background preloading moves on to the next target, while
                    // in-game preloading stops here.
                    if (!this.StageLoaderData.BPausePreLoad && !StageLoaderData.BIsInGame)
                    {
                        Transition(PreLoadState.LoadNexTarget, false, string.Empty);
                    }
                }
            }
        }

    }
}

/*
 * Obtains the ThemeData for the current stage, either by confirming an earlier successful download
 * from the cached StageInfo record or by fetching the config text and caching it. Handle reads the
 * StageInfoList record for the StageId; a matching Code with BLoaded and BLoadSuccess goes
 * straight to DownLoadFinish as a success. Otherwise LoadStageObjects(StageInfo) requests the text
 * with WwwUpload.Get, and OnLoadEnd passes it to LoadStageObjects(string). That method parses and
 * saves it, points ConfigUrl at the local copy and moves on to DownLoadResource. Failures reported
 * through StageDownloadErr go to DownLoadFinish with success false and a network-error message.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using LitJson;

public class DownLoadThemeState : PreLoadBaseState
{
    public DownLoadThemeState(PreLoadSystem manager) : base(manager)
    {
    }

    public override void Handle()
    {
        base.Handle();

        if (FileHelper.ExitFile(Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" + "StageInfoList/" + StageLoaderData.CurrentStageInfo.StageId)) 
        {
            string str =
                FileHelper.ReadFromFile(Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" +"StageInfoList/" +
                                        StageLoaderData.CurrentStageInfo.StageId);
            StageInfo si = JsonAnalysis.FromJson<StageInfo>(str);
            // The cached record is reused only when its Code equals the Code in the fresh server
            // list at the current Index; a different Code forces a new download.
            if (si.Code == StageLoaderData.CurrentStageInfoList[StageLoaderData.Index].Code && si.BLoaded && si.BLoadSuccess)
            {
                StageLoaderData.CurrentStageInfo.BLoaded = si.BLoaded;
                StageLoaderData.CurrentStageInfo.BLoadSuccess = si.BLoadSuccess;
                StageLoaderData.CurrentStageInfo.ConfigUrl = si.ConfigUrl;
                Transition(PreLoadState.DownLoadFinish, true, string.Empty);
                return;
            }
        }

        //不需要加载过，开始加载
        StageLoaderData.CurrentStageInfo.BLoaded = false;
        // BLoaded false tells LoadFinishState to write a new StageInfo record once this download
        // ends.
        LoadStageObjects(StageLoaderData.CurrentStageInfo);
    }

    public void LoadStageObjects(StageInfo stage)
    {
        if (string.IsNullOrEmpty(stage.ConfigUrl))
        {
            Debug.Log("关卡为空，加载失败!");
            this.StageDownloadErr();
            return;
        }
        wt = new WwwText();
        // After a first download, ConfigUrl points into the local StageAsset cache, so the remote
        // address kept in ConfigoldUrl is requested instead.
        if (stage.ConfigUrl.Contains("StageAsset" + "/" + StageLoader.CHANNELQB))
        {
            wt.SourceUrl = stage.ConfigoldUrl;
        }
        else
        {
            wt.SourceUrl = stage.ConfigUrl;
        }
        if (string.IsNullOrEmpty(wt.SourceUrl))
        {
            Debug.Log("关卡为空，加载失败!");
            this.StageDownloadErr();
            return;
        }

        WwwUpload.Get(wt, null, OnLoadEnd, true, true);
    }

    private void OnLoadEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            wt = (WwwText)arg0;
            LoadStageObjects(wt.TextContent);
        }
        else
        {
            this.StageDownloadErr();
            Debug.Log("ThemeData下载失败:" + arg0.SourceUrl);
        }
    }
    public void LoadStageObjects(string stagestr = null)
    {
        if (stagestr != null)
        {
            try
            {
                StageLoaderData.ThemeData = JsonAnalysis.FromJson<ThemeData>(stagestr);
                // In the appointed-stage case, the parsed object is shared as ThemeData.Instance
                // and the method returns before writing files or making a transition.
                if (SceneLogicData.Instance.BAppointStage)
                {
                    //用的缓存的同一份Json的 内存地址值
                    ThemeData.Instance = StageLoaderData.ThemeData;
                    return;
                }
                else
                {
                    FileHelper.CreateFolder(Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB +"/" + "ThemeDatas/", StageLoaderData.CurrentStageInfo.StageId);
                    FileHelper.WriteIntoFile(
                        Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB +"/" +"ThemeDatas/" +
                        StageLoaderData.CurrentStageInfo.StageId + "/" + "ThemeData", stagestr);
                    // ConfigoldUrl is updated only from a remote ConfigUrl, so a ConfigUrl already
                    // rewritten to the local path never replaces the stored remote address.
                    if (!StageLoaderData.CurrentStageInfo.ConfigUrl.Contains("StageAsset" + "/" + StageLoader.CHANNELQB))
                    {
                        StageLoaderData.CurrentStageInfo.ConfigoldUrl = StageLoaderData.CurrentStageInfo.ConfigUrl;
                    }
                    StageLoaderData.CurrentStageInfo.ConfigUrl = Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" + "ThemeDatas/" + StageLoaderData.CurrentStageInfo.StageId + "/" + "ThemeData";
                }
            }
            catch (Exception e)
            {
                // A parse or write failure ends this stage as failed and tells the user the file
                // is damaged.
                Debug.Log(e);
                this.StageDownloadErr();
                MessageBox.DisplayBox("加载失败,文件已损坏!已取消！");
                return;
            }
        }
        else
        {
            this.StageDownloadErr();
            MessageBox.DisplayBox("加载失败,文件未找到!已取消！");
            return;
        }
        // Passing false and an empty string makes JumpToState clear StrLoaderror on the current
        // StageInfo; success is decided later by the resource download.
        Transition(PreLoadState.DownLoadResource, false, string.Empty);
    }

    private void StageDownloadErr()
    {
        Transition(PreLoadState.DownLoadFinish, false, "网络异常，请稍后再尝试!");
    }
}

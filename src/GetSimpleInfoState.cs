/*
 * Requests the list of stages for the current child, training mode, size and target from the
 * server, then routes the reply. In game with training mode 0, preload mode and a non-empty list,
 * no request is made and downloading goes straight to DownLoadThemeData. Otherwise Index and the
 * list are reset and a form is posted. Preload replies go to HandlePreGetStageInfo, which drops
 * finished stages and starts theme downloads. Click replies go to HandleClickGetStageInfo, which
 * reports progress to the user and opens LevelScene.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class GetSimpleInfoState : PreLoadBaseState
{
    public GetSimpleInfoState(PreLoadSystem manager) : base(manager)
    {
    }

    public override void Handle()
    {
        base.Handle();
        // The in-game branch adds the shortcut; the request it builds otherwise matches the one
        // below.
        if (StageLoaderData.BIsInGame)
        {
            //请求获取相应的URL和code进行下载
            if (StageLoaderData.TrainingMode == 0 && StageLoaderData.CurrentStageInfoList.Count > 0 && StageLoaderData.LoadMode == LoadMode.PreLoad)
            {
                Transition(PreLoadState.DownLoadThemeData, false, string.Empty);
            }
            else
            {
                // The list is cleared before posting, so until the reply arrives other states see
                // no stages.
                StageLoaderData.Index = 0;
                StageLoaderData.CurrentStageInfoList.Clear();
                WWWForm wf = new WWWForm();
                wt.SourceUrl = WebPath.GetStageInfoList();
                wf.AddField("childId", UserModel.Instance.UserChildInfo.Id);
                wf.AddField("trainingMode", StageLoaderData.TrainingMode);
                wf.AddField("size", StageLoaderData.StageSize);
                if (StageLoaderData.LoadMode == LoadMode.PreLoad)
                {
                    // In preload mode the target comes from TargetList at BPreIndex and is stored
                    // as TrainTarget. Click mode sends the TrainTarget already set, for example
                    // the one PreLoadSystem.Start copies.
                    StageLoaderData.TrainTarget = StageLoaderData.TargetList[StageLoaderData.BPreIndex];
                    wf.AddField("target", StageLoaderData.TargetList[StageLoaderData.BPreIndex]);
                    WwwUpload.Post(wt, wf, null, HandlePreGetStageInfo, true, true);
                    Debug.Log("预加载关卡：childId:" + UserModel.Instance.UserChildInfo.Id + ",trainingMode:" + StageLoaderData.TrainingMode + ",size:" + StageLoaderData.StageSize +
                        ",target:" + StageLoaderData.TargetList[StageLoaderData.BPreIndex]);
                    Debug.Log("预加载关卡：SourceUrl:" + wt.SourceUrl);
                }
                else
                {
                    wf.AddField("target", StageLoaderData.TrainTarget);
                    WwwUpload.Post(wt, wf, null, HandleClickGetStageInfo, true, true);
                    Debug.Log("点击加载关卡：childId:" + UserModel.Instance.UserChildInfo.Id + ",trainingMode:" + StageLoaderData.TrainingMode + ",size:" + StageLoaderData.StageSize +
                        ",target:" + StageLoaderData.TrainTarget);
                    Debug.Log("点击加载关卡：SourceUrl:" + wt.SourceUrl);
                }
            }
            // Without this return, an in-game call would also post the request below.
            return;
        }

        //请求获取相应的URL和code进行下载
        StageLoaderData.Index = 0;
        // Same request as the in-game branch, used for background loading.
        StageLoaderData.CurrentStageInfoList.Clear();
        WWWForm wfs = new WWWForm();
        wt.SourceUrl = WebPath.GetStageInfoList();

        wfs.AddField("childId", UserModel.Instance.UserChildInfo.Id);
        wfs.AddField("trainingMode", StageLoaderData.TrainingMode);
        wfs.AddField("size", StageLoaderData.StageSize);

        if (StageLoaderData.LoadMode == LoadMode.PreLoad)
        {
            StageLoaderData.TrainTarget = StageLoaderData.TargetList[StageLoaderData.BPreIndex];
            wfs.AddField("target", StageLoaderData.TargetList[StageLoaderData.BPreIndex]);
            WwwUpload.Post(wt, wfs, null, HandlePreGetStageInfo, true, true);
            Debug.Log("预加载关卡：childId:" + UserModel.Instance.UserChildInfo.Id + ",trainingMode:" + StageLoaderData.TrainingMode + ",size:" + StageLoaderData.StageSize +
                ",target:" + StageLoaderData.TargetList[StageLoaderData.BPreIndex]);
            Debug.Log("预加载关卡：SourceUrl:" + wt.SourceUrl);
        }
        else
        {
            wfs.AddField("target", StageLoaderData.TrainTarget);
            WwwUpload.Post(wt, wfs, null, HandleClickGetStageInfo, true, true);
            Debug.Log("点击加载关卡：childId:" + UserModel.Instance.UserChildInfo.Id + ",trainingMode:" + StageLoaderData.TrainingMode + ",size:" + StageLoaderData.StageSize +
                ",target:" + StageLoaderData.TrainTarget);
            Debug.Log("点击加载关卡：SourceUrl:" + wt.SourceUrl);
        }
    }


    /// <summary>
    /// 处理网络返回数据-预加载方式
    /// </summary>
    /// <param name="arg"></param>
    private void HandlePreGetStageInfo(WwwObject arg)
    {
        // The reply is read from wt, the same object that was posted.
        if (wt.NoneError)
        {
            StageInfoListAnalysis siLisr = JsonAnalysis.FromJson<StageInfoListAnalysis>(wt.TextContent);

            if (siLisr.Success() && siLisr.Data != null && siLisr.Data.Count > 0)
            {
                // The server list replaces the current one, and stages whose Finished is "1" are
                // then removed.
                StageLoaderData.CurrentStageInfoList = siLisr.Data;

                // Indices are collected first and then removed from the end backwards, so earlier
                // indices stay valid. For finished indices 1 and 3 in a list of 5, removing 3 and
                // then 1 leaves the original 0, 2 and 4.
                List<int> list = new List<int>();
                for (int i = 0; i < StageLoaderData.CurrentStageInfoList.Count; i++)
                {
                    if (StageLoaderData.CurrentStageInfoList[i].Finished == "1")
                    {
                        list.Add(i);
                    }
                }
                if (list.Count > 0)
                {
                    for (int i = list.Count - 1; i > -1; i--)
                    {
                        StageLoaderData.CurrentStageInfoList.RemoveAt(list[i]);
                    }
                }
                Transition(PreLoadState.DownLoadThemeData, false, string.Empty);
            }
            else
            {
                // Only a background load with a successful but empty reply moves on to the next
                // target.
                if (!StageLoaderData.BIsInGame)  //当前项目在后台加载
                {
                    if (siLisr.Success() && (siLisr.Data == null || siLisr.Data.Count == 0))
                    {
                        //当前不在游戏内加载 当前数量为0 加载下一组数据
                        Transition(PreLoadState.LoadNexTarget, false, string.Empty);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Click-mode handler: records the list size, drops finished stages and decides what the user
    /// sees next.
    /// </summary>
    private void HandleClickGetStageInfo(WwwObject arg)
    {
        if (wt.NoneError)
        {
            StageInfoListAnalysis siLisr = JsonAnalysis.FromJson<StageInfoListAnalysis>(wt.TextContent);
            if (siLisr.Success() && siLisr.Data != null && siLisr.Data.Count > 0)
            {
                StageLoaderData.CurrentStageInfoList = siLisr.Data;
                int size = StageLoaderData.CurrentStageInfoList.Count;
                // StageSize becomes the full count, including finished stages, because it is taken
                // before they are removed.
                StageLoaderData.StageSize = size;
                Debug.Log("点击加载关卡获取到关卡数量： stageLoaderData.StageSize:" + StageLoaderData.StageSize);
                List<int> list = new List<int>();
                for (int i = 0; i < StageLoaderData.CurrentStageInfoList.Count; i++)
                {
                    if (StageLoaderData.CurrentStageInfoList[i].Finished == "1")
                    {
                        list.Add(i);
                    }
                }
                if (list.Count > 0)
                {
                    for (int i = list.Count-1; i >-1 ; i--)
                    {
                        StageLoaderData.CurrentStageInfoList.RemoveAt(list[i]);
                    }
                }
                // FinishSize counts the removed stages. Compared with size, it picks the outcome:
                // all finished (5 of 5) blocks entry; some finished (2 of 5) in test mode shows a
                // continue prompt whose callback opens the scene; daily mode and none finished
                // open LevelScene at once.
                StageLoaderData.FinishSize = list.Count;
                if (list.Count == size)
                {
                    MessageBox.DisplayBoxDelay("您已测试完所有关卡，尽请期待！", 3f, null);
                    // BClick is cleared on each path that ends the click, directly or through
                    // LoadScene.
                    StageLoaderData.BClick = false;
                }
                else if (list.Count > 0 && list.Count < size)
                {
                    if (StageLoaderData.TrainingMode == 0)   //测试训练
                    {
                        MessageBox.DisplayBoxDelay("测试未完成\n请继续测试", 3f, LoadScene);
                    }
                    else  //日常训练
                    {
                        LoadScene(MessageResult.OK);
                    }
                }
                else
                {
                    LoadScene(MessageResult.OK);
                }
            }
            else
            {
                // Failed or empty reply: test mode picks a message from the reply state and the
                // server code, and daily mode shows one fixed message.
                if (StageLoaderData.TrainingMode == 0)  //测试训练
                {
                    if (siLisr.Success() && (siLisr.Data == null || siLisr.Data.Count <= 0))
                    {
                        MessageBox.DisplayBoxDelay("测试关卡正在开发中\n敬请期待", 3f, null);
                    }
                    else if (siLisr.Code == "103035")
                    {
                        MessageBox.DisplayBoxDelay("今天已经使用过测试机会\n请明天再来", 3f, null);
                    }
                    else if (siLisr.Code == "103034")
                    {
                        MessageBox.DisplayBoxDelay("您已经没有更多的测试机会", 3f, null);
                    }
                    StageLoaderData.BClick = false;
                }
                else  //日常训练
                {
                    MessageBox.DisplayBoxDelay("课程关卡正在开发中\n敬请期待", 3f, null);
                    StageLoaderData.BClick = false;
                }
            }
        }
        else
        {
            // A network failure shows a shorter 1.5-second message and releases BClick.
            MessageBox.DisplayBoxDelay("网络异常\n获取关卡失败", 1.5f, null);
            StageLoaderData.BClick = false;
        }
    }

    /// <summary>
    /// Used both as a message box callback and called directly with MessageResult.OK; the result is
    /// ignored.
    /// </summary>
    void LoadScene(MessageResult messageResult)
    {
        StageLoaderData.BClick = false;
        SceneController.JumpToScene("LevelScene");   //开始加载Scenes场景
    }
}

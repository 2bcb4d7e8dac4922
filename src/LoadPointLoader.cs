/*
 * Loads one stage chosen by id: GameInit marks the run as an appointed stage and posts the id from
 * GameManager.LoadStageID. The reply handler makes that stage the only entry of the loader's list,
 * at index 0, before starting GameManager.LoadForTest on App.Instance.
 */
using Extensions.Base;
using UnityEngine;
using UnityEngine.Events;

public class LoadPointLoader : GameLoader
{
    /// <summary>
    /// ----获取关卡信息
    /// </summary>   
    private WwwText wt = new WwwText();

    public LoadPointLoader(GameManager gameManager) : base(gameManager)
    {
        gameLoaderType = GameLoaderType.LoadPointLoad;
    }

    /// <summary>
    /// 加载
    /// </summary>
    public override void GameInit()
    {
        SceneLogicData.Instance.BAppointStage = true;
        LoadEditorStateID(gameManager.LoadStageID);
    }


    /// <summary>
    /// ----载入关卡ID信息
    /// </summary>
    /// <param name="stageID"></param>
    private void LoadEditorStateID(string stageID)
    {
        WWWForm wf = new WWWForm();
        wt.SourceUrl = WebPath.findGameStageInfoPath();
        Debug.Log("LoadEditorStateID url:" + wt.SourceUrl);
        wf.AddField("id", stageID);
        WwwUpload.Post(wt, wf, null, OnSumbitStateIDEnd);
    }

    private void OnSumbitStateIDEnd(WwwObject arg0)
    {
        // A reply that parses to null does nothing; a transport error shows a box with no
        // callback.
        if (wt.NoneError)
        {
            Debug.Log("获取关卡信息：" + wt.TextContent);
            StageInfoAnalysis _stageInfoAnalysis = JsonAnalysis.FromJson<StageInfoAnalysis>(wt.TextContent);
            if (_stageInfoAnalysis != null)
            {
                StageRuntimeData.StageActiveInfo = _stageInfoAnalysis.Data;
                // Scoring reads the stage at the game manager's index in the loader's list.
                StageLoader.StageLoaderData.CurrentStageInfoList = new System.Collections.Generic.List<StageInfo> { _stageInfoAnalysis.Data };
                gameManager.Index = 0;
                // Clears preview so the game ends by posting a score.
                SceneLogicData.Instance.BIsPreview = false;
                App.Instance.StartCoroutine(gameManager.LoadForTest());
            }
        }
        else
        {
            MessageBox.DisplayBox("获取关卡信息，请稍后再试");
        }
    }
}

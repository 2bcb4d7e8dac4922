/*
 * Drives the play scene's pages for GameManager: the buffer page with its stage counter, the
 * summary page shown between stages, progress videos and the end pages. scoreList collects each
 * score passed to GamingSummary with a result; in training mode GameOver shows their average and
 * empties the list.
 */
using Extensions.Base;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using Extensions;
using System;
using UnityEngine.UI;

public class GameView : MonoBehaviour
{
    [SerializeField]
    private ParentKnowPage parentKnowPage;
    [SerializeField]
    private GameOverPage gameOverPage;
    [SerializeField]
    private SummaryPage summaryPage;
    [SerializeField]
    private FinishGamePage finishGamePage;
    [SerializeField]
    private GameObject bufferPage;
    [SerializeField]
    private Text text_StageCount;
    [SerializeField]
    public Text text_LoadStage;
    #region IndicatorAnim  进度指示动画
    /// <summary>
    /// One entry per stage summary with a result; cleared in Start and after the training average.
    /// </summary>
    private List<float> scoreList = new List<float>();

    #endregion
  

    private void Start()
    {
        scoreList.Clear();
    }

    public void StageLoad()
    {
        bufferPage.SetActive(false);
        summaryPage.Display(false);
    }
 
    /// <summary>
    /// 游戏处理过程
    /// </summary>
    /// <param name="showIndex"></param>
    public void ShowGameProcess(int showIndex, System.Action action)
    {
        
        // showIndex is cast to VideoType; GameManager passes 1, 2 or 3, with TryLoadStage or the
        // game over page as the callback.
        VideoManager.Instance.VideoPlayAsyn((VideoType)showIndex, action);
    }

    public void ShowBufferPage(int i, bool bShow)
    {
        // Preview and training mode (1) show no counter; otherwise it reads i/StageSize, for
        // example 8/20.
        if (SceneLogicData.Instance.BIsPreview || StageLoader.StageLoaderData.TrainingMode == 1)
        {
            text_StageCount.text = string.Empty;
        }
        else
        {
            text_StageCount.text = string.Format("{0}/{1}", i, StageLoader.StageLoaderData.StageSize);
        }
        bufferPage.SetActive(bShow);
    }

    public bool BSummaryClickShow()
    {
        return summaryPage.BShow;
    }
    public void ParentKnowShow(UnityAction call)
    {
      parentKnowPage.Display(true);
      // Each call adds the listener again, so repeated calls stack it.
      parentKnowPage.EventOnClick.AddListener(call);
    }

    public void GamingSummary(float finishTime,int score, bool bShowResult,bool bPlayAudio = true)
    {
        summaryPage.Display(true);
        if (bShowResult)
        {
            scoreList.Add(score);
            summaryPage.SetMessage(finishTime,score, bPlayAudio);
        }
    }

    public void GameOver(int score)
    {
        if (StageLoader.StageLoaderData.TrainingMode == 1)
        {
            float avgScore = 0;
            for (int i = 0; i < scoreList.Count; i++)
            { 
                avgScore += scoreList[i];
            }
            // Integer average: 80, 90 and 75 give 245/3 = 81.67, shown as 81.
            gameOverPage.SetResultInfo((int)(avgScore / scoreList.Count));
            gameOverPage.Display(true);
            scoreList.Clear();
        }
        else if (StageLoader.StageLoaderData.TrainingMode == 0)
        {
            finishGamePage.Display(true);          
        }
    }
}

/*
 * Starts the stage list run: plays the test tip audio with no countdown time, and its callback
 * shows a 4 s countdown and calls TryLoadStage, which loads index 0 first.
 */
using Extensions.Base;
using UnityEngine;
using UnityEngine.Events;

public class TestModeLoader : GameLoader
{
    public TestModeLoader(GameManager gameManager) : base(gameManager)
    {
        gameLoaderType = GameLoaderType.TestModerLoad;
    }
    /// <summary>
    /// 加载
    /// </summary>
    public override void GameInit()
    {
        OnClickKnow();
    }     
    /// <summary>
    /// 点击开始关卡
    /// </summary>
    private void OnClickKnow()
    {
        AudioManager.Instance.PlayClickAudioAsyn(AudioClickType.TestTip, StartLoadStage);
        CountDownPage.Instance.DisPlayNoTime();
    }

    /// <summary>
    /// 进入考核模式
    /// </summary>
    private void StartLoadStage()
    {
        CountDownPage.Instance.DisPlayTime(4f);
        gameManager.TryLoadStage();
    }
}

/*
 * Starts the editor preview: runs the base setup, then GameManager.LoadStagePreview on
 * App.Instance, and shows countdown image 1.
 */
using Extensions.Base;
using UnityEngine;
using UnityEngine.Events;

public class PreviewLoader : GameLoader
{
    public PreviewLoader(GameManager gameManager) : base(gameManager)
    {
        gameLoaderType = GameLoaderType.BPreviewLoad;
    }

    /// <summary>
    /// 加载
    /// </summary>
    public override void GameInit()
    {
        base.GameInit();
        App.Instance.StartCoroutine(gameManager.LoadStagePreview());
        CountDownPage.Instance.DisPlayImage(1);
    }
}

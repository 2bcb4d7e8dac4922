/*
 * Bridges the hosting web page and the game. Loaded text or page messages deliver a login token
 * and an editor level ID, and SendMessageToFlash calls functions on the page. A received token
 * goes to WwwUpload and the user model, and then GetTokenLoadUI is broadcast. Camera results
 * arrive through onImagePath and are broadcast on success.
 */
using System;
using DG.Tweening;
using Events;
using UnityEngine;
using UnityEngine.UI;

public class WebFlashInteraction : MonoBehaviour
{
    /// <summary>
    /// Passed to LoadText; OnLoadEnd reads the result from its argument, whose local copy shadows
    /// this field.
    /// </summary>
    WwwText wt = new WwwText();

    void Start()
    {
    }

    void LoadTextInfo()
    {
        WwwLoad.LoadText(wt, null, OnLoadEnd);
    }

    private void OnLoadEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            if (arg0 is WwwText)
            {
                WwwText wt = (WwwText)arg0;
                Debug.Log("请求token:" + wt.TextContent);
                if (!string.IsNullOrEmpty(wt.TextContent))
                {
                    // Text is split on '#': "abc#42" gives the token "abc" and the stage ID "42",
                    // while text without '#' only sets the token.
                    string[] tokenAndStageId = wt.TextContent.Split('#');
                    ReceiveTokenMessageFromhtml(tokenAndStageId[0]);
                    if (tokenAndStageId.Length > 1)
                        ReceivestageIdMessageFromhtml(tokenAndStageId[1]);
                    // After the values are applied, config.txt under streaming assets is
                    // overwritten with an empty string.
                    FileHelper.WriteIntoFile(Application.streamingAssetsPath + "/AssetBundles/Texts/config.txt", string.Empty);
                }
            }
        }
        else
        {
            LogModel.Log("LoadResourceFailed arg0:" + arg0.SourceUrl);
            LogModel.Log("OnLoadEnd error:" + arg0.LoadError);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 接受来自HTML的TokenMessage
    /// </summary>
    /// <param name="message"></param>
    public void ReceiveTokenMessageFromhtml(string message)
    {
        LogModel.Log(" ReceiveTokenMessageFromhtml:" + message);
        WwwUpload.Token = message;
        // The member's token, as a login keeps it: the planner's home reads it from there.
        UserModel.Instance.LoginUserInfo.Token = message;
        // Broadcast after both stores are set, so listeners see the new token.
        Messenger.Broadcast(EditorEvent.GetTokenLoadUI);
    }

    /// <summary>
    /// 接受来自HTML的stageId
    /// </summary>
    /// <param name="message"></param>
    public void ReceivestageIdMessageFromhtml(string message)
    {
        SceneLogicData.Instance.EditorLevelID = message;
        LogModel.Log(" ReceivestageIdMessageFromhtml  EditorLevelID:" + message);

    }

    /// <summary>
    /// 通过这个方法来发送信息给Flash
    /// </summary>
    /// <param name="strMessage"></param>
    public static void SendMessageToFlash(string methodName, string strMessage)
    {
        // ExternalCall invokes the named JavaScript function in the page hosting the player, with
        // strMessage as its argument.
        Application.ExternalCall(methodName, strMessage);
    }

    public void onImagePath(string imageName)
    {
        // Any name containing "Fail" counts as a failure and is only logged; every other name is
        // broadcast as the photo path.
        if (imageName.Contains("Fail"))
        {
            LogModel.Log("获取相机图片失败");
        }
        else
        {
            LogModel.Log("获取相机图片成功");
            Messenger.Broadcast<string>(HomeEvent.GetPhotoSuccess, imageName);
        }
    }
}

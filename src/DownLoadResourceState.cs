/*
 * Downloads the image and media files that a stage's ThemeData lists and saves them under that
 * stage's folder in persistentDataPath, then reports the stage as finished. Handle scans the edu
 * objects, their animation frames, the characters and the video objects. Each file the
 * FileHelper.ExitFile check does not find is queued on WwwQueue and recorded in one of four
 * pending lists. Each download callback writes its file, drops the head of its list and calls
 * DownLoadNextStage, which moves to DownLoadFinish only once all four lists are empty. Every
 * failure sets strLoadFail through CheckErrorType, and that text goes with the transition.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using LitJson;
using System.IO;

/// <summary>
/// 下载状态总状态，下载资源
/// </summary>

public class DownLoadResourceState : PreLoadBaseState
{
    /// <summary>
    /// Pending downloads per kind, in the order they were queued. Each callback takes the file name
    /// from element 0 and then removes it, so a count of 0 means that kind is done.
    /// </summary>
    List<WwwImage> eduList = new List<WwwImage>();
    List<WwwImage> eduFrameList = new List<WwwImage>();
    List<WwwImage> characterList = new List<WwwImage>();
    List<WwwText> audioList = new List<WwwText>();

    /// <summary>
    /// Stays true only while the current scan has queued nothing. If the scan ends with it still
    /// true, WriteStageObject finishes the stage itself, because no callback will call
    /// DownLoadNextStage. Handle does not reset it; DownLoadNextStage sets it back to true when a
    /// stage completes.
    /// </summary>
    private bool bAllLoad = true; //是否全部下载完成
    /// <summary>
    /// Passed to DownLoadFinish through JumpToState, where true marks the current StageInfo as
    /// BLoadSuccess.
    /// </summary>
    private bool bAllLoadSuccess = true;
    /// <summary>
    /// User-facing failure text chosen by CheckErrorType; the last failure overwrites earlier ones.
    /// </summary>
    private string strLoadFail = string.Empty;

    public DownLoadResourceState(PreLoadSystem manager) : base(manager)
    {
    }

    /// <summary>
    /// PreLoadSystem creates one instance of this state and reuses it for every stage, so the
    /// per-stage result is reset before each scan.
    /// </summary>
    public override void Handle()
    {
        base.Handle();
        bAllLoadSuccess = true;
        strLoadFail = string.Empty;
        // ThemeData was parsed and stored by DownLoadThemeState just before it moved to this
        // state.
        WriteStageObject(StageLoaderData.ThemeData);
    }

    private void WriteStageObject(ThemeData stageData)
    {
        //兵兵士兵等标志图片素材之类的
        for (int i = 0; i < stageData.ThemeResources.EduObjectList.Count; i++)
        {
            // The last path segment is the local file name. For example, "x/y/flag.png" gives
            // "flag.png", which is checked in the stage's ThemeDatas folder.
            string[] eduName = stageData.ThemeResources.EduObjectList[i].RefPrefabPath.Split('/');

            if (!FileHelper.ExitFile(
                   Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" +
                   "ThemeDatas/" + StageLoaderData.CurrentStageInfo.StageId + "/" +
                   eduName[eduName.Length - 1]))
            {
                // Only paths containing "http" are downloaded; a missing file with another kind of
                // path is not queued and does not count as pending.
                if (stageData.ThemeResources.EduObjectList[i].RefPrefabPath.Contains("http"))
                {
                    // At least one callback is now outstanding, so the end of the scan must not
                    // finish the stage itself.
                    bAllLoad = false;
                    WwwImage wwwEdu = new WwwImage();
                    wwwEdu.LocalData = false;
                    wwwEdu.SourceUrl = stageData.ThemeResources.EduObjectList[i].RefPrefabPath;
                    wwwEdu.Name = eduName[eduName.Length - 1];
                    eduList.Add(wwwEdu);
                    // If the image object already holds content, the callback runs at once instead
                    // of going through WwwQueue. Either way the entry is already in eduList, so
                    // the callback has an element to remove.
                    if (wwwEdu.ImageContent == null)
                    {
                        WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwEdu, null, null,
                            OnHandleEduPicDownLoad, false);
                    }
                    else
                    {
                        OnHandleEduPicDownLoad(wwwEdu);
                    }
                }
            }
            // The frame block runs only when this object has frames and the ExitFile check on the
            // FrameEditorUIItemInfoList path fails. The folder is created before any frame is
            // queued, because the frame callback writes into it.
            if (stageData.ThemeResources.EduObjectList[i].AnimationClass.FrameEditorUIItemInfoList.Count > 0 &&
                !FileHelper.ExitFile(
                    Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" +"ThemeDatas/" +
                    StageLoaderData.CurrentStageInfo.StageId + "/" + "FrameEditorUIItemInfoList"))
            {
                FileHelper.CreateFolder(
                    Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" +"ThemeDatas/" +
                    StageLoaderData.CurrentStageInfo.StageId + "/", "FrameEditorUIItemInfoList");
                for (int j = 0;
                    j < stageData.ThemeResources.EduObjectList[i].AnimationClass.FrameEditorUIItemInfoList.Count;
                    j++)
                {
                    if (
                        stageData.ThemeResources.EduObjectList[i].AnimationClass.FrameEditorUIItemInfoList[j].Path.Contains(
                            "http"))
                    {
                        bAllLoad = false;
                        string[] frameName =
                            stageData.ThemeResources.EduObjectList[i].AnimationClass.FrameEditorUIItemInfoList[j].Path
                                .Split('/');
                        WwwImage wwwEduFrame = new WwwImage();
                        // The frame URL is passed through ExtendTools.StringChinaeseTounicode
                        // before download, while Name is still taken from the unconverted path.
                        wwwEduFrame.SourceUrl =
                            ExtendTools.StringChinaeseTounicode(stageData.ThemeResources.EduObjectList[i]
                                .AnimationClass.FrameEditorUIItemInfoList[j].Path);
                        wwwEduFrame.Name = frameName[frameName.Length - 1];
                        eduFrameList.Add(wwwEduFrame);
                        if (wwwEduFrame.ImageContent == null)
                        {
                            WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwEduFrame, null, null,
                                OnHandleEduFramePicDownLoad, false);
                        }
                        else
                        {
                            OnHandleEduFramePicDownLoad(wwwEduFrame);
                        }
                    }
                }
            }
        }

        // Character images are fetched when the ExitFile check for that character fails. The
        // CharacterList folder is created first because the character callback writes into it.
        for (int n = 0; n < stageData.ThemeResources.CharacterObjectList.Count; n++)
        {
            if (!FileHelper.ExitFile(
                     Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" +"ThemeDatas/" +
                     StageLoaderData.CurrentStageInfo.StageId + "/" + "CharacterList" +
                     stageData.ThemeResources.CharacterObjectList[n].Name))
            {
                FileHelper.CreateFolder(
                    Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" + "ThemeDatas/" +
                    StageLoaderData.CurrentStageInfo.StageId + "/", "CharacterList");
                for (int m = 0;
                    m < stageData.ThemeResources.CharacterObjectList[n].CharacterImageList.Length;
                    m++)
                {
                    // Empty image slots are skipped and add no pending entry, so they never hold
                    // the stage open.
                    if (string.IsNullOrEmpty(stageData.ThemeResources.CharacterObjectList[n].CharacterImageList[m].Path))
                    {
                        continue;
                    }
                    bAllLoad = false;
                    string[] characterName = stageData.ThemeResources.CharacterObjectList[n].CharacterImageList[m].Path
                        .Split('/');
                    WwwImage wwwCharacter = new WwwImage();
                    wwwCharacter.SourceUrl = stageData.ThemeResources.CharacterObjectList[n].CharacterImageList[m].Path;
                    wwwCharacter.Name = characterName[characterName.Length - 1];
                    characterList.Add(wwwCharacter);
                    if (wwwCharacter.ImageContent == null)
                    {
                        WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwCharacter, null, null,
                            OnHandleCharacterPicDownLoad, false);
                    }
                    else
                    {
                        OnHandleCharacterPicDownLoad(wwwCharacter);
                    }
                }
            }
        }

        // Video objects are fetched as WwwText and saved as raw bytes. There is no "http" filter
        // here, so every missing file is queued.
        for (int i = 0; i < stageData.ThemeResources.VideoObjectList.Count; i++)
        {
            string[] audioName = stageData.ThemeResources.VideoObjectList[i].RefPrefabPath.Split('/');
            if (!FileHelper.ExitFile(
                   Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" +"ThemeDatas/" +
                 StageLoaderData.CurrentStageInfo.StageId + "/" + audioName[audioName.Length - 1]))

            {
                bAllLoad = false;
                WwwText wwwAudio = new WwwText();
                wwwAudio.SourceUrl = stageData.ThemeResources.VideoObjectList[i].RefPrefabPath;
                wwwAudio.Name = audioName[audioName.Length - 1];
                audioList.Add(wwwAudio);
                WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwAudio, null, null,
                    OnHandleVideoDownLoad, false);
            }
        }

        // Nothing was queued, so no callback will call DownLoadNextStage later; the stage is
        // finished here.
        if (bAllLoad)
        {
            DownLoadNextStage();
        }
    }

    /// <summary>
    /// Edu image callback. On success the texture is encoded to PNG and written to the stage folder
    /// under the name of eduList[0]; on an error or exception the failure is recorded instead. In
    /// every case the head entry is then removed.
    /// </summary>
    private void OnHandleEduPicDownLoad(WwwObject wo)
    {
        try
        {
            if (wo.NoneError)
            {
                WwwImage www = (WwwImage) wo;
                // EncodeToPNG re-encodes the texture, so the saved file holds PNG data whatever
                // format was downloaded.
                byte[] buffer = www.ImageContent.EncodeToPNG();
                bool Success = FileHelper.WriteByteIntoFile(Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" + "ThemeDatas/" +
                    StageLoaderData.CurrentStageInfo.StageId + "/" + eduList[0].Name, buffer);
                www.Dispose();
            }
            else
            {
                bAllLoadSuccess = false;
                CheckErrorType(wo.LoadError,wo.SourceUrl,eduList[0].Name);
            }
        }
        catch (System.Exception)
        {
            // An exception while encoding or writing is handled like a download error, so the list
            // still shrinks and the stage can still finish.
            bAllLoadSuccess = false;
            CheckErrorType(wo.LoadError, wo.SourceUrl, eduList[0].Name);
        }

        // The removal sits outside the try, so success, error and exception all advance the list.
        // Without it, the count would never reach 0 and the stage would never finish.
        eduList.RemoveAt(0);
        if (eduList.Count <= 0)
        {
            DownLoadNextStage();
        }
    }

    /// <summary>
    /// Frame callback with the same pattern as the edu callback. It recreates the
    /// FrameEditorUIItemInfoList subfolder before each write and saves the file there under the
    /// name of eduFrameList[0].
    /// </summary>
    private void OnHandleEduFramePicDownLoad(WwwObject wo)
    {
        try
        {
            if (wo.NoneError)
            {
                WwwImage www = (WwwImage) wo;
                byte[] buffer = www.ImageContent.EncodeToPNG();
                FileHelper.CreateFolder(Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" + "ThemeDatas/" +
                    StageLoaderData.CurrentStageInfo.StageId + "/", "FrameEditorUIItemInfoList");
                bool Success = FileHelper.WriteByteIntoFile(Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" + "ThemeDatas/" +
                                                            StageLoaderData.CurrentStageInfo.StageId +
                                                            "/FrameEditorUIItemInfoList/" + eduFrameList[0].Name,
                    buffer);
                www.Dispose();
            }
            else
            {
                bAllLoadSuccess = false;
                CheckErrorType(wo.LoadError, wo.SourceUrl, eduFrameList[0].Name);
            }
        }
        catch (System.Exception)
        {
            bAllLoadSuccess = false;
            CheckErrorType(wo.LoadError, wo.SourceUrl, eduFrameList[0].Name);
        }

        eduFrameList.RemoveAt(0);
        if (eduFrameList.Count <= 0)
        {
            DownLoadNextStage();
        }
    }

    /// <summary>
    /// Character callback: writes the PNG into the CharacterList subfolder under the name at the
    /// head of characterList, then removes that entry.
    /// </summary>
    private void OnHandleCharacterPicDownLoad(WwwObject wo)
    {
        try
        {
            if (wo.NoneError)
            {
                WwwImage www = (WwwImage) wo;
                byte[] buffer = www.ImageContent.EncodeToPNG();
                bool Success = FileHelper.WriteByteIntoFile(Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" +"ThemeDatas/" +
                    StageLoaderData.CurrentStageInfo.StageId + "/CharacterList/" +characterList[0].Name,
                    buffer);
                www.Dispose();
            }
            else
            {
                CheckErrorType(wo.LoadError, wo.SourceUrl, characterList[0].Name);
            }
        }
        catch (System.Exception)
        {
            CheckErrorType(wo.LoadError, wo.SourceUrl, characterList[0].Name);
        }

        characterList.RemoveAt(0);
        if (characterList.Count <= 0)
        {
            DownLoadNextStage();
        }
    }

    /// <summary>
    /// Video callback: reads the status, bytes and name from audioList[0] and writes Data as
    /// received, without re-encoding.
    /// </summary>
    private void OnHandleVideoDownLoad(WwwObject wo)
    {
        try
        {
            if (audioList[0].NoneError)
            {
                bool Success =
                    FileHelper.WriteByteIntoFile(Application.persistentDataPath + "/StageAsset" + "/" + StageLoader.CHANNELQB + "/" +"ThemeDatas/" +
                        StageLoaderData.CurrentStageInfo.StageId + "/" + audioList[0].Name,
                        audioList[0].Data);
                audioList[0].Dispose();
            }
            else
            {
                bAllLoadSuccess = false;
                CheckErrorType(audioList[0].LoadError, audioList[0].SourceUrl, audioList[0].Name);
            }
        }
        catch (System.Exception)
        {
            bAllLoadSuccess = false;
            CheckErrorType(audioList[0].LoadError, audioList[0].SourceUrl, audioList[0].Name);
        }

        audioList.RemoveAt(0);
        if (audioList.Count <= 0)
        {
            DownLoadNextStage();
        }
    }

    void InterErr(MessageResult mr)
    {
        SceneController.JumpToScene("Home2");
    }

    /// <summary>
    /// Finishes only when edu, frame, character and audio queues are all empty.
    /// </summary>
    private void DownLoadNextStage()
    {
        if (eduList.Count <= 0 && audioList.Count <= 0 && eduFrameList.Count <= 0 && characterList.Count <= 0)
        {
            // Reset so the next stage's scan starts from true, since Handle leaves this flag
            // alone.
            bAllLoad = true;
            // A true bAllLoadSuccess makes JumpToState set BLoadSuccess on the current StageInfo,
            // and strLoadFail becomes its StrLoaderror.
            Transition(PreLoadState.DownLoadFinish, bAllLoadSuccess, strLoadFail);
        }
    }

    /// <summary>
    /// Logs the failure details and chooses the user message. An error containing "404 Not Found"
    /// selects the level-configuration message asking the user to contact support; anything else
    /// selects the network-error, try-later message.
    /// </summary>
    private void CheckErrorType(string strError, string strURl="",string name="")
    {
        LogModel.Log("strError:" + strError);
        LogModel.Log("strErrorstrURl:" + strURl);
        LogModel.Log("strErrorname:" + name);
        LogModel.Log("strErrorLevel:" + StageLoaderData.CurrentStageInfo.Name);

        if (strError.Contains("404 Not Found"))
        {
            strLoadFail = "关卡配置错误，请联系客服";
        }
        else
        {
            strLoadFail = "网络异常，请稍后再试。";
        }
    }
}

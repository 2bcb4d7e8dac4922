/*
 * Downloads the missing resources of a stage into a per-stage folder under
 * Application.persistentDataPath and reports completion to StageLoader. WriteStageObject walks the
 * edu objects, their frame images, the characters and the video objects. Each file not yet on disk
 * is queued on WwwQueue and appended to one of four static lists. Each list has its own callback,
 * which saves the head entry, removes it and calls DownLoadNextStage. Only when all four lists are
 * empty does that call mark the stage loaded and call StageLoader.LoadStageFinish.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class StageObjectWriter
{
    /// <summary>
    /// Stays true when nothing had to be queued, which lets WriteStageObject finish the stage at
    /// once. Each queued file sets it false until DownLoadNextStage sees all lists empty.
    /// </summary>
    static bool bAllLoad = true;                                                    //用于判断当前阶段是否已经下载完毕
    /// <summary>
    /// The delegates are kept in static fields, so every mission of one resource kind gets the same
    /// callback instance.
    /// </summary>
    private static UnityAction<WwwObject> eduCallback = OnHandleEduPicDownLoad;
    private static UnityAction<WwwObject> eduframeCallback = OnHandleEduFramePicDownLoad;
    private static UnityAction<WwwObject> characterCallback = OnHandleCharacterPicDownLoad;
    private static UnityAction<WwwObject> videoCallback = OnHandleVideoDownLoad;
    /// <summary>
    /// 下载教学物体的资源文件
    /// </summary>
    /// <param name="stageData">当前教学对象的数据格式</param>
    public static void WriteStageObject(ThemeData stageData)
    {
        //下载教学对象的预制
        for (int i = 0; i < stageData.ThemeResources.EduObjectList.Count; i++)
        {
            // The last path segment is the file name: a path ending in /images/cat.png gives
            // cat.png, which serves both for the existence check and for the name written on
            // completion.
            string[] datas = stageData.ThemeResources.EduObjectList[i].RefPrefabPath.Split ('/');
            //判断当前地址是否存在相应的文件，如果不存在才进行下载
            if (FileHelper.ExitFile (Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfo.StageId + "/"+ datas[datas.Length-1]) == false)
            {
                // Only paths containing http are downloaded; a missing path without it is skipped.
                if (stageData.ThemeResources.EduObjectList[i].RefPrefabPath.Contains("http"))
                {
                    bAllLoad = false;   //直接将是否下载完毕设置为false
                    WwwImage wwwImage = new WwwImage();
                    wwwImage.SourceUrl = stageData.ThemeResources.EduObjectList[i].RefPrefabPath;
                    wwwImage.Name = datas[datas.Length - 1];
                    eduList.Add(wwwImage);
                    // A WwwImage without a texture is queued. One that already has a texture goes
                    // straight to the callback.
                    if (wwwImage.ImageContent == null)
                    {
                        WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwImage, null, null, eduCallback);
                    }
                    else
                    {
                        OnHandleEduPicDownLoad(wwwImage);
                    }
 
                }
               
            }
            // Frame images share one FrameEditorUIItemInfoList folder and are queued only when
            // nothing exists at that folder path yet.
            if (stageData.ThemeResources.EduObjectList[i].AnimationClass.FrameEditorUIItemInfoList.Count > 0)
            {
                if (FileHelper.ExitFile(Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfo.StageId + "/" + "FrameEditorUIItemInfoList") == false)
                {

                    FileHelper.CreateFolder(Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfo.StageId + "/", "FrameEditorUIItemInfoList");
                    for (int j = 0; j < stageData.ThemeResources.EduObjectList[i].AnimationClass.FrameEditorUIItemInfoList.Count; j++)
                    {
                        if (stageData.ThemeResources.EduObjectList[i].AnimationClass.FrameEditorUIItemInfoList[j].Path.Contains("http"))
                        {
                            bAllLoad = false;   //直接将是否下载完毕设置为false
                            string[] datas1 = stageData.ThemeResources.EduObjectList[i].AnimationClass.FrameEditorUIItemInfoList[j].Path.Split('/');
                            WwwImage wwwImage = new WwwImage();
                            wwwImage.SourceUrl = stageData.ThemeResources.EduObjectList[i].AnimationClass.FrameEditorUIItemInfoList[j].Path;
                            wwwImage.Name = datas1[datas1.Length - 1];
                            eduFrameList.Add(wwwImage);
                            if (wwwImage.ImageContent == null)
                            {
                                WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwImage, null, null, eduframeCallback);
                            }
                            else
                            {
                                OnHandleEduFramePicDownLoad(wwwImage);
                            }

                        }

                    }
                }
            }
        }
        //下载角色的资源
        for (int i = 0; i < stageData.ThemeResources.CharacterObjectList.Count; i++)
        {
            // Fetched when the path built from CharacterList plus the character's name is missing.
            // Every image of that character is then queued, with no http check.
            if (FileHelper.ExitFile(Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfo.StageId + "/" + "CharacterList"+ stageData.ThemeResources.CharacterObjectList[i].Name) == false)
            {
                FileHelper.CreateFolder(Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfo.StageId + "/", "CharacterList");
                for (int j = 0; j < stageData.ThemeResources.CharacterObjectList[i].CharacterImageList.Length; j++)
                {
                    bAllLoad = false;
                    string[] datas = stageData.ThemeResources.CharacterObjectList[i].CharacterImageList[j].Path.Split('/');
                    WwwImage wwwImage = new WwwImage();
                    wwwImage.SourceUrl = stageData.ThemeResources.CharacterObjectList[i].CharacterImageList[j].Path;
                    wwwImage.Name = datas[datas.Length - 1];
                    characterList.Add(wwwImage);
                    if (wwwImage.ImageContent == null)
                    {
                        WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwImage, null, null, characterCallback);
                    }
                    else
                    {
                        OnHandleCharacterPicDownLoad(wwwImage);
                    }
                }
            }

        }
        //下载视频文件
        for (int i = 0; i < stageData.ThemeResources.VideoObjectList.Count; i++)
        {
            // Every missing video file is queued, whatever its path.
            string[] datas = stageData.ThemeResources.VideoObjectList[i].RefPrefabPath.Split('/');
            if (FileHelper.ExitFile(Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfo.StageId + "/"+ datas[datas.Length - 1]) == false)
            {
                bAllLoad = false;   //直接将是否下载完毕设置为false
                WwwText wwwText = new WwwText();
                wwwText.SourceUrl = stageData.ThemeResources.VideoObjectList[i].RefPrefabPath;
                wwwText.Name = datas[datas.Length - 1];
                audioList.Add(wwwText);
                // Audio is downloaded as a WwwText, so the raw Data bytes are written unchanged
                // instead of being re-encoded.
                WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwText, null, null, videoCallback);
            }
           
        }
        //如果第一页下载完毕才进入游戏
        if (bAllLoad)
        {
            // Runs when no queued download is pending. Otherwise the last download callback
            // finishes the stage.
            DownLoadNextStage();
        }
    }
    /// <summary>
    /// 处理教学题的图片下载完成的返回函数
    /// </summary>
    /// <param name="wo"></param>
    private static void OnHandleEduPicDownLoad(WwwObject wo)
    {
        //进行判断当前的下载是否为null
        if (wo.NoneError)
        {
            // The texture is re-encoded as PNG before writing, whatever format was downloaded.
            WwwImage image = wo as WwwImage;
            Texture2D texture = (image).ImageContent;
            //将图片进行存储
            byte[] bodydata = texture.EncodeToPNG();
            // The file name comes from the head of eduList, not from wo, so this relies on
            // downloads completing in the order they were queued.
            bool isDownLoad = FileHelper.WriteByteIntoFile((Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfo.StageId + "/" + eduList[0].Name)
                , bodydata);
        
        }
        // The head is removed even when the download failed, so a failed file does not keep the
        // stage from finishing; it is just not written.
        eduList.RemoveAt(0);
        Debug.Log("eduList:"+ eduList.Count + ":"+ StageLoader.StageLoaderData.Index + ":" + StageLoader.StageLoaderData.CurrentStageInfo.ConfigUrl);
        // Called each time this list empties. DownLoadNextStage does nothing while another list
        // still has entries.
        if (eduList.Count <= 0)
        {
            DownLoadNextStage();
        }
    }
    private static void OnHandleEduFramePicDownLoad(WwwObject wo)
    {
        //进行判断当前的下载是否为null
        if (wo.NoneError)
        {
            WwwImage image = wo as WwwImage;
            Texture2D texture = (image).ImageContent;
            //将图片进行存储
            byte[] bodydata = texture.EncodeToPNG();
            FileHelper.CreateFolder(Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfo.StageId + "/", "FrameEditorUIItemInfoList");
            bool isDownLoad = FileHelper.WriteByteIntoFile((Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfo.StageId + "/FrameEditorUIItemInfoList/" + eduFrameList[0].Name)
                , bodydata);

        }
        // As with the edu list, the head is dropped on success or failure.
        eduFrameList.RemoveAt(0);
        if (eduFrameList.Count <= 0)
        {
            DownLoadNextStage();
        }
    }
    /// <summary>
    /// 角色图片的下载文件
    /// </summary>
    /// <param name="wo"></param>
    private static void OnHandleCharacterPicDownLoad(WwwObject wo)
    {
        //进行判断当前的下载是否为null
        if (wo.NoneError)
        {
            WwwImage image = wo as WwwImage;
            Texture2D texture = (image).ImageContent;
            //将图片进行存储
            byte[] bodydata = texture.EncodeToPNG();
            // Saved under the CharacterList subfolder, again named from the head of its list.
            bool isDownLoad = FileHelper.WriteByteIntoFile((Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfo.StageId + "/CharacterList/" + characterList[0].Name), bodydata);
           
        }
        characterList.RemoveAt(0);
        if (characterList.Count <= 0)
        {
            DownLoadNextStage();
        }
    }
    /// <summary>
    /// 下载视频文件
    /// </summary>
    /// <param name="wo"></param>
    private static void OnHandleVideoDownLoad(WwwObject wo)
    {
        // Success is read from the head of audioList rather than from wo, so the queue order must
        // match the completion order here as well.
        if (audioList[0].NoneError)
        {
            bool isDownLoad = FileHelper.WriteByteIntoFile((Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfo.StageId + "/" + audioList[0].Name), audioList[0].Data);
        }
        audioList.RemoveAt(0);
        if (audioList.Count <= 0)
        {
            DownLoadNextStage();
        }
    }

    /// <summary>
    /// 当前教学与教学点和需要下载的音频列表
    /// </summary>
    static List<WwwImage> eduList = new List<WwwImage>();
    /// <summary>
    /// Each list holds the pending downloads of one kind in queue order, and its callback always
    /// reads and removes index 0.
    /// </summary>
    static List<WwwImage> eduFrameList = new List<WwwImage>();
    static List<WwwImage> characterList = new List<WwwImage>();
    static List<WwwText> audioList = new List<WwwText>();
    /// <summary>
    /// 当前阶段下载完毕
    /// </summary>
    static void DownLoadNextStage()
    {
        // If the edu and frame lists are empty but audio still holds two files, nothing happens;
        // the second audio callback empties the last list and finishes the stage.
        if (eduList.Count <= 0 && audioList.Count <= 0&& eduFrameList.Count<=0 && characterList.Count <= 0)
        {
            // Set back to true so the next WriteStageObject call starts from a clear flag.
            bAllLoad = true;
            StageLoader.LoadStageFinish(); //关卡加载完成

        }
    }

}

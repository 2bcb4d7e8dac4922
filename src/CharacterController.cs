/*
 * Shows a character's image in a RawImage once the character data is ready. Start waits 0.1
 * seconds in a coroutine, then subscribes to the data's end-of-change event and runs
 * InitController, so every later finished edit reruns the same load. InitController adds a
 * CharacterControll behaviour in the level scene and picks the image source: the fifth image slot,
 * or the prefab path when that slot is empty. It then queues a download, and OnLoadEnd puts the
 * texture on the RawImage and resizes it. Destroying the object clears the editor playing flag
 * before removing the data from the resource list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class CharacterController : EBaseController<CharacterObject>, IEController
{
    [SerializeField]
    private RawImage rawImage_Content;
    [SerializeField]
    WwwImage wwwImage = new WwwImage();

    public RawImage RawImage_Content
    {
        get
        {
            return rawImage_Content;
        }

        set
        {
            rawImage_Content = value;
        }
    }

    /// <summary>
    /// 对象销毁
    /// </summary>
    public override void DestroyEobject()
    {
        // Turns off the editor's playing state first, then does the same removal the base
        // DestroyEobject does.
        SceneLogicData.Instance.SceneCharacterEditorData.IsEditorPlaying = false;
        ThemeData.RemoveFromResourcesList(BaseObject);
    }
    public override EObject GetEObject()
    {
        return BaseObject;
    }
    public void Start()
    {
        StartCoroutine(Init());
    }
    private IEnumerator Init()
    {
        // BaseObject is read only after this delay, so a BaseObject assigned during that window is
        // the one subscribed to and loaded.
        yield return new WaitForSeconds(0.1f);
        BaseObject.OnDataChangedEnd.AddListener(OnEObjectValueEnd);
        InitController();
    }

    public void InitController()
    {
        if (SceneController.IsScene("LevelScene"))
        {
            // Checking for an existing CharacterControll keeps the repeated InitController calls,
            // one per finished edit, from stacking components.
            if (!gameObject.GetComponent<CharacterControll>())
            {
                CharacterControll control = gameObject.AddComponent<CharacterControll>();
                control.Init(BaseObject);
            }
        }
        if (!rawImage_Content)
        {
            // If no RawImage was set in the Inspector, it is looked up among the children by the
            // name "RawImage_Content".
            rawImage_Content = transform.GetChildComponent<RawImage>("RawImage_Content");
        }
        if (rawImage_Content)
        {
            // Index 4 is the last of the five slots CharacterObject allocates; an empty path there
            // falls back to the prefab path.
            if (string.IsNullOrEmpty(BaseObject.CharacterImageList[4].Path))
            {
                wwwImage.SourceUrl = BaseObject.RefPrefabPath;
            }
            else
            {
                wwwImage.SourceUrl = BaseObject.CharacterImageList[4].Path;
            }
            // A source with "http" anywhere in it is fetched remotely; any other source, such as a
            // persistentDataPath file, is loaded as local data.
            if (!wwwImage.SourceUrl.Contains("http"))
            {
                wwwImage.LocalData = true;
            }
            else
            {
                wwwImage.LocalData = false;
            }
            WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwImage, null, OnLoading, OnLoadEnd, false);
        }
    }

    /// <summary>
    /// Progress updates are received but not used.
    /// </summary>
    private void OnLoading(float arg0)
    {
      
    }

   private void OnLoadEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            // The result is cast back to WwwImage, the type that InitController queued.
            WwwImage image = (WwwImage)arg0;
            if (image.ImageContent != null && rawImage_Content)
            {
                rawImage_Content.texture = image.ImageContent;
                // SetNativeSize resizes the RawImage to the texture's pixel size.
                rawImage_Content.SetNativeSize();
            }

        }
        else
        {
            // A failed load clears the texture, so a previous image does not stay on screen.
            rawImage_Content.texture = null;
        }

    }

    /// <summary>
    /// Runs on each finished data change and reloads everything, including a new download.
    /// </summary>
    void OnEObjectValueEnd()
    {
        InitController();
    }
}

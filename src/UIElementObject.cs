/*
 * Keeps the serializable state of one UI element: result and option flags, category settings,
 * content image size, sibling order, optional animation and audio data, a display flag and a
 * collider scale. When ETransform exists, the image size and sibling index properties read from
 * and write to the RawImage_Content child's RectTransform and the transform's sibling position.
 * The other properties are plain field access, with lazy creation for the animation and audio
 * data. CopyValue pulls values through these properties from another UIElementObject, rewrites web
 * asset paths to local stage folders during level play, sets the animation end time and registers
 * option results with BaseStage.
 */
using UnityEngine;

[System.Serializable]
public class UIElementObject : EObject
{
    [SerializeField]
    bool bResult = false;

    [SerializeField]
    bool bOptionResult;

    [SerializeField]
    float fCal = 0.8f;

    [SerializeField]
    bool isCategory;

    [SerializeField]
    int nCategory = 0;

    /// <summary>
    /// Cached content image size; while ETransform and the RawImage_Content child exist, the
    /// properties below read and write the child's sizeDelta, and these fields act as the fallback.
    /// </summary>
    [SerializeField]
    int iImagePixelWidth;
    [SerializeField]
    bool bLoaded;
    [SerializeField]
    int iImagePixelHeight;

    [SerializeField]
    int iSlibingIndex;

    [SerializeField]
    bool bEnaleAnim;
    [SerializeField]
    AnimationClass animationClass;

    [SerializeField]
    bool bEnaleAudio;
    [SerializeField]
    AudioClass audioClass;

    [SerializeField]
    bool bDisplayUI = true;

    /// <summary>
    /// Defaults to (1,1,1), converted from Vector3.one.
    /// </summary>
    [SerializeField]
    EVector3 colliderScale = EVectorExtend.ToEVector3(Vector3.one);

    public int IImagePixelWidth
    {
        get
        {
            // With a live transform and child, the cached width is refreshed from sizeDelta.x and
            // truncated to int (120.7 becomes 120); otherwise the last stored value is returned.
            if(ETransform != null)
            {
                RectTransform trans = ExtendTools.GetChildComponent<RectTransform>(ETransform, "RawImage_Content");
                if(trans!=null)
                {
                    iImagePixelWidth = (int)trans.sizeDelta.x;
                }
            }
            return iImagePixelWidth;
        }

        set
        {
            // The field is stored first because the new size is built from both cached fields; the
            // height is not re-read from the transform here.
            iImagePixelWidth = value;
            if(ETransform != null)
            {
                RectTransform trans = ExtendTools.GetChildComponent<RectTransform>(ETransform, "RawImage_Content");
                if (trans != null)
                {
                    trans.sizeDelta = new Vector2(iImagePixelWidth,iImagePixelHeight);
                }
            }
        }
    }

    public int IImagePixelHeight
    {
        get
        {
            if (ETransform != null)
            {
                RectTransform trans = ExtendTools.GetChildComponent<RectTransform>(ETransform, "RawImage_Content");
                if (trans != null)
                {
                    iImagePixelHeight = (int)trans.sizeDelta.y;
                }
            }
            return iImagePixelHeight;
        }

        set
        {
            iImagePixelHeight = value;
            if (ETransform != null)
            {
                RectTransform trans = ExtendTools.GetChildComponent<RectTransform>(ETransform, "RawImage_Content");
                if (trans != null)
                {
                    trans.sizeDelta = new Vector2(iImagePixelWidth, iImagePixelHeight);
                }
            }
        }
    }

    public int ISlibingIndex
    {
        get
        {
            // Zero also means not yet read, so a stored index of 0 is queried again from the
            // transform on every get while ETransform exists.
            if (iSlibingIndex == 0 && ETransform != null)
            {
                iSlibingIndex = ETransform.GetSiblingIndex();
            }
            return iSlibingIndex;
        }

        set
        {
            // The value is cached even without a transform; it only reaches the hierarchy if
            // ETransform is set at the time of assignment.
            iSlibingIndex = value;
            if (ETransform != null)
            {
                ETransform.SetSiblingIndex(value);//调整层级，unity ui层级为安装代码执行顺序先后。
            }

        }
    }

    public bool BEnaleAnim
    {
        get
        {
            return bEnaleAnim;
        }

        set
        {
            bEnaleAnim = value;
        }
    }

    public AnimationClass AnimationClass
    {
        get
        {
            // Created on first access, so this getter never returns null even if the field was set
            // to null.
            if(animationClass==null)
            {
                animationClass = new AnimationClass();
            }
            return animationClass;
        }

        set
        {
            animationClass = value;
        }
    }

    public bool BEnaleAudio
    {
        get
        {
            return bEnaleAudio;
        }

        set
        {
            bEnaleAudio = value;
        }
    }

    public AudioClass AudioClass
    {
        get
        {
            if(audioClass==null)
            {
                audioClass = new AudioClass();
            }
            return audioClass;
        }

        set
        {
            audioClass = value;
        }
    }

    public float FCal
    {
        get
        {
            return fCal;
        }

        set
        {
            fCal = value;
        }
    }

    public bool IsCategory
    {
        get
        {
            return isCategory;
        }

        set
        {
            isCategory = value;
        }
    }

    public int NCategory
    {
        get
        {
            return nCategory;
        }

        set
        {
            nCategory = value;
        }
    }
    public bool BOptionResult
    {
        get
        {
            return bOptionResult;
        }

        set
        {
            bOptionResult = value;
        }
    }

    public bool BResult
    {
        get
        {
            return bResult;
        }

        set
        {
            bResult = value;
        }
    }

    public bool BDisplayUI
    {
        get
        {
            return bDisplayUI;
        }

        set
        {
            bDisplayUI = value;
        }
    }

    public bool BLoaded
    {
        get
        {
            return bLoaded;
        }

        set
        {
            bLoaded = value;
        }
    }

    public EVector3 ColliderScale
    {
        get
        {
            return colliderScale;
        }

        set
        {
            colliderScale = value;
        }
    }

    public override void CopyValue(EObject e, bool copyall = false)
    {
        base.CopyValue(e, copyall);
        if (e is UIElementObject)
        {
            UIElementObject o = (UIElementObject)e;
            this.BResult = o.BResult;
            this.BOptionResult = o.BOptionResult;
            // Height is set before width; each setter writes both cached dimensions, so the width
            // setter applies the final pair to this transform. Both getters read from o's own
            // transform when it has one.
            this.IImagePixelHeight = o.IImagePixelHeight;
            this.IImagePixelWidth = o.IImagePixelWidth;
            this.BEnaleAnim = o.BEnaleAnim;
            // Reading the source index may query o's transform when its cached index is 0;
            // assigning it moves this element to that sibling position.
            this.ISlibingIndex = o.ISlibingIndex;
            this.BDisplayUI = o.BDisplayUI;
            this.FCal = o.FCal;

            // A new EVector3 is built from the source's value, so the two objects do not hold one
            // shared vector instance.
            this.ColliderScale = new EVector3(o.ColliderScale);

            // Path rewriting and timing only happen in LevelScene, outside preview and when no
            // stage is appointed; in every other case the prefab path is taken from the source
            // unchanged.
            if(!SceneLogicData.Instance.BIsPreview&& SceneController.IsScene("LevelScene")&&!SceneLogicData.Instance.BAppointStage)//如果不是预览
            {
                // Uses this object's current path after the base copy, and any path containing
                // http keeps only its last segment. For example, .../pic.png with stage id 12
                // becomes persistentDataPath + /StageAsset/QingBao/ThemeDatas/12/pic.png.
                if (this.RefPrefabPath.Contains("http"))
                {
                    string[] strs = this.RefPrefabPath.Split('/');
                    this.RefPrefabPath = Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfoList[StageLoader.StageLoaderData.GameIndex].StageId + "/" + strs[strs.Length - 1];
                }

                // These frame paths are rewritten on the source object o itself, under a
                // FrameEditorUIItemInfoList subfolder of the same stage folder.
                if (o.AnimationClass.FrameEditorUIItemInfoList.Count > 0)
                {
                    for (int i = 0; i < o.AnimationClass.FrameEditorUIItemInfoList.Count; i++)
                    {
                        if (o.AnimationClass.FrameEditorUIItemInfoList[i].Path.Contains("http"))
                        {
                            string[] strs = o.AnimationClass.FrameEditorUIItemInfoList[i].Path.Split('/');
                            o.AnimationClass.FrameEditorUIItemInfoList[i].Path = Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/" + StageLoader.StageLoaderData.CurrentStageInfoList[StageLoader.StageLoaderData.GameIndex].StageId + "/FrameEditorUIItemInfoList/" + strs[strs.Length - 1];
                        }
                    }
                }
                // With a trigger set, the end time is wait time plus duration, but a duration
                // strictly between 0 and 1 counts as 0.7: wait 2 and time 0.5 give 2.7, wait 2 and
                // time 3 give 5.
                if (o.AnimationClass.IAnimTriggerEventType != EPictureTiggerEventType.None)
                {
                    if (o.AnimationClass.IAnimTime > 0 && o.AnimationClass.IAnimTime < 1)
                    {
                        TimeManager.SetOverAnimTime(o.AnimationClass.IAnimWaitTime + 0.7f);
                    }
                    else
                    {
                        TimeManager.SetOverAnimTime(o.AnimationClass.IAnimWaitTime + o.AnimationClass.IAnimTime);
                    }
                }
            }
            else
            {
                this.RefPrefabPath = o.RefPrefabPath;
            }
            // Runs in LevelScene whether or not preview is on, so an element copied with its
            // option-result flag set is added to BaseStage.OptionList.
            if (SceneController.IsScene("LevelScene")&&this.BOptionResult)
            {
                BaseStage.OptionList.Add(this);
            }

            // BEnaleAnim is the source's flag copied above. When it is on, the source's animation
            // object is shared rather than copied, and may be null. When it is off, this object's
            // animation data is left as it was.
            if (this.BEnaleAnim)
            {
                this.animationClass = o.animationClass;
            }
            // Audio follows the same pattern but goes through the getter, so a source with no
            // audio data gets an empty AudioClass created on it, which is then shared.
            this.BEnaleAudio = o.BEnaleAudio;
            if (this.BEnaleAudio)
            {
                this.AudioClass = o.AudioClass;
            }
        }
        else
        {
            // Reached when e is not a UIElementObject; the base copy has already been applied by
            // this point.
            EditorDebug.Log("类型不对!");
        }
    }
}

/*
 * Renders one tool element in the scroll list and turns a click into an action that depends on the
 * active editor mode. InitItem does several things: it shows a VIP badge when the element lacks
 * permission, sets the name, wires the button, and loads the icon. For audio and video types the
 * icon is a bundled texture; otherwise the element image is queued for download, with OnLoading
 * and OnLoadImageEnd driving a thin progress bar. A click sends the image to the character
 * attribute panel or the frame editor when either is playing. Otherwise it creates an editor
 * object by resource type. Hovering shows a tooltip.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToolElementsItem : ScrollItem<ToolElementInfo>, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    private Button button;
    [SerializeField]
    private RawImage elementIcon;
    [SerializeField]
    private Image image_Vip;
    [SerializeField]
    private Image image_DownMask;

    public override void InitItem()
    {
        base.InitItem();
        if (!image_Vip)
        {
            image_Vip = ExtendTools.GetChildComponent<Image>(transform, "Image_Vip");
        }
        if (image_Vip)
        {
            // The badge is visible exactly when Permission is false.
            image_Vip.enabled= !ItemInfo.Permission;
        }
        // Copies the numeric ModelType into ElementType. The getter still overrides this for type
        // codes "1" to "3".
        ItemInfo.ElementType = (EObjectType)ItemInfo.ModelType;
        if (Text_Name != null)
        {
            Text_Name.text = ItemInfo.Name;
        }
        if (!button)
        {
            button = GetComponent<Button>();
        }
        button.onClick.AddListener(OnClick);

        if (!image_DownMask)
        {
            image_DownMask = ExtendTools.GetChildComponent<Image>(transform, "Image_Dwon");
        }
        if (image_DownMask)
        {
            // Collapses the progress bar to nothing until a download reports progress.
            image_DownMask.rectTransform.sizeDelta = new Vector2(0, 0);
        }

        // Each check accepts either a digit string or the ResourcesType member name, since Type
        // may hold either form.
        if (ItemInfo.Type == 3.ToString() || ItemInfo.Type == ResourcesType.Audio.ToString() || ItemInfo.Type == 2.ToString() || ItemInfo.Type == ResourcesType.Video.ToString())
        {
            ItemInfo.Image.ImageContent = Resources.Load<Texture2D>(Common.sAudioTextureUrl); 
            if (!elementIcon)
            {
                elementIcon = ExtendTools.GetChildComponent<RawImage>(transform, "RawImage_Element");
            }
            if (ItemInfo.Image.ImageContent != null)
            {
                elementIcon.texture = ItemInfo.Image.ImageContent;
            }
        }
        else
        {
            // Path is tried first as the image source. A path containing "http:" is fetched
            // remotely, and anything else is treated as local data.
            ItemInfo.Image.SourceUrl = ItemInfo.Path;
            if (ItemInfo.Path.Contains("http:"))
            {
                ItemInfo.Image.LocalData = false;
            }
            else
            {
                ItemInfo.Image.LocalData = true;
            }
            if (string.IsNullOrEmpty(ItemInfo.Image.SourceUrl))
            {
                // Only when Path gives no source is the thumbnail used, with backslashes turned
                // into forward slashes.
                ItemInfo.Image.SourceUrl = ItemInfo.Thumbnail.Replace("\\", "/");
            }
            if (!elementIcon)
            {
                elementIcon = ExtendTools.GetChildComponent<RawImage>(transform, "RawImage_Element");
            }
            // An image already loaded on the shared info is reused, so a re-initialised item does
            // not download it again.
            if (ItemInfo.Image.ImageContent != null)
            {
                elementIcon.texture = ItemInfo.Image.ImageContent;
            }
            else
            {
                WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, ItemInfo.Image, null, OnLoading, OnLoadImageEnd);
            }
        }
    }


    //下载视频拷贝问题
    private void OnHandleVideoDownLoad(WwwObject wo)
    {
        if (wo.NoneError)
        {
            if (wo is WwwText)
            {
                WwwText wt = (WwwText)wo;
                string name = wt.Name;
                FileHelper.WriteByteIntoFile(Application.persistentDataPath +
                   "/StageAsset/QingBao/EditorAudio/" + name, wt.Data);
            }

        }
        else
        {
            Debug.Log("OnHandleVideoDownLoad 下载失败");
        }
    }

    private void OnLoading(float arg0)
    {
        if (image_DownMask)
        {
            // Bar width is the progress fraction times the parent's width, at a fixed height of 4.
            // For example, 0.5 with a 200-wide parent gives a bar 100 wide.
            image_DownMask.rectTransform.sizeDelta = new Vector2(arg0 * image_DownMask.rectTransform.parent.GetComponent<RectTransform>().sizeDelta.x, 4);
        }
    }
    private void OnLoadImageEnd(WwwObject arg0)
    {
        // On failure, the bar stays at its last progress and the icon is left unchanged.
        if (ItemInfo.Image.NoneError)
        {
            if (image_DownMask)
            {
                image_DownMask.rectTransform.sizeDelta = new Vector2(image_DownMask.transform.parent.GetComponent<RectTransform>().sizeDelta.x, 4);
            }
            if (ItemInfo.Image.ImageContent != null)
            {
                elementIcon.texture = ItemInfo.Image.ImageContent;
            }
        }
    }

    /// <summary>
    /// 点击工具项时创建元素物体
    /// </summary>
    public void OnClick()
    {
       

        TipPanel.DisplayTip(false);

        
        // Character editing is checked first, so if both editor flags are set, the character panel
        // receives the image.
        if (SceneLogicData.Instance.SceneCharacterEditorData.IsEditorPlaying)
        {
            if (ItemInfo.Permission)
            {
                CharacterImage ci = new CharacterImage();
                ci.Tex = ItemInfo.Image.ImageContent;
                ci.Path = ItemInfo.Path;
                AttributePanel.ModifyCharacterImage(ci);
            }
            else
            {
                MessageBox.DisplayBox("您的vip等级不够，请升级！");
            }
        }
        else if(SceneLogicData.Instance.SceneFrameEditorData.IsEditorPlaying)
        {
            if (ItemInfo.Permission)
            {
                FrameEditorUIItemInfo index = new FrameEditorUIItemInfo();
                index.Tex = ItemInfo.Image.ImageContent;
                index.Path = ItemInfo.Path;
                AttributePanel.AddFrameUIItem(index);
            }
            else
            {
                MessageBox.DisplayBox("您的vip等级不够，请升级！");
            }
        }
        else
        {
            // The selection is activated before the permission check, so it happens even when the
            // VIP message is shown.
            ActiveSelect();
           if (ItemInfo.Permission)
            {
                //texture、音频、视频、3d、人物明确区分     即设计到数据存储的区分
                if (ItemInfo.Type == 4.ToString())
                {
                    CreateEObject.CreateEObjectAnysc(ItemInfo);
                }
                if (ItemInfo.Type == 3.ToString() || ItemInfo.Type == ResourcesType.Audio.ToString() || ItemInfo.Type == 2.ToString() || ItemInfo.Type == ResourcesType.Video.ToString())
                {
                    CreateEObject.CreateEObjectAnysc(ItemInfo);
                }
                // After creation, a picture that is currently selected is repointed at this
                // element's path and refreshed.
                if (ItemInfo.Type == 1.ToString()|| ItemInfo.Type == ResourcesType.Image.ToString())
                {
                    CreateEObject.CreateEObjectAnysc (ItemInfo);
                    if (SelectObjectSingleton.CurrentSelected != null && SelectObjectSingleton.CurrentSelected.Type == EObjectType.Picture)
                    {
                        SelectObjectSingleton.CurrentSelected.ETransform.GetComponent<PictureController>().BaseObject.SourceUrl = ItemInfo.Path;
                        SelectObjectSingleton.CurrentSelected.ETransform.GetComponent<PictureController>().OnEObjectValueChanged();
                    }
                }
                if (ItemInfo.Type == ((int)ResourcesType.Character).ToString() || ItemInfo.Type == ResourcesType.Character.ToString())
                {
                    CreateEObject.CreateEObjectAnysc(ItemInfo);
                }
                else if (ItemInfo.Type == ((int)ResourcesType.LinePoint).ToString()|| ItemInfo.Type == ResourcesType.LinePoint.ToString())
                {
                    // Line points are refused unless the theme's channel is exactly "line". The
                    // early return skips any creation.
                    if (ThemeData.Instance.EduMenuData.Channel != "line")
                    {
                        MessageBox.DisplayBox("非连线题，不能画线");
                        return;
                    }
                    CreateEObject.CreateEObjectAnysc(ItemInfo);
                }
            }
            else
            {
                MessageBox.DisplayBox("您的vip等级不够，请升级！");
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Shows the name and description on two lines, or the name alone when there is no
        // description.
        TipPanel.DisplayTip(!string.IsNullOrEmpty(ItemInfo.Description) ? ItemInfo.Name + "\n" + ItemInfo.Description : ItemInfo.Name);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        TipPanel.DisplayTip(false);
    }
}

/*
 * Shows one frame entry in a scroll list, with an icon and a remove button. InitItem wires the
 * button and fills the icon. It uses the texture already on the item info, or else queues a load
 * of the item's path, and the result arrives in OnLoadEnd. The button is visible only while the
 * scene's frame editor data reports IsEditorPlaying.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class FrameEditorUIItem : ScrollItem<FrameEditorUIItemInfo>
{
    [SerializeField]
    private Button button;

    [SerializeField]
    private RawImage elementIcon;

    [SerializeField]
    private WwwImage wwwImage = new WwwImage();

    public override void InitItem()
    {
        base.InitItem();

        if (!button)
        {
            button = GetComponent<Button>();
        }
        button.onClick.AddListener(OnClick);

        if (!elementIcon)
        {
            elementIcon = this.transform.GetChildComponent<RawImage>("RawImage_Element");
        }

        // An in-memory texture takes priority, and the path is not read at all in that case.
        if (ItemInfo.Tex != null)
        {
            elementIcon.texture = ItemInfo.Tex;
        }
        else
        {
            wwwImage.SourceUrl = ItemInfo.Path;
            // A previously loaded image is reused through OnLoadEnd instead of queuing another
            // load.
            if (wwwImage.ImageContent == null)
            {
                // Paths without "http" are flagged as local data before the load is queued.
                if (!wwwImage.SourceUrl.Contains("http")) { wwwImage.LocalData = true; }
                WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwImage, null, null, OnLoadEnd, true);
            }
            else
            {
                OnLoadEnd(wwwImage);
            }
        }
        this.button.gameObject.SetActive(SceneLogicData.Instance.SceneFrameEditorData.IsEditorPlaying);
    }

    private void OnLoadEnd(WwwObject arg0)
    {
        // The icon is left unchanged when the load reports an error or produced no image.
        if (wwwImage.NoneError && wwwImage.ImageContent != null)
        {
            elementIcon.texture = wwwImage.ImageContent;
        }
    }

    public void OnClick()
    {
        // The removal position is one less than Index, so an item with Index 3 removes entry 2.
        AttributePanel.RemoveFrameUIItem(this.ItemInfo.Index - 1);
    }
}

/*
 * Shows one detail entry of an answer as an icon with a remove button. The icon comes from the
 * stored texture, or else from Path: paths containing "http" are queued for download through
 * WwwQueue, and others load from Resources. Clicking removes the entry using its parent's position
 * and its own 0-based position.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ReusltDetailItem : ScrollItem<ReusltDetailItemInfo>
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

        button.onClick.AddListener(this.OnClick);

        if (!elementIcon)
        {
            elementIcon = ExtendTools.GetChildComponent<RawImage>(transform, "RawImage_Element");
        }

        if (ItemInfo.Tex != null)
        {
            elementIcon.texture = ItemInfo.Tex;
        }
        else
        {
            wwwImage.SourceUrl = ItemInfo.Path;
            if (wwwImage.SourceUrl.Contains("http"))
            {
                // An image that is already loaded is applied at once instead of being downloaded
                // again.
                if (wwwImage.ImageContent == null)
                {
                    WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, this.wwwImage, null, null, this.OnLoadEnd, true);
                }
                else
                {

                    this.OnLoadEnd(null);
                }
            }
            else
            {
                // 非http路径
                Texture2D tex = Resources.Load<Texture2D>(wwwImage.SourceUrl);
                // If Resources finds no texture, the icon is left as it is.
                if (tex)
                {
                    wwwImage.ImageContent = tex;
                    wwwImage.LoadError = string.Empty;
                    this.OnLoadEnd(null);
                }
            }
        }

        // The remove button is shown only while answer editing is on, and the flag is read only at
        // init.
        button.gameObject.SetActive(SceneLogicData.Instance.EditorResult);
    }

    public void OnClick()
    {
        // Index was renumbered from 1 by ResultItem, so minus one gives the entry's list position.
        ThemeData.Instance.ThemeResources.RemoveResultToResourcesList(ItemInfo.ParentIndex, ItemInfo.Index - 1);
    }

    private void OnLoadEnd(WwwObject arg0)
    {
        // A null argument comes from the local calls above, so the item's own image is used.
        if (arg0 == null)
        {
            arg0 = wwwImage;
        }

        if (arg0.NoneError)
        {
            WwwImage temp = (WwwImage)arg0;
            if (temp.ImageContent != null)
            {
                if (elementIcon)
                {
                    elementIcon.texture = temp.ImageContent;
                }
            }
        }
    }

}

/*
 * Shows one theme as a tile in the theme list, with a thumbnail, a delete button and a tooltip on
 * hover. InitItem shows the delete button only when Status is "1", then shows the cached thumbnail
 * or queues a download and draws the download progress in a bar. The delete button asks for
 * confirmation and then posts the theme ID to the delete endpoint. Clicking the tile asks for
 * confirmation, stores the theme as the active one and loads it in the editor scene or jumps to
 * the view scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ThemeItem : ScrollItem<ThemeInfo>, IPointerEnterHandler, IPointerExitHandler, IEventSystemHandler {

    [SerializeField]
    private Button button;
    [SerializeField]
    private Button button_Delete;
    [SerializeField]
    private RawImage elementIcon;
    [SerializeField]
    private Image image_DownMask;
    [SerializeField]
    private WwwText wt = new WwwText();

    public override void InitItem() {
        base.InitItem();
        // Status is set by ThemePanel from the current category, so only themes in that category
        // get a delete button.
        button_Delete = ExtendTools.GetChildComponent<Button>(this.transform, "Button_Delete");
        ExtendTools.SetGameObjectActive(button_Delete, ItemInfo.Status == "1");//mine如果等于1，当前用户拥有该参考线删除权限，否则无权限。
        button_Delete.onClick.AddListener(DeleteTheme);

        button.onClick.AddListener(OnClick);
        if (image_DownMask) {
            // Sets the progress bar width to zero before any download.
            image_DownMask.rectTransform.sizeDelta = new Vector2(0, 0);
        }

        // The image URL is filled from the thumbnail path once, with backslashes turned into
        // forward slashes; a URL that is already set is kept.
        if (string.IsNullOrEmpty(ItemInfo.Image.SourceUrl)) {
            ItemInfo.Image.SourceUrl = ItemInfo.Thumbnail.Replace("\\", "/");//对服务器返回的地址作校验
        }
        // A texture loaded earlier is used again, so a new download is queued only for items that
        // have none.
        if (ItemInfo.Image.ImageContent != null) {
            elementIcon.texture = ItemInfo.Image.ImageContent;
        } else {              
            WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, ItemInfo.Image, null, OnLoading, OnLoadImageEnd, false);
        }
    }
    void DeleteTheme() {
        MessageBox.DisplayBox("是否确定删除主题[" + ItemInfo.Name + "]", DeleteCallBack);
    }
    void DeleteCallBack(MessageResult arg0) {
        if (arg0 == MessageResult.OK) {
            wt.SourceUrl = WebPath.GetDeleteGameStagePath();
            WWWForm form = new WWWForm();
            form.AddField("themeId", ItemInfo.ID);
            WwwUpload.Post(wt,form, null, OnDeleteEnd,true,true);
        }
    }

    private void OnDeleteEnd(WwwObject arg0) {
        // The server's message is shown only on success; a failed request shows nothing here.
        if (wt.NoneError) {
            DefaultAnalysis da = JsonAnalysis.FromJson<DefaultAnalysis>(wt.TextContent);
            MessageBox.DisplayBox(da.Message);
        }
    }

    void OnLoading(float arg0) {
        if (image_DownMask) {
            // The bar width is progress times the parent's width, with a height of 4. For example,
            // 0.5 progress in a 200-wide parent gives a bar 100 wide.
            image_DownMask.rectTransform.sizeDelta = new Vector2(arg0 * image_DownMask.rectTransform.parent.GetComponent<RectTransform>().sizeDelta.x, 4);
        }
    }

    void OnLoadImageEnd(WwwObject arg0) {
        if (ItemInfo.Image.NoneError) {
            if (image_DownMask) {
                // Once the download ends the bar is drawn at full width, and the texture is set
                // only when one arrived.
                image_DownMask.rectTransform.sizeDelta = new Vector2(image_DownMask.transform.parent.GetComponent<RectTransform>().sizeDelta.x, 4);
            }
            if (ItemInfo.Image.ImageContent != null) {
                elementIcon.texture = ItemInfo.Image.ImageContent;
            }
        }
    }

    //点击主题 加载主题
    public void OnClick() {
        TipPanel.DisplayTip(false);
        ActiveSelect();
        MessageBox.DisplayBox("即将加载当前主题[" + ItemInfo.Name + "]所有内容，此场景将会被清空，是否加载？", LoadThemeCallBack);
    }

    void LoadThemeCallBack(MessageResult arg0) {
        if (arg0 == MessageResult.OK) {
            // The active theme is stored before either scene branch runs. In any scene other than
            // these two, only this assignment happens.
            StageRuntimeData.ThemeActiveInfo = ItemInfo;
            if (SceneController.IsScene("tdeditor_marry")) {
                ThemeLoader.LoadThemeObjects(ItemInfo);
            }
            if (SceneController.IsScene("home")) {
                SceneController.JumpToScene("tdview");
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData) {
        // The tooltip shows the name alone, or the name and description on separate lines when a
        // description exists.
        TipPanel.DisplayTip(string.IsNullOrEmpty(ItemInfo.Description) ? ItemInfo.Name : (ItemInfo.Name + "\n" + ItemInfo.Description));
    }

    public void OnPointerExit(PointerEventData eventData) {
        TipPanel.DisplayTip(false);
    }
}

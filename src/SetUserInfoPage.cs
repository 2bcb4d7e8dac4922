/*
 * Edits the child profile (nickname, sex, birthday text and head image), fills it from UserModel
 * when shown, and posts it to the server on save. A photo picked through PhotoSdk arrives as a
 * GetPhotoSuccess message, and the image file saved under persistentDataPath is then loaded into
 * the header. A successful save sends a second request that refreshes
 * UserModel.Instance.UserChildInfo, and the header texture is copied into UserModel. All requests
 * share the inherited WwwRequest, so each reply handler reads its result from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class SetUserInfoPage : Page
{
    [SerializeField]
    private RawImage image_Header;
    [SerializeField]
    private Button button_EditorHead;
    [SerializeField]
    private InputField inputField_NickName;
    [SerializeField]
    private Toggle toggle_Boy;
    [SerializeField]
    private Toggle toggle_Girl;
    [SerializeField]
    private Text text_BornTime;
    [SerializeField]
    private Button button_Editor;
    [SerializeField]
    private Button button_Keep;
    [SerializeField]
    private Button button_ClickTime;
    [SerializeField]
    private GameObject go_BornTime;

    [DllImport("__Internal", EntryPoint = "IOS_OpenCamera")]
    static extern void IOS_OpenCamera();
    [DllImport("__Internal", EntryPoint = "IOS_OpenAlbum")]
    static extern void IOS_OpenAlbum();

    public override void Start()
    {
        base.Start();
        Messenger.AddListener<string>(Events.HomeEvent.GetPhotoSuccess, GetPhotoSuccess);

        button_Editor.onClick.AddListener(() => EventEditor(true));
        button_Keep.onClick.AddListener(EventSure);
        button_ClickTime.onClick.AddListener(EventSetTime);
        button_EditorHead.onClick.AddListener(OnButtonEditorHeadImageClick);
        // Editing is enabled at start, and the fields are filled from the current child info
        // before Display is first called.
        EventEditor(true);
        SetMessage(UserModel.Instance.UserChildInfo);
    }
    void GetPhotoSuccess(string message)
    {
        LogModel.Log("GetPhotoSuccess");
        StartCoroutine(LoadImage(message));
    }

    /// <summary>
    /// Loads the fixed file image.png under persistentDataPath as local data through WwwLoad. The
    /// coroutine only starts the load and ends at once; OnLoadEnd receives the result.
    /// </summary>
    IEnumerator LoadImage(string message)
    {
        string path = string.Empty;
        WwwImage wwwImage = new WwwImage();
        path = Application.persistentDataPath + "/image.png";
        wwwImage.LocalData = true;

        LogModel.Log(" GetPhotoSuccess path1" + path);
        wwwImage.SourceUrl = path;
        WwwLoad.LoadImage(wwwImage, null, OnLoadEnd);
        yield break;
    }
    private void OnLoadEnd(WwwObject arg0)
    {
        LogModel.Log("OnLoadEnd path" + arg0.SourceUrl);
        LogModel.Log("OnLoadEnd NoneError:" + arg0.LoadError);
        if (arg0.NoneError)
        {
            LogModel.Log("OnLoadEnd NoneError");
            // The cast relies on the object passed back being the WwwImage created in LoadImage.
            WwwImage Image = (WwwImage)arg0;
            image_Header.texture = (Texture)Image.ImageContent;
        }
    }
    public override void Display(bool state)
    {
        base.Display(state);
        if (state)
        {
            SetMessage(UserModel.Instance.UserChildInfo);
            // The birthday picker is hidden each time the page opens; EventSetTime shows it again.
            go_BornTime.SetActive(false);
        }
    }
    void EventEditor(bool bUse)
    {
        // Only the components' enabled flags change, so the current values stay on screen but the
        // user can't change them while bUse is false.
        inputField_NickName.enabled = bUse;
        toggle_Boy.enabled = bUse;
        toggle_Girl.enabled = bUse;
    }
    void EventSure()
    {
        RequestSetGetChildInfo();
    }
    void EventSetTime()
    {
        go_BornTime.SetActive(true);
    }

    private void OnButtonEditorHeadImageClick()
    {
        LogModel.Log("OpenPhoneAlbum");
        PhotoSdk.Instance.OpenPhoto();
    }
    public void SetMessage(UserChildInfo userChildInfo)
    {
        inputField_NickName.text = userChildInfo.NickName;
        image_Header.texture = UserModel.Instance.HeadTexture;
        // Sex "0" turns on the boy toggle, and any other value, including null or empty, turns on
        // the girl toggle. RequestSetGetChildInfo writes the same codes back.
        if (userChildInfo.Sex == "0")
        {
            toggle_Boy.isOn = true;
        }
        else
        {
            toggle_Girl.isOn = true;
        }
        // An empty birthday leaves the existing text unchanged.
        if (!string.IsNullOrEmpty(userChildInfo.Birthday))
        {
            text_BornTime.text = userChildInfo.Birthday;
        }
    }
    private void RequestSetGetChildInfo()
    {
        WWWForm form = new WWWForm();
        // Unity's object truth test is false for missing or destroyed components, and in that case
        // nothing is sent.
        if (inputField_NickName && text_BornTime)
        {
            form.AddField("nickName", inputField_NickName.text);
            form.AddField("birthday", text_BornTime.text);
        }
        else
        {
            return;
        }
        Texture2D t = null;
        // The header texture must be a Texture2D that EncodeToPNG can read. The upload file name
        // is the login user's Id followed by .png.
        t = (Texture2D)image_Header.texture;

        byte[] bytes = t.EncodeToPNG();
        form.AddBinaryData("headPortrait", bytes, UserModel.Instance.LoginUserInfo.Id + ".png");
        string sex;
        if (toggle_Boy.isOn)
        {
            sex = "0";
        }
        else
        {
            sex = "1";
        }
        form.AddField("sex", sex);
        WwwRequest.SourceUrl = WebPath.SetChildrenInfo();
        WwwUpload.Post(WwwRequest, form, null, OnHandleSetChildInfo);
    }
    private void OnHandleSetChildInfo(WwwObject arg0)
    {
        if (WwwRequest.NoneError)
        {
            Debug.Log(WwwRequest.TextContent);
            DefaultAnalysis defaultAnalysis = JsonAnalysis.FromJson<DefaultAnalysis>(WwwRequest.TextContent);
            if (defaultAnalysis != null && defaultAnalysis.Success())
            {
                // The refresh request reuses WwwRequest after this reply has been read, and
                // UserModel's head texture becomes the image that was just uploaded.
                RequestGetChildInfo();
                UserModel.Instance.HeadTexture = (Texture2D)image_Header.texture;
                MessageBox.DisplaySimpleMessage("保存成功", 1.5f);
            }
            else
            {
                MessageBox.DisplaySimpleMessage("保存失败", 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }

    private void RequestGetChildInfo()
    {
        WWWForm form = new WWWForm();
        WwwRequest.SourceUrl = WebPath.GetChildrenInfo();
        WwwUpload.Post(WwwRequest, form, null, OnHandleGetChildInfo);
    }
    private void OnHandleGetChildInfo(WwwObject arg0)
    {
        if (WwwRequest.NoneError)
        {
            // Removing every bracket turns a one-element JSON array reply into a single object for
            // GetChildrenInfoAnalysis; brackets inside string values are removed as well.
            WwwRequest.TextContent = WwwRequest.TextContent.Replace("[", string.Empty);
            WwwRequest.TextContent = WwwRequest.TextContent.Replace("]", string.Empty);
            GetChildrenInfoAnalysis defaultAnalysis = JsonAnalysis.FromJson<GetChildrenInfoAnalysis>(WwwRequest.TextContent);
            if (defaultAnalysis != null && defaultAnalysis.Success() && defaultAnalysis.Data != null)
            {
                UserModel.Instance.UserChildInfo = defaultAnalysis.Data;
            }
            else if (defaultAnalysis != null)
            {
                // A reply that parses but fails shows the server's message; a reply that doesn't
                // parse shows nothing.
                MessageBox.DisplaySimpleMessage(defaultAnalysis.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }
}

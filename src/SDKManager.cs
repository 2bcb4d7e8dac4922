/*
 * Wraps ShareSDK for third-party login and sharing behind a single static instance. Awake records
 * the instance and points the child ShareSDK component's auth, user-info and share callbacks at
 * this class. Login runs SdkLogin, then OnAuthResultHandler, which on success requests user info.
 * OnGetUserInfoResultHandler then parses WeChat or QQ data into the nested info classes and hands
 * the id, nickname, sex code and head URL to LoginPage. The share methods build ShareContent from
 * fixed text, links or a saved JPG and send it, and a successful share broadcasts ShareSuccess.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using cn.sharesdk.unity3d;
using LitJson;

public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// When false, Awake never fetches the ShareSDK component and ssdk stays null; only
    /// GetIsAuthorized guards against that.
    /// </summary>
    public static bool IsUseShareSDK = true;
    public static bool IsUseVoiceChatSDK = true;
    public ShareState shareState;
    /// <summary>
    /// Set by the first Awake. A later SDKManager logs an error and is not stored, though it still
    /// hooks its own ShareSDK callbacks.
    /// </summary>
    static SDKManager m_instance;
    private ShareSDK ssdk;                     //分享的sdk

    public wxUserInofo wxinfo;
    public SDKManager.qqUserInofo qqinfo;
    public SDKManager.qqIOSUserInofo qqIOSinfo;
    private float fTime;
    private string wxShareImagePath;

    public string WeiXinUrl = string.Empty;
    WwwText wechatWt = new WwwText();
    WwwImage headImage = new WwwImage();
    /// <summary>下载微信分享图片url路径</summary>
    WwwText shareIamgeWT = new WwwText();

    #region 客户端分享游戏设置路径
    /// <summary>手机分享游戏的路径</summary>
    public string ShareUrl = "http://fir.im/samplegame";

    #endregion
    public static SDKManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    void Awake()
    {
        if (m_instance != null)
        {
            Debug.LogError("There is more than one SDKManager");
        }
        else
        {
            m_instance = this;
        }
        if (IsUseShareSDK)
        {
            // GetComponentInChildren also searches this object itself; if no component is found,
            // the handler assignments below throw.
            ssdk = GetComponentInChildren<ShareSDK>();
            ssdk.authHandler = OnAuthResultHandler;
            ssdk.showUserHandler = OnGetUserInfoResultHandler;
            ssdk.shareHandler = OnShareResultHandler;

        }

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region Login
    public void SdkLogin(PlatformType platform)
    {
        LogModel.Log(" 开始授权 ");
        // The outcome arrives later through authHandler, which is OnAuthResultHandler.
        ssdk.Authorize(platform);
    }

    public bool GetIsAuthorized()
    {
        // Only WeChat authorization is checked, and a null ssdk yields false.
        if (ssdk != null && ssdk.IsAuthorized(PlatformType.WeChat))
        {
            return true;
        }
        return false;
    }

    public void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // Logged before the state is inspected, so it also appears for failed or cancelled
        // attempts.
        LogModel.Log(" 授权成功 ");
        if (state == ResponseState.Success)
        {
            // Success chains straight into the user-info request, whose reply reaches
            // OnGetUserInfoResultHandler through showUserHandler.
            ssdk.GetUserInfo(type);
        }
        else if (state == ResponseState.Fail)
        {
            LogModel.Log("回调失败fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
        }
    }
    public void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {

            LogModel.Log("回调成功" );           
            string userinfo = string.Empty;

            if (type == PlatformType.WeChat)
            {
                // For WeChat, the callback's own result table is encoded back to JSON and parsed
                // by wxUserInofo, which already maps sex to a small code.
                userinfo = MiniJSON.jsonEncode(result);
              
                wxinfo = new wxUserInofo(userinfo);

                LoginPage.Instance.WeiXinOrQQLogon(wxinfo.openid, wxinfo.nickname, wxinfo.sex, wxinfo.headimgurl);

            }
            else if (type == PlatformType.QQ)
            {
                // For QQ the callback result is not used; the stored QQ auth info is encoded and
                // parsed instead.
                userinfo = MiniJSON.jsonEncode(ssdk.GetAuthInfo(PlatformType.QQ));

                qqinfo = new qqUserInofo(userinfo);
                LogModel.Log("用户id:" + qqinfo.userid + ";名称: " + qqinfo.nickname + " ;图片地址:" + qqinfo.headimgurl);

                int sex = 0;
                // The raw gender string "m" maps to 0 and any other value, including null, maps to
                // 1. These are the same codes wxUserInofo produces from WeChat's raw 1 and 2.
                if (qqinfo.sex == "m")
                {
                    sex = 0;
                }
                else
                {
                    sex = 1;
                }
                LoginPage.Instance.WeiXinOrQQLogon(qqinfo.userid, qqinfo.nickname, sex, qqinfo.headimgurl);

            }
        }
        else if (state == ResponseState.Fail)
        {
            LogModel.Log("获取用户信息回调fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
        }
    }

    public void OnHandleSaveHeaderUrl()
    {
        // Returns at once when no WeChat login has filled wxinfo.
        if (wxinfo == null)
        {
            return;
        }
    }
    void OnSetUserHeadImageUrl(WwwObject arg)
    {
        if (wechatWt.NoneError)
        {
        }
    }
    #endregion

    #region 分享
    //分享 内容
    public void SdkShareContentImage(PlatformType platform, string imageUrl = "")
    {
        ShareContent content = new ShareContent();
        content.SetText("快来加入游戏吧！");
        content.SetTitle("星河游戏");
        string url = "http://203.0.113.10:8080/mahjongconfig/weixinshare.jpg";
        // The default parameter is an empty string, so omitting imageUrl keeps the fixed URL.
        // Passing null is not equal to string.Empty and sets the URL to null.
        if (imageUrl != string.Empty)
        {
            url = imageUrl;
        }
        Debug.Log(url);
        content.SetImageUrl(url);
        content.SetShareType(2);
        ssdk.ShareContent(platform, content);
    }

    /// <summary>通过截图分享图片</summary>
    /// <param name="platform"></param>
    public void SdkShareContent(PlatformType platform)
    {
        StartCoroutine(SendShareScreenshot(platform));
    }

    IEnumerator SendShareScreenshot(PlatformType platform)
    {
        // A fixed file name means every call overwrites the previous screenshot before it is
        // shared.
        string imagePath = Application.persistentDataPath + "/screenshot.jpg"; //设置保存路径

        // Sized to the full screen with no mipmaps, matching the rectangle read below.
        Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false, false);  //新建一个Texture2D对象
        screenShot.anisoLevel = 1;
        screenShot.filterMode = FilterMode.Bilinear;

        // ReadPixels copies from the active render target, so the coroutine waits until the frame
        // has finished rendering before reading.
        yield return new WaitForEndOfFrame();
        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        yield return new WaitForEndOfFrame();
        screenShot.Apply();

        byte[] bytes = screenShot.EncodeToJPG();

        File.WriteAllBytes(imagePath, bytes); // 保存截屏到指定路径

        //分享图片
        ShareContent content = new ShareContent();

        content.SetImagePath(imagePath); //分享的图片路径  

        content.SetShareType(2);

        // The share result is delivered to OnShareResultHandler through shareHandler.
        ssdk.ShareContent(platform, content);
    }

    /// <summary>分享截图</summary>
    /// <param name="tex"></param>
    public void SdkShareImage(PlatformType platform, Texture2D tex)
    {

        // A null texture is logged, and nothing is written or shared.
        if (tex == null)
        {
            Debug.Log("分享图片不存在");
            return;
        }
        string imagePath = Application.persistentDataPath + "/CaptionShare.jpg"; //设置保存路径

        // EncodeToJPG requires a texture whose pixels are readable from script.
        byte[] bytes = tex.EncodeToJPG();

        // Uses its own fixed file name, separate from the screenshot coroutine's, and overwrites
        // it on each call.
        File.WriteAllBytes(imagePath, bytes); // 保存截屏到指定路径

        ShareContent content = new ShareContent();
        content.SetText("快来加入游戏吧！");
        content.SetTitle("星河游戏");
        content.SetImagePath(imagePath);//分享的图片路径  
        content.SetShareType(2);

        ssdk.ShareContent(platform, content);
    }

    public void SdkShareContentToFriend(PlatformType platform)
    {
        Debug.Log("开始分享");
        ShareContent content = new ShareContent();
        // Moments and WeChat differ only in the title. Any other platform gets no title or text,
        // only the link fields set below.
        if (platform == PlatformType.WeChatMoments)
        {
            content.SetTitle("星河游戏");
            content.SetText("快来加入游戏吧！" + ShareUrl);
        }
        else if (platform == PlatformType.WeChat)
        {
            content.SetTitle("");
            content.SetText("快来加入游戏吧！" + ShareUrl);
        }
        content.SetUrl(ShareUrl);
        content.SetTitleUrl(ShareUrl);
        content.SetShareType(4);

        ssdk.ShareContent(platform, content);
    }

    public void WXShare(PlatformType platformType, string gameName, string gameText)
    {
        ShareContent content = new ShareContent();
        // The text joins name and text with a comma and puts the link on its own line, so "A" and
        // "B" give "A,B" followed by the link.
        content.SetText(gameName + "," + gameText + "\nhttps://game.example/share");
        content.SetUrl("https://game.example/share");
        content.SetTitleUrl("https://game.example/share");
        content.SetShareType(4);

        ssdk.ShareContent(platformType, content);
    }

    void GetWXShareImage()
    {
    }

    //获取图片回调
    void HandleGetShareImage(WwwObject wo)
    {
        // The response body itself is stored as the image path; on failure the previous path is
        // kept.
        if (shareIamgeWT.NoneError)
        {

            wxShareImagePath = shareIamgeWT.TextContent;
        }
        else
        {
            LogModel.Log("微信分享图片获取失败");
        }
    }

    void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // Only success broadcasts ShareSuccess; failure and cancel are just logged.
        if (state == ResponseState.Success)
        {
            Messenger.Broadcast(Events.HomeEvent.ShareSuccess);
            Debug.Log("share successfully - share result :");
            Debug.Log(MiniJSON.jsonEncode(result));
            LogModel.Log("微信分享成功");
        }
        else if (state == ResponseState.Fail)
        {
            Debug.Log("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            Debug.Log("cancel !");
        }
    }
    #endregion


    /// <summary>
    /// 专门用于账号绑定的wx账号信息
    /// </summary> 
    public class wxUserInofo
    {
        public string openid;
        public string nickname;
        public byte sex;
        public string province;
        public string city;
        public string country;
        public string headimgurl;
        public string privilege1;
        public string privilege2;
        public string unionid;
        public Texture2D texturehead;
        /// <summary>微信只给用户信息 需要自己进行解析</summary>
        /// <param name="strjson"></param>
        public wxUserInofo(string strjson)
        {
            strjson = uncode(strjson);
            try
            {
                Debug.LogError("---wxUserInfo:" + strjson);
                JSONObject jsonObject = new JSONObject(strjson);

                openid = jsonObject["openid"].str;
                nickname = jsonObject["nickname"].str;

                if (nickname == string.Empty && jsonObject["nickname"].str != string.Empty)
                {
                    nickname = jsonObject["nickname"].str;
                }
                if (nickname == string.Empty)
                {
                    // An empty nickname falls back to the openid: a nickname of "" with openid
                    // "abc" gives "abc".
                    nickname = openid;
                }

                Debug.Log("wechat nick name:" + nickname);


                // The raw value is truncated to a byte and remapped: 0 becomes 2, 1 becomes 0, and
                // any other value, such as 2, becomes 1.
                sex = (byte)jsonObject["sex"].i;
                if (sex == 0)
                {
                    sex = 2;
                }
                else if (sex == 1)
                {
                    sex = 0;
                }
                else
                {
                    sex = 1;
                }
                province = jsonObject["province"].str;
                city = jsonObject["city"].str;
                country = jsonObject["country"].str;
                headimgurl = jsonObject["headimgurl"].str;
                unionid = jsonObject["unionid"].str;
            }
            catch (Exception ex)
            {
                // Any exception while parsing is logged and swallowed. Fields assigned before it
                // keep their values, and the rest stay at their defaults.
                Debug.LogException(ex);

                Debug.LogError("wxUserInofo parse err:" + ex.Message);
            }
        }

        public String uncode(String str)
        {
            String dist = string.Empty;
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(?i)\\[uU]([0-9a-f]{4})");
            dist = reg.Replace(str, delegate (System.Text.RegularExpressions.Match m1)
            {
                return ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString();
            });
            return dist;
        }
    }

    public class qqUserInofo
    {
        public string userid;
        public string nickname;
        public string sex;     
        public string headimgurl;

        public qqUserInofo(string strjson)
        {
            strjson = uncode(strjson);
            try
            {
                JSONObject jsonObject = new JSONObject(strjson);
                // QQ info uses the keys userID, userName, userGender and userIcon. Sex stays the
                // raw string and is mapped by the caller.
                userid = jsonObject["userID"].str;
                nickname = jsonObject["userName"].str;
                if (nickname == string.Empty && jsonObject["userName"].str != string.Empty)
                {
                    nickname = jsonObject["userName"].str;
                }
                if (nickname == string.Empty)
                {
                    nickname = string.Empty;
                }

                Debug.Log("QQ nick name:" + nickname);



                sex = jsonObject["userGender"].str;       
                headimgurl = jsonObject["userIcon"].str;              
            }
            catch (Exception ex)
            {
                // As in the WeChat parser, a parse error is logged and leaves unassigned fields at
                // their defaults.
                Debug.LogException(ex);
                LogModel.Log("qqUserInofo parse err:" + ex.Message);

            }
        }
        public String uncode(String str)
        {
            String dist = string.Empty;
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(?i)\\[uU]([0-9a-f]{4})");
            dist = reg.Replace(str, delegate (System.Text.RegularExpressions.Match m1)
            {
                return ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString();
            });
            return dist;
        }
    }
    //ios平台获取qq信息
    public class qqIOSUserInofo
    {
        public string userid;
        public string nickname;
        public string sex;
        public string headimgurl;

        public qqIOSUserInofo(string strjson)
        {
            strjson = uncode(strjson);

            try
            {
                JSONObject jsonObject = new JSONObject(strjson);


                nickname = jsonObject["nickname"].str;
                if (nickname == string.Empty && jsonObject["nickname"].str != string.Empty)
                {
                    nickname = jsonObject["nickname"].str;
                }
                if (nickname == string.Empty)
                {
                    nickname = string.Empty;
                }

                sex = jsonObject["gender"].str;
                headimgurl = jsonObject["figureurl_qq_1"].str;

                // The user id comes from openid inside the nested credential object, while name,
                // gender and icon come from top-level keys.
                JSONObject credential = jsonObject["credential"];
                userid = credential["openid"].str;

            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                LogModel.Log("qqIOSUserInofo parse err:" + ex.Message);

            }
        }
        public String uncode(String str)
        {
            String dist = string.Empty;
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(?i)\\[uU]([0-9a-f]{4})");
            dist = reg.Replace(str, delegate (System.Text.RegularExpressions.Match m1)
            {
                return ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString();
            });
            return dist;
        }
    }
}

/*
 * Drives the home hall screen. Start wires the buttons and the two login messages to handlers,
 * then hands control to the parent, training or logon page when shared singleton state asks for
 * it. OnEnable, the login callbacks and the resume check keep the head image and the default login
 * panel in step with UserModel.Instance.LoginUserInfo. When no user is known, the page replays the
 * last login saved in PlayerPrefs through LoginPage.Instance, and a failed token check on resume
 * falls back to the same replay. Update ticks the parent countdown and shows the tutorial object
 * in a short window after start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System;
using DG.Tweening;

public class HomePage : Page
{
    #region Variable
    [SerializeField]
    Text text_BanBenTip;
    [SerializeField]
    Button Button_Head;

    [SerializeField]
    Text text_UserName;

    [SerializeField]
    RawImage rawImage_Userhead;

    [SerializeField]
    Button Button_JiaoXue;

    [SerializeField]
    Button Button_JiaZhuang;

    [SerializeField]
    Button Button_PaiHang;

    [SerializeField]
    Button Button_Shop;

    [SerializeField]
    Button Button_Service;

    [SerializeField]
    Button Button_CeShi;

    [SerializeField]
    Button Button_XunLian;

    [SerializeField]
    Button Button_DefaultPlane;

    GameObject mObjectRank;
    GameObject mObjectJiaoXue;
    [SerializeField]
    GameObject objTipPlane;
    [SerializeField]
    ServicePage serverPage;

    [SerializeField]
    RawImage userImage;

    /// <summary>
    /// Shared request object for the token check. OnHandleGetByToken reads the reply from this
    /// field, not from its callback argument, so it must not be reused for another request while a
    /// check is in flight.
    /// </summary>
    WwwText wt = new WwwText();

    [SerializeField]
    GameObject go_Tutorial;
    /// <summary>
    /// Seconds added up by UpdateTutorial since the page began updating. Only the window between
    /// 1.25 and 2 seconds acts on it.
    /// </summary>
    float t = 0f;

    #endregion
    #region Main
    public override void Start()
    {
        base.Start();

        Button_Head.onClick.AddListener(OnClickHead);
        Button_JiaoXue.onClick.AddListener(OnClickJiaoXue);
        Button_JiaZhuang.onClick.AddListener(OnClickJiaZhang);
        Button_PaiHang.onClick.AddListener(OnClickRank);
        Button_Shop.onClick.AddListener(OnClickShop);
        Button_Service.onClick.AddListener(OnClickService);
        Button_CeShi.onClick.AddListener(OnClickCeShi);

        Button_XunLian.onClick.AddListener(OnClickXuLian);

        Button_DefaultPlane.onClick.AddListener(OnClickDeafultPlane);

        Messenger.AddListener(Events.HomeEvent.CloseLoginPage, CloseLoginPage);
        Messenger.AddListener(Events.HomeEvent.LoginSuccess, LoginSuccess);

        // The order-class tip's button goes to the same handler as the parent button, so the tip
        // that OnClickJiaoXue shows leads to the parent centre.
        ExtendTools.GetChildComponent<Button>(objTipPlane.transform, "ButtonOrderClass").onClick.AddListener(OnClickJiaZhang);

        // These redirects are checked in order and are not exclusive. Each true check hides this
        // page and opens another page, so when several hold, the training page and then the logon
        // page are opened after the earlier ones.
        if (ParentOperateData.Instance.CurrentOpeType != ParentOperateType.Normal)
        {
            Display(false);
            PageManagement.DisplayPage(PageIdentify.ParentCenter, true, this);
        }

        //倒计时暂停驾校
        if (ParentOperateData.Instance.BCountTimeCount)
        {
            // UnlockTime is parsed as an integer and multiplied by 60, so "5" gives 300, which is
            // passed on as text. A non-numeric value makes int.Parse throw.
            int time = int.Parse(UserModel.Instance.UserAntiAddictionInfo.UnlockTime) * 60;
            string s = time.ToString();
            CountDownPage.Instance.DisPlayText(s);
        }

        if (StageLoader.StageLoaderData.TrainingMode == (int)EntranceType.Train)
        {
            Display(false);
            PageManagement.DisplayPage(PageIdentify.TrainCenter, true, this);
        }

        if (HallLogicData.Instance.IsEnterLogin)
        {
            Display(false);
            PageManagement.DisplayPage(PageIdentify.Logon, true, this);
        }

        // The version label shows only when the web root path contains the test-site host literal.
        // In every other case it is hidden.
        if (WebPath.DefaultPath.Contains("203.0.113.10"))//测试站
        {
            if (text_BanBenTip)
            {
                text_BanBenTip.gameObject.SetActive(true);
                text_BanBenTip.text = "测试版本:" + WebPath.AppLocalVersion;
            }
        }
        else
        {
            if (text_BanBenTip)
                text_BanBenTip.gameObject.SetActive(false);
        }
    }

    public override void Display(bool state, Page fromPage = null)
    {
        base.Display(state, fromPage);

        if (state)
        {
        }
    }

    /// <summary>
    /// Runs each time this object is activated. It refreshes the head image and the login panel,
    /// and hides the tip plane with its normal tip selected.
    /// </summary>
    private void OnEnable()
    {
        UpdateUserInfo();
        UpdateHallUI();
        ShowTipInfo(HomeTipType.NormolTip, false);
    }

    #endregion



    #region Custom  Function
    /// <summary>
    /// Clears the flag that makes Start open the logon page, refreshes the head image and shows the
    /// default panel again, so login can still be reached from it.
    /// </summary>
    void CloseLoginPage()
    {
        Debug.Log("CloseLoginPage");
        HallLogicData.Instance.IsEnterLogin = false;
        UpdateUserInfo();
        Button_DefaultPlane.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlike CloseLoginPage, this also runs UpdateHallUI, which hides the default panel once an
    /// account or id is set.
    /// </summary>
    void LoginSuccess()
    {
        Debug.Log("LoginSuccess");

        HallLogicData.Instance.IsEnterLogin = false;
        UpdateUserInfo();
        UpdateHallUI();
    }

    /// <summary>
    /// On pause, stores the realtime timestamp and the reachability value (as an int) in
    /// PlayerPrefs. On resume, a token check runs only when a user id is already known.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Debug.Log("游戏暂停 一切停止");
            PlayerPrefs.SetFloat("PauseTime", Time.realtimeSinceStartup);
            PlayerPrefs.SetInt("NetWork", (int)Application.internetReachability);
        }
        else
        {
            Debug.Log("游戏开始  万物生机");
            if (!string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.Id))
            {
                CheckTokenIsvalid();
            }
        }
    }

    void CheckTokenIsvalid()
    {
        // wt is shared, so it is disposed and re-pointed at the token URL before each check.
        wt.Dispose();
        WWWForm form = new WWWForm();
        wt.SourceUrl = WebPath.GetByToken();
        // The form is empty. The reply is handled by OnHandleGetByToken, which reads it from wt.
        WwwUpload.Post(wt, form, null, OnHandleGetByToken);
    }

    void OnHandleGetByToken(WwwObject wo)
    {
        // A transport error, or a reply that is null or fails Success(), falls back to AutoLogin
        // with the saved credentials.
        if (wt.NoneError)
        {
            AccountInfoAnalysis data = JsonAnalysis.FromJson<AccountInfoAnalysis>(wt.TextContent);

            if (data != null && data.Success())
            {
                UserModel.Instance.LoginUserInfo.Account = data.Data.Account;
                UserModel.Instance.LoginUserInfo.Id = data.Data.Id;
                UserModel.Instance.LoginUserInfo.Name = data.Data.NickName;
                UserModel.Instance.LoginUserInfo.MobileNumber = data.Data.MobileNumber;
                UserModel.Instance.LoginUserInfo.AccountState = data.Data.AccountState;
                UserModel.Instance.LoginUserInfo.AccountStateText = data.Data.AccountStateText;
                UserModel.Instance.LoginUserInfo.RegisterTime = data.Data.RegisterTime;
                // An empty Sex defaults to Girl. Otherwise the value must be an integer string or
                // int.Parse throws.
                if (string.IsNullOrEmpty(data.Data.Sex))
                {
                    UserModel.Instance.LoginUserInfo.Sex = (int)SexEnum.Girl;
                }
                else
                {
                    UserModel.Instance.LoginUserInfo.Sex = int.Parse(data.Data.Sex);
                }
                UserModel.Instance.LoginUserInfo.SexText = data.Data.SexText;

                UserModel.Instance.LoginUserInfo.VipRemainingDate = data.Data.VipRemainingDate;
            }
            else
            {
                AutoLogin();
            }
        }
        else
        {
            AutoLogin();
        }
    }

    private void AutoLogin()
    {
        // LoginType is 0 when it was never saved, and a value matching neither branch does
        // nothing. Both branches also need LoginPage.Instance, so no login is attempted while that
        // page is absent.
        int num = PlayerPrefs.GetInt("LoginType", 0);
        if (num == (int)LoginType.AccountLogin)
        {
            string mobileNumber = PlayerPrefs.GetString("mobileNumber");
            string password = PlayerPrefs.GetString("password");
            if (LoginPage.Instance != null)
            {
                LoginPage.Instance.OnAccountLogin(mobileNumber, password);
            }
        }
        else if (num == (int)LoginType.WeiXinOrQQLogin)
        {
            string account = PlayerPrefs.GetString("Account");
            string nickName = PlayerPrefs.GetString("NickName");
            string currentHeadPortraitUrl = PlayerPrefs.GetString("HeadUrl");
            int currentSex = PlayerPrefs.GetInt("Sex");
            if (LoginPage.Instance != null)
            {
                LoginPage.Instance.WeiXinOrQQLogon(account, nickName, currentSex, currentHeadPortraitUrl);
            }
        }
    }

    /// <summary>
    /// Picks the head image in priority order: no user id clears it; a cached UserModel.HeadTexture
    /// is reused; an empty portrait URL with a known Sex takes a default texture; anything else
    /// queues a download.
    /// </summary>
    void UpdateUserInfo()
    {
        //未登录使用默认头像
        if (string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.Id))
        {
            rawImage_Userhead.texture = null;
            return;
        }

        if (text_UserName && rawImage_Userhead)
        {
            LogModel.Log("UpdateUserInfo SourceUrl:" + UserModel.Instance.UserChildInfo.HeadPortrait);

            if (UserModel.Instance.HeadTexture != null)
            {
                rawImage_Userhead.texture = UserModel.Instance.HeadTexture;
            }
            else if (string.IsNullOrEmpty(UserModel.Instance.UserChildInfo.HeadPortrait) && !string.IsNullOrEmpty(UserModel.Instance.UserChildInfo.Sex))//头像为空 性别不为空
            {
                // Sex is parsed as an index into HeadTex, so "1" picks HeadTex[1]. The texture is
                // cached in UserModel so the next call takes the first branch.
                rawImage_Userhead.texture = HallLogicData.Instance.HeadTex[int.Parse(UserModel.Instance.UserChildInfo.Sex)];
                UserModel.Instance.HeadTexture = HallLogicData.Instance.HeadTex[int.Parse(UserModel.Instance.UserChildInfo.Sex)];
            }
            else
            {
                // The queued download reports back through OnLoading and OnLoadEnd.
                WwwImage wi = new WwwImage();

                if (wi.ImageContent == null)
                {
                    wi.SourceUrl = UserModel.Instance.UserChildInfo.HeadPortrait;
                    wi.LocalData = false;
                    WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wi, null, OnLoading, OnLoadEnd);
                }
                else
                {
                    OnLoadEnd(wi);
                }
            }
        }
    }

    void OnLoading(float arg0)
    {

    }

    /// <summary>
    /// A downloaded image is cached and shown. With no image or a failed load, the Sex-based
    /// default is used, or the head is cleared when Sex is empty.
    /// </summary>
    void OnLoadEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            WwwImage wi = (WwwImage)arg0;
            if (wi.ImageContent != null)
            {
                if (rawImage_Userhead)
                {
                    UserModel.Instance.HeadTexture = wi.ImageContent;
                    rawImage_Userhead.texture = wi.ImageContent;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(UserModel.Instance.UserChildInfo.Sex))
                {
                    rawImage_Userhead.texture = HallLogicData.Instance.HeadTex[int.Parse(UserModel.Instance.UserChildInfo.Sex)];
                    UserModel.Instance.HeadTexture = HallLogicData.Instance.HeadTex[int.Parse(UserModel.Instance.UserChildInfo.Sex)];
                }
                else
                {
                    rawImage_Userhead.texture = null;
                }
            }
        }
        else
        {
            if (!string.IsNullOrEmpty(UserModel.Instance.UserChildInfo.Sex))
            {
                rawImage_Userhead.texture = HallLogicData.Instance.HeadTex[int.Parse(UserModel.Instance.UserChildInfo.Sex)];
                UserModel.Instance.HeadTexture = HallLogicData.Instance.HeadTex[int.Parse(UserModel.Instance.UserChildInfo.Sex)];
            }
            else
            {
                rawImage_Userhead.texture = null;
            }
        }
    }
    
    /// <summary>
    /// With neither account nor id set, the default panel is shown and the saved login is replayed.
    /// Otherwise the panel is hidden.
    /// </summary>
    void UpdateHallUI()
    {
        //默认页面

        if (string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.Account) && string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.Id))
        {
            Button_DefaultPlane.gameObject.SetActive(true);

            // While IsLogOff is set, no saved login is replayed, so the panel stays up until the
            // user logs in from it.
            if (!HallLogicData.Instance.IsLogOff)
            {
                AutoLogin();
            }
        }
        else
        {
            Button_DefaultPlane.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The parent countdown only ticks while its flag is set. The tutorial check runs every frame.
    /// </summary>
    void Update()
    {
        if (ParentOperateData.Instance.BCountTimeCount)
        {
            ParentOperateData.Instance.UpDate();
        }

        UpdateTutorial();
    }

    /// <summary>
    /// All four tips are hidden first, so only the one matching tipType ends up on. visiable then
    /// shows or hides the whole plane, so a false call leaves the chosen tip selected inside the
    /// hidden plane.
    /// </summary>
    void ShowTipInfo(HomeTipType tipType, bool visiable)
    {
        ExtendTools.GetChild(objTipPlane, "TipNormol").gameObject.SetActive(false);
        ExtendTools.GetChild(objTipPlane, "TipPage").gameObject.SetActive(false);
        ExtendTools.GetChild(objTipPlane, "TipOrder").gameObject.SetActive(false);
        ExtendTools.GetChild(objTipPlane, "TipParentCheck").gameObject.SetActive(false);


        switch (tipType)
        {
            case HomeTipType.NormolTip:
                ExtendTools.GetChild(objTipPlane, "TipNormol").gameObject.SetActive(true);
                break;
            case HomeTipType.IPadTip:
                ExtendTools.GetChild(objTipPlane, "TipPage").gameObject.SetActive(true);
                break;
            case HomeTipType.OrderClassTip:
                ExtendTools.GetChild(objTipPlane, "TipOrder").gameObject.SetActive(true);
                break;
            case HomeTipType.ParentCheckTip:
                ExtendTools.GetChild(objTipPlane, "TipParentCheck").gameObject.SetActive(true);
                break;
        }
        objTipPlane.SetActive(visiable);
    }
    #endregion

    #region  UI Function
    void OnClickHead()
    {
        AudioManager.Instance.PlayClickAudio(AudioClickType.Click);
        PageManagement.DisplayPage(PageIdentify.UserInfo, true);
    }

    /// <summary>
    /// A user with a class count of zero gets the order-class tip instead of the online-learning
    /// page.
    /// </summary>
    void OnClickJiaoXue()
    {
        AudioManager.Instance.PlayClickAudio(AudioClickType.TeachOnline);

        if (UserModel.Instance.UserClassInfo.ICount == 0)
        {
            ShowTipInfo(HomeTipType.OrderClassTip, true);
        }
        else
        {
            Display(false);
            PageManagement.DisplayPage(PageIdentify.OnLineLearn, true);
        }
    }

    void OnClickJiaZhang()
    {
        CheckPage.surePage = true;
        AudioManager.Instance.PlayClickAudio(AudioClickType.ParentCenter);
        Display(false);
        PageManagement.DisplayPage(PageIdentify.ParentCenter, true, this);
    }


    void OnClickRank()
    {
        AudioManager.Instance.PlayClickAudio(AudioClickType.Click);
        PageManagement.DisplayPage(PageIdentify.Rank, true);
    }

    /// <summary>
    /// The operation type is set before the parent centre opens. Start also reads this value and
    /// redirects when it is not Normal.
    /// </summary>
    void OnClickShop()
    {
        AudioManager.Instance.PlayClickAudio(AudioClickType.Click);
        ParentOperateData.Instance.CurrentOpeType = ParentOperateType.HomeShop;
        Display(false);
        PageManagement.DisplayPage(PageIdentify.ParentCenter, true, this);
    }

    void OnClickService()
    {
        AudioManager.Instance.PlayClickAudio(AudioClickType.Click);
        serverPage.Display(true);
    }

    /// <summary>
    /// Loads the trial-run stage straight away without hiding this page.
    /// </summary>
    void OnClickCeShi()
    {
        AudioManager.Instance.PlayClickAudio(AudioClickType.Test);
        StageLoader.OnClickLoadStage((int)ExamType.TrialRun, null);
    }

    void OnClickXuLian()
    {
        AudioManager.Instance.PlayClickAudio(AudioClickType.TrainCenter);
        Display(false);
        PageManagement.DisplayPage(PageIdentify.TrainCenter, true, this);
    }

    void OnClickDeafultPlane()
    {
        Display(false);
        PageManagement.DisplayPage(PageIdentify.Logon, true);
    }

    #endregion

    #region functionality

    /// <summary>
    /// Instantiates the prefab at path only when go is still null, so repeated calls reuse the
    /// object stored through the ref parameter. The new object is parented under this page with its
    /// position, offsets and size delta all set to zero.
    /// </summary>
    void UGUILoadPrefabs(ref GameObject go, string path)
    {
        if (go)
        {
            return;
        }

        UnityEngine.Object o = (GameObject)Resources.Load(path, typeof(GameObject));
        go = UnityEngine.Object.Instantiate(o) as GameObject;
        go.transform.SetParent(transform);
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        go.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        go.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
    }

    /// <summary>
    /// At 60 fps, t passes 1.25 around the 76th frame. From then until t reaches 2, each frame
    /// shows the tutorial if NickName is null and hides it otherwise. After that the object keeps
    /// its last state.
    /// </summary>
    public void UpdateTutorial()
    {
        t += Time.deltaTime;
        if (t > 1.25 && t < 2)
        {
            if (UserModel.Instance.UserChildInfo.NickName == null)
            {
                go_Tutorial.SetActive(true);
            }
            else
            {
                go_Tutorial.SetActive(false);
            }
        }
    }
    #endregion
}

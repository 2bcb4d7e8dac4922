/*
 * Builds request URLs and local asset file paths by joining strings, and defines the wrappers that
 * server replies are read into. WebPath keeps mutable static base addresses, and each endpoint
 * method joins one base with a fixed route every time it is called, so a base set through its
 * property changes every URL built after that. ResourcesPath does the same for files under one
 * local AssetBundle root, adding a folder and an extension taken from ResourcesTypeName. Replies
 * go into WwwAnalysis subclasses that fix the payload type, paged payloads use PageAnalysis or
 * StagePageAnalysis, and WwwCode sorts returned code strings.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds no instance state: all bases live in static fields shared by the whole process, so a
/// change made by any caller is seen by every later caller.
/// </summary>
public class WebPath
{
    /// <summary>
    /// Main base for the account, hotel, report ranking, goods, member and game stage routes. Some
    /// methods read it through DefaultPath and others read this field directly, and both give the
    /// same value because the setter writes this field.
    /// </summary>
    private static string defaultPath = "http://203.0.113.10:8082";
    /// <summary>
    /// Host and port only, with no scheme in front, unlike the other bases. GetIxnoRoServerIP
    /// appends its route to this value unchanged.
    /// </summary>
    private static string defaultOSSServerPath = "203.0.113.10:8082";
    /// <summary>
    /// Base for the report login and survey text routes, kept separate from the domain base that
    /// the other report routes use.
    /// </summary>
    private static string defaultOtherServerPath = "http://203.0.113.10/admin";
    /// <summary>
    /// Base for the report create, preview, share, order, payment, download and share image routes.
    /// </summary>
    private static string defaultOtherServerDomainPath = "http://www.report-service.example/admin";

    /// <summary>
    /// Starts empty and stays empty until a caller assigns AppLocalVersion. No URL method in this
    /// class reads it.
    /// </summary>
    private static string appLocalVersion = string.Empty;
    /// <summary>
    /// Starts empty. It is only stored and returned, and no route here is built from it.
    /// </summary>
    private static string shareURL = string.Empty;

    /// <summary>
    /// Plain accessor over the OSS base. Assigning it moves GetIxnoRoServerIP and nothing else.
    /// </summary>
    public static string DefaultOSSServerPath
    {
        get
        {
            return WebPath.defaultOSSServerPath;
        }

        set
        {
            WebPath.defaultOSSServerPath = value;
        }
    }

    /// <summary>
    /// Assigning this moves only GetReportToken and GetLBText, not the other report routes.
    /// </summary>
    public static string DefaultOtherServerPath
    {
        get
        {
            return WebPath.defaultOtherServerPath;
        }

        set
        {
            WebPath.defaultOtherServerPath = value;
        }
    }

    /// <summary>
    /// Assigning this moves every report route except the login and survey routes.
    /// </summary>
    public static string DefaultOtherServerDomainPath
    {
        get
        {
            return WebPath.defaultOtherServerDomainPath;
        }

        set
        {
            WebPath.defaultOtherServerDomainPath = value;
        }
    }

    public static string ShareURL
    {
        get
        {
            return WebPath.shareURL;
        }

        set
        {
            WebPath.shareURL = value;
        }
    }

    public static string AppLocalVersion
    {
        get
        {
            return WebPath.appLocalVersion;
        }

        set
        {
            WebPath.appLocalVersion = value;
        }
    }

    /// <summary>
    /// Setting this before requests changes every route built on the main base, because no method
    /// stores its result.
    /// </summary>
    public static string DefaultPath
    {
        get
        {
            return WebPath.defaultPath;
        }

        set
        {
            WebPath.defaultPath = value;
        }
    }

    #region 素材编辑路径
    /// <summary>
    /// Thumbnail upload route on the main base. It is joined at call time like all the others.
    /// </summary>
    public static string UpLoadTexturePath()
    {
        return DefaultPath + "/marry/resource/material/uploadThumbnail";
    }
    #endregion

    #region 账户统一服务器
    //注册
    public static string Register()
    {
        // With DefaultPath set to a base B, this returns B followed by /member/register. No
        // separator is added, so the base is expected to have no trailing slash.
        return WebPath.DefaultPath + "/member/register";
    }

    public static string GetAppregisterargeement()
    {
        return WebPath.DefaultPath + "/appregisterargeement/find";
    }

    //注册发送验证码
    public static string SMSToRegister()
    {
        return WebPath.DefaultPath + "/member/sendVerifyCode";
    }

    /// <summary>
    /// The password reset SMS uses the marry sysUser route. FindBackPassword, further down, uses
    /// the member route, which is a separate endpoint.
    /// </summary>
    public static string SMSToResetPwd()
    {
        return WebPath.DefaultPath + "/marry/sysUser/sendSMSToResetPwd";
    }

    //登录
    public static string Logon()
    {
        return WebPath.DefaultPath + "/member/login";
    }

    /// <summary>
    /// Uses the sysUser route. SetUserLogonPassword later returns the member changePassword route
    /// instead.
    /// </summary>
    public static string changePassword()
    {
        return WebPath.DefaultPath + "/marry/sysUser/changePassword";
    }

    public static string SendChangeMobileSMS()
    {
        return WebPath.DefaultPath + "/marry/sysUser/sendSMSToChangeAccount";
    }

    public static string SendChangeMobile()
    {
        return WebPath.DefaultPath + "/marry/sysUser/changeAccount";
    }

    //获取用户信息
    public static string GetByToken()
    {
        // Fetches member info on the main base. The request is expected to carry the token but
        // that is up to the caller, since this only builds the URL.
        return WebPath.DefaultPath + "/member/info";
    }

    //0.1	MAC地址绑定/marry/sysUser/bindMac
    public static string BindMac()
    {
        return WebPath.DefaultPath + "/marry/sysUser/bindMac";
    }

    //0.2	修改密码/marry/sysUser/resetPassword
    public static string RevisePassword()
    {
        return WebPath.DefaultPath + "/marry/sysUser/resetPassword";
    }

    //修改账户/marry/sysUser/modifyByToken
    public static string LogonAccountModify()
    {
        return WebPath.DefaultPath + "/marry/sysUser/modifyByToken";
    }
    #endregion

    #region 酒店小程序统一服务器
    //添加追加客户信息
    public static string AddCustomerMsg()
    {
        // The hotel routes read the field directly instead of the property. The result is the same
        // string.
        return WebPath.defaultPath + "/marry/hotel/customer/addByToken";
    }

    //追加客户信息分页列表
    public static string ClientPageListRequest()
    {
        return WebPath.defaultPath + "/marry/hotel/customer/pageListByToken";
    }

    //素材资源分页列表
    public static string HotelSourcePageInfo()
    {
        return WebPath.defaultPath + "/marry/hotel/resource/pageListByToken";
    }

    //素材资源类型获取
    public static string HotelSourceClassifyInfo()
    {
        return WebPath.defaultPath + "/marry/hotel/resource/classify/listByToken";
    }

    //获取酒店信息
    public static string HotelGetBySelfInfo()
    {
        return WebPath.defaultPath + "/marry/hotel/getBySelf";
    }

    //订单信息
    public static string GetOrderInfoPath()
    {
        return WebPath.defaultPath + "/marry/hotel/order/pageListByToken";
    }

    //删除订单
    public static string GetDeleteOrderInfoPath()
    {
        return WebPath.defaultPath + "";
    }

    //订单新增
    public static string GetAddOrderInfoPath()
    {
        // Order routes differ only in suffix: pageListByToken lists orders, createByToken adds
        // one, and the three getXToOrder routes fetch related data.
        return WebPath.defaultPath + "/marry/hotel/order/createByToken";
    }
    //获取订单对应的用户信息
    public static string GetClientByOrderIDPath()
    {
        return WebPath.defaultPath + "/marry/hotel/order/getCustomerToOrder";
    }
    //获取订单对应的主题信息
    public static string GetThemeByOrderIDPath()
    {
        return WebPath.defaultPath + "/marry/hotel/order/getThemeToOrder";
    }

    //获取订单对应的素材信息
    public static string GetModelInfoByOrderIDPath()
    {
        return WebPath.defaultPath + "/marry/hotel/order/getMaterialToOrder";
    }

    //数据字典获取所有
    public static string GetDataDict()
    {
        // Dictionary route sits directly under the main base, without the marry prefix.
        return WebPath.defaultPath + "/dataDict/getAll";
    }

    //获取排行榜
    public static string GetRanking()
    {
        // The three ranking routes share the /report prefix on the main base, not the report
        // server bases.
        return WebPath.defaultPath + "/report/getHomePageRanking";
    }
    //获取排行
    public static string GetTargetRanking()
    {
        return WebPath.defaultPath + "/report/getTargetRanking";
    }
    //获取个人排行
    public static string MineRanking()
    {
        return WebPath.defaultPath + "/report/mineRanking";
    }
    #endregion

    #region 公司信息
    //获取公司信息
    public static string GetCompanyInfo()
    {
        return WebPath.defaultPath + "/company/getInfo";
    }
    #endregion

    #region 报告统一服务器
    //请求创建报告
    public static string GetCreateReport()
    {
        // A domain base of D gives D/eva/create. Only the domain base is involved.
        return WebPath.defaultOtherServerDomainPath + "/eva/create";

    }
  
    //查询报告
    public static string GetCheckReport()
    {
        return WebPath.defaultOtherServerDomainPath + "/eva/get_preview_info";
    }
   
    //设置报告共享状态
    public static string GetSetShareReportState()
    {
        return WebPath.defaultOtherServerDomainPath + "/eva/evaluate_share_callback";
    }
    //获取报告订单号
    public static string GetCreateOrderNum()
    {
        return WebPath.defaultOtherServerDomainPath + "/eva/generate_evaluate_order";
    }
    //支付成功回调
    public static string GetPaySucessCallBack()
    {
        return WebPath.defaultOtherServerDomainPath + "/eva/evaluate_payment_callback";
    }
    //获取已购报告
    public static string GetRequestAchieveReport()
    {
        return WebPath.defaultOtherServerDomainPath + "/eva/query-by-user";
    }
    //获取某份报告信息
    public static string GetRequestDownLoadReport()
    {
        return WebPath.defaultOtherServerDomainPath + "/eva/send_evaluate";
    }
    //获取分享图片
    public static string GetShareImagePath()
    {
        return WebPath.defaultOtherServerDomainPath + "/eva/get_share_picture_url";
    }
    //用户登录获取token
    public static string GetReportToken()
    {
        // Report login and survey lookups use the address base rather than the domain base, so
        // changing DefaultOtherServerDomainPath does not move them.
        return WebPath.defaultOtherServerPath + "/user/login";
    }
    //获取量表解释
    public static string GetLBText()
    {
        return WebPath.defaultOtherServerPath + "/survey/querySurveyDetailByAge";
    }
    #endregion

    #region 公共成功返回路径链接
    public static string GetIxnoRoServerIP()
    {
        // Because the OSS base carries no scheme, the result has the form host:port/oss_ali.
        return WebPath.defaultOSSServerPath + "/oss_ali";
    }
    #endregion


    //获取某一版本应用信息
    public static string GetAppVersion()
    {
        // App version, boot and goods routes all use the main base.
        return WebPath.defaultPath + "/appversion/getAppVersion";
    }

    public static string GetAPPBoot()
    {
        return WebPath.defaultPath + "/appboot/getBoot";
    }

    public static string GetSellingGoods()
    {
        return WebPath.defaultPath + "/goods/getSellingGoods";
    }
    public static string GetGoodOrder()
    {
        return WebPath.defaultPath + "/goods/buy";
    }
    /// <summary>
    /// iOS payment result route, next to the goods buy route under /goods.
    /// </summary>
    public static string GetIOSPayResult()
    {
        return WebPath.defaultPath + "/goods/ipay";
    }

    public static string FindBackPassword()
    {
        return WebPath.defaultPath + "/member/findBackPassword";
    }

    /// <summary>
    /// Sets anti-addiction on the member route. The matching read is GetAntiAddiction in the next
    /// region.
    /// </summary>
    public static string SetMemberAntiAddiction()
    {
        return WebPath.defaultPath + "/member/setAntiAddiction";
    }
    #region 2.2.0
    //核对验证码
    public static string ChcekVerifySendCode()
    {
        // Checks a previously sent code. It is a separate route from sendVerifyCode, which
        // SMSToRegister builds.
        return WebPath.defaultPath + "/member/verifySendCode";
    }
    //资质审核
    public static string Authorization()
    {
        return WebPath.defaultPath + "/member/authorization";
    }
    //获取游戏积分
    public static string GenerateGameScore()
    {
        // calculateScore here and calScore in CalGameScore are different routes on the same base.
        return WebPath.defaultPath + "/gameresults/calculateScore";
    }
    #endregion
    #region 2.2.1
    public static string CalGameScore()
    {
        return WebPath.defaultPath + "/gameresults/calScore";
    }
    public static string VerifyAntiAddicUnlockPassword()
    {
        return WebPath.defaultPath + "/member/verifyAntiAddicUnlockPassword";
    }
    public static string SetAntiAddicUnlockPassword()
    {
        return WebPath.defaultPath + "/member/setAntiAddicUnlockPassword";
    }
    public static string SetUserLogonPassword()
    {
        return WebPath.defaultPath + "/member/changePassword";
    }
    public static string GetAntiAddiction()
    {
        return WebPath.defaultPath + "/member/getAntiAddiction";
    }
    public static string MemberModify()
    {
        return WebPath.defaultPath + "/member/modify";
    }
    public static string ChangMobileNumber()
    {
        return WebPath.defaultPath + "/member/changMobileNumber";
    }
    public static string SetChildrenInfo()
    {
        return WebPath.defaultPath + "/member/setChildren";
    }
    public static string GetChildrenInfo()
    {
        return WebPath.defaultPath + "/member/getChildren";
    }
    public static string IsVIP()
    {
        return WebPath.defaultPath + "/member/isVIP";
    }
    public static string GetComPanyIntroduce()
    {
        // Returns the same route as GetCompanyInfo.
        return WebPath.defaultPath + "/company/getInfo";
    }
    #endregion

    #region 闯关模式
    /// <summary>
    /// 前台闯关列表
    /// </summary>
    /// <returns></returns>
    public static string GetStageInfoList()
    {
        // Stage list route under /gamestage. The add, modify, find and attachment routes below
        // share that prefix.
        return WebPath.defaultPath + "/gamestage/pull";
    }
    /// <summary>
    /// 小程序场景列表
    /// </summary>
    /// <returns></returns>
    public static string GetGameStagePath()
    {
        // Scene list and delete use the marry theme routes, not /gamestage.
        return WebPath.defaultPath + "/marry/theme/pageList";
    }
    /// <summary>
    /// 小程序删除场景
    /// </summary>
    /// <returns></returns>
    public static string GetDeleteGameStagePath()
    {
        return WebPath.defaultPath + "/marry/theme/delete";
    }
    /// <summary>
    /// 小程序获取游戏结果
    /// </summary>
    /// <returns></returns>
    public static string GetReportResult()
    {
        return WebPath.defaultPath + "/report/getReportResult";
    }
    /// <summary>
    /// 获取官方资源素材类型
    /// </summary>
    /// <returns></returns>
    public static string GetOfficialClassifyPath()
    {
        // The official category and resource list routes are under /oss on the main base, not on
        // the OSS base.
        return WebPath.defaultPath + "/oss/getAllCategory";
    }

    public static string GetResourcesByClassifyPath()
    {
        return WebPath.defaultPath + "/oss/getResourceList";
    }
    public static string AddGameStagePath()
    {
        return WebPath.defaultPath + "/gamestage/add";
    }
    public static string ModifyGameStagePath()
    {
        return WebPath.defaultPath + "/gamestage/modify";
    }
    public static string findGameStageInfoPath()
    {
        return WebPath.defaultPath + "/gamestage/find";
    }
    public static string UpLoadStageFilePath()
    {
        return WebPath.defaultPath + "/gamestage/addAttachment";
    }
    #endregion
}

/// <summary>
/// Builds local file paths under one mutable root. Like WebPath, each result is computed again on
/// every call.
/// </summary>
public class ResourcesPath
{
    /// <summary>
    /// Computed from Unity's persistent data folder when ResourcesPath is first initialized.
    /// SetdefaultPath replaces it for all later calls.
    /// </summary>
    private static string defaultPath = Application.persistentDataPath + "/StageAsset/IxnoRo/AssetBundle";

    /// <summary>
    /// Replaces the root as given. Every getter adds its own slash, so a root ending in a slash
    /// would produce a double slash.
    /// </summary>
    public static void SetdefaultPath(string str)
    {
        defaultPath = str;
    }


    /// <summary>
    /// Extension constants appended by the path getters below.
    /// </summary>
    public class ResourcesTypeName
    {
        /// <summary>
        /// A private constructor leaves only the constants usable.
        /// </summary>
        private ResourcesTypeName() { }
        public const string Scene = ".scene";
        public const string GameObject = ".md";
        public const string Texture = ".png";
        /// <summary>
        /// Movie and Audio share one extension, so only their folders tell them apart.
        /// </summary>
        public const string Movie = ".ogg";
        public const string Audio = ".ogg";
        public const string Text = ".txt";
        public const string Configuration = ".theme";
    }

    /// <summary>
    /// Ends with a slash so a file name can be appended directly. Unlike the Get methods, it adds
    /// no extension.
    /// </summary>
    public static string AssetBundlePath
    {
        get
        {
            return ResourcesPath.defaultPath + "/GameObjects/UI/";
        }
    }
    /// <summary>
    /// Places the file straight under the root, with no subfolder, using the literal .md. That is
    /// the same string as ResourcesTypeName.GameObject.
    /// </summary>
    public static string GetAssetBundlePath(string name)
    {
        return ResourcesPath.defaultPath + "/" + name + ".md";
    }


    public static string ScenePath
    {
        get
        {
            return ResourcesPath.defaultPath + "/Scenes/";
        }
    }
    /// <summary>
    /// With root R, GetScenePath("Main") gives R/Scenes/Main.scene, which matches ScenePath plus
    /// name plus extension.
    /// </summary>
    public static string GetScenePath(string name)
    {
        return ResourcesPath.defaultPath + "/Scenes/" + name + ResourcesTypeName.Scene;
    }


    public static string TextPath
    {
        get
        {
            return ResourcesPath.defaultPath + "/Texts/";
        }
    }
    /// <summary>
    /// Same folder as TextPath, with .txt appended.
    /// </summary>
    public static string GetTextPath(string name)
    {
        return ResourcesPath.defaultPath + "/Texts/" + name + ResourcesTypeName.Text;
    }
    /// <summary>
    /// Textures have no folder property, only this getter, which appends .png.
    /// </summary>
    public static string GetTexturePath(string name)
    {
        return ResourcesPath.defaultPath + "/Textures/" + name + ResourcesTypeName.Texture;
    }
    /// <summary>
    /// With root R, GetGameObjectPath("Tree") gives R/GameObjects/Resources/Tree_ar.md. Passing
    /// childname "UI" gives R/GameObjects/UI/Tree_ar.md.
    /// </summary>
    public static string GetGameObjectPath(string name, string childname = "Resources")
    {
        // The suffix is added to the local parameter before joining, so the caller's own string is
        // not changed.
        name += "_ar";
        return ResourcesPath.defaultPath + "/GameObjects/" + childname + "/" + name + ResourcesTypeName.GameObject;
    }


    public static string GetAudioPath(string name)
    {
        return ResourcesPath.defaultPath + "/Audios/" + name + ResourcesTypeName.Audio;
    }


    public static string GetMoviePath(string name)
    {
        return ResourcesPath.defaultPath + "/Movies/" + name + ResourcesTypeName.Movie;
    }


    /// <summary>
    /// Configuration files share the Texts folder with text files. Only the .theme extension tells
    /// them apart.
    /// </summary>
    public static string GetConfigurationPath(string name)
    {
        return ResourcesPath.defaultPath + "/Texts/" + name + ResourcesTypeName.Configuration;
    }
}

#region WwwAnalysis
/// <summary>
/// Common envelope of every server reply: a code string, a message and a payload of type T. Because
/// it is abstract and generic, it is used through concrete subclasses that fix T and give a
/// serializer a closed type to fill.
/// </summary>
[System.Serializable]
public abstract class WwwAnalysis<T>
{
    //返回码，"200"代表成功
    [SerializeField]
    private string code;
    /// <summary>
    /// The code is kept as a string, so comparisons against it are string comparisons.
    /// </summary>
    public string Code
    {
        get { return code; }
        set { code = value; }
    }
    //返回的相关信息
    [SerializeField]
    private string message;
    public string Message
    {
        get { return message; }
        set { message = value; }
    }
    /// <summary>
    /// These private fields carry SerializeField so Unity's serializer writes them. The field
    /// names, not the property names, have to match the keys in the reply.
    /// </summary>
    [SerializeField]
    private T data;
    public T Data
    {
        get { return data; }
        set { data = value; }
    }
    //判断是否请求通过，200为成功
    public bool Success()
    {
        // An exact string comparison. A null, empty or any other code, including the token codes
        // WwwCode checks, counts as failure.
        if (this.Code != "200")
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Paging envelope with explicit row and page counters. ThemeAnalysis and OrderInfosAnalysis nest
/// it inside WwwAnalysis, so a reply reads as code, message, then a page whose data holds the list.
/// </summary>
[System.Serializable]
public abstract class PageAnalysis<T>
{
    [SerializeField]
    private int pageNo;
    public int PageNo
    {
        get { return pageNo; }
        set { pageNo = value; }
    }

    [SerializeField]
    private int pageSize;
    public int PageSize
    {
        get { return pageSize; }
        set { pageSize = value; }
    }

    [SerializeField]
    private int startRow;
    public int StartRow
    {
        get { return startRow; }
        set { startRow = value; }
    }

    [SerializeField]
    private int endRow;
    public int EndRow
    {
        get { return endRow; }
        set { endRow = value; }
    }

    [SerializeField]
    private int rowCount;
    public int RowCount
    {
        get { return rowCount; }
        set { rowCount = value; }
    }

    [SerializeField]
    private int pageCount;
    public int PageCount
    {
        get { return pageCount; }
        set { pageCount = value; }
    }

    /// <summary>
    /// The field name data is the reply key that fills this page's items.
    /// </summary>
    [SerializeField]
    private T data;
    public T Data
    {
        get { return data; }
        set { data = value; }
    }

}

/// <summary>
/// A second paging shape, with previous and next flags plus navigation page numbers.
/// ResourcesAnalysis uses it for the official resource list.
/// </summary>
[System.Serializable]
public abstract class StagePageAnalysis<T>
{
    [SerializeField]
    private int endRow;
    public int EndRow
    {
        get { return endRow; }
        set { endRow = value; }
    }
    [SerializeField]
    private int firstPage;
    public int FirstPage
    {
        get { return firstPage; }
        set { firstPage = value; }
    }

    [SerializeField]
    private bool hasNextPage;
    public bool HasNextPage
    {
        get { return hasNextPage; }
        set { hasNextPage = value; }
    }

    [SerializeField]
    private bool hasPreviousPage;
    public bool HasPreviousPage
    {
        get { return hasPreviousPage; }
        set { hasPreviousPage = value; }
    }
    [SerializeField]
    private bool isFirstPage;
    public bool IsFirstPage
    {
        get { return isFirstPage; }
        set { isFirstPage = value; }
    }

    [SerializeField]
    private bool isLastPage;
    public bool IsLastPage
    {
        get { return isLastPage; }
        set { isLastPage = value; }
    }

    [SerializeField]
    private int lastPage;
    public int LastPage
    {
        get { return lastPage; }
        set { lastPage = value; }
    }
    /// <summary>
    /// The field is named list while the property is Data, so the reply key that fills it is list.
    /// </summary>
    [SerializeField]
    private T list;
    public T Data
    {
        get { return list; }
        set { list = value; }
    }
    [SerializeField]
    private int navigatePages;
    public int NavigatePages
    {
        get { return navigatePages; }
        set { navigatePages = value; }
    }

    /// <summary>
    /// The serialized key is navigatepageNums, spelled exactly like this field.
    /// </summary>
    [SerializeField]
    private List<int> navigatepageNums;
    public List<int> NavigatepageNums
    {
        get { return navigatepageNums; }
        set { navigatepageNums = value; }
    }
    [SerializeField]
    private int nextPage;
    public int NextPage
    {
        get { return nextPage; }
        set { nextPage = value; }
    }
    [SerializeField]
    private int pageNum;
    public int PageNum
    {
        get { return pageNum; }
        set { pageNum = value; }
    }
    [SerializeField]
    private int pageSize;
    public int PageSize
    {
        get
        {
            return pageSize;
        }

        set
        {
            pageSize = value;
        }
    }
    [SerializeField]
    private int pages;
    public int Pages
    {
        get { return pages; }
        set { pages = value; }
    }

    [SerializeField]
    private int prePage;
    public int PrePage
    {
        get { return prePage; }
        set { prePage = value; }
    }

    [SerializeField]
    private int size;
    public int Size
    {
        get { return size; }
        set { size = value; }
    }
    [SerializeField]
    private int startRow;
    public int StartRow
    {
        get { return startRow; }
        set { startRow = value; }
    }
    [SerializeField]
    private int total;
    public int Total
    {
        get { return total; }
        set { total = value; }
    }
}



/// <summary>
/// Fixes T to object, for callers that only need Code, Message and Success.
/// </summary>
[System.Serializable]
public class DefaultAnalysis : WwwAnalysis<object>
{

}
#endregion
//注册
[System.Serializable]
public class RegisterAnalysis : WwwAnalysis<string>
{

}

/// <summary>
/// ResigerAgreemenet is used as named. This wrapper fixes the payload for the agreement route.
/// </summary>
[System.Serializable]
public class RegisterArgeementAnalysis : WwwAnalysis<ResigerAgreemenet>
{

}

//账号登录修改后使用
[System.Serializable]
public class AccountInfoAnalysis : WwwAnalysis<AccountInfo>
{

}

//登录获取账户信息
[System.Serializable]
public class UserInfoAnalysis : WwwAnalysis<UserInfo>
{

}

//素材资源获取一页数据
[System.Serializable]
public class HotelSourcePageAnalysis : WwwAnalysis<HotelSourcePage>
{

}

//素材资源目录
[System.Serializable]
public class HotelSourceAnalysis : WwwAnalysis<List<HotelSourceClassify>>
{

}

//添加用户关键信息 列表查询 程序只会获取列表信息
[System.Serializable]
public class ClientMsgPageAnalysis : WwwAnalysis<ClientQueryPage>
{

}

//添加用户关键信息 只获取添加成功信息
[System.Serializable]
public class ClientMsgAnalysis : WwwAnalysis<ClientSearchMsg>
{

}

//数据字典信息
[System.Serializable]
public class DataDictSourceAnalysis : WwwAnalysis<List<DataDict>>
{

}

//获取官方资料目录
[System.Serializable]
public class OfficialClassifyAnalysis : WwwAnalysis<List<ToolClassifyInfo>>
{

}

//获取酒店信息
[System.Serializable]
public class HotelAnalysis : WwwAnalysis<HotelInfo>
{

}
//解析json信息
[System.Serializable]
public class JsonAnalysisInfo : WwwAnalysis<HotelInfo>
{

}

/// <summary>
/// Reply whose payload is a StagePageAnalysis page of ToolElementInfo. The nested PageData gives
/// that closed generic a name the serializer can use.
/// </summary>
[System.Serializable]
public class ResourcesAnalysis : WwwAnalysis<ResourcesAnalysis.PageData>
{
    /// <summary>
    /// Adds nothing, and exists only to close the generic base.
    /// </summary>
    [System.Serializable]
    public class PageData : StagePageAnalysis<List<ToolElementInfo>>
    {

    }
}


//主题请求解析
[System.Serializable]
public class ThemeAnalysis : WwwAnalysis<ThemeAnalysis.PageData>
{
    /// <summary>
    /// Theme pages use the PageAnalysis shape, with their items under data.
    /// </summary>
    [System.Serializable]
    public class PageData : PageAnalysis<List<ThemeInfo>>
    {

    }
}
//订单信息
[System.Serializable]
public class OrderInfosAnalysis : WwwAnalysis<OrderInfosAnalysis.PageData>
{
    /// <summary>
    /// Order pages use the same PageAnalysis shape as themes, with OrderInfo items.
    /// </summary>
    [System.Serializable]
    public class PageData : PageAnalysis<List<OrderInfo>>
    {

    }
}

//获取订单对应客户信息
[System.Serializable]
public class OrderClientInfoAnalysis : WwwAnalysis<ClientMsg>
{

}

//获取订单对应主题信息
[System.Serializable]
public class OrderThemeInfoAnalysis : WwwAnalysis<ThemeInfo>
{

}

//文件上传返回头像信息
[System.Serializable]
public class UploadFileResultInfoAnalysis : WwwAnalysis<BackFileInfo>
{

}
//获取APP版本信息
[System.Serializable]
public class APPVersionAnalysis : WwwAnalysis<AppVersion>
{

}

//APP首页数据
[System.Serializable]
public class APPFirstPageAnalysis : WwwAnalysis<List<AppFirstPageInfo>>
{

}
//防沉迷信息
[System.Serializable]
public class GetAntiAddictionAnalysis : WwwAnalysis<UserAntiAddictionInfo>
{

}
/// <summary>
/// Single-object payload for child info, parallel to the anti-addiction wrapper above.
/// </summary>
[System.Serializable]
public class GetChildrenInfoAnalysis : WwwAnalysis<UserChildInfo>
{

}
//公司简介和联系方式
[System.Serializable]
public class GetCompanyInfoAnalysis : WwwAnalysis<CompanyInfo>
{

}

/// <summary>
/// The payload is a list, so several goods arrive in one reply.
/// </summary>
[System.Serializable]
public class SellingGoodsInfoAnalysis : WwwAnalysis<List<SellingGoodsInfo>>
{

}
[System.Serializable]
public class GoodOrderInfoAnalysis : WwwAnalysis<GoodOrderInfo>
{

}

#region 闯关模式

/// <summary>
/// List form of the stage payload. StageInfoAnalysis below is the form for routes that return one
/// stage.
/// </summary>
[System.Serializable]
public class StageInfoListAnalysis : WwwAnalysis<List<StageInfo>>
{

}
[System.Serializable]
public class StageInfoAnalysis : WwwAnalysis<StageInfo>
{

}
[System.Serializable]
public class ReportResultAnalysis : WwwAnalysis<ReportResult>
{

}
[System.Serializable]
public class RankAnalysis : WwwAnalysis<RankInfo>
{

}
[System.Serializable]
public class ChildAnalysis : WwwAnalysis<RankItemInfo>
{

}
[System.Serializable]
public class StageScoreAnalysis : WwwAnalysis<StageScoreInfo>
{

}
#endregion



/// <summary>
/// Static helpers that compare reply code strings against fixed values.
/// </summary>
public class WwwCode
{
    /// <summary>
    /// The same literal that WwwAnalysis.Success compares against.
    /// </summary>
    public const string C_200 = "200";         //服务成功
    public const string C_10000 = "10000";

    /// <summary>
    /// An exact match on one code string. Null or any other value returns false.
    /// </summary>
    public static bool IsTokenLose(string code)
    {
        if (code == "102002")
            return true;
        return false;
    }

    /// <summary>
    /// Checks a different code from IsTokenLose, so a code matches at most one of the two.
    /// </summary>
    public static bool IsTokenLoseRefresh(string code)
    {
        if (code == "102003")
            return true;
        return false;
    }
}


#region 数据连接回调
/// <summary>
/// A concrete subclass of the generic UnityEvent, so it can be serialized and shown in the
/// inspector. It is invoked with a float.
/// </summary>
[System.Serializable]
public class WwwIngEvent : UnityEngine.Events.UnityEvent<float> { }
/// <summary>
/// Same pattern as WwwIngEvent, carrying a WwwObject argument.
/// </summary>
[System.Serializable]
public class WwwEndEvent : UnityEngine.Events.UnityEvent<WwwObject> { }
#endregion

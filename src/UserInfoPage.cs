/*
 * Fills a profile panel from UserModel and HallLogicData and handles logout. SetInfo runs on every
 * enable and every Display call. It picks the header texture from the cached HeadTexture, from a
 * default indexed by sex, or from a queued load of HeadPortrait. It also masks the middle of the
 * mobile number when there is no name, computes the child's age from the birthday, and shows VIP
 * days and the sex icon. OnLoadEnd stores the loaded head texture or falls back to HeadTex[0].
 * Logging off clears the stored user data, records LoginType 0 and shows the logon page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Description:个人信息
/// </summary>
public class UserInfoPage : Page
{
    [SerializeField]
    RawImage image_Header;//头像
    [SerializeField]
    Image image_SexBoy;//性别男
    [SerializeField]
    Image image_SexGirl;//性别女
    [SerializeField]
    Text Text_ChildName;//宝贝昵称
    [SerializeField]
    Text Text_ChildAge;//宝贝年龄
    [SerializeField]
    Text Text_Vip;//Vip
    [SerializeField]
    Text Text_NickName;//昵称

    [SerializeField]
    Button Button_LogOff;//退出登录

    void OnEnable()
    {
        SetInfo();
        // OnEnable runs on every activation, so any earlier logout listener is removed before it
        // is added again.
        Button_LogOff.onClick.RemoveListener(EventLogOff);
        Button_LogOff.onClick.AddListener(EventLogOff);
    }

    void EventLogOff()
    {
        Display(false);
        // Clearing HeadTexture makes the next SetInfo rebuild the header from the new user's data.
        UserModel.Instance.HeadTexture = null;
        UserModel.Instance.LoginUserInfo = new UserInfo();
        UserModel.Instance.UserChildInfo = new UserChildInfo();
        HallLogicData.Instance.IsLogOff = true;
        // PlayerPrefs keeps this login type across sessions.
        PlayerPrefs.SetInt("LoginType", 0);
        PageManagement.DisplayPage(PageIdentify.Logon, true, null, null);
    }

    public override void Display(bool state, Page fromPage = null)
    {
        base.Display(state, fromPage);
        SetInfo();
    }

    void SetInfo()
    {
        if (image_Header&& UserModel.Instance.HeadTexture)
        {
            image_Header.texture = UserModel.Instance.HeadTexture;
        }
        else if (!string.IsNullOrEmpty(UserModel.Instance.UserChildInfo.Sex))
        {
            // Sex is parsed as an integer index into HeadTex; for example, "1" uses HeadTex[1] and
            // caches it, so the later HeadTexture == null check skips the load.
            image_Header.texture = HallLogicData.Instance.HeadTex[int.Parse(UserModel.Instance.UserChildInfo.Sex)];
            UserModel.Instance.HeadTexture = HallLogicData.Instance.HeadTex[int.Parse(UserModel.Instance.UserChildInfo.Sex)];
        }

        if (Text_NickName)
        {
            if (!string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.Name))
            {
                Text_NickName.text = UserModel.Instance.LoginUserInfo.Name;
            }
            else if (!string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.MobileNumber))
            {
                string NickName = UserModel.Instance.LoginUserInfo.MobileNumber;
                // Replaces four characters from index 3 with asterisks, so an 11-digit number
                // keeps its first three and last four digits; numbers shorter than seven
                // characters make Remove throw.
                NickName = NickName.Remove(3, 4);
                NickName = NickName.Insert(3, "****");
                Text_NickName.text =NickName;
            }
        }       
        
        if (Text_ChildName)
        {
            Text_ChildName.text = "宝贝昵称：" + UserModel.Instance.UserChildInfo.NickName;
        }

        if (Text_ChildAge&& !string.IsNullOrEmpty(UserModel.Instance.UserChildInfo.Birthday))
        {
            string str = UserModel.Instance.UserChildInfo.Birthday;
            string age;
            // Same age rule as TrainCenterPage.UserIsSchoolAge: the yyyyMMdd difference with its
            // last four digits dropped, so 69714 gives 6.
            int birthday = int.Parse(System.DateTime.Today.ToString("yyyyMMdd")) - int.Parse(str.Replace("-", string.Empty));
            age = birthday.ToString();
            int yearbir = 0;
            if (age.Length > 4)
            {
                yearbir = int.Parse(age.Substring(0, age.Length - 4));
            }
           
            Text_ChildAge.text = "宝贝年龄：" + yearbir + "岁";
        }
        if (Text_Vip)
        {
            // VipRemainingDate is shown as a day count; an empty value shows 0 days.
            if (!string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.VipRemainingDate))
            {
                Text_Vip.text = "VIP ：剩余" + UserModel.Instance.LoginUserInfo.VipRemainingDate + "天";
            }
            else
            {
                Text_Vip.text = "VIP ：0天";
            }            
        }

        // Any Sex other than "0", including an empty one, shows the girl icon.
        if(UserModel.Instance.UserChildInfo.Sex == "0")
        {
            image_SexBoy.gameObject.SetActive(true);
            image_SexGirl.gameObject.SetActive(false);
        }
        else
        {
            image_SexBoy.gameObject.SetActive(false);
            image_SexGirl.gameObject.SetActive(true);
        }
        
        // When Sex is set, the first branch has already cached a texture, so this path mainly
        // serves an empty Sex, which leads to the HeadPortrait load below.
        if (image_Header&& UserModel.Instance.HeadTexture == null)
        {
            if (string.IsNullOrEmpty(UserModel.Instance.UserChildInfo.HeadPortrait)&& !string.IsNullOrEmpty(UserModel.Instance.UserChildInfo.Sex))
            {
                image_Header.texture = HallLogicData.Instance.HeadTex[int.Parse(UserModel.Instance.UserChildInfo.Sex)];
                UserModel.Instance.HeadTexture = HallLogicData.Instance.HeadTex[int.Parse(UserModel.Instance.UserChildInfo.Sex)];
                
            }
            else
            {
                WwwImage imagw = new WwwImage();
                if(imagw.ImageContent== null)
                {
                    imagw.SourceUrl = UserModel.Instance.UserChildInfo.HeadPortrait;
                    // HeadPortrait is loaded as local data whatever its form.
                    imagw.LocalData = true;
                    WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, imagw, null, OnLoading, OnLoadEnd, false);
                } 
                else
                {
                    OnLoadEnd(imagw);
                }
            }
        }
    }

    void Update()
    {
        
    }

    void OnLoading(float arg0)
    {
        
    }

    /// <summary>
    /// A failed load, or one with no image, falls back to HeadTex[0] and caches it; a loaded image
    /// is cached only when the header image exists.
    /// </summary>
    void OnLoadEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            WwwImage wi = (WwwImage)arg0;
            if (wi.ImageContent != null)
            {
                if (image_Header)
                {
                    image_Header.texture = wi.ImageContent;
                    UserModel.Instance.HeadTexture = wi.ImageContent;
                }                
            }
            else
            {
                image_Header.texture = HallLogicData.Instance.HeadTex[0];
                UserModel.Instance.HeadTexture = HallLogicData.Instance.HeadTex[0];
            }
        }
        else
        {
            image_Header.texture = HallLogicData.Instance.HeadTex[0];
            UserModel.Instance.HeadTexture = HallLogicData.Instance.HeadTex[0];
        }
    }
}

/*
 * Keeps the current user's data in one lazily built shared instance and tracks play time and lock
 * time. UserGameTime and FangChenMiTime write to PlayerPrefs on every set and reread it on every
 * get. When a set reaches its limit, taken from UserAntiAddictionInfo in minutes and multiplied by
 * 60, the setter switches scene and starts a countdown, or resets both counters. RecordDate also
 * persists through PlayerPrefs.
 */
using UnityEngine;

public class UserModel
{
    private static UserModel m_instance;
    public static UserModel Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new UserModel();
            return m_instance;
        }
    }

    /// <summary>
    /// Starts as an empty UserInfo, so LoginUserInfo is not null before a login fills or replaces
    /// it.
    /// </summary>
    private UserInfo loginUserInfo = new UserInfo();
    public UserInfo LoginUserInfo
    {
        set
        {
            loginUserInfo = value;
        }
        get
        {
            return loginUserInfo;
        }
    }

    private UserChildInfo userChildInfo = new UserChildInfo();
    public UserChildInfo UserChildInfo
    {
        set
        {
            userChildInfo = value;
        }
        get
        {
            return userChildInfo;
        }
    }

    private UserClassInfo userClassInfo = new UserClassInfo();
    public UserClassInfo UserClassInfo
    {
        set { userClassInfo = value; }
        get { return userClassInfo; }
    }

    private UserAntiAddictionInfo userAntiAddictionInfo = new UserAntiAddictionInfo();
    public UserAntiAddictionInfo UserAntiAddictionInfo
    {
        set { userAntiAddictionInfo = value; }
        get { return userAntiAddictionInfo; }
    }

    public string reportToken;

    private Texture2D headTexture;
    public Texture2D HeadTexture
    {
        set { headTexture = value; }
        get { return headTexture; }
    }

    /// <summary>
    /// 记录上一个界面,进入游戏的时间
    /// </summary>
    private int userGameTime;
    public int UserGameTime
    {
        set
        {
            userGameTime = value;
            PlayerPrefs.SetInt("UserGameTime", userGameTime);
            // With GameTime "60" the limit is 3600. Setting 3600 jumps to "Home2", shows "60" when
            // UnlockTime is the default "1", and raises the countdown flag.
            if (userGameTime >= int.Parse(UserAntiAddictionInfo.GameTime) * 60)
            {
                SceneController.JumpToScene("Home2");
                int unLockTime = int.Parse(UserModel.Instance.UserAntiAddictionInfo.UnlockTime) * 60;
                string timeText = unLockTime.ToString();
                CountDownPage.Instance.DisPlayText(timeText);
                //倒计时开始
                ParentOperateData.Instance.BCountTimeCount = true;
            }
        }
        get
        {
            // Every read goes to PlayerPrefs, so the field is only a copy. An unset key reads as
            // 0.
            userGameTime = PlayerPrefs.GetInt("UserGameTime");
            return userGameTime;
        }
    }

    /// <summary>
    /// 解锁时间
    /// </summary>
    private int fangChenMiTime;

    public int FangChenMiTime
    {
        set
        {
            fangChenMiTime = value;
            PlayerPrefs.SetInt("FangChenMiTime", fangChenMiTime);
            if (fangChenMiTime >= int.Parse(UserAntiAddictionInfo.UnlockTime) * 60)
            {
                // FangChenMiTime = 0 re-enters this setter while the countdown flag is still true,
                // so it first shows the full unlock time, e.g. "60". The flag is cleared and the
                // page reset afterwards, so the check below then skips.
                UserGameTime = 0;
                FangChenMiTime = 0;
                ParentOperateData.Instance.BCountTimeCount = false;
                CountDownPage.Instance.Reset();
            }
            //如果倒计时开始
            if (ParentOperateData.Instance.BCountTimeCount)
            {
                // Remaining seconds: with UnlockTime "1" and 45 seconds counted, 60 − 45 = 15 is
                // shown.
                int unLockTime = int.Parse(UserAntiAddictionInfo.UnlockTime) * 60 - fangChenMiTime;
                string text = unLockTime.ToString();
                CountDownPage.Instance.DisPlayText(text);
            }
        }
        get
        {
            fangChenMiTime = PlayerPrefs.GetInt("FangChenMiTime");
            return fangChenMiTime;
        }
    }

    /// <summary>
    /// 上一次登录日期
    /// </summary>
    private string recordDate;

    public string RecordDate
    {
        get
        {
            // An empty or missing stored value leaves the field as it was, so a value kept earlier
            // in this session still comes back.
            if(!string.IsNullOrEmpty(PlayerPrefs.GetString("RecordDate")))
                recordDate = PlayerPrefs.GetString("RecordDate");
            return recordDate;
        }
        set
        {
            recordDate = value;
            PlayerPrefs.SetString("RecordDate", recordDate);
        }
    }

    public void Reset()
    {
        
    }
}

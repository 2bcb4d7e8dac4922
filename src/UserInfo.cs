/*
 * Holds the logged-in user's account, profile and VIP data as a Unity-serializable record.
 * UserModel keeps the current instance in LoginUserInfo. Every property passes its field through
 * with no trimming, parsing or validation, so readers get exactly what the serializer or a setter
 * stored. Coded values and their display texts, such as sex and sexText or vipType and
 * vipTypeText, are stored separately and not derived from each other.
 */
using System;
using UnityEngine;

[Serializable]
public class UserInfo  {

    
    /// <summary>
    /// token comes with the rest of the login data and is read through Token like any other field.
    /// </summary>
    [SerializeField]
    string token;
    [SerializeField]
    string account;
    [SerializeField] 
    string password;
    [SerializeField]
    string status;
    [SerializeField]
    string name;
    [SerializeField]
    string headUrl;
    /// <summary>
    /// Start and end are both plain strings; no parsing, and no check that start precedes end,
    /// happens here.
    /// </summary>
    [SerializeField]
    string expreTime_start;
    [SerializeField]
    string expreTime_end;
    [SerializeField]
    int vipLevel;
    [SerializeField]
    string bindMac;
    [SerializeField]
    string sort;
    /// <summary>
    /// sex is an int here, unlike the string sex in AccountInfo. Its readable form is held apart in
    /// sexText.
    /// </summary>
    [SerializeField]
    int sex;
    /// <summary>
    /// A stored value here, unlike UserChildInfo.Age, which recomputes from Birthday on each read.
    /// </summary>
    [SerializeField]
    int age;
    [SerializeField]
    string city;
    [SerializeField]
    string area;
    /// <summary>
    /// id is a string here, whereas UserAntiAddictionInfo uses an int id.
    /// </summary>
    [SerializeField]
    string id;
    /// <summary>
    /// The remaining VIP date is text, and vipType is an int with vipTypeText beside it; none of
    /// the three is computed from another.
    /// </summary>
    [SerializeField]
    string vipRemainingDate;
    [SerializeField]
    int vipType;
    [SerializeField]
    string vipTypeText;
    [SerializeField]
    string mobileNumber;
    [SerializeField]
    string registerTime;
    [SerializeField]
    string sexText;
    [SerializeField]
    string accountState;
    [SerializeField]
    string accountStateText;
    

    public  string MobileNumber
    {
        set
        {
            mobileNumber = value;
        }
        get
        {
            return mobileNumber;
        }
    }

    public string RegisterTime
    {
        set
        {
            registerTime = value;
        }
        get
        {
            return registerTime;
        }
    }

    public string SexText
    {
        set
        {
            sexText = value;
        }
        get
        {
            return sexText;
        }
    }

    public string AccountState
    {
        set
        {
            accountState = value;
        }
        get
        {
            return accountState;
        }
    }

    public string AccountStateText
    {
        set
        {
            accountStateText = value;
        }
        get
        {
            return accountStateText;
        }
    }

    /// <summary>
    /// 到期时间
    /// </summary>
    public string VipRemainingDate
    {
        set
        {
            vipRemainingDate = value;
        }
        get
        {
            return vipRemainingDate;
        }
    }

    public string Token
    {
        set {
            token = value;
        }
        get {
            return token;
        }
    }
    public string Account
    {
        set {
            account = value;
        }
        get {
            return account;
        }
    }
    public string Password
    {
        set {
            password = value;
        }
        get {
            return password;
        }
    }
    public string Status
    {
        set {
            status = value;
        }
        get {
            return status;
        }
    }
    public string Name
    {
        set {
            name = value;
        }
        get {
            return name;
        }
    }
    public string ExpreTime_start
    {
        set {
            expreTime_start = value;
        }
        get {
            return expreTime_start;
        }
    }
    public string ExpreTime_end
    {
        set {
            expreTime_end = value;
        }
        get {
            return expreTime_end;
        }
    }

    public string BindMac
    {
        set {
            bindMac = value;
        }
        get {
            return bindMac;
        }
    }
    public string Sort
    {
        set {
            sort = value;
        }
        get {
            return sort;
        }
    }

    public int VipLevel
    {
        set {
            vipLevel = value;
        }
        get {
            return vipLevel;
        }
    }

    public int Sex
    {
        set {
            sex = value;
        }
        get {
            return sex;
        }
    }
    
    public string City
    {
        set {
            city = value;
        }
        get {
            return city;
        }
    }
    public string Area
    {
        set {
            area = value;
        }
        get {
            return area;
        }
    }
    public string Id
    {
        set {
            id = value;
        }
        get {
            return id;
        }
    }
    public int VipType
    {
        set {
            vipType = value;
        }
        get {
            return vipType;
        }
    }
    public string VipTypeText
    {
        set {
            vipTypeText = value;
        }
        get {
            return vipTypeText;
        }
    }

    public string HeadUrl
    {
        set {
            headUrl = value;
        }
        get {
            return headUrl;
        }
    }

    public int Age
    {
        get { return age; }
        set { age = value; }
    }
}

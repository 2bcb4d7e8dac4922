/*
 * Holds one account's profile as plain strings for Unity serialization. Each private field marked
 * SerializeField is what the serializer reads and writes. Each public property only passes its
 * field through, with no checking or conversion. No state is shared with other types, and no call
 * order matters.
 */
using System;
using UnityEngine;


/// <summary>
/// Serializable lets Unity's serializer handle instances of this plain, non-component class.
/// </summary>
[Serializable]
public class AccountInfo
{
    /// <summary>
    /// Serialized data maps onto these field names, so renaming a field drops its value from data
    /// written under the old name.
    /// </summary>
    [SerializeField]
    string id;
    [SerializeField]
    string account;
    [SerializeField]
    string mobileNumber;
    [SerializeField]
    string nickName;
    [SerializeField]
    string registerTime;
    [SerializeField]
    string sex;
    /// <summary>
    /// sexText sits beside sex, and accountStateText beside accountState, but nothing here derives
    /// one from the other, so each of the pair must be filled on its own.
    /// </summary>
    [SerializeField]
    string sexText;
    [SerializeField]
    string accountState;
    [SerializeField]
    string accountStateText;

    /// <summary>
    /// Kept as text with no parsing, so any date format is whatever the producer supplies.
    /// </summary>
    [SerializeField]
    string vipRemainingDate;

    public string Id
    {
        set
        {
            id = value;
        }
        get
        {
            return id;
        }
    }
    public string NickName
    {
        set
        {
            nickName = value;
        }
        get
        {
            return nickName;
        }
    }
    public string Account
    {
        set
        {
            account = value;
        }
        get
        {
            return account;
        }
    }

    public string MobileNumber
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
    public string Sex
    {
        set
        {
            sex = value;
        }
        get
        {
            return sex;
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

}

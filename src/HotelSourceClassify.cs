/*
 * Holds one record as serializable strings: an id, a name, a parentId that can refer to another
 * record's id, and an account. Each property passes its field through unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class HotelSourceClassify {

    [SerializeField]
    string id;
    [SerializeField]
    string name;
    /// <summary>
    /// Only a string link; nothing here resolves it or checks that the referred record exists, so
    /// building any hierarchy is left to callers.
    /// </summary>
    [SerializeField]
    string parentId;
    [SerializeField]
    string account;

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
    public string Name
    {
        set
        {
            name = value;
        }
        get
        {
            return name;
        }
    }

    public string ParentId
    {
        set
        {
            parentId = value;
        }
        get
        {
            return parentId;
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

}

using System;
using UnityEngine;

[Serializable]
public class UserChildInfo
{
    /// <summary>
    /// Id starts as an empty string, and the other strings start null.
    /// </summary>
    [SerializeField]
    private string id = string.Empty;
    [SerializeField]
    private string nickName;
    [SerializeField]
    private string birthday;
    [SerializeField]
    private string sex;
    [SerializeField]
    private string sexText;
    /// <summary>
    /// Not serialized. Its value comes only through the Age property.
    /// </summary>
    private int age;

    [SerializeField]
    private string headPortrait;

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

    public string Birthday
    {
        set
        {
            birthday = value;
        }
        get
        {
            return birthday;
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

    /// <summary>
    /// Recomputed on every read, when Birthday starts with a numeric year, as the current year minus
    /// the first dash-separated part of Birthday, so a value assigned through the setter is then
    /// overwritten on the next read. Month and
    /// day play no part.
    /// </summary>
    public int Age
    {
        set
        {
            age = value;
        }
        get
        {
            string[] birthDayPart = (Birthday ?? string.Empty).Split('-');
            int year;
            if(birthDayPart.Length>0 && int.TryParse(birthDayPart[0], out year))
                age = DateTime.Now.Year - year;
            return age;
        }
    }
    public string HeadPortrait
    {
        set
        {
            headPortrait = value;
        }
        get
        {
            return headPortrait;
        }
    }
}

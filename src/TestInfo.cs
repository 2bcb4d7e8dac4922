/*
 * Serializable record holding a password string and a phone string; the private fields are marked
 * SerializeField so Unity serializes them.
 */
using UnityEngine;
using System;

[Serializable]
public class TestInfo
{
    #region 属性变量
    [SerializeField]
    private string password;

    [SerializeField]
    private string phone;
    #endregion

    #region 属性方法

    public string Password
    {
        get { return this.password; }
        set { this.password = value; }
    }

    public string Phone
    {
        get { return phone; }
        set { phone = value; }
    }
    #endregion
}

using System;
using UnityEngine;

/// <summary>
/// The company's introduction and its customer service contacts, as /company/getInfo answers.
/// </summary>
[Serializable]
public class CompanyInfo
{
    [SerializeField]
    private string introduce = string.Empty;
    [SerializeField]
    private string csWechatPublicAccount = string.Empty;
    [SerializeField]
    private string csEmail = string.Empty;

    public string Introduce
    {
        get { return introduce; }
    }

    public string CsWechatPublicAccount
    {
        get { return csWechatPublicAccount; }
    }

    public string CsEmail
    {
        get { return csEmail; }
    }
}

/*
 * Serializable shape of the report-token response: a code, a message, and an info object carrying
 * account details, a token and a children list. RequestGetReportToken reads only Info.Token and
 * stops if the parsed response or its Info is null.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 请求上报Token实体类
/// </summary>
[System.Serializable]
public class UserTokenInfo
{
    [SerializeField]
    private string code;

    [SerializeField]
    private string msg;

    [SerializeField]
    private LogonInfo info;

    public string Code { get => code; set => code = value; }
    public string Msg { get => msg; set => msg = value; }
    public LogonInfo Info { get => info; set => info = value; }
}

[System.Serializable]
public class LogonInfo
{
    [SerializeField]
    private int id;
    [SerializeField]
    private string roleCode;
    [SerializeField]
    private string nickname;
    [SerializeField]
    private string headPortrait;
    [SerializeField]
    private string phone;
    [SerializeField]
    private string token;
    /// <summary>
    /// Starts as an empty list, so a newly constructed LogonInfo has no null children list.
    /// </summary>
    [SerializeField]
    private List<ReportChildrenInfo> childrenList = new List<ReportChildrenInfo>();

    public int Id { get => id; set => id = value; }
    public string RoleCode { get => roleCode; set => roleCode = value; }
    public string Nickname { get => nickname; set => nickname = value; }
    public string HeadPortrait { get => headPortrait; set => headPortrait = value; }
    public string Phone { get => phone; set => phone = value; }
    public string Token { get => token; set => token = value; }
    public List<ReportChildrenInfo> ChildrenList { get => childrenList; set => childrenList = value; }
}

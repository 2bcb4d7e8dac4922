/*
 * Serializable holder for a single code string, read and written through Code.
 */
using UnityEngine;

/// <summary>
/// 新版本：创建报告前向服务器请求防作弊码
/// </summary>
[System.Serializable]
public class CheckReportInfo
{
    [SerializeField]
    private string code;

    public string Code { get => code; set => code = value; }
}

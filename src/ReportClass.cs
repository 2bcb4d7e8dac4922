/*
 * Serializable holders for the create-report reply: an outer code, message and nested info, whose
 * Code is the report code EvaluatePage waits for. Private serialized fields back public
 * properties, and info starts as a new instance, so Info is non-null until it is replaced.
 */
using System;
using UnityEngine;

/// <summary>
/// 生成报告反馈数据
/// </summary>
[Serializable]
public class ReportCreateBackAnalysisBaseClass
{
    [SerializeField]
    private string code;
    [SerializeField]
    private ReportCreateBackAnalysisClass info = new ReportCreateBackAnalysisClass();
    [SerializeField]
    private string msg;
    

    public string Code
    {
        get { return code; }
        set { code = value; }
    }

    public ReportCreateBackAnalysisClass Info
    {
        get { return info; }
        set { info = value; }
    }
    public string Msg
    {
        get { return msg; }
        set { msg = value; }
    }
}

[Serializable]
public class ReportCreateBackAnalysisClass
{
    [SerializeField]
    private string code;
    

    public string Code
    {
        get { return code; }
        set { code = value; }
    }

}

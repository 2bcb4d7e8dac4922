/*
 * Plain data classes that mirror the nested JSON of an assessment-report response. A top-level
 * code and message wrap a ReportInfo, which holds a pager and a list of ReportList entries. Each
 * entry carries a child record, a user record and its own list of stage entries. Every value lives
 * in a private [SerializeField] field so Unity serialization can fill it by field name, and a
 * matching public property reads or overwrites it. The classes contain no logic, so checking codes
 * and reading statuses happen wherever these objects are used.
 */
using System.Collections.Generic;
using UnityEngine;

#region 获取评估报告，返回的json数据解析
/// <summary>
/// Root object of one response; Code and Msg stay raw strings, so any success test is a string
/// comparison made by the caller.
/// </summary>
[System.Serializable]
public class AssessmentReport {
    #region 序列化✮

    /// <summary>
    /// The field names are the serialized keys, so renaming code, info or msg stops them from being
    /// filled from the response text.
    /// </summary>
    [SerializeField]
    private string code;
    [SerializeField]
    private ReportInfo info;
    [SerializeField]
    private string msg;
    #endregion

    #region 属性

    public string Code {
        get { return code; }
        set { code = value; }
    }
    public ReportInfo Info {
        get { return info; }
        set { info = value; }
    }
    public string Msg {
        get { return msg; }
        set { msg = value; }
    }

    #endregion
}

/// <summary>
/// Pairs the ReportPageInfo held in pager with the report entries held in list.
/// </summary>
[System.Serializable]
public class ReportInfo {
    #region 序列化✮
    [SerializeField]
    private ReportPageInfo pager;
    /// <summary>
    /// Starts as an empty list so a ReportInfo built in code can be iterated without a null check;
    /// assigning through List can still store null.
    /// </summary>
    [SerializeField]
    private List<ReportList> list = new List<ReportList>();
    #endregion

    #region 属性
    public List<ReportList> List {
        get { return list; }
        set { list = value; }
    }
    public ReportPageInfo Pager {
        get { return pager; }
        set { pager = value; }
    }
    #endregion
}

/// <summary>
/// One report entry, flattened from the JSON: code, times and int flags sit beside the nested
/// children and user objects and the entry's own stage list.
/// </summary>
[System.Serializable]
public class ReportList {
    #region 序列化✮
    [SerializeField]
    private ReportChildrenInfo children;
    [SerializeField]
    private string code;
    /// <summary>
    /// Insert and update times stay as the raw strings received; nothing here parses them, so
    /// sorting or formatting them needs an explicit parse.
    /// </summary>
    [SerializeField]
    private string insertTime;
    /// <summary>
    /// isDel, readStatus and status are plain ints with no enum, so their meaning is fixed only by
    /// the values the sender uses.
    /// </summary>
    [SerializeField]
    private int isDel;
    [SerializeField]
    private List<ReportStageInfo> list = new List<ReportStageInfo>();
    [SerializeField]
    private int readStatus;
    [SerializeField]
    private string remark;
    [SerializeField]
    private int status;
    [SerializeField]
    private string type;
    [SerializeField]
    private string updateTime;
    [SerializeField]
    private ReportUserInfo user;
    /// <summary>
    /// userAge and userName are separate from the age and name inside children; nothing here keeps
    /// them consistent, and each holds whatever the response supplied.
    /// </summary>
    [SerializeField]
    private int userAge;
    [SerializeField]
    private int userId;
    [SerializeField]
    private string userName;
    #endregion

    #region 属性
    public ReportChildrenInfo Children {
        get { return children; }
        set { children = value; }
    }
    public string Code {
        get { return code; }
        set { code = value; }
    }
    public string InsertTime {
        get { return insertTime; }
        set { insertTime = value; }
    }
    public int IsDel {
        get { return isDel; }
        set { isDel = value; }
    }
    public List<ReportStageInfo> List {
        get { return list; }
        set { list = value; }
    }
    public int ReadStatus {
        get { return readStatus; }
        set { readStatus = value; }
    }
    public string Remark {
        get { return remark; }
        set { remark = value; }
    }
    public int Status {
        get { return status; }
        set { status = value; }
    }
    public string Type {
        get { return type; }
        set { type = value; }
    }
    public string UpdateTime {
        get { return updateTime; }
        set { updateTime = value; }
    }
    public ReportUserInfo User {
        get { return user; }
        set { user = value; }
    }
    public int UserAge {
        get { return userAge; }
        set { userAge = value; }
    }
    public int UserId {
        get { return userId; }
        set { userId = value; }
    }
    public string UserName {
        get { return userName; }
        set { userName = value; }
    }
    #endregion
}
/// <summary>
/// Child profile embedded in a report entry; age is an int while birthday stays a string, and the
/// two are never reconciled here.
/// </summary>
[System.Serializable]
public class ReportChildrenInfo {
    #region 序列化✮
    [SerializeField]
    private int age;
    [SerializeField]
    private string ageGroup;
    [SerializeField]
    private string birthday;
    [SerializeField]
    private int id;
    [SerializeField]
    private string idNumber;
    [SerializeField]
    private string insertTime;
    [SerializeField]
    private int isDel;
    [SerializeField]
    private string name;
    [SerializeField]
    private string remark;
    [SerializeField]
    private int sex;
    [SerializeField]
    private string updateTime;
    [SerializeField]
    private int userId;
    [SerializeField]
    private int wxUserId;
    #endregion

    #region 属性
    public int Age {
        get { return age; }
        set { age = value; }
    }
    public string AgeGroup {
        get { return ageGroup; }
        set { ageGroup = value; }
    }
    public string Birthday {
        get { return birthday; }
        set { birthday = value; }
    }
    public int Id {
        get { return id; }
        set { id = value; }
    }
    public string IdNumber {
        get { return idNumber; }
        set { idNumber = value; }
    }
    public string InsertTime {
        get { return insertTime; }
        set { insertTime = value; }
    }
    public int IsDel {
        get { return isDel; }
        set { isDel = value; }
    }
    public string Name {
        get { return name; }
        set { name = value; }
    }
    public string Remark {
        get { return remark; }
        set { remark = value; }
    }
    public int Sex {
        get { return sex; }
        set { sex = value; }
    }
    public string UpdateTime {
        get { return updateTime; }
        set { updateTime = value; }
    }
    public int UserId {
        get { return userId; }
        set { userId = value; }
    }
    public int WxUserId {
        get { return wxUserId; }
        set { wxUserId = value; }
    }
    #endregion
}
#endregion

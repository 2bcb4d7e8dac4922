/*
 * Serializable request body for creating a report: a type, the user and child identity, and a list
 * of ScoreInfo entries. Each private field is marked SerializeField so Unity serialization writes
 * it, and the properties only wrap those fields.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 创建报告请求实体类
/// </summary>
[System.Serializable]
public class CreateReportInfo
{
    [SerializeField]
    private string type;
    [SerializeField]
    private string userId;
    [SerializeField]
    private string childId;
    [SerializeField]
    private string childName;
    [SerializeField]
    private string childBirthday;
    [SerializeField]
    private int childSex;
    /// <summary>
    /// Starts as an empty list, so entries can be added without a null check.
    /// </summary>
    [SerializeField]
    private List<ScoreInfo> list = new List<ScoreInfo>();

    public List<ScoreInfo> List { get => list; set => list = value; }
    public string Type { get => type; set => type = value; }
    public string UserId { get => userId; set => userId = value; }
    public string ChildName { get => childName; set => childName = value; }
    public string ChildBirthday { get => childBirthday; set => childBirthday = value; }
    public int ChildSex { get => childSex; set => childSex = value; }
    public string ChildId { get => childId; set => childId = value; }
}

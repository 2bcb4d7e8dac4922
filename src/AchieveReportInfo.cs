/*
 * Serializable request body that holds a page number, a page size and a user id. Each private
 * field is marked SerializeField so Unity serialization includes it.
 */
using UnityEngine;
/// <summary>
/// 请求报告详情实体
/// </summary>
[System.Serializable]
public class AchieveReportInfo
{
    [SerializeField]
    private int pageNumber;
    [SerializeField]
    private int pageSize;
    [SerializeField]
    private string userId;

    public int PageNumber { get => pageNumber; set => pageNumber = value; }
    public int PageSize { get => pageSize; set => pageSize = value; }
    public string UserId { get => userId; set => userId = value; }
}

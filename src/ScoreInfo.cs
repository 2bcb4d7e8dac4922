/*
 * Serializable pair of a dimension name and its float score, forming one entry in
 * CreateReportInfo's list.
 */
using UnityEngine;
/// <summary>
/// 上报成绩的单个成绩维度
/// </summary>
[System.Serializable]
public class ScoreInfo
{
    [SerializeField]
    private string dimensionOne;
    [SerializeField]
    private float score;

    public string DimensionOne { get => dimensionOne; set => dimensionOne = value; }
    public float Score { get => score; set => score = value; }
}

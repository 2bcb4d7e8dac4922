using System;
using UnityEngine;

/// <summary>
/// 绘画路径传递参数
/// </summary>
[SerializeField]
public class DrawPathEventArgs : EventArgs
{
    /// <summary>
    /// 路径点状态
    /// </summary>
    public StateOfPathObject stateOfPathObject = StateOfPathObject.Normol;
    /// <summary>
    /// 路径点
    /// </summary>
    public PathPoint pathPoint = new PathPoint();

}

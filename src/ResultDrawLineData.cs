using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One line to draw in a line level: its points, its place in the order, how far a stroke may
/// miss them (FCal scales the tolerance) and whether it must be drawn in one stroke (BYiBiHua).
/// </summary>
[Serializable]
public class ResultDrawLineData
{
    [SerializeField]
    private string id = string.Empty;
    [SerializeField]
    private int sort = 0;
    [SerializeField]
    private List<EVector3> pointPos = new List<EVector3>();
    [SerializeField]
    private float fCal = 0;
    [SerializeField]
    private bool bYiBiHua = false;

    public string Id
    {
        get { return id; }
        set { id = value; }
    }

    public int Sort
    {
        get { return sort; }
        set { sort = value; }
    }

    public List<EVector3> PointPos
    {
        get { return pointPos; }
        set { pointPos = value; }
    }

    public float FCal
    {
        get { return fCal; }
        set { fCal = value; }
    }

    public bool BYiBiHua
    {
        get { return bYiBiHua; }
        set { bYiBiHua = value; }
    }
}

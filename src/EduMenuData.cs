using System;
using UnityEngine;

/// <summary>
/// A level's course menu: its course and categories, its channel ("choice", "drag" or "line"), its
/// difficulty, whether it can be tested and whether it is open, its school ages, how it is scored
/// and whether its answers must be found in order (Sort other than 0).
/// </summary>
[Serializable]
public class EduMenuData
{
    [SerializeField]
    private string category = string.Empty;
    [SerializeField]
    private string categoryOne = string.Empty;
    [SerializeField]
    private string categoryTwo = string.Empty;
    [SerializeField]
    private string channel = string.Empty;
    [SerializeField]
    private string star = string.Empty;
    [SerializeField]
    private string iCanTest = string.Empty;
    [SerializeField]
    private string open = string.Empty;
    [SerializeField]
    private string schoolAges = string.Empty;
    [SerializeField]
    private int iScorEarithmetic = 0;
    [SerializeField]
    private int sort = 0;

    public string Category
    {
        get { return category; }
        set { category = value; }
    }

    public string CategoryOne
    {
        get { return categoryOne; }
        set { categoryOne = value; }
    }

    public string CategoryTwo
    {
        get { return categoryTwo; }
        set { categoryTwo = value; }
    }

    public string Channel
    {
        get { return channel; }
        set { channel = value; }
    }

    public string Star
    {
        get { return star; }
        set { star = value; }
    }

    public string ICanTest
    {
        get { return iCanTest; }
        set { iCanTest = value; }
    }

    public string Open
    {
        get { return open; }
        set { open = value; }
    }

    public string SchoolAges
    {
        get { return schoolAges; }
        set { schoolAges = value; }
    }

    public int IScorEarithmetic
    {
        get { return iScorEarithmetic; }
        set { iScorEarithmetic = value; }
    }

    public int Sort
    {
        get { return sort; }
        set { sort = value; }
    }
}

/*
 * Serializable record of three integers, PageNumber, PageSize and UserId, exposed through plain
 * properties over private SerializeField fields; each defaults to 0.
 */
using UnityEngine;
using System;

[Serializable]
public class TestInfo1
{
    #region 属性变量
    [SerializeField]
    private int pageNumber;
   
    [SerializeField]
    private int pageSize;

    [SerializeField]
    private int userId;
    #endregion

    #region 属性方法

    public int PageNumber
    {
        get { return pageNumber; }
        set { pageNumber = value; }
    }
    public int PageSize
    {
        get { return pageSize; }
        set { pageSize = value; }
    }
    public int UserId
    {
        get { return userId; }
        set { userId = value; }
    }

    #endregion
}

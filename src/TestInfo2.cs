/*
 * Serializable record holding a single Code string behind a plain property.
 */
using UnityEngine;
using System;

[Serializable]
public class TestInfo2
{
    #region 属性变量
    [SerializeField]
    private string code;

    #endregion

    #region 属性方法

    public string Code
    {
        get { return code; }
        set { code = value; }
    }
    #endregion
}

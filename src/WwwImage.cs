/*
 * Carries a loaded Texture2D for a WwwObject, and Dispose drops the texture reference after the
 * base cleanup.
 */
using UnityEngine;
using System;


[Serializable]
public class WwwImage : WwwObject 
{
    #region 引用对象属性
    /// <summary>
    /// 图片属性引用
    /// Unity超过20m的图片强制释放
    /// </summary>
    [SerializeField]
    private Texture2D imageContent;
    public Texture2D ImageContent
    {
        get { return imageContent; }
        set { imageContent = value; }
    }
    #endregion
    public override void Dispose()
    {
        base.Dispose();
        imageContent = null;
    }
}

/*
 * Defines the serializable record for one theme entry in a scroll list and a scroll view typed on
 * that record. The record holds a thumbnail, resource path, user name, review status, creation
 * time and a web image holder. The view's only addition to the base startup is stretching its
 * viewport's upper anchor to the parent's top-right corner.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Rendering;


[System.Serializable]
public class ThemeInfo : ScrollItemInfo
{
    [SerializeField]
    private string thumbnail; //缩略图
    [SerializeField]
    private string path; //资源路径
    [SerializeField]
    private string userName;//用户名
    /// <summary>
    /// Defaults to the last code listed beside it, so a record whose status is never assigned from
    /// data reads as not approved.
    /// </summary>
    [SerializeField]
    private string status = "2";//审核状态    0 审核中  1 审核通过  2 审核不通过
    [SerializeField]
    private string createTime;
    /// <summary>
    /// Created eagerly so that Image is non-null even before any data is assigned.
    /// </summary>
    [SerializeField]
    private WwwImage image = new WwwImage();
    public string Thumbnail
    {
        get
        {
            return thumbnail;
        }
        set
        {
            thumbnail = value;
        }
    }
    public string Path
    {
        get
        {
            return path;
        }
        set
        {
            path = value;
        }
    }

    public string UserName
    {
        get
        {
            return userName;
        }
        set
        {
            userName = value;
        }
    }
    public string Status
    {
        get
        {
            return status;
        }
        set
        {
            status = value;
        }
    }
    public string CreateTime
    {
        get
        {
            return createTime;
        }
        set
        {
            createTime = value;
        }
    }

    public WwwImage Image
    {
        get
        {
            return image;
        }

        set
        {
            image = value;
        }
    }
}

public class ThemeView : ScrollView<ThemeInfo>
{
    public override void Start()
    {
        base.Start();
        // Runs after base.Start, so any anchorMax the base setup assigns is overwritten with
        // (1,1).
        scrollrect.viewport.anchorMax = Vector2.one;
    }
}

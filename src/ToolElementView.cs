/*
 * Describes one tool element as delivered by the server, and a scroll view typed on it. The record
 * holds category, file name, resource type code, model type, a dimensions string, thumbnail, URL,
 * version, size, a permission flag and a web image. Two values are derived rather than stored.
 * ElementType is overridden by the getter from the type code. Vec_threeHigh is parsed from a
 * "a*b*c" dimensions string, either when ThreeHigh is set or lazily on the first read. Setting
 * Thumbnail also points the image at that URL.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Rendering;


[System.Serializable]
public class ToolElementInfo : ScrollItemInfo
{
    [SerializeField]
    private string category;//类别07数学
    [SerializeField]
    private string fileName;//资料名称
    [SerializeField]
    private EObjectType elementType=EObjectType.Normal;
    [SerializeField]
    private WwwBundle elementPrefab = new WwwBundle();
    [Header("[ResourcesType类型 图片1 音频2 视频3 模型4 角色5 ]")]
    [SerializeField]
    private string type;
    [SerializeField]
    private string typeText;
    [Header("[ModelType类型 对应ElementType枚举]")]
    [SerializeField]
    private int modelType = 1;
    [SerializeField]
    private string modelTypeText;
    [SerializeField]
    private string threeHigh;
    [SerializeField]
    private Vector3 vec_threeHigh;
    [SerializeField]
    private string thumbnail;
    [SerializeField]
    private string url;
    [SerializeField]
    private string version;
    [SerializeField]
    private int volume;
    [SerializeField]
    private bool permission = true;
    [SerializeField]
    private WwwImage image = new WwwImage();
    public string Name
    {
        get
        {
            return fileName;
        }
        set
        {
            fileName = value;
        }
    }

    public EObjectType ElementType
    {
        get
        {
            // The type code wins over any stored value: "1" forces Edu, and "2" or "3" force
            // Audio, written back into the field. For example, type "3" with ElementType set to
            // Normal still reads Audio; other codes return whatever was last stored.
            if (type == "1")
            {
                elementType = EObjectType.Edu;
            }
            else if (type == "2" || type == "3")
            {
                elementType = EObjectType.Audio;
            }
            return elementType;
        }
        set
        {
            elementType = value;
        }
    }

    [Obsolete]
    public WwwBundle ElementPrefab
    {
        get
        {
            return elementPrefab;
        }
        set
        {
            elementPrefab = value;
        }
    }
    public string ClassifyName
    {
        get
        {
            return category;
        }
        set
        {
            category = value;
        }
    }
    public string Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }
    public string ThreeHigh
    {
        get
        {
            return threeHigh;
        }
        set
        {
            threeHigh = value;
            // Parts 0, 2 and 1 go to x, y and z, so the middle value becomes z. For example,
            // "2*5*3" yields (2, 3, 5).
            string[] strs = threeHigh.Split('*');
            try
            {
                // Fewer than three parts, or any part float.Parse rejects, falls back to (1,1,1).
                // Parts after the third are ignored.
                if (strs.Length >= 3)
                {
                    Vec_threeHigh = new Vector3(float.Parse(strs[0]), float.Parse(strs[2]), float.Parse(strs[1]));      //下面的y实际上是模型的高度，需要对应到xz平面上
                }
                else
                {
                    Vec_threeHigh = Vector3.one;
                }
            }
            catch (Exception ue)
            {
                Vec_threeHigh = Vector3.one;
                Debug.Log(ue);
            }

        }
    }//模型长宽高
    public string Thumbnail
    {
        get
        {
            return thumbnail;
        }
        set
        {
            thumbnail = value;
            // Keeps the image source in step with the thumbnail for whichever WwwImage is current
            // at the time of the set.
            Image.SourceUrl = thumbnail;
        }
    }
    public string Path
    {
        get
        {
            return url;
        }
        set
        {
            url = value;
        }
    }
    public string Version
    {
        get
        {
            return version;
        }
        set
        {
            version = value;
        }
    }
    public int Volume
    {
        get
        {
            return volume;
        }
        set
        {
            volume = value;
        }
    }
    public int ModelType
    {
        get
        {
            return modelType;
        }
        set
        {
            modelType = value;
        }
    }
    public string typeName
    {
        get
        {
            return typeText;
        }
        set
        {
            typeText = value;
        }
    }
    public string ModelTypeText
    {
        get
        {
            return modelTypeText;
        }
        set
        {
            modelTypeText = value;
        }
    }
    public bool Permission
    {
        get
        {
            return permission;
        }
        set
        {
            permission = value;
        }
    }
    public Vector3 Vec_threeHigh
    {
        get
        {
            // A zero vector counts as "not yet computed", so dimensions of "0*0*0" parse to zero
            // and are parsed again on every read.
            if (vec_threeHigh == Vector3.zero)
            {
                // An empty or null string stores (1,1,1). Later reads are then non-zero and skip
                // parsing.
                if (string.IsNullOrEmpty(ThreeHigh))
                {
                    Vec_threeHigh = Vector3.one;
                    return Vec_threeHigh;
                }
                string[] strs = ThreeHigh.Split('*');
                try
                {
                    if (strs.Length >= 3)
                    {
                        Vec_threeHigh = new Vector3(float.Parse(strs[0]), float.Parse(strs[2]), float.Parse(strs[1]));      //下面的y实际上是模型的高度，需要对应到xz平面上
                    }
                    else
                    {
                        Vec_threeHigh = Vector3.one;
                    }
                }
                catch (Exception ue)
                {
                    Vec_threeHigh = Vector3.one;
                    Debug.Log(ue);
                }
            }
            return vec_threeHigh;
        }
        set
        {
            vec_threeHigh = value;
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

    public string FileName
    {
        get
        {
            return fileName;
        }

        set
        {
            fileName = value;
            // Name writes the same fileName field, so Name and FileName are two views of one
            // value.
            Name = fileName;
        }
    }
}

public class ToolElementsView : ScrollView<ToolElementInfo>
{
    public override void Start()
    {
        base.Start();
        // Runs after base.Start, so the viewport's upper anchor ends at (1,1).
        scrollrect.viewport.anchorMax = Vector2.one;
    }
}

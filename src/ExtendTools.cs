using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public static class ExtendTools {


    /// <summary>
    /// 该扩展方法用于获取target下的子物体childname
    /// 通过递归进行查找，层级可以不限制
    /// </summary>
    /// <param name="target"></param>
    /// <param name="childname"></param>
    /// <returns></returns>
    public static Transform GetChild(this Transform target,string childname)
    {
        // The search is depth-first: a child that does not match is searched all the way down
        // before its next sibling is checked, so a matching grandchild under child 0 wins over a
        // matching child 1. Returns null when nothing matches or target has no children.
        Transform child = null;
        for (int i = 0; i < target.childCount; i++)
        {
            if (target.GetChild(i).name == childname)
            {
                return child = target.GetChild(i);
            }
            else
            {
                child = GetChild(target.GetChild(i), childname);
                if (child)
                {
                    return child;
                }
            }
        }
        return child;
    }

    /// <summary>
    /// 该扩展方法用于获取target下的子物体childname
    /// 通过递归进行查找，层级可以不限制
    /// </summary>
    /// <param name="target"></param>
    /// <param name="childname"></param>
    /// <returns></returns>
    public static Transform GetChild(this GameObject target, string childname) {
        // Same search starting at target.transform, so target must not be null.
        Transform child = target.transform.GetChild(childname);

        return child;
    }

    /// <summary>
    /// 该扩展方法用于获取target下的子物体集合childname
    /// 通过递归进行查找，层级可以不限制
    /// </summary>
    /// <param name="target"></param>
    /// <param name="childname"></param>
    /// <returns></returns>
    public static List<Transform> GetChildList(this Transform target, string childname)
    {
        List<Transform> childs = new List<Transform>();
        // Collects every match in depth-first order; a matching child's own descendants are not
        // searched, so a same-named object nested inside a match is left out.
        for (int i = 0; i < target.childCount; i++)
        {
            if (target.GetChild(i).name == childname)
            {
                childs.Add(target.GetChild(i));
            }
            else
            {
                childs.AddRange(GetChildList(target.GetChild(i), childname));
            }
        }
        return childs;
    }

    /// <summary>
    /// 该扩展方法用于获取target下的子物体集合childname
    /// 通过递归进行查找，层级可以不限制
    /// </summary>
    /// <param name="target"></param>
    /// <param name="childname"></param>
    /// <returns></returns>
    public static List<Transform> GetChildList(this GameObject target, string childname) {
        // An empty list, not null, means no match.
        List<Transform> childs = target.transform.GetChildList(childname);

        return childs;
    }

    /// <summary>
    /// 该扩展方法用于获取target下的子物体childname组件T
    /// 通过递归进行查找，层级可以不限制
    /// 如果child中没有组件T，输出debug提示,并且返回default
    /// </summary>
    /// <param name="target"></param>
    /// <param name="childname"></param>
    /// <returns></returns>
    public static T GetChildComponent<T>(this Transform target, string childname)
    {
        // When the child is missing both log lines run; when the child exists but lacks T only the
        // second runs; a found component returns early with no log.
        Transform child = target.GetChild(childname);
        if (child)
        {
            if (child.GetComponent<T>() != null)
            {
                return child.GetComponent<T>();
            }
        }
        else
        {
            EditorDebug.Log("未找到子物体["+ childname +"]");
        }
        EditorDebug.Log("未找到["+target.name+"]上子物体[" + childname + "]上的对象[" + typeof(T).Name + "]");
        return default(T);
    }

    /// <summary>
    /// 该扩展方法用于获取target下的子物体childname组件T
    /// 通过递归进行查找，层级可以不限制
    /// 如果child中没有组件T，输出debug提示,并且返回default
    /// </summary>
    /// <param name="target"></param>
    /// <param name="childname"></param>
    /// <returns></returns>
    public static T GetChildComponent<T>(this GameObject target, string childname) {
        // Unlike the Transform overload, a null or destroyed target returns default(T) without
        // logging.
        if (target)
        {
            Transform child = target.GetChild(childname);
            if (child)
            {
                if (child.GetComponent<T>() != null)
                {
                    return child.GetComponent<T>();
                }
            }
            else
            {
                EditorDebug.Log("未找到子物体[" + childname + "]");
            }
            EditorDebug.Log("未找到[" + target.name + "]上子物体[" + childname + "]上的对象[" + typeof(T).Name + "]");
        }

        return default(T);
    }
    

    /// <summary>
    /// 该扩展方法为物体设置显示或隐藏
    /// </summary>
    /// <param name="target"></param>
    /// <param name="active"></param>
    public static void SetGameObjectActive(this Transform target, bool active)
    {
        // Unity's bool conversion also skips objects that were destroyed, not only null
        // references.
        if (target)
        {
            target.gameObject.SetActive(active);
        }
    }
    /// <summary>
    /// 该扩展方法为物体设置显示或隐藏
    /// </summary>
    /// <param name="target"></param>
    /// <param name="active"></param>
    public static void SetGameObjectActive(this Behaviour target, bool active)
    {
        if (target && target.gameObject)
        {
            target.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// 该扩展方法为物体绑定点击事件
    /// 如果object为空 输出提示信息
    /// </summary>
    /// <param name="target"></param>
    /// <param name="action"></param>
    public static void BlindClickEvent(this UnityEngine.UI.Button target,UnityEngine.Events.UnityAction action)
    {
        // Unity's overloaded == treats a destroyed button as null too; then the action is not
        // added and only an error is logged.
        if (target == null)
        {
            Debug.LogError("对象为空!绑定失败!");
        }
        else
        {
            target.onClick.AddListener(action);
        }
    }

    /// <summary>
    /// 该扩展方法为物体解绑点击事件
    /// </summary>
    /// <param name="target"></param>
    /// <param name="action"></param>
    public static void UnBlindClickEvent(this UnityEngine.UI.Button target, UnityEngine.Events.UnityAction action)
    {
        if(target==null)
        {
            Debug.LogError("对象为空!绑定失败!");
        }else
        {
            target.onClick.RemoveListener(action);
        }
    }

    /// <summary>
    /// Maps the object type to a display label; ModelCollider, Normal and any unlisted value share
    /// the same label.
    /// </summary>
    public static string ToTypeString(this EObjectType target)
    {
        switch (target)
        {
            case EObjectType.Normal:
                return "普通";
            case EObjectType.Light:
                return "灯光";
            case EObjectType.WorldGround:
                return "地面";
            case EObjectType.Video:
                return "视频";
            case EObjectType.ModelCollider:
               return "普通";
            default:
                break;
        }
        return "普通";
    }

    /// <summary>
    /// 该扩展方法将资源类型转换为数字
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public static int ToInt(this ResourcesType target)
    {
        // Image maps to 1 through LinePoint to 6; any other value falls back to 1, the same number
        // as Image.
        switch (target)
        {
            case ResourcesType.Image:
                return 1;
            case ResourcesType.Video:
                return 2;
            case ResourcesType.Audio:
                return 3;
            case ResourcesType.Bundle:
                return 4;
            case ResourcesType.Character:
                return 5;
            case ResourcesType.LinePoint:
                return 6;
            default:
                break;
        }
        return 1;
    }

    /// <summary>
    /// 该扩展方法将引用的预制体列表转换为信令使用的物料信息列表
    /// </summary>
    /// <param name="referencePrefab"></param>
    /// <returns></returns>
    public static List<MaterialInfo> ToMaterialListInfo(this ReferencePrefab referencePrefab)
    {
        List<MaterialInfo> tempMaterialInfos = new List<MaterialInfo>();
        // Builds one MaterialInfo per referenced prefab in list order: Id takes the prefab name
        // and UseInventory the reference count as a decimal string, e.g. RefNum 3 becomes "3".
        for (int i = 0; i < referencePrefab.ReferencePrefabList.Count; i++)
        {
            MaterialInfo materialInfo = new MaterialInfo();
            materialInfo.Id = referencePrefab.ReferencePrefabList[i].PrefabName;
            materialInfo.UseInventory = referencePrefab.ReferencePrefabList[i].RefNum.ToString();
            tempMaterialInfos.Add(materialInfo);
        }
        return tempMaterialInfos;
    }

    /// <summary>
    /// 按Unicode规范将字符串转换为Ascii码显示形式
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string stringToUncode(string s)
    {
        // Encoding.Unicode is little-endian UTF-16, so each character is two bytes with the low
        // byte first; the loop writes the high byte, then the low byte, to restore normal order.
        byte[] bts = System.Text.Encoding.Unicode.GetBytes(s);
        string r = "";
        for (int i = 0; i < bts.Length; i += 2)
        {
            r += "\\u" + string.Format("%{0:X2}", bts[i + 1]) + string.Format("%{0:X2}", bts[i]);
        }
        // Lowercasing turns hex such as 4E2D into 4e2d; characters outside the basic plane come
        // out as two escapes, one per surrogate.
        r = r.Replace("%", "").ToLower();
        return r;
    }

    /// <summary>  
    /// 将Unicode编码（字符串）转为中文  
    /// </summary>  
    /// <param name="str">要转换的字符串，形如：\u6211\u662f\u4E2D\u56FD\u4EBA  </param>  
    /// <returns>中文字符串</returns>  
    public static string StringUncodeToChinaese(string str)
    {
        Regex reg = new Regex(@"(?i)\\u([0-9a-f]{4})");
        string outStr = reg.Replace(str, delegate (Match m1)
        {
            return ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString();
        });
        return outStr;
    }

    /// <summary>  
    /// 替换地址中的旧服务器路径并去除空格  
    /// </summary>  
    /// <param name="str"></param>  
    /// <returns></returns>  
    public static string StringChinaeseTounicode(this string str)
    {
        // Replaces one fixed host-and-path prefix with another, then removes every space character
        // from the whole string, including ones inside the path.
        if(str.Contains("203.0.113.10:8082/oss_ali"))
        {
            str = str.Replace("203.0.113.10:8082/oss_ali", "assets-storage.example");
        }
        str = str.Replace(" ", string.Empty);
        return str;  
    }

    /// <summary>
    /// 该扩展方法讲接口返回的物体转换为具体的脚本
    /// 如果物体为空则返回null
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public static T GetController<T>(this EObject target)
    {
        // Reads the component from the object's ETransform; when that transform is null or
        // destroyed the result is default(T), which is null for reference types.
        if (target.ETransform)
        {
            return target.ETransform.GetComponent<T>();
        }
        return default(T);
    }
}

/*
 * Supplies a lazily created component on a GameObject that is hidden from the hierarchy and kept
 * across scene loads. Clear destroys it, and the next read of Agent builds a new one.
 */
using System;
using UnityEngine;

public class WwwRequestAnysc : MonoBehaviour
{
    private static MonoBehaviour wwwRequestAnysc;
    public static MonoBehaviour Agent
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed component as null, so a
            // destroyed host is recreated here.
            if (wwwRequestAnysc == null)
            {
                GameObject go = new GameObject("WwwRequestAnysc", new Type []{typeof(WwwRequestAnysc)});
                go.hideFlags = HideFlags.HideInHierarchy;
                wwwRequestAnysc = go.GetComponent<WwwRequestAnysc>();
            }
            return wwwRequestAnysc;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    /// <summary>  
    /// 清除单例。并销毁gameObject。谨慎调用
    /// </summary>  
    public static void Clear()
    {
        if (wwwRequestAnysc != null)
        {
            Destroy(wwwRequestAnysc.gameObject);
            wwwRequestAnysc = null;
        }
    }
}

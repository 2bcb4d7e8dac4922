/*
 * Static entry point that forwards page registration, display and unloading to one shared
 * PagePool, so every caller works on the same registry for the application's whole lifetime.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 页面管理
/// </summary>
public class PageManagement
{
    private static PagePool pagePool = new PagePool();

    internal static void RegisterPage(IPage page)
    {
        pagePool.RegisterPage(page);
    }

    /// <summary>
    /// 打开页面
    /// </summary>
    public static void DisplayPage(PageIdentify page, bool show = true, Page frompage = null, Transform parent = null)
    {
        // A non-null parent makes the pool use the reparenting Display overload, and frompage is
        // then not passed on.
        pagePool.DisplayPage(page, show, frompage, parent);
    }

    /// <summary>
    /// 卸载页面
    /// </summary>
    /// <param name="identify"></param>
    public static void UnLoadPage(PageIdentify identify)
    {
        pagePool.UpLoadPage(identify);
    }

    /// <summary>
    /// 卸载所有的页面
    /// </summary>
    public static void UnAllLoadPage()
    {
        pagePool.UpAllLoadPage();
    }
}

/*
 * Holds registered pages and sends display and unload requests to every page whose identify
 * matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class PagePool
{
    private List<IPage> pageList = new List<IPage>();

    internal void DisplayPage(PageIdentify page, bool show = true, Page frompage = null, Transform parent = null)
    {
        // All matches are acted on, so two pages registered with the same identify are shown or
        // hidden together.
        for (int i = 0; i < pageList.Count; i++)
        {
            if (pageList[i].GetPage() == page)
            {
                if (parent == null)
                {
                    pageList[i].Display(show, frompage);
                }
                else
                {
                    pageList[i].Display(show, parent);
                }
            }
        }
    }

    internal void RegisterPage(IPage page)
    {
        // Duplicates are detected by reference only, so a second instance of the same page is
        // still added.
        if (!pageList.Contains(page))
        {
            pageList.Add(page);
        }
    }

    internal void UpLoadPage(PageIdentify identify)
    {
        for (int i = 0; i < pageList.Count; i++)
        {
            if (pageList[i].GetPage() == identify)
            {
                IPage page = pageList[i];
                pageList[i].Dispose();
                pageList.RemoveAt(i);
            }
        }
    }

    internal void UpAllLoadPage()
    {
        // Only empties the list; the removed pages are not disposed or destroyed here.
        for (int i = pageList.Count - 1; i >= 0; i--)
        {
            pageList.RemoveAt(i);
        }
    }
}

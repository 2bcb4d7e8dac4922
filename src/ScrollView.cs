using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A list view: one item a ViewContent entry, cloned from the item template, the first child of
/// the scroll rect's content. Items report their ItemInfo.Index when clicked; with ResetIndex the
/// items count from 1 while the view's selection and OnScrollValueChanged count from 0.
/// </summary>
public class ScrollView<T> : MonoBehaviour where T : ScrollItemInfo, new()
{
    [SerializeField]
    protected ScrollRect scrollrect;
    [SerializeField]
    private List<T> viewContent = new List<T>();
    [SerializeField]
    private bool resetIndex = false;
    private List<GameObject> allScrollItemList = new List<GameObject>();
    private GameObject itemTemplate;
    private int currentIndex = -1;

    public ScrollValueEvent OnScrollValueChanged = new ScrollValueEvent();

    public List<T> ViewContent
    {
        get { return viewContent; }
        set
        {
            // A new list replaces the items built for the old one.
            if (value != viewContent)
            {
                DropItems();
            }
            viewContent = value;
        }
    }

    public List<GameObject> AllScrollItemList
    {
        get { return allScrollItemList; }
    }

    public bool ResetIndex
    {
        set { resetIndex = value; }
    }

    /// <summary>
    /// The selected entry, 0-based; each item is told so it can show its selection.
    /// </summary>
    public int Value
    {
        set
        {
            currentIndex = value;
            for (int i = 0; i < allScrollItemList.Count; i++)
            {
                allScrollItemList[i].GetComponent<ScrollItem<T>>().OnSelect(value);
            }
        }
    }

    public virtual void Start()
    {
    }

    public void InitScrollView(List<T> content)
    {
        ViewContent = content;
        InitScrollView();
    }

    /// <summary>
    /// Builds an item for each ViewContent entry that has none yet; an entry without an Index gets
    /// its position.
    /// </summary>
    public virtual void InitScrollView()
    {
        GameObject template = ItemTemplate();
        if (template == null)
        {
            return;
        }
        for (int i = allScrollItemList.Count; i < viewContent.Count; i++)
        {
            T info = viewContent[i];
            if (info.Index < 0)
            {
                info.Index = resetIndex ? i + 1 : i;
            }
            GameObject item = Instantiate(template, template.transform.parent);
            ScrollItem<T> scrollItem = item.GetComponent<ScrollItem<T>>();
            scrollItem.ResetIndex = resetIndex;
            scrollItem.SetItemInfo(info, OnItemSelect);
            allScrollItemList.Add(item);
        }
    }

    public void ClearContent()
    {
        DropItems();
        viewContent.Clear();
    }

    private void DropItems()
    {
        for (int i = 0; i < allScrollItemList.Count; i++)
        {
            allScrollItemList[i].GetComponent<ScrollItem<T>>().Dispose();
            Destroy(allScrollItemList[i]);
        }
        allScrollItemList.Clear();
        currentIndex = -1;
    }

    public T GetCurrentSelection()
    {
        return currentIndex >= 0 && currentIndex < viewContent.Count ? viewContent[currentIndex] : null;
    }

    private void OnItemSelect(int itemIndex)
    {
        int index = resetIndex ? itemIndex - 1 : itemIndex;
        Value = index;
        OnScrollValueChanged.Invoke(index);
    }

    private GameObject ItemTemplate()
    {
        if (itemTemplate == null)
        {
            Transform content = scrollrect != null && scrollrect.content != null ? scrollrect.content : transform;
            if (content.childCount == 0)
            {
                Debug.LogError(name + ": the list has no item template");
                return null;
            }
            itemTemplate = content.GetChild(0).gameObject;
            itemTemplate.SetActive(false);
        }
        return itemTemplate;
    }
}

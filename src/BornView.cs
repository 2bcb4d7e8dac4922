/*
 * A single scrolling column of numbers for the birthday picker. It fills its list with every value
 * from two below startIndex to two above endIndex, and hides the two padding rows at each end so
 * the first and last real values can reach the selection slot. The selected row is tracked as an
 * offset from startIndex, and after a drag the content snaps to the nearest row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 生日选择时间
/// </summary>
public class BornView : ScrollView<TimeItemInfo>, IEndDragHandler
{
    private RectTransform rectTrans;

    [SerializeField]
    public int startIndex;
    [SerializeField]
    public int endIndex;

    private float average;
    private int index = 0;

    public override void Start()
    {
        base.Start();
    }

    public void Init()
    {
        rectTrans = ExtendTools.GetChild(transform, "Content").GetComponent<RectTransform>();
        average = rectTrans.GetChild(0).GetComponent<RectTransform>().sizeDelta.y;
        // A zero start or end skips building the items and the initial scroll.
        if (endIndex == 0 || startIndex == 0)
        {
            return;
        }
        for (int i = startIndex - 2; i < endIndex + 3; i++)
        {
            TimeItemInfo info = new TimeItemInfo();
            info.ID = i.ToString();
            ViewContent.Add(info);
        }
        InitScrollView();

        if (AllScrollItemList.Count < 2)
        {
            return;
        }
        AllScrollItemList[0].GetComponent<Text>().enabled = false;
        AllScrollItemList[0].GetComponent<TimeItem>().enabled = false;
        AllScrollItemList[1].GetComponent<Text>().enabled = false;
        AllScrollItemList[1].GetComponent<TimeItem>().enabled = false;
        AllScrollItemList[AllScrollItemList.Count - 1].GetComponent<Text>().enabled = false;
        AllScrollItemList[AllScrollItemList.Count - 1].GetComponent<TimeItem>().enabled = false;
        AllScrollItemList[AllScrollItemList.Count - 2].GetComponent<Text>().enabled = false;
        AllScrollItemList[AllScrollItemList.Count - 2].GetComponent<TimeItem>().enabled = false;

        // Each row is one item height, so offset 3 with 40-unit rows scrolls the content up by
        // 120.
        float y = index * average;
        rectTrans.anchoredPosition = new Vector3(0, y, 0);
    }

    /// <summary>
    /// 获取当前显示的时间
    /// </summary>
    /// <returns></returns>
    public string GetTime()
    {
        // The list starts two below startIndex, so index + 2 is the row holding startIndex +
        // index; with startIndex 1 and index 5 it returns "6".
        return ViewContent[index + 2].ID;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        float distance = 1000;
        for (int i = 0; i < endIndex - startIndex + 1; i++)
        {
            // Picks the row offset nearest to the content's height. With 40-unit rows and y at 95,
            // offset 2 (80) beats offset 3 (120). If no offset lies within 1000 units, index keeps
            // its previous value.
            if (distance >= System.Math.Abs((i) * average - rectTrans.localPosition.y))
            {
                distance = System.Math.Abs((i) * average - rectTrans.localPosition.y);
                index = i;
            }
        }
        float y = index * average;
        rectTrans.anchoredPosition = new Vector3(0, y, 0);
    }

    /// <summary>
    /// 设置时间
    /// </summary>
    /// <param name="startTime"></param>
    /// <param name="EndTime"></param>
    /// <param name="initIndex"></param>
    public void SetTime(int startTime, int EndTime, int initIndex = 0)
    {
        startIndex = startTime;
        endIndex = EndTime;
        index = initIndex;
    }
}

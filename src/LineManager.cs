/*
 * Tracks the strokes of a line-drawing level in static lists that every LineManager shares.
 * posList holds the points of the stroke currently being judged, and goList holds one GameObject
 * per stroke, each with a LineController, with the newest stroke last. BuildLine begins a stroke.
 * CutWrongSegment splits the newest stroke at a point index: the head is kept, and the tail is
 * copied, shown in the error colour, then destroyed after three seconds. LineCorrect and
 * RemoveCurrentLine recolour the newest stroke, and ClearLine tears everything down.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineManager : MonoBehaviour
{
    static LineManager instance;
    public static LineManager Instance
    {
        get
        {
            // The cast to object skips Unity's overloaded null test, so only a real null reference
            // creates a new instance, not a destroyed one.
            if ((object)instance == null)
            {
                instance = new LineManager();
            }
            return instance;
        }
    }

    //记录位置的列表
    static List<Vector3> posList = new List<Vector3>();
    /// <summary>
    /// The setter replaces the static list, so the change reaches every caller.
    /// </summary>
    public List<Vector3> PosList
    {
        get
        {
            return posList;
        }
        set
        {
            posList = value;
        }
    }

    //存储线的数组
    static List<GameObject> goList = new List<GameObject>();

    //当前是否绘制错误线段
    bool bCanNotDrawLine;
    public bool BCanNotDrawLine
    {
        get
        {
            return bCanNotDrawLine;
        }
        set
        {
            bCanNotDrawLine = value;
        }
    }

    /// <summary>
    /// ***********  绘制线的方法集合  *********/
    /// </summary>
    /// 
    public void BuildLine()
    {
        //清空记录位置的列表
        posList.Clear();
        //创建线段
        GameObject gameObject1 = new GameObject("DrawLine", typeof(LineController));
        // CutWrongSegment, LineCorrect and RemoveCurrentLine all act on the last entry, so they
        // throw if no stroke has been built.
        goList.Add(gameObject1);
        Debug.Log("添加线段 goList Count :" + goList.Count);
    }

    //剪切线段
    public void CutWrongSegment(int index)
    {
        // The copy is made before the original is shortened, so it starts with the full
        // LineRenderer state. Example: with 10 points and index 3, the original keeps points 0 to
        // 3 and the copy gets points 4 to 9. The index must be below PosList.Count.
        GameObject line1 = goList[goList.Count - 1];
        GameObject gameObject2 = Instantiate(line1);
        line1.transform.GetComponent<LineRenderer>().positionCount = index + 1;
        Vector3[] vectors = new Vector3[index + 1];
        for (int i = 0; i < index + 1; i++)
        {
            vectors[i] = PosList[i];
        }
        line1.transform.GetComponent<LineRenderer>().SetPositions(vectors);
        gameObject2.GetComponent<LineController>().BCut = true;
        List<Vector3> list2 = new List<Vector3>();
        for (int i = 0; i < PosList.Count; i++)
        {
            Vector3 item = PosList[i];
            list2.Add(item);
        }
        list2.RemoveRange(0, index + 1);
        Vector3[] list3 = new Vector3[list2.Count];
        for (int i = 0; i < list2.Count; i++)
        {
            list3[i] = list2[i];
        }
        gameObject2.GetComponent<LineRenderer>().positionCount = list3.Length;
        gameObject2.GetComponent<LineRenderer>().SetPositions(list3);
        // The copy is never added to goList, so ClearLine leaves it alone and only this timed
        // coroutine removes it.
        App.Instance.StartCoroutine(RemoveCutLine(gameObject2));
    }

    //3秒之后删除切线
    public System.Collections.IEnumerator RemoveCutLine(GameObject go_CutLine)
    {
        go_CutLine.GetComponent<LineRenderer>().startColor = new Color(ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.R, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.G, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.B, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.A);
        go_CutLine.GetComponent<LineRenderer>().endColor = new Color(ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.R, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.G, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.B, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.A);
        yield return new WaitForSeconds(3f);
        // A destroyed Unity object compares equal to null, so a copy already gone is skipped.
        if (go_CutLine != null)
        {
            Destroy(go_CutLine);
        }
    }

    //设置好答案之后的线条变色
    public void LineCorrect(bool bLines)
    {
        GameObject currentObject = goList[goList.Count - 1];
        currentObject.GetComponent<LineRenderer>().startColor = new Color(ThemeData.Instance.LevelData.LineInfo.LineRightcolor.R, ThemeData.Instance.LevelData.LineInfo.LineRightcolor.G, ThemeData.Instance.LevelData.LineInfo.LineRightcolor.B, ThemeData.Instance.LevelData.LineInfo.LineRightcolor.A);
        currentObject.GetComponent<LineRenderer>().endColor = new Color(ThemeData.Instance.LevelData.LineInfo.LineRightcolor.R, ThemeData.Instance.LevelData.LineInfo.LineRightcolor.G, ThemeData.Instance.LevelData.LineInfo.LineRightcolor.B, ThemeData.Instance.LevelData.LineInfo.LineRightcolor.A);
    }

    //错误时移除当前绘制线段
    public System.Collections.IEnumerator RemoveCurrentLine()
    {
        // The stroke is captured when the call is made, so a stroke built during the three-second
        // wait is not the one removed.
        GameObject currentObject = goList[goList.Count - 1];
        currentObject.GetComponent<LineRenderer>().startColor = new Color(ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.R, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.G, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.B, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.A);
        currentObject.GetComponent<LineRenderer>().endColor = new Color(ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.R, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.G, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.B, ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.A);
        yield return new WaitForSeconds(3f);
        Destroy(currentObject);
        goList.Remove(currentObject);
    }

    //隐藏频道控件
    public void HideOption(Vector3 mousePos)
    {
        // Hides every option whose position is within 3 units of mousePos, and can hide more than
        // one.
        for (int i = 0; i < BaseStage.OptionList.Count; i++)
        {
            if (Vector3.Distance(BaseStage.OptionList[i].Position.ToVector3(), mousePos) <= 3f)
            {
                if (BaseStage.OptionList[i].ETransform != null)
                {
                    BaseStage.OptionList[i].ETransform.gameObject.SetActive(false);
                }
            }
        }
    }

    //清空绘制
    public void ClearLine()
    {
        // Destroys every stroke and empties both lists, so the next BuildLine starts from a clean
        // state.
        for (int i = 0; i < goList.Count; i++)
        {
            Destroy(goList[i]);
        }
        bCanNotDrawLine = false;
        goList.Clear();
        posList.Clear();
    }

}

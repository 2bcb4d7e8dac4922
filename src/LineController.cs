using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


public class LineController : MonoBehaviour
{
    LineRenderer lineRenderer;
    int LengthOfLineRenderer;
    bool bCut = false;
    public bool BCut
    {
        get { return bCut; }
        set { bCut = value; }
    }
    Ray ray;
    RaycastHit raycastHit;
    Vector3 position;
    float offset = 2;
    List<Vector3> pointList = new List<Vector3>();
    void Start()
    {
        if (!gameObject.GetComponent<LineRenderer>())
        {
            lineRenderer = gameObject.AddComponent<LineRenderer>();
            lineRenderer.material = Resources.Load<Material>("Materials/LineMaterial");
            lineRenderer.startColor = new Color(ThemeData.Instance.LevelData.LineInfo.LineNormolcolor.R, ThemeData.Instance.LevelData.LineInfo.LineNormolcolor.G, ThemeData.Instance.LevelData.LineInfo.LineNormolcolor.B, ThemeData.Instance.LevelData.LineInfo.LineNormolcolor.A);
            lineRenderer.endColor = new Color(ThemeData.Instance.LevelData.LineInfo.LineNormolcolor.R, ThemeData.Instance.LevelData.LineInfo.LineNormolcolor.G, ThemeData.Instance.LevelData.LineInfo.LineNormolcolor.B, ThemeData.Instance.LevelData.LineInfo.LineNormolcolor.A);
            if (ThemeData.Instance.LevelData.LineInfo.LineSize != 0)
            {

                lineRenderer.startWidth = (float)ThemeData.Instance.LevelData.LineInfo.LineSize / 10f;
                lineRenderer.endWidth = (float)ThemeData.Instance.LevelData.LineInfo.LineSize / 10f;
            }
            else
            {
                lineRenderer.startWidth = 3;
                lineRenderer.endWidth = 3;
            }
            lineRenderer.numCapVertices = 50;
            lineRenderer.numCornerVertices = 50;
            Vector3[] startPos = new Vector3[2];
            startPos[0] = Camera.main.ScreenToWorldPoint(new Vector3(-100, -100, 1));
            startPos[1] = Camera.main.ScreenToWorldPoint(new Vector3(-100, -100, 1));
            lineRenderer.SetPositions(startPos);
        }
    }
    void Update()
    {
        if (BCut)
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            StartCoroutine(StartDrawLine());
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (!LineManager.Instance.BCanNotDrawLine)
            {
                Debug.Log("GetMouseButtonUp aaaaaa");
                LineManager.Instance.PosList.AddRange(pointList);
#if !BUILD_TEMPALTE
                BaseStage.EventOnChoice.Invoke(null);
#endif
                enabled = false;
                LineManager.Instance.BuildLine();
            }
            if (LineManager.Instance.BCanNotDrawLine)
            {
                LineManager.Instance.BCanNotDrawLine = false;
            }


        }
    }

    IEnumerator StartDrawLine()
    {
        Debug.Log("StartDrawLine cccccccccccc");
        Debug.Log("StartDrawLine aaaaaa");
        if (!LineManager.Instance.BCanNotDrawLine)
        {
            position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1));
            LengthOfLineRenderer++;
            lineRenderer.positionCount = LengthOfLineRenderer;
            lineRenderer.SetPosition(LengthOfLineRenderer - 1, position);
            LineManager.Instance.HideOption(position);

            if (pointList.Count <= 0)
            {
                pointList.Add(position);
            }
            else
            {
                if (Vector3.Distance(pointList[pointList.Count - 1], position) >= offset)
                {
                    pointList.Add(position);
                }

            }
        }
        yield return null;

    }

}

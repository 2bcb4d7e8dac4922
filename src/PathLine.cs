/*
 * A line object drawn between two path points. It keeps its start and end positions and the
 * controllers at each end, and it stretches, places and rotates its transform to span them in the
 * XY plane. It also counts overlaps with colliders tagged sceneobject or RoomObject, so it can
 * flag whether something lies on the line.
 */
using UnityEngine;

public class PathLine : MonoBehaviour
{
    #region Field
    public PathPointController startPathPointBehaviour;//起点类

    public PathPointController endPathPointBehaviour;//终点类

    public Vector3 endPos;

    public Vector3 startPos;

    public float length = 1;

    public float wideth;

    private Transform tran_PathLine;

    public Color colorColliderWall;//当碰撞物体时的颜色

    public Color colorInitial;//初始颜色

    public bool bLineColliderOther = false;//检测线上是否有障碍物

    /// <summary>
    /// Counts overlaps so that the flag is cleared only when the last tagged collider leaves.
    /// </summary>
    private int iColliderNum = 0;//碰撞次数
    #endregion

    #region Attributes
    public PathPointController StartPathPointBehaviour
    {
        get
        {
            return startPathPointBehaviour;
        }
        set
        {
            startPathPointBehaviour = value;
        }
    }

    public PathPointController EndPathPointBehaviour
    {
        get
        {
            return endPathPointBehaviour;
        }
        set
        {
            endPathPointBehaviour = value;
        }
    }
    #endregion

    #region Method
    void Awake()
    {
        tran_PathLine = transform;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void InitData(float len, float wide)//初始化线信息
    {
        length = len;
        wideth = wide;
    }

    /// <summary>
    /// Places the transform at the start, scales X by distance divided by the base length, and
    /// rotates about Z toward the end, so the mesh must run along local +X from its pivot. Example:
    /// length 2 and points 6 apart give scaleX 3. The scale has a floor of 0.01, so it never
    /// reaches zero when the points coincide.
    /// </summary>
    public void UpdatePos(Vector3 startPos1, Vector3 endPos1)//更新线
    {
        startPos = startPos1;
        endPos = endPos1;
        float len = Vector3.Distance(startPos, endPos);
        float scaleX = len / length;
        if (scaleX < 0.01f)
        {
            scaleX = 0.01f;
        }
        tran_PathLine.position = startPos;
        tran_PathLine.localRotation = Quaternion.AngleAxis(-GetAngle(startPos1, endPos1), Vector3.forward);
        tran_PathLine.localScale = new Vector3(scaleX, 1, 1);
    }

    /// <summary>
    /// Returns the clockwise angle, from 0 to 360, of the XY projection measured from +X; Z is
    /// ignored. The cross product's Z equals minus the direction's y, so upward directions are
    /// flipped. Example: (0,1) gives 90, then 270, and UpdatePos negates that to -270, which points
    /// the line up.
    /// </summary>
    public float GetAngle(Vector3 startPos1, Vector3 endPos1)//获取线的角度
    {
        Vector3 viewDir = endPos1 - startPos1;
        Vector2 selfDir = new Vector2(viewDir.x, viewDir.y);
        float curAngle = Vector2.Angle(selfDir, Vector2.right);

        if (Vector3.Cross(selfDir, Vector2.right).z < 0)
        {
            curAngle = 360 - curAngle;
        }
        return curAngle;
    }

    /// <summary>
    /// Scrolls the texture offset left by 0.2 units per second; Renderer.material gives this line
    /// its own material instance.
    /// </summary>
    private void LineMove()
    {
        Vector2 offset = tran_PathLine.GetComponent<Renderer>().material.mainTextureOffset;
        offset.x = offset.x - 0.2f * Time.deltaTime;
        tran_PathLine.GetComponent<Renderer>().material.mainTextureOffset = offset;
    }

    public void SetWallColor(Color color)//设置线的颜色
    {
    }

    void OnTriggerEnter(Collider other)//当线碰撞到物体时
    {
        if (other.tag == "sceneobject" || other.tag == "RoomObject")
        {
            bLineColliderOther = true;
            SetWallColor(colorColliderWall);
            iColliderNum++;
        }
    }

    void OnTriggerExit(Collider other)//当线脱离碰撞时
    {
        if (other.tag == "sceneobject" || other.tag == "RoomObject")
        {
            iColliderNum--;
            // The count is reset to zero so that an exit without a counted enter cannot leave it
            // negative.
            if (iColliderNum <= 0)
            {
                bLineColliderOther = false;
                SetWallColor(colorInitial);
                iColliderNum = 0;
            }
        }
    }
    public void OnTriggerStay(Collider other)
    {
    }
    #endregion
}

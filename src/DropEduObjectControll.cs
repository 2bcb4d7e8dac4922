/*
 * Lets a UI element be dragged with the pointer and snapped back afterward. Init records the
 * starting world position, the child Images and the sibling index. Pointer down raises the element
 * and turns off raycasts on its images, so the pointer can reach elements beneath it. Drag follows
 * the mouse through the press camera. End drag restores raycasts and depth, reports the element on
 * BaseStage.EventOnChoice, and returns it to the recorded position after 0.1 s.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 拖动物体，左右交换的物体接口
/// 位置交换区
/// </summary>
public class DropEduObjectControll : EduObjectControll, IPointerDownHandler, IDragHandler, IEndDragHandler, IPointerUpHandler
{
    Vector3 globalMousePos;
    Vector3 tempPos;

    int depth;
    /// <summary>
    /// Replaced in Init by every Image on this object and its children.
    /// </summary>
    Image[] imagrArray = new Image[3];
    public override void Init(UIElementObject uiObject)
    {
        base.Init(uiObject);
        tempPos = gameObject.GetComponent<RectTransform>().position;
        imagrArray = gameObject.GetComponentsInChildren<Image>();
        depth = transform.GetSiblingIndex();
    }

    public void BRaycastTarget(bool b)
    {
        for (int i = 0; i < imagrArray.Length; i++)
        {
            imagrArray[i].raycastTarget = b;
        }
        // Child index 1 must hold a RawImage; it is set on its own because
        // GetComponentsInChildren<Image> does not return RawImage components.
        transform.GetChild(1).GetComponent<RawImage>().raycastTarget = b;
    }

    #region IPointerDownHandler接口部分
    /// <summary>
    /// 手指按下置顶并禁止射线检测
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Raising the sibling index draws the element over lower siblings while it is dragged.
        transform.SetSiblingIndex(30);
        //拖动时候禁止射线检测
        BRaycastTarget(false);
    }
    #endregion

    #region IDragHandler接口部分
    public void OnDrag(PointerEventData eventData)
    {
        //获取鼠标位置
        globalMousePos = eventData.pressEventCamera.ScreenToWorldPoint(Input.mousePosition);
        //把鼠标位置赋值object位置
        gameObject.GetComponent<RectTransform>().position = new Vector3(globalMousePos.x, globalMousePos.y, 0);
    }
    #endregion


    #region IEndDragHandler拖动结束的接口部分
    public void OnEndDrag(PointerEventData eventData)
    {
        //结束拖动时候允许射线检测
        try
        {
            BRaycastTarget(true);
            // Stores the dropped transform in uiObject before the choice event, so listeners see
            // where the drag ended.
            uiObject.ETransform = gameObject.GetComponent<RectTransform>();
            transform.SetSiblingIndex(depth);
            BaseStage.EventOnChoice.Invoke(uiObject);

            // The choice handler may deactivate the object, and a coroutine cannot start on an
            // inactive object, so this is checked first.
            if (gameObject.activeSelf)
                StartCoroutine(ResetPos());



        }
        catch (System.Exception)
        {
            // If the handler throws, the element is still sent back home while it is active.
            if (gameObject.activeSelf)
                StartCoroutine(ResetPos());
        }
    }

    IEnumerator ResetPos()
    {
        //如果没有释放到响应位置则自动归零

        yield return new WaitForSeconds(0.1f);
        {

            // Restores the world position captured in Init.
            gameObject.GetComponent<RectTransform>().position = tempPos;
        }
        yield return null;
    }
    #endregion

    #region IPointerUpHandler弹起执行的部分
    /// <summary>
    /// 手指抬起恢复射线检测
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        BRaycastTarget(true);
    }
    #endregion    

}

/*
 * Sets the inherited bChoice flag while a pointer is over this element and clears it on exit.
 */
using UnityEngine.EventSystems;

/// <summary>
/// 拖动到目标区域被识别的可视接口
/// </summary>
public class DropTargetEduObjectControll : EduObjectControll, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        bChoice = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        bChoice = false;
    }
}

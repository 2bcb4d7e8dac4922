using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows its Content as a tooltip while the pointer is over its object.
/// </summary>
public class TipButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private string content = string.Empty;

    public string Content
    {
        set { content = value; }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        TipPanel.DisplayTip(content);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        TipPanel.DisplayTip(false);
    }
}

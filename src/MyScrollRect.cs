/*
 * Replaces wheel scrolling: the wheel's vertical delta widens or narrows the content's
 * HorizontalLayoutGroup spacing, clamped between 4 and 20.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MyScrollRect : ScrollRect
{
	public override void OnScroll(PointerEventData data)
	{
		HorizontalLayoutGroup component = base.content.GetComponent<HorizontalLayoutGroup>();
		component.spacing += data.scrollDelta.y;
		component.spacing = Mathf.Clamp(component.spacing, 4f, 20f);
	}
}

/*
 * Scroll view of frame items that enables ResetIndex and pins the viewport's top-right anchor to
 * its parent's corner after base setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameEditorUIView : ScrollView<FrameEditorUIItemInfo>
{
    public override void Start()
    {
        base.Start();
        ResetIndex = true;
        this.scrollrect.viewport.anchorMax = Vector2.one;
    }
}

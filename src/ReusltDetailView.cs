/*
 * Detail list view: after the base Start it sets ResetIndex and moves the viewport's max anchor to
 * its parent's top-right corner.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReusltDetailView : ScrollView<ReusltDetailItemInfo>
{
    public override void Start()
    {
        base.Start();
        ResetIndex = true;
        scrollrect.viewport.anchorMax = Vector2.one;
    }
}

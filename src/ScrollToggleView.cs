/*
 * Toggle-entry view holding a ToggleGroup reference; Start just runs the base Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollToggleView : ScrollView<ScrollToggleItemInfo>
{
    [SerializeField]
    ToggleGroup toggleGroup;

    public override void Start()
    {
        base.Start();
    }
}

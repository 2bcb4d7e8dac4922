/*
 * Answer list view that turns ResetIndex on after the base Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultView : ScrollView<ResultItemInfo>
{
    public override void Start()
    {
        base.Start();
        ResetIndex = true;
    }
}

/*
 * Result-row scroll view that sets ResetIndex, so rows treat selection indexes as zero-based.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class ResultDrawLineView : ScrollView<ResultDrawLineItemInfo>
{
    public override void Start()
    {
        base.Start();

        ResetIndex = true;
    }



}

/*
 * One answer held in ThemeResources: the UI element that is the answer, plus its detail entries.
 * The detail list starts empty, and each ResultItemInfo built from it shares the same list object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultSingle
{
    private UIElementObject uiEobject;
    private List<ReusltDetailItemInfo> reusltDetailInfoList = new List<ReusltDetailItemInfo>();

    public UIElementObject UiEobject
    {
        get
        {
            return uiEobject;
        }

        set
        {
            uiEobject = value;
        }
    }

    public List<ReusltDetailItemInfo> ReusltDetailInfoList
    {
        get
        {
            return reusltDetailInfoList;
        }

        set
        {
            reusltDetailInfoList = value;
        }
    }
}

/*
 * Holds an inspector-edited list of button entry infos and passes it to the inherited
 * InitScrollView only when CreateScrollView is called.
 */
using System.Collections.Generic;
using UnityEngine;
public class ScrollButtonView : ScrollView<ScrollButtonItemInfo>
{
    [SerializeField]
    List<ScrollButtonItemInfo> scrollButtonContent = new List<ScrollButtonItemInfo>();

    public override void Start()
    {
        base.Start();
    }

    public void CreateScrollView()
    {
        InitScrollView(scrollButtonContent);
    }
}

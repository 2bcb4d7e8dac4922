using UnityEngine;

/// <summary>
/// 滚动视图
/// </summary>
public class SellingGoodsView : ScrollView<SellingGoodsInfo>
{

}

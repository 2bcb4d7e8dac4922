/*
 * Renders one goods entry as a duration label, a price followed by its original price, and an
 * optional texture.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 子项，继承自ScrollItem
/// </summary>
public class SellingGoodsItem : ScrollItem<SellingGoodsInfo>
{
    [SerializeField]
    private Text text_Time;
    [SerializeField]
    private Text text_Price;

    [SerializeField]
    private RawImage image;

    private float[] oldPriceList = new float[] { 99, 299, 599, 1188 };

    public override void SetItemInfo(SellingGoodsInfo scrolliteminfo, UnityAction<int> ua )
    {
        try
        {
            base.SetItemInfo(scrolliteminfo, ua);
            // For the unit "月", "个" is inserted, so 3 shows as "3个月"; any other unit follows the
            // number directly.
            if (scrolliteminfo.PritimeLengthUnitText == "月")
            {
                text_Time.text = scrolliteminfo.TimeLength + "个" + scrolliteminfo.PritimeLengthUnitText;
            }
            else
            {
                text_Time.text = scrolliteminfo.TimeLength + scrolliteminfo.PritimeLengthUnitText;
            }
            // The original price is looked up by the item's Index minus one, so only Index 1 to 4
            // finds one. Any exception in this block falls through to the catch, which shows the
            // duration and price without an original price.
            text_Price.text = '¥' + scrolliteminfo.Price.ToString() + "（原价" + oldPriceList[ItemInfo.Index - 1] + "）";
            if (image != null)
            {
                image.texture = scrolliteminfo.ItemTex;
            }
        }
        catch (Exception )
        {
            text_Time.text = scrolliteminfo.TimeLength + scrolliteminfo.PritimeLengthUnitText;
            text_Price.text ='¥'+ scrolliteminfo.Price.ToString();
        }

        
    }
}

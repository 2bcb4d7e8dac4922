/*
 * One row in a category column; OnSelect turns the row's toggle on when the selected index matches
 * its own Index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ToolClassifyItem : ScrollItem<ToolClassifyInfo> {

    [SerializeField]
    private Toggle toggle_Item;

    public override void InitItem() {
        base.InitItem();
    }

    void OnOpenChildClassify(bool arg0) {
        ItemInfo.Open = arg0;
        ActiveSelect();
    }

    public override void OnSelect(int index) {
        base.OnSelect(index);
        if (ResetIndex) {
            // With ResetIndex set, the incoming index is shifted up by one before it is compared
            // with ItemInfo.Index.
            index++;
        }
        if (index == ItemInfo.Index) {
            if (toggle_Item.isOn == false) {
                // The toggle is turned on while its GameObject is briefly inactive and is then
                // reactivated.
                toggle_Item.gameObject.SetActive(false);
                toggle_Item.isOn = true;
                toggle_Item.gameObject.SetActive(true);
            }
        }
    }
}

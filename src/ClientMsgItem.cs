/*
 * A scroll-list row for one ClientInfo. InitItem copies the customer name, the mobile number, and
 * the two spouse names joined by a comma into its text fields. The two buttons are public so other
 * code can wire them. SetItemInfo only defers to the base class.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ClientMsgItem : ScrollItem<ClientInfo>
{
    [SerializeField]
    private Text customerNameText;
    [SerializeField]
    private Text mobileNumberText;
    [SerializeField]
    private Text spouseNameText;
    [SerializeField]
    public Button clientMsgBtn;
    [SerializeField]
    public Button dinDanBtn;

    public override void InitItem()
    {
        customerNameText.text = ItemInfo.CustomerName;
        mobileNumberText.text = ItemInfo.MobileNumber;
        spouseNameText.text = ItemInfo.BridegroomName + "," + ItemInfo.BrideName;
    }

    public override void SetItemInfo(ClientInfo scrolliteminfo, UnityAction<int> ua)
    {
        base.SetItemInfo(scrolliteminfo, ua);
    }

}

/*
 * Extends the generic scroll view so each built row's two buttons raise events carrying the row
 * index, which lets the owner look up the record behind that row.
 */
using UnityEngine;

public class ClientMsgView : ScrollView<ClientInfo> {
    public ScrollValueEvent OnClickClientMsgEvent = new ScrollValueEvent();
    public ScrollValueEvent OnClickDinDanEvent = new ScrollValueEvent();
    public override void InitScrollView()
    {
        base.InitScrollView();
        for (int i = 0; i < AllScrollItemList.Count; i++)
        {
            ClientMsgItem clientMsgItem = AllScrollItemList[i].GetComponent<ClientMsgItem>();
            // clientMsgItem is declared inside the loop, so each lambda captures its own row
            // rather than the last one.
            clientMsgItem.clientMsgBtn.onClick.AddListener( ()=> { OnClickClientMsg(clientMsgItem); });
            clientMsgItem.dinDanBtn.onClick.AddListener(() => { OnClickDinDan(clientMsgItem); });
        }
    }
    private void OnClickClientMsg(ClientMsgItem clientMsgItem)
    {
        if (OnClickClientMsgEvent!=null)
        {
            // Passes the row's Index, which the owner set to the record's position in its list.
            OnClickClientMsgEvent.Invoke(clientMsgItem.ItemInfo.Index);
        }
    }
    private void OnClickDinDan(ClientMsgItem clientMsgItem)
    {
        if (OnClickDinDanEvent != null)
        {
            OnClickDinDanEvent.Invoke(clientMsgItem.ItemInfo.Index);
        }
    }
}

/*
 * Order button page that records ClassShop as the current operation in the shared
 * ParentOperateData, then opens the parent-center page with this page as the caller.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderClassPage : Page {

    #region 序列化✮✮✮

    [SerializeField]
    private Button button_Order;

    #endregion

    #region 系统函数

    public override void Start() {
        base.Start();
        button_Order.onClick.AddListener(EventOnclickOrder);
    }

    #endregion

    #region 自定义函数

    private void EventOnclickOrder() {
        ParentOperateData.Instance.CurrentOpeType = ParentOperateType.ClassShop;
        PageManagement.DisplayPage(PageIdentify.ParentCenter, true, this, null);
    }

    #endregion
}

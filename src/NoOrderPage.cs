/*
 * Page for users without a course: the order button opens the pay page. On payment success, it
 * walks up to a PlayerCenterPage and re-selects tab 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoOrderPage : Page {

    #region 序列化✮

    [SerializeField]
    private Button button_Order;
    [SerializeField]
    private PlayerCenterPage playerCenterPage;
    [SerializeField]
    private ShopPayPage shopPayPage;

    #endregion

    #region 系统函数

    public override void Start() {
        base.Start();
        button_Order.onClick.AddListener(EventOnClickOrder);

        // 支付成功处理
        shopPayPage.EventPaySuccessCallBack.AddListener(PaySuccess);
    }

    #endregion

    #region 自定义函数

    private void PaySuccess() {
        LogModel.Log("PaySuccess");
        try {
            // 购买套装 回到我的课程页面
            Transform tran = transform.parent.parent.parent;
            if (tran.GetComponent<PlayerCenterPage>() != null) {
                // Calls tab 3 off, sets its toggle on, then calls it on, so the handler runs an
                // off-then-on pass even if tab 3 was already selected.
                tran.GetComponent<PlayerCenterPage>().OnClickToggle(3, false);
                tran.GetComponent<PlayerCenterPage>().ToggleList[3].isOn = true;
                tran.GetComponent<PlayerCenterPage>().OnClickToggle(3, true);
            }

        } catch (System.Exception) {
            Debug.Log("网络异常，请稍后再试");
        }
    }

    private void EventOnClickOrder() {
        shopPayPage.Display(true);
    }

    #endregion
}

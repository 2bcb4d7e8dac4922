/*
 * Shows when the user's course access expires and opens the pay page. After a successful payment,
 * it recomputes the text from the user's stored VipRemainingDate.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyOrderPage : Page {

    #region 序列化✮

    [SerializeField]
    private Button button_Pay;
    [SerializeField]
    private Text text_UseTime;
    [SerializeField]
    private ShopPayPage shopPayPage;

    #endregion

    #region 系统函数

    public override void Start() {
        base.Start();
        button_Pay.onClick.AddListener(EventOnClickPay);

        // 支付成功处理
        shopPayPage.EventPaySuccessCallBack.AddListener(PaySuccess);
    }

    #endregion

    #region 自定义函数

    // 设置数据
    public void SetItem(string userTime) {
        text_UseTime.text = GetExpireTime(userTime);
    }

    private void EventOnClickPay() {
        shopPayPage.Display(true);
    }

    private void PaySuccess() {
        LogModel.Log("PaySuccess");
        text_UseTime.text = GetExpireTime(UserModel.Instance.LoginUserInfo.VipRemainingDate);
    }

    /// <summary>
    /// Adds the remaining days to the current local time, so "30" gives today plus 30 days. The
    /// date is written as year-month-day without zero padding, followed by the raw day count;
    /// non-numeric input makes int.Parse throw.
    /// </summary>
    private string GetExpireTime(string userTime) {
        int day = int.Parse(userTime);

        System.DateTime expire = System.DateTime.Now.AddDays(day);

        return expire.Year + "-" + expire.Month + "-" + expire.Day + "(剩余" + userTime + "天)";
    }

    #endregion
}

/*
 * Course page that switches between two child pages: the order page when the logged-in user has
 * VIP days left, and the no-order page otherwise. Display decides from the locally stored
 * VipRemainingDate. UserIsVIP asks the server, and OnHandleUserIsVIP makes the same choice from
 * the reply, showing the no-order page when the request fails.
 */
using UnityEngine;
using UnityEngine.Events;

public class MyClassPage : Page {

    [SerializeField]
    private NoOrderPage noOrderPage;
    [SerializeField]
    private MyOrderPage myOrderPage;


    // 显示页面
    public override void Display(bool state) {
        if (state) {
            // 进来先判断是否有课程
            if (string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.VipRemainingDate)) {
                UserModel.Instance.LoginUserInfo.VipRemainingDate = "0";
            }

            int remainingDay = int.Parse(UserModel.Instance.LoginUserInfo.VipRemainingDate);
            if (remainingDay > 0) {
                myOrderPage.SetItem(UserModel.Instance.LoginUserInfo.VipRemainingDate);
                myOrderPage.Display(true);
                noOrderPage.Display(false);
            } else {
                myOrderPage.Display(false);
                noOrderPage.Display(true);
            }
        } else {
            myOrderPage.Display(false);
            noOrderPage.Display(false);
        }
        // The children are set before base.Display, so they are already in their final state when
        // this page becomes visible or hidden.
        base.Display(state);
    }

    public void UserIsVIP() {
        WWWForm wf = new WWWForm();
        WwwRequest.SourceUrl = WebPath.IsVIP();
        //正在查询是否具有vip资格
        WwwUpload.Post(WwwRequest, wf, null, OnHandleUserIsVIP, true, true);
    }

    private void OnHandleUserIsVIP(WwwObject arg0) {
        if (WwwRequest.NoneError) {
            RegisterAnalysis ra = JsonAnalysis.FromJson<RegisterAnalysis>(WwwRequest.TextContent);
            if (ra.Success()) {

                // Data is compared with the literal string "true"; any other value, including
                // other casing, counts as not VIP.
                if (ra.Data == "true") {
                    myOrderPage.SetItem(UserModel.Instance.LoginUserInfo.VipRemainingDate);
                    myOrderPage.Display(true);
                    noOrderPage.Display(false);

                } else {
                    myOrderPage.Display(false);
                    noOrderPage.Display(true);

                }

            }
        } else {
            myOrderPage.Display(false);
            noOrderPage.Display(true);
            Debug.Log("操作失败");
        }
    }

}

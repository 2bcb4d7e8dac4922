using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The hotel planner: its login scene (Logon) and its home with the modules (Home).</summary>
    public class PlannerTests
    {
        /// <summary>
        /// Path prefix of the login panel's fields and buttons.
        /// </summary>
        const string Logon = "Canvas/Panel_LogonMain/";

        /// <summary>
        /// Module pages are instantiated under this panel, so their paths end in "(Clone)". It is
        /// internal so other test classes can build paths from it.
        /// </summary>
        internal const string Child = "Canvas/Panel_Child/";

        /// <summary>
        /// The order matters: FreshHall and the bundles come first, then the seeded passwords are
        /// reset, then the scene loads. A login made in the new scene therefore meets "123456" for
        /// both seeded phones.
        /// </summary>
        static void Start(string scene)
        {
            FreshHall();
            Player.InstallBundles();
            // Other tests change the seeded members' passwords.
            Server.Store.MemberByPhone("13800000000").Password = Server.Store.MemberByPhone("13700000000").Password = "123456";
            SceneManager.Load(scene);
            Player.Settle(1f);
        }

        [Fact]
        public void LogsInToHomeWhichShowsTheMemberAndTextsTheMobileChangeCode()
        {
            // This phone belongs to member 103, whose nickname is checked just below.
            Home("13700000000");
            // The token the upload layer holds must match the one stored on the logged-in user.
            Assert.Equal(WwwUpload.Token, UserModel.Instance.LoginUserInfo.Token);
            Do("click Canvas/m_UserInfoUI/HeadBtn");
            Assert.Equal("小刚家长", Text("Canvas/m_UserInfoUI/UserDetailInfo/Name"));
            // The mobile change texts its code to the account, and the new number is bound with it.
            const string Account = Child + "Panel_AccountSetting(Clone)/";
            Do("click Canvas/m_UserInfoUI/UserDetailInfo/Button_SetUserInfo", "click " + Account + "BindMobileModifyToggle",
               "click " + Account + "BindMobileModify/SendSMSBtn");
            // The resend label appearing is what the test uses to tell that the send step was
            // taken.
            Assert.True(Shown(Account + "BindMobileModify/ResendText"));
            // The code is read for the old number, 13700000000, not for the new one, because the
            // code goes to the account's current phone.
            Do("set " + Account + "BindMobileModify/BindMobileInput 13611115555",
               "set " + Account + "BindMobileModify/SMSInput " + VerifyCode("13700000000"), "click " + Account + "SureBtn");
            Assert.Contains("绑定手机修改成功！", Messages());
            var member = Server.Store.Members.Single(m => m.Id == "103");
            Assert.Equal("13611115555", member.Account);
            // Both fields go back to the seeded phone, since Start looks this member up by that
            // phone and other tests log in with it.
            member.Account = member.MobileNumber = "13700000000";
        }

        /// <summary>Logs in on the login scene showing now and waits for the planner's home.</summary>
        static void LogInToHome(string phone = "13800000000")
        {
            // The first click opens the login panel from the start screen; the fields can be
            // filled only after that. The phone defaults to the other seeded member.
            Do("click Canvas/Panel_Body/RegisterLogonBtn/LogonBtn", "set " + Logon + "Account " + phone, "set " + Logon + "Password 123456",
               "click " + Logon + "LogonBtn");
            // Waits up to 10 seconds for the scene switch, then lets the home's panels settle for
            // one second.
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "Home", 10));
            Player.Settle(1f);
        }

        /// <summary>The planner's home, entered after a login in its login scene.</summary>
        internal static void Home(string phone = "13800000000")
        {
            // Home is Start("Logon") followed by a login; other test classes reach it because it
            // is internal.
            Start("Logon");
            LogInToHome(phone);
        }

        [Fact]
        public void HomeShowsTheStaffAndOpensTheClientForm()
        {
            Home();
            // The home holds five source classifications loaded for the member.
            Assert.Equal(5, HomeData.Instance.m_SourceClassifyList.Count);
            // The result is not asserted: this only waits up to 5 seconds for the waiter grid's
            // Photo3 to get a texture before going on.
            Until(() => Get("Canvas/Panel_Main/Panel_Waiter/Image_Grid/Photo3").GetComponent<UnityEngine.UI.RawImage>().texture != null, 5);
            Do("click Canvas/Button_MemberInput");
            Assert.True(Shown(Child + "Panel_ClientMsgEnter(Clone)/Page_Contact"));
        }

        const string Form = Child + "Panel_ClientMsgEnter(Clone)/";

        /// <summary>Fills the client form's three pages; the bride's phone as given.</summary>
        static void FillForm(string bridePhone)
        {
            // The three pages are walked in order, Contact, Couple, then Banquet, clicking each
            // NextBtn before the next page's fields are set. The Banquet colour is left empty, so
            // the first Finish is refused as incomplete.
            Do("click Canvas/Button_MemberInput",
               "set " + Form + "Page_Contact/CustomerName 陈先生", "set " + Form + "Page_Contact/MobileNumber 13611112222",
               "click " + Form + "Page_Contact/NextBtn",
               "set " + Form + "Page_Couple/BridegroomName 陈先生", "set " + Form + "Page_Couple/BridegroomMobileNumber 13611112222",
               "set " + Form + "Page_Couple/BrideName 林女士", "set " + Form + "Page_Couple/BrideMobileNumber " + bridePhone,
               "click " + Form + "Page_Couple/NextBtn",
               "set " + Form + "Page_Banquet/StewardName 周管家", "set " + Form + "Page_Banquet/StewardMobileNumber 13611113333",
               "set " + Form + "Page_Banquet/Lobby 二号厅", "set " + Form + "Page_Banquet/Tables 18");
        }

        [Fact]
        public void ClientFormChecksItsFieldsThenAddsTheClientToTheList()
        {
            Home();
            // A ten-digit bride phone lets the test first hit the completeness check, then the
            // phone check.
            FillForm("1361111444");
            // The colour is still empty: the form is not complete.
            Do("click " + Form + "Page_Banquet/FinishBtn");
            Assert.Contains("您所提交的信息不完备，请继续填写", Messages());
            // Complete, but the bride's phone has ten digits.
            Do("set " + Form + "Page_Banquet/Color 红色", "click " + Form + "Page_Banquet/FinishBtn");
            Assert.Contains("您的手机号码不正确，请重新输入", Messages());
            // The refused submits added nothing: owner 101 still has only the one client it had
            // before.
            Assert.Single(Server.Store.Customers.Where(c => Server.Store.Str(c, "owner") == "101"));

            Do("set " + Form + "Page_Couple/BrideMobileNumber 13611114444", "click " + Form + "Page_Banquet/FinishBtn");
            // The new client is the last one in the store.
            var added = Server.Store.Customers.Last();
            Assert.Equal("林女士", Server.Store.Str(added, "brideName"));
            // The wedding time expected is the year and month of the run followed by "-01".
            Assert.Equal(System.DateTime.Now.ToString("yyyy-MM") + "-01", Server.Store.Str(added, "weddingTime"));
            Assert.True(Shown("Canvas/Panel_Main"));

            // The list shows the member's two clients; a row's button opens the details.
            Do("click Canvas/Button_MemberManage");
            const string List = Child + "Panel_ClientMsgManage(Clone)/";
            // Rows searches the list again on each call and returns each item's customer name in
            // child order.
            string[] Rows() => Get(List + "Panel_Main/ClientMsgView/Content").GetComponentsInChildren<ClientMsgItem>()
                .Select(r => r.transform.Find("customerNameText").GetComponent<UnityEngine.UI.Text>().text).ToArray();
            // The seeded client comes first, followed by the one just added.
            Assert.Equal(new[] { "王先生", "陈先生" }, Rows());
            // Item_0 is the seeded client's row, whose bride is 李女士.
            Do("click " + List + "Panel_Main/ClientMsgView/Content/Item_0/clientMsgBtn");
            Assert.Equal("李女士", Text(List + "Panel_ClientMsg/BrideNameText"));
            // A search asks for the matches; its cancel button then brings back the whole list.
            Do("click " + List + "Panel_ClientMsg/ClientMsgBackBtn", "set " + List + "Panel_Main/SearchInput 陈", "click " + List + "Panel_Main/SearchBtn");
            Assert.True(Shown(List + "Panel_Main/CancelBtn"));
            Assert.Equal(new[] { "陈先生" }, Rows());
            Do("click " + List + "Panel_Main/CancelBtn");
            Assert.False(Shown(List + "Panel_Main/CancelBtn"));
            Assert.Equal(new[] { "王先生", "陈先生" }, Rows());
        }

        [Fact]
        public void OrdersShowAnOrdersDetailsThenSubmitAndDeleteIt()
        {
            Home();
            const string Orders = Child + "Panel_OrderManage(Clone)/";
            const string Detail = Orders + "m_OrderDetailShow/";
            Do("click Canvas/Button_Order");
            // The list label uses an ASCII colon, while the detail labels use a full-width one.
            Assert.Equal("订单编号:HO20251201001", Text(Orders + "m_OrderView/Content/Item_0/Text_OrderNum"));
            Do("click " + Orders + "m_OrderView/Content/Item_0/Btn_OrderDetail");
            // Waits up to 5 seconds for the theme name to be filled before reading the detail
            // fields.
            Until(() => Text(Detail + "PanelThemeInfo/themename") != "", 5);
            Assert.Equal("订单编号：HO20251201001", Text(Detail + "PanelOrderInfo/id"));
            Assert.Equal("宴会大厅：一号厅", Text(Detail + "PanelClientInfo/hallname"));
            Assert.Equal("主题名称：森林主题", Text(Detail + "PanelThemeInfo/themename"));

            Do("click " + Detail + "m_SumbitOrder");
            Assert.Contains("提交成功", Messages());
            var order = Server.Store.HotelOrders.Single(o => Server.Store.Str(o, "orderNumber") == "HO20251201001");
            // After the submit the order's status in the store is "2".
            Assert.Equal("2", Server.Store.Str(order, "status"));

            // Deleting asks first; cancelling keeps the order.
            Do("click " + Orders + "m_OrderView/Content/Item_0/Btn_delete", "click " + Orders + "m_ShowMessBox/Button_Cancel");
            Assert.False(Shown(Orders + "m_ShowMessBox"));
            Assert.Contains(order, Server.Store.HotelOrders);
            Do("click " + Orders + "m_OrderView/Content/Item_0/Btn_delete", "click " + Orders + "m_ShowMessBox/Button_Sure");
            Assert.Contains("删除成功", Messages());
            Assert.DoesNotContain(order, Server.Store.HotelOrders);
            // Puts the deleted order back at the end of the list so later tests still find it.
            Server.Store.HotelOrders.Add(order);
        }

        [Fact]
        public void StaffFoodAndHotelPagesShowTheHotelsResources()
        {
            Home();
            // A photographer with one picture ahead of the seeded one, and three more set meals: four fill one page.
            var single = Server.Store.HotelResources[0].DeepClone().AsObject();
            single["name"] = "赵摄影";
            single["pictures"] = "/files/images/hotel.png";
            // Three copies of resource "6", a set meal, are appended, making four set meals in
            // total.
            var meals = Enumerable.Range(0, 3).Select(_ => Server.Store.HotelResources.Single(x => (string)x["id"] == "6").DeepClone().AsObject()).ToList();
            Server.Store.HotelResources.Insert(0, single);
            Server.Store.HotelResources.AddRange(meals);
            const string Staff = Child + "Panel_StaffManage(Clone)/";
            // Reads the RawImage texture at a path under the staff list's content.
            System.Func<string, Texture> image = path => Get(Staff + "StaffView/Content/" + path).GetComponent<UnityEngine.UI.RawImage>().texture;
            Do("click Canvas/Panel_MerryFood");
            Assert.Equal("张摄影", Text(Staff + "StaffView/Content/Item_1/staffName"));
            // Each staff shows its own pictures, the one-picture staff without a header.
            Until(() => image("Item_1/headerImage") != null, 5);
            Assert.NotNull(image("Item_1/showPicImage"));
            Assert.NotNull(image("Item_0/showPicImage"));
            // With only one picture, the inserted staff has a show picture but no header image.
            Assert.Null(image("Item_0/headerImage"));
            Do("click " + Staff + "Toggle_Host");
            // After the host toggle, the first row shows hosts.
            Assert.Equal("婚礼主持", Text(Staff + "StaffView/Content/Item_0/city"));

            const string Food = Child + "PanelFoodControl(Clone)/";
            Do("click Canvas/Panel_Food");
            Assert.Equal("十人一桌", Text(Food + "Panel_FoodMenuSuit/Content/Panel_FoodSuitItem(Clone)/Text_DescribeSuit"));
            // The seeded set meal plus the three copies fill one page, so the total page count is
            // 1.
            Assert.Equal("1", Text(Food + "Panel_FoodMenuSuit/PagingView/text_Total"));
            // The added resources are removed again once the set-meal page has been read, putting
            // the store back to its seed.
            Server.Store.HotelResources.Remove(single);
            meals.ForEach(m => Server.Store.HotelResources.Remove(m));
            Do("click " + Food + "Menu/Toggles/Toggle_Dish");
            Assert.True(Shown(Food + "Panel_FoodMenu"));
            var dishes = Get(Food + "Panel_FoodMenu/Content").GetComponentsInChildren<FoodItem>();
            Assert.Equal(new[] { "清蒸鲈鱼", "红烧肘子" }, dishes.Select(d => d.transform.Find("Text_food").GetComponent<UnityEngine.UI.Text>().text));
            // Back to the set meals and again to the dishes: the same two.
            Do("click " + Food + "Menu/Toggles/Toggle_Suit");
            Assert.False(Shown(Food + "Panel_FoodMenu"));
            Do("click " + Food + "Menu/Toggles/Toggle_Dish");
            // The settle gives any further load time to finish, so a count of two shows the dishes
            // were not added a second time.
            Player.Settle(1f);
            Assert.Equal(2, Get(Food + "Panel_FoodMenu/Content").GetComponentsInChildren<FoodItem>().Length);

            Do("click Canvas/Panel_HotelInfo");
            Assert.Equal("青宝婚礼酒店", AppConfig.HotelInfo.Name);
            // Waits up to 5 seconds for the hotel page's content to hold two children, one of them
            // a picture.
            Until(() => Get(Child + "Hotel(Clone)/Content").transform.childCount == 2, 5);
            Assert.NotNull(Get(Child + "Hotel(Clone)/Content/Picture(Clone)").GetComponent<UnityEngine.UI.RawImage>().texture);
        }

        [Fact]
        public void AccountSettingsChangeTheNameAndPasswordAndCheckTheMobile()
        {
            Home("13700000000");
            const string Account = Child + "Panel_AccountSetting(Clone)/";
            Do("click Canvas/m_UserInfoUI/HeadBtn", "click Canvas/m_UserInfoUI/UserDetailInfo/Button_SetUserInfo");
            Do("set " + Account + "NameModify/NameInput 刚刚", "click " + Account + "SureBtn");
            Assert.Contains("姓名修改成功！", Messages());
            Assert.Equal("刚刚", Server.Store.Members.Single(m => m.Id == "103").NickName);
            // The nickname is written back for later tests.
            Server.Store.Members.Single(m => m.Id == "103").NickName = "小刚家长";

            // A wrong old password is tried first, so the refusal is seen before the real change.
            Do("click " + Account + "PasswordModifyToggle", "set " + Account + "PasswordModify/OldPasswordInput 654321",
               "set " + Account + "PasswordModify/NewPasswordInput 111111", "set " + Account + "PasswordModify/PasswordRepeatInput 111111",
               "click " + Account + "SureBtn");
            Assert.Contains("原密码错误", Messages());
            Do("set " + Account + "PasswordModify/OldPasswordInput 123456", "click " + Account + "SureBtn");
            Assert.Contains("密码修改成功！", Messages());
            Assert.Equal("111111", Server.Store.Members.Single(m => m.Id == "103").Password);
            // The password is written back to the seed value.
            Server.Store.Members.Single(m => m.Id == "103").Password = "123456";

            // A seven-digit number is refused before any code is checked.
            Do("click " + Account + "BindMobileModifyToggle", "set " + Account + "BindMobileModify/BindMobileInput 1361111",
               "set " + Account + "BindMobileModify/SMSInput 1234", "click " + Account + "SureBtn");
            Assert.Contains("手机号输入不正确，请重新输入", Messages());
        }

        [Fact]
        public void LoginChecksTheFieldsAndRefusesAWrongPassword()
        {
            Start("Logon");
            // The sign-in stand-in answers cancelled: nobody is logged in.
            Do("click Canvas/Panel_Body/RegisterLogonBtn/btnQQ");
            // After the cancelled third-party sign-in, the token is the empty string.
            Assert.Equal("", WwwUpload.Token);
            // Pressing log-on with both fields empty gives the empty-account message.
            Do("click Canvas/Panel_Body/RegisterLogonBtn/LogonBtn", "click " + Logon + "LogonBtn");
            Assert.Contains("账号不能为空", Messages());
            Do("set " + Logon + "Account 13800000000", "set " + Logon + "Password 654321", "click " + Logon + "LogonBtn");
            Assert.Contains("账号或密码错误", Messages());
            Assert.Equal("", WwwUpload.Token);
            // Remember me keeps the account and password for the next start.
            Do("click " + Logon + "RememberMe", "set " + Logon + "Password 123456", "click " + Logon + "LogonBtn");
            Assert.True(Until(() => WwwUpload.Token != "", 5));
            // Remember me stores the account in PlayerPrefs under "account".
            Assert.Equal("13800000000", PlayerPrefs.GetString("account"));
        }

        [Fact]
        public void ForgottenPasswordIsResetWithTheTextedCode()
        {
            Start("Logon");
            const string Forget = "Canvas/Panel_ForgetPW/";
            Do("click Canvas/Panel_Body/RegisterLogonBtn/LogonBtn", "click " + Logon + "ForgetPWBtn",
               "set " + Forget + "StepPhone/Phone 1370000000", "click " + Forget + "StepPhone/NextBtn");
            Assert.Contains("手机输入有误，请重新输入", Messages());
            Do("set " + Forget + "StepPhone/Phone 13700000000", "click " + Forget + "StepPhone/NextBtn");
            // The display keeps the first three and last two digits: 13700000000 shows as
            // 137******00.
            Assert.Equal("137******00", Text(Forget + "StepCode/PhoneShow/Text"));
            Do("click " + Forget + "StepCode/AchieveCodeBtn");
            Assert.True(Shown(Forget + "StepCode/Resend"));
            // A valid code passes, then the two passwords differ (222222 against 333333), so the
            // finish is refused.
            Do("set " + Forget + "StepCode/Code " + VerifyCode("13700000000"), "click " + Forget + "StepCode/NextBtn",
               "set " + Forget + "StepPassword/Password 222222", "set " + Forget + "StepPassword/Confirm 333333", "click " + Forget + "StepPassword/FinishBtn");
            Assert.Contains("密码不一致", Messages());
            Do("set " + Forget + "StepPassword/Confirm 222222", "click " + Forget + "StepPassword/FinishBtn");
            Assert.Contains("修改成功！", Messages());
            // The reset is written to the store as 222222.
            Assert.Equal("222222", Server.Store.Members.Single(m => m.Id == "103").Password);
            // The login opened again: one click sends one login.
            Do("click Canvas/Panel_Body/RegisterLogonBtn/LogonBtn", "set " + Logon + "Account 13700000000", "set " + Logon + "Password 654321",
               "click " + Logon + "LogonBtn");
            // Exactly one refusal message shows that a single click sent only one login.
            Assert.Single(Messages(), m => m == "账号或密码错误");
            // The password goes back to the seed for later tests.
            Server.Store.Members.Single(m => m.Id == "103").Password = "123456";
        }

        [Fact]
        public void SignUpChecksThePhoneAndPasswordsAndItsBackButtonShowsTheStart()
        {
            Start("Logon");
            const string Sign = "Canvas/Panel_Register/";
            // A seven-digit mobile fails the length check before the other fields are looked at.
            Do("click Canvas/Panel_Body/RegisterLogonBtn/RegisterBtn", "set " + Sign + "Moblie 1380000", "click " + Sign + "ButtonRegister");
            Assert.Contains("手机长度不是11位", Messages());
            // The two passwords, 123456 and 12345, differ, so the sign-up is refused.
            Do("set " + Sign + "Moblie 13500000000", "set " + Sign + "Code 1234", "set " + Sign + "MiMa1 123456", "set " + Sign + "MiMa2 12345",
               "click " + Sign + "ButtonRegister");
            Assert.Contains("密码不匹配", Messages());
            Do("click " + Sign + "ButtonBack");
            Assert.False(Shown("Canvas/Panel_Register"));
            Assert.True(Shown("Canvas/Panel_Body/RegisterLogonBtn"));
            // The prototype's log-on button goes to the children's app hall.
            Do("click Canvas/Panel_Body/RegisterLogonBtn/RegisterBtn", "click " + Sign + "ButtonLogon");
            // The log-on button on the sign-up panel leads to the Home2 scene.
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "Home2", 5));
        }

        [Fact]
        public void TitleBackLeavesForTheLoginAndTheVipModuleNeedsALevel()
        {
            Home();
            // The default member is not VIP; OK closes the message box so the title bar can be
            // clicked.
            Do("click Canvas/Panel_VIP");
            Assert.Contains("您还不是Vip会员！", Messages());
            Do("click MessageBox/OK");
            // On the home page with no module before, the title's back leaves for the login.
            Do("click TitleUI/backButton");
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "Logon", 5));

            // From a module, home and then back reopen it.
            LogInToHome();
            // Opening Orders and then pressing home shows the main panel and hides the order
            // module.
            Do("click Canvas/Button_Order", "click TitleUI/homeButton");
            Assert.True(Shown("Canvas/Panel_Main"));
            Assert.False(Shown(Child + "Panel_OrderManage(Clone)"));
            Do("click TitleUI/backButton");
            // Back reopens the order module; the test waits up to 3 seconds for it to show.
            Assert.True(Until(() => Shown(Child + "Panel_OrderManage(Clone)"), 3));
        }
    }
}

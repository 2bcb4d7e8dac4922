/*
 * Exercises the parent centre from the hall: the PIN pad, the play and rest limits, the game
 * settings, the shop and the membership page. The checks cover what the screen and its messages
 * show and what the seeded server store then holds. Most tests enter through EnterAsVip, which
 * logs in the VIP member and types that member's PIN. The first test instead clears the other
 * member's PIN so that the first-visit flow appears. The shop test switches the payment stub to
 * success and sets it back to cancel in a finally block.
 */
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The parent centre's PIN: set on the first visit, asked for on later ones.</summary>
    public class ParentTests
    {
        [Fact]
        public void FirstVisitSetsThePinAndLaterVisitsAskForIt()
        {
            FreshHall();
            // With the stored PIN cleared, the parent button opens the prove page, where a new PIN
            // is set.
            Server.Store.MemberByPhone("13700000000").Pin = null;
            LogIn("13700000000", "123456");
            Do("click " + Hall + "Button_JiaZhuang");
            string prove = Parent + "ParentProvePage/";
            Assert.True(Shown(prove));
            // Three digits are refused with a message; adding a fourth makes 1234, which the store
            // then holds.
            Keys(prove, "123");
            Do("click " + prove + "button_Sure");
            Assert.Contains("密码长度不够", Messages());
            Keys(prove, "4");
            Do("click " + prove + "button_Sure");
            Assert.Equal("1234", Server.Store.MemberByPhone("13700000000").Pin);

            Do("click " + Parent + "button_Close");
            Do("click " + Hall + "Button_JiaZhuang");
            // Now that a PIN exists, the same button opens the sure page instead.
            string sure = Pin;
            Assert.True(Shown(sure));
            Keys(sure, "9999");
            Do("click " + sure + "button_Sure");
            Assert.Contains("密码输入错误", Messages());
            Do("click " + sure + "button_Delete");
            Keys(sure, "1234");
            Do("click " + sure + "button_Sure");
            Assert.False(Shown(sure));
            Assert.True(Shown(Parent + "Panel_left"));
        }

        [Fact]
        public void PlayAndRestLimitsAreSavedOnlyForAMemberWithVipDays()
        {
            EnterAsVip("Button_JiaZhuang");
            string fcm = Parent + "ParentSettingPage/FangChenMiPage/";
            Do("click " + Parent + "Panel_left/Setting", "click " + Parent + "ParentSettingPage/Tabs/FangChenMi",
               "click " + fcm + "Game/Game45", "click " + fcm + "Rest/Rest8", "click " + fcm + "button_KeepSet");
            var m = Server.Store.MemberByPhone("13900000000");
            // Picking 45 and 8 and keeping them saves both on the member in the store and updates
            // the game's own anti-addiction info.
            Assert.Equal(("45", "8"), (m.GameTime, m.UnlockTime));
            Assert.Equal("45", UserModel.Instance.UserAntiAddictionInfo.GameTime);

            // With zero VIP days left the same keep is refused, and the stored GameTime stays 45
            // rather than 15.
            UserModel.Instance.LoginUserInfo.VipRemainingDate = "0";
            Do("click " + fcm + "Game/Game15", "click " + fcm + "button_KeepSet");
            Assert.Contains("当前没有修改权限", Messages());
            Assert.Equal("45", m.GameTime);
        }

        [Fact]
        public void SettingsKeepTheVolumesAndAboutUsShowsTheCompany()
        {
            EnterAsVip("Button_JiaZhuang");
            // The first tab's lesson list is the page's own three rows.
            Assert.Equal("课程0", Text(Parent + "PanelCeShi/Content/Row(Clone)/lesson"));
            string game = Parent + "ParentSettingPage/GameSettingPage/";
            Do("click " + Parent + "Panel_left/Setting", "click " + Parent + "ParentSettingPage/Tabs/Game",
               "set " + game + "slider_Music 0.5", "set " + game + "slider_Sound 0.25", "click " + game + "button_KeepSetting");
            Assert.Contains("保存成功", Messages());
            // The volumes are kept in PlayerPrefs as strings, 0.5 and 0.25 as set on the sliders.
            Assert.Equal(("0.5", "0.25"), (UnityEngine.PlayerPrefs.GetString("MusicVolume"), UnityEngine.PlayerPrefs.GetString("SoundVolume")));

            Do("click " + Parent + "ParentSettingPage/Tabs/AboutUs");
            Assert.Contains("微信公众号:qingbao_kids", Text(Parent + "ParentSettingPage/AboutUsPage/text_Introduce"));
        }

        [Fact]
        public void BuyingAMembershipMakesAnUnpaidOrderAndOnlyAPaidOneAddsDays()
        {
            EnterAsVip("Button_Shop");
            string shop = Parent + "ShopPayPage/";
            // With the payment stub cancelling, buying goods 3 makes an unpaid order for member
            // 102 and leaves the 355 VIP days unchanged.
            Do("click " + shop + "sellingGoodsView/Content/Goods_3", "click " + shop + "button_Sure");
            UnityEngine.Engine.Run(1f);
            var order = Server.Store.Orders.FindLast(o => o.MemberId == "102");
            Assert.Equal(("3", false), (order.GoodsId, order.Paid));
            Assert.Equal("355", UserModel.Instance.LoginUserInfo.VipRemainingDate);
            try
            {
                // With the stub answering success, confirming again adds the membership's days:
                // 355 + 365 = 720.
                cn.paysdk.unity.PaySDK.Answer = cn.paysdk.unity.PaySDKStatus.Status_Success;
                Do("click " + shop + "button_Sure");
                UnityEngine.Engine.Run(1f);
            }
            finally { cn.paysdk.unity.PaySDK.Answer = cn.paysdk.unity.PaySDKStatus.Status_Cancel; }
            Assert.Equal((355 + 365).ToString(), UserModel.Instance.LoginUserInfo.VipRemainingDate);
            Assert.Contains("开始提升注意力吧！", Messages());
        }

        [Fact]
        public void MyClassShowsTheVipDaysOrTheOfferToBuy()
        {
            EnterAsVip("Button_JiaZhuang");
            string mine = Parent + "MyClassPage/";
            Do("click " + Parent + "Panel_left/MyClass");
            Assert.True(Shown(mine + "myOrderPage"));
            Assert.False(Shown(mine + "noOrderPage"));
            Assert.Contains("355", Text(mine + "myOrderPage/text_UseTime"));

            // Switching to Setting and back makes the page read the cleared value, which then
            // shows the buy offer instead of the days.
            UserModel.Instance.LoginUserInfo.VipRemainingDate = "";
            Do("click " + Parent + "Panel_left/Setting", "click " + Parent + "Panel_left/MyClass");
            Assert.True(Shown(mine + "noOrderPage"));
            Assert.False(Shown(mine + "myOrderPage"));
        }
    }
}

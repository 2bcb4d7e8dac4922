/*
 * Drives the game's account flows through the Play helpers. Each test starts from a fresh hall and
 * sends UI commands to Do as "click", "set" or "drag" strings on scene paths. It then lets frames
 * run with Player.Settle or Until and checks what is shown, the client's UserModel,
 * WwwUpload.Token, PlayerPrefs and the fake server's Server.Store. Several tests first give bad
 * input to see the message and then give good input on the same open panel, so the order of steps
 * matters. Some tests put shared state back afterwards, such as the ShareSDK answer and a changed
 * password.
 */
using System.Collections;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The account jobs: login, register, passwords, third-party login, the child's profile, logout.</summary>
    public class AccountTests
    {
        [Fact]
        public void LoginWithPhoneAndPasswordLoadsTheMemberAndShowsTheHall()
        {
            FreshHall();
            // A wrong password comes first, to show that a failed login keeps the login page open
            // and reports the error before the right password is typed into the same panel.
            LogIn("13700000000", "wrong1");
            Assert.Contains("账号或密码错误", Messages());
            Assert.True(Shown(Login));
            Do("set " + Login + "PanelLoginContent/InputPassword 123456", "click " + Login + "PanelLoginContent/ButtonLogin");
            // The login and the member load finish over later frames, so the hall, nickname and
            // token are only checked after Settle.
            Player.Settle(1f);
            Assert.True(Shown(Hall));
            Assert.False(Shown(Login));
            Assert.Equal("小刚", UserModel.Instance.UserChildInfo.NickName);
            Assert.NotEmpty(WwwUpload.Token);
            // LoginType is 1 after a phone and password login, 2 after a WeChat login and 0 after
            // logout, as the other tests check.
            Assert.Equal(1, PlayerPrefs.GetInt("LoginType"));
        }

        [Fact]
        public void RegisterWithTheTextedCodeLogsInAndAsksForTheChildsProfile()
        {
            FreshHall();
            string reg = Login + "PanelRegisterContent/RegisterBack1/";
            // The seven-digit number fails the phone check, so asking for a code gives an error
            // message instead of sending one.
            Do("click " + Hall + "Button_DefaultPlane", "click " + Login + "AccountRegister",
               "set " + reg + "InputPhone 1380000", "click " + reg + "HuoquoMa");
            Assert.Contains("账号输入有误", Messages());
            Do("set " + reg + "InputPhone 13855550001", "click " + reg + "HuoquoMa");
            // VerifyCode reads the code the fake server issued for this number, so the register
            // form gets a valid code.
            Do("set " + reg + "Inputyanzhengma " + VerifyCode("13855550001"),
               "set " + reg + "Inputpassword 654321", "set " + reg + "Inpusurepassword 654321",
               "click " + reg + "ButtonNext");
            Player.Settle(1f);
            // Without the agreement toggle ticked, Next opens the agreement dialog and no token is
            // issued until SureButton accepts it.
            Assert.True(Shown(Login + "ImageXieYi"));
            Assert.Empty(WwwUpload.Token);
            Do("click " + Login + "ImageXieYi/SureButton");
            Player.Settle(1f);
            Assert.True(Shown(Login + "ChildMessagePage"));
            Assert.NotEmpty(WwwUpload.Token);
        }

        [Fact]
        public void ForgottenPasswordIsResetWithTheTextedCode()
        {
            FreshHall();
            string panel = Login + "ImageRemembepass/";
            Do("click " + Hall + "Button_DefaultPlane", "click " + Login + "PanelLoginContent/ButtonFindPassword",
               "set " + panel + "InputPhone 13800000000", "click " + panel + "HuoquoMa",
               "set " + panel + "Inputyanzhengma 000000", "set " + panel + "Inputpassword 777777",
               "click " + panel + "ButtonSure");
            // A made-up code is refused with a message, and the panel stays open for the real code
            // read from the server.
            Assert.Contains("验证码错误或已过期", Messages());
            Do("set " + panel + "Inputyanzhengma " + VerifyCode("13800000000"), "click " + panel + "ButtonSure");
            Assert.Equal("777777", Server.Store.MemberByPhone("13800000000").Password);
            Assert.False(Shown(panel));
        }

        [Fact]
        public void WeChatLoginThatTheUserCancelsLeavesTheLoginPageAndOneThatSucceedsLogsIn()
        {
            FreshHall();
            // ShareSDK answers Cancel until the test sets otherwise, so this first click must
            // leave the login page up with no token.
            Do("click " + Hall + "Button_DefaultPlane", "click " + Login + "PanelLoginContent/Buttonweixin");
            Assert.True(Shown(Login));
            Assert.Empty(WwwUpload.Token);
            try
            {
                ShareSDK.Answer = ResponseState.Success;
                ShareSDK.UserInfo = new Hashtable { { "openid", "wx-openid-1" }, { "nickname", "微信家长" }, { "sex", 1 }, { "headimgurl", "" } };
                Do("click " + Login + "PanelLoginContent/Buttonweixin");
                Player.Settle(1f);
            }
            finally { ShareSDK.Answer = ResponseState.Cancel; }
            Assert.NotEmpty(WwwUpload.Token);
            Assert.Equal(2, PlayerPrefs.GetInt("LoginType"));
            Assert.NotNull(Server.Store.Members.Find(m => m.Account == "wx-openid-1"));
        }

        [Fact]
        public void NextStartLogsInAgainFromTheSavedPreferences()
        {
            FreshHall();
            LogIn("13700000000", "123456");
            // Wiping the in-memory user and the token before reloading Home2 means any new token
            // can only come from the login saved in PlayerPrefs.
            UserModel.Instance.LoginUserInfo = new UserInfo();
            WwwUpload.Token = string.Empty;
            SceneManager.Load("Home2");
            Player.Settle(1f);
            // A second Settle gives the reloaded scene time to start its automatic login and get
            // its answer.
            Player.Settle(1f);
            Assert.NotEmpty(WwwUpload.Token);
            Assert.Equal("小刚", UserModel.Instance.UserChildInfo.NickName);
        }

        [Fact]
        public void FirstLoginSavesTheChildsNameSexAndBirthdayFromTheWheels()
        {
            FreshHall();
            string reg = Login + "PanelRegisterContent/RegisterBack1/", child = Login + "ChildMessagePage/", wheel = child + "go_BornTime/yearView/Content/";
            Do("click " + Hall + "Button_DefaultPlane", "click " + Login + "AccountRegister",
               "set " + reg + "InputPhone 13855550003", "click " + reg + "HuoquoMa");
            Do("set " + reg + "Inputyanzhengma " + VerifyCode("13855550003"),
               "set " + reg + "Inputpassword 654321", "set " + reg + "Inpusurepassword 654321", "click " + reg + "xieyiToggle", "click " + reg + "ButtonNext");
            Do("click " + child + "button_Sure");
            // Confirming with an empty name is refused before anything is saved.
            Assert.Contains("姓名不能为空", Messages());
            Do("set " + child + "inputField_Name 小美", "click " + child + "toggle_Girl", "click " + child + "button_ClickTime",
               "drag " + wheel + "Item_5 " + wheel + "Item_2", "click " + child + "go_BornTime/button_Sure");
            string year = "2017";
            // The page shows the month and day unpadded ("2017-6-15"), while the server stores
            // them zero-padded ("2017-06-15") and the girl's sex as "1".
            Assert.Equal(year + "-6-15", Text(child + "text_BornTime"));
            Do("click " + child + "button_Sure");
            Player.Settle(1f);
            var saved = Server.Store.MemberByPhone("13855550003").Child;
            Assert.Equal(("小美", "1", year + "-06-15"), (saved.NickName, saved.Sex, saved.Birthday));
            Assert.True(Shown(Hall));
        }

        [Fact]
        public void ClosingTheLoginPageGoesBackToTheHall()
        {
            FreshHall();
            Do("click " + Hall + "Button_DefaultPlane", "click " + Login + "CloseButton");
            Assert.True(Shown(Hall));
            Assert.False(Shown(Login));
        }

        [Fact]
        public void LogoutForgetsTheUserAndOpensTheLoginPage()
        {
            FreshHall();
            LogIn("13700000000", "123456");
            Do("click " + Hall + "Button_Head", "click Canvas/PageGroup/UserInfoPage(Clone)/Button_LogOff");
            Assert.True(Shown(Login));
            // Logout clears the member Id and resets LoginType to 0, so the next start will not
            // log in by itself.
            Assert.Null(UserModel.Instance.LoginUserInfo.Id);
            Assert.Equal(0, PlayerPrefs.GetInt("LoginType"));
        }

        [Fact]
        public void ProfileEditorSavesTheChildsNameAndThePhotoPicked()
        {
            FreshHall();
            LogIn("13800000000", "123456");
            const string edit = "Canvas/PageGroup/UserInfoPage(Clone)/SetUserInfoPage/";
            Do("click " + Hall + "Button_Head", "click Canvas/PageGroup/UserInfoPage(Clone)/Button_Edit",
               "set " + edit + "inputField_NickName  ", "click " + edit + "button_Keep");
            Assert.Contains("保存失败", Messages());
            // The photo stand-in hands on the picture saved where the gallery would put it.
            var photo = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 1, 2, 3 };
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/image.png", photo);
            Do("set " + edit + "inputField_NickName 明明", "click " + edit + "button_EditorHead", "click " + edit + "button_Keep");
            var child = Server.Store.MemberByPhone("13800000000").Child;
            Assert.Equal("明明", child.NickName);
            // The picked picture's bytes are stored as an upload under the key that the child's
            // HeadPortrait now holds.
            Assert.Equal(photo, Server.Store.Uploads[child.HeadPortrait].Data);
            Assert.Equal("明明", UserModel.Instance.UserChildInfo.NickName);
        }

        [Fact]
        public void ParentCentreChangesTheLoginPasswordOnlyWithTheRightOldOne()
        {
            // EnterAsVip logs in the member with phone 13900000000, whose password the following
            // asserts check.
            EnterAsVip("Button_JiaZhuang");
            string pw = Parent + "ParentSettingPage/ModifyPWPage/";
            // The PIN option chosen and left first: the drop-down is back at the login password.
            Do("click " + Parent + "Panel_left/Setting", "click " + Parent + "ParentSettingPage/Tabs/ModifyPW",
               "set " + pw + "dropdown_Change 1", "click " + Parent + "ParentProvePage/button_Quit",
               "set " + pw + "inputField_InitialPW 000000", "set " + pw + "inputField_ModifyPW 888888",
               "set " + pw + "inputField_SurePW 888888", "click " + pw + "button_Keep");
            // With the wrong old password, Keep changes nothing on the server.
            Assert.Equal("123456", Server.Store.MemberByPhone("13900000000").Password);
            Do("set " + pw + "inputField_InitialPW 123456", "click " + pw + "button_Keep");
            Assert.Contains("修改成功", Messages());
            Assert.Equal("888888", Server.Store.MemberByPhone("13900000000").Password);
            // The new password is also written to PlayerPrefs, which the automatic login on the
            // next start uses.
            Assert.Equal("888888", PlayerPrefs.GetString("password"));
            FreshHall();
            LogIn("13900000000", "123456");
            Assert.Contains("账号或密码错误", Messages());
            Do("set " + Login + "PanelLoginContent/InputPassword 888888", "click " + Login + "PanelLoginContent/ButtonLogin");
            // Until polls for up to 10 seconds until the client holds a token the server knows.
            Assert.True(Until(() => Server.Store.Tokens.ContainsKey(WwwUpload.Token), 10f));
            // The password is put back so that other tests can still log in with 123456.
            Server.Store.MemberByPhone("13900000000").Password = "123456";
        }

        [Fact]
        public void AnExpiredTokenSendsTheUserBackToLogIn()
        {
            FreshHall();
            LogIn("13900000000", "123456");
            // Clearing the server's tokens makes the client's token unknown, so the next request,
            // opening the shop, is answered with the token-expired message.
            Server.Store.Tokens.Clear();
            Do("click " + Hall + "Button_Shop");
            Assert.Contains("token失效,请重新登录", Messages());
            Do("click MessageBox/OK");
            // The hall comes back with the login page, and a login gets a new token.
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "Home2" && Shown(Login + "PanelLoginContent"), 10f));
            Do("set " + Login + "PanelLoginContent/InputPhone 13900000000", "set " + Login + "PanelLoginContent/InputPassword 123456",
               "click " + Login + "PanelLoginContent/ButtonLogin");
            Assert.True(Until(() => Server.Store.Tokens.ContainsKey(WwwUpload.Token), 10f));
            // A successful login hides the login panel again.
            Assert.False(Shown(Login + "PanelLoginContent"));
        }
    }
}

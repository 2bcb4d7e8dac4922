using UnityEngine;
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
            LogIn("13700000000", "wrong1");
            Assert.Contains("账号或密码错误", Messages());
            Assert.True(Shown(Login));
            Do("set " + Login + "PanelLoginContent/InputPassword 123456", "click " + Login + "PanelLoginContent/ButtonLogin");
            Player.Settle(1f);
            Assert.True(Shown(Hall));
            Assert.False(Shown(Login));
            Assert.Equal("小刚", UserModel.Instance.UserChildInfo.NickName);
            Assert.NotEmpty(WwwUpload.Token);
            Assert.Equal(1, PlayerPrefs.GetInt("LoginType"));
        }

        [Fact]
        public void RegisterWithTheTextedCodeLogsInAndAsksForTheChildsProfile()
        {
            FreshHall();
            string reg = Login + "PanelRegisterContent/RegisterBack1/";
            Do("click " + Hall + "Button_DefaultPlane", "click " + Login + "AccountRegister",
               "set " + reg + "InputPhone 1380000", "click " + reg + "HuoquoMa");
            Assert.Contains("账号输入有误", Messages());
            Do("set " + reg + "InputPhone 13855550001", "click " + reg + "HuoquoMa");
            Do("set " + reg + "Inputyanzhengma " + VerifyCode("13855550001"),
               "set " + reg + "Inputpassword 654321", "set " + reg + "Inpusurepassword 654321",
               "click " + reg + "ButtonNext");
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
            Assert.Contains("验证码错误或已过期", Messages());
            Do("set " + panel + "Inputyanzhengma " + VerifyCode("13800000000"), "click " + panel + "ButtonSure");
            Assert.Equal("777777", Server.Store.MemberByPhone("13800000000").Password);
            Assert.False(Shown(panel));
        }
    }
}

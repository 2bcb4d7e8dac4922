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
        const string Logon = "Canvas/Panel_LogonMain/";

        const string Child = "Canvas/Panel_Child/";

        /// <summary>Runs the game until the condition holds, or the seconds pass.</summary>
        static bool Until(System.Func<bool> condition, float seconds)
        {
            var end = System.DateTime.UtcNow.AddSeconds(seconds);
            while (!condition() && System.DateTime.UtcNow < end) Player.Settle(0.2f);
            return condition();
        }

        static void Start(string scene)
        {
            FreshHall();
            Player.InstallBundles();
            SceneManager.Load(scene);
            Player.Settle(1f);
        }

        [Fact]
        public void LogsInWithTheAccountAndPassword()
        {
            Start("Logon");
            Do("click Canvas/Panel_Body/RegisterLogonBtn/LogonBtn", "set " + Logon + "Account 13800000000", "set " + Logon + "Password 123456",
               "click " + Logon + "LogonBtn");
            Assert.False(string.IsNullOrEmpty(WwwUpload.Token));
            Assert.Equal(WwwUpload.Token, UserModel.Instance.LoginUserInfo.Token);
        }

        /// <summary>The planner's home, entered after a login in its login scene.</summary>
        static void Home(string phone = "13800000000")
        {
            Start("Logon");
            Do("click Canvas/Panel_Body/RegisterLogonBtn/LogonBtn", "set " + Logon + "Account " + phone, "set " + Logon + "Password 123456",
               "click " + Logon + "LogonBtn");
            SceneManager.Load("Home");
            Player.Settle(1f);
        }

        [Fact]
        public void HomeShowsTheStaffAndOpensTheClientForm()
        {
            Home();
            Assert.Equal(5, HomeData.Instance.m_SourceClassifyList.Count);
            Until(() => Get("Canvas/Panel_Main/Panel_Waiter/Image_Grid/Photo3").GetComponent<UnityEngine.UI.RawImage>().texture != null, 5);
            Do("click Canvas/Button_MemberInput");
            Assert.True(Shown(Child + "Panel_ClientMsgEnter(Clone)/Page_Contact"));
        }
    }
}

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

        static void Start(string scene)
        {
            FreshHall();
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
    }
}

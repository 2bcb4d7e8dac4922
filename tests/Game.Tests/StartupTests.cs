/*
 * Checks the start-up chain as the player runs it: the launch scene's splash, the progress bar and
 * start panel, the skip to the in-between scene, scene changes through SceneController and the
 * hall's pages. Launch sets the engine up, installs the scene table and loads Launch, returning
 * its Canvas for the tests to search; the hall test uses Play.FreshHall instead. Each assertion
 * reads the state after a fixed Engine.Run span.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start-up jobs, from the launch scene to the hall, as the player runs them.</summary>
    public class StartupTests
    {
        static GameObject Launch()
        {
            EngineSetup.Init();
            SceneTable.Install();
            SceneManager.Load("Launch");
            return Engine.FindPath("Canvas");
        }

        [Fact]
        public void SplashFadesTheLogoInAndLeaves()
        {
            var splash = Launch().transform.Find("SplashScreen");
            Engine.Run(0.8f);
            // 0.8 seconds in, the logo is nearly opaque; by 3.4 seconds the splash has turned
            // itself off.
            Assert.True(splash.Find("logo").GetComponent<Image>().color.a > 0.9f);
            Engine.Run(2.6f);
            Assert.False(splash.gameObject.activeSelf);
        }

        [Fact]
        public void LaunchReadsTheSettingsAndFillsTheBarToTheStartPanel()
        {
            var launch = Launch().transform.Find("LaunchControll");
            // The settings path is set once the scene is loaded, before any frame is run.
            Assert.Equal("http://127.0.0.1:8082", EngineSetup.SettingsPath);
            Assert.False(launch.Find("QiDongPanel").gameObject.activeSelf);
            Engine.Run(2f);
            // The percent text, with its sign trimmed, must reach at least 80 within two seconds,
            // and the start panel is shown by then.
            Assert.True(int.Parse(launch.Find("textProgress").GetComponent<Text>().text.TrimEnd('%')) >= 80);
            Assert.True(launch.Find("QiDongPanel").gameObject.activeSelf);
        }

        [Fact]
        public void StartPanelShowsTheBootImagesInOrderAndSkipsToTheHall()
        {
            var panel = Launch().transform.Find("LaunchControll/QiDongPanel");
            Engine.Run(2.5f);
            var images = panel.Find("imagePos");
            // Three images sit under imagePos, the second and third with textures loaded, and the
            // second toggle is on.
            Assert.Equal(3, images.childCount);
            Assert.NotNull(images.GetChild(1).GetComponent<RawImage>().texture);
            Assert.NotNull(images.GetChild(2).GetComponent<RawImage>().texture);
            Assert.True(panel.Find("Toggles").GetChild(1).GetComponent<Toggle>().isOn);
            Player.Run("click Canvas/LaunchControll/QiDongPanel/Button_Jump");
            Engine.Run(0.2f);
            // Skipping lands in Jump, the in-between scene that the next test shows leading on to
            // its target.
            Assert.Equal("Jump", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void SceneChangeShowsTheLoadingScreenThenTheTarget()
        {
            Launch();
            SceneController.JumpToScene("Home2");
            Engine.Run(0.2f);
            // After 0.2 seconds Jump is active and holds a SceneController; a second later the
            // target scene is.
            Assert.Equal("Jump", SceneManager.GetActiveScene().name);
            Assert.NotNull(Object.FindObjectOfType<SceneController>());
            Engine.Run(1f);
            Assert.Equal("Home2", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void HallRegistersItsPagesAndShowsTheHallPage()
        {
            Play.FreshHall();
            var group = Engine.FindPath("Canvas/PageGroup").transform;
            Assert.True(group.Find("HallPage(Clone)").gameObject.activeSelf);
            foreach (var page in new[] { "LoginPage", "RankPage", "ParentCenterPage", "UserInfoPage", "TrainCenterPage" })
                Assert.False(group.Find(page + "(Clone)").gameObject.activeSelf);
            // At first only the hall page is active; DisplayPage with Logon then turns the login
            // page on.
            PageManagement.DisplayPage(PageIdentify.Logon, true);
            Engine.Run(0.3f);
            Assert.True(group.Find("LoginPage(Clone)").gameObject.activeSelf);
        }
    }
}

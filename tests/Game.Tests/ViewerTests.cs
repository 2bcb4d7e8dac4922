using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.Play;
using static Game.Tests.PlannerTests;

namespace Game.Tests
{
    /// <summary>The 3-D theme viewer (scene tdview), opened from the planner's VR show.</summary>
    public class ViewerTests
    {
        const string Show = Child + "Panel_VRShow(Clone)/";

        /// <summary>The member's theme picked in the VR show, then the viewer.</summary>
        static void OpenHallTheme()
        {
            Home("13700000000");
            Do("click Canvas/Panel_VRShow", "set " + Show + "inputFiled_SearchTheme 宴会厅");
            Assert.Equal("宴会厅主题", Text(Show + "ThemeView/Viewport/Content/Item_0/text_Name"));
            Do("click " + Show + "ThemeView/Viewport/Content/Item_0/button", "click MessageBox/OK");
            ThemeData.Instance.ThemeResources.RemoveAllEObject();
            Until(() => SceneManager.GetActiveScene().name == "tdview" && ThemeData.Instance.ThemeResources.TotalObjectList.Count > 0, 8);
            Player.Settle(0.5f);
        }

        [Fact]
        public void VRShowOpensTheThemeInTheViewerAndTheTitleGoesHome()
        {
            OpenHallTheme();
            Assert.Equal("tdview", SceneManager.GetActiveScene().name);
            Assert.Equal("[宴会厅主题]", Text("Canvas/MenuViewPanel/ViewThemeInfo/Text_ThemeName"));
            var screen = ThemeData.Instance.ThemeResources.TotalObjectList.Single();
            Assert.Equal("大屏幕", screen.Name);
            Assert.NotNull(screen.ETransform.GetComponent<VideoController>());

            // Refresh asks, then loads the theme again in place of the old objects.
            Do("click TitleUI/freshButton", "click MessageBox/OK");
            Until(() => ThemeData.Instance.ThemeResources.TotalObjectList.Count > 0, 5);
            Assert.Single(ThemeData.Instance.ThemeResources.TotalObjectList);

            // Home asks; cancelling stays in the viewer.
            Do("click TitleUI/homeButton", "click MessageBox/Cancel");
            Assert.Equal("tdview", SceneManager.GetActiveScene().name);
            Do("click TitleUI/homeButton", "click MessageBox/OK");
            Until(() => SceneManager.GetActiveScene().name == "Home", 5);
            Assert.Equal("Home", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ViewMenuSlidesTheSettingsAndTheSlidersTurnTheSun()
        {
            OpenHallTheme();
            const string Menu = "Canvas/MenuViewPanel/";
            Do("click " + Menu + "Toggle_Setting", "wait 0.6");
            Assert.Equal(-50f, Get(Menu + "SettingPanel").GetComponent<RectTransform>().anchoredPosition.y, 1);
            Do("click " + Menu + "Toggle_Setting", "wait 0.6");
            Assert.Equal(300f, Get(Menu + "SettingPanel").GetComponent<RectTransform>().anchoredPosition.y, 1);

            // The sun's height: 10° to 90° over the slider; the time of day turns the whole sun.
            Do("set " + Menu + "SettingPanel/sun 0.5");
            Assert.Equal("50°", Text(Menu + "SettingPanel/sun/text_Value"));
            Assert.Equal(50f, LightInit.Instance.lightC.transform.localEulerAngles.x, 1);
            Do("set " + Menu + "SettingPanel/time 0.25");
            Assert.Equal("6时", Text(Menu + "SettingPanel/time/text_Value"));
            Assert.Equal(90f, LightInit.Instance.lightRoot.localEulerAngles.y, 1);
        }

        /// <summary>The touch pads have no pointer the player can give: their events are raised as a finger would.</summary>
        [Fact]
        public void TouchPadsMoveAndTurnTheFlyingCamera()
        {
            OpenHallTheme();
            var god = Get("CharacterControl/god").GetComponent<MaxCamera>();
            Vector3 start = god.Target.position;
            Get("CharacterControl/TouchControlObj/Move").GetComponent<InputTouch>().onTouchDelta.Invoke(new Vector2(3f, 0.5f));
            Assert.Equal(start + new Vector3(1f, 0f, 0.5f), god.Target.position);
            // A lifted finger stops the move.
            Get("CharacterControl/TouchControlObj/Move").GetComponent<InputTouch>().onTouchDelta.Invoke(Vector2.zero);
            Assert.Equal(start + new Vector3(1f, 0f, 0.5f), god.Target.position);

            Get("CharacterControl/TouchControlObj/Turn").GetComponent<InputTouch>().onTouchDelta.Invoke(new Vector2(-4f, 0.25f));
            Assert.Equal(new Vector2(-1f, 0.25f), god.deg_V);
        }
    }
}

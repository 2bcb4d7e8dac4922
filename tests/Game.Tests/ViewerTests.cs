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
            Until(() => SceneManager.GetActiveScene().name == "tdview" && ThemeData.Instance.ThemeResources.TotalObjectList.Count > 0, 8);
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
    }
}

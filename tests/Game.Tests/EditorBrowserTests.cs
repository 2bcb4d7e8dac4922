/*
 * Checks the editor's resource browser by clicking UI paths and reading back tile labels, badges,
 * messages and the server's store. Each test calls OpenEditor first, which resets state, loads the
 * editor scene, maps a token to member 101 on the server and sends it as the hosting page would.
 * TileNames reads a list's tiles, and Placed reads the resources on the edit panel. Each test ends
 * by emptying the static WwwUpload.Token, since tests share static state and run one after
 * another.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The editor's resource browser, its theme list and the save-theme page.</summary>
    public class EditorBrowserTests
    {
        /// <summary>
        /// Every path ends in "/", so a child name can be appended directly, as in Tiles +
        /// "Item_1".
        /// </summary>
        const string Tool = "Canvas/ToolPanel/";
        const string Elements = Tool + "Panel_Classify/ToolElementsPanel/";
        const string Tiles = Elements + "toolElementsView/Content/";
        const string Themes = Tool + "ThemePanel/ThemeView/Content/";
        const string Panel = "Canvas_Editor/EditorArea/EditorMask/EditorPanel";

        /// <summary>The editor as its web page opens it, with the token of 13800000000 (no VIP).</summary>
        static void OpenEditor()
        {
            Fresh();
            // Cleared so that a level id left by an earlier test does not decide what the scene
            // opens.
            SceneLogicData.Instance.EditorLevelID = null;
            SceneManager.Load("TDEditor_Marry");
            Player.Settle(1f);
            // Member "101" is also the owner given to the theme in
            // AnOwnThemeIsDeletedAfterItsConfirm, which is what makes that theme deletable here.
            Server.Store.Tokens["browser-token"] = "101";
            Do("send WebFlashInteraction ReceiveTokenMessageFromhtml browser-token");
            // The theme category (Item_4) is waited for as the sign that the first-level list has
            // been built.
            Until(() => Shown(Tool + "classifyOne/Content/Item_4"), 5);
        }

        /// <summary>
        /// Only labels whose parent name holds "_" (Item_0, Item_1…) are read, in hierarchy order,
        /// so index 0 is the first tile.
        /// </summary>
        static string[] TileNames(string content) =>
            Get(content).GetComponentsInChildren<Text>().Where(t => t.name == "Text_Name" && t.transform.parent.name.Contains("_")).Select(t => t.text).ToArray();

        /// <summary>The resources of the objects in the edited level.</summary>
        static string[] Placed() =>
            Get(Panel).GetComponentsInChildren<IEController>().Select(c => c.GetEObject().RefPrefabPath).ToArray();

        [Fact]
        public void ACategorysTilesShowThumbnailAndVipBadgeAndAClickHandsTheResourceToPlacement()
        {
            OpenEditor();
            Do("click " + Tool + "classifyOne/Content/Item_2", "click " + Tool + "classifyTwo/Content/Item_1");
            Until(() => Shown(Tiles + "Item_1"), 5);
            // Item_2 then Item_1 selects a second-level list with exactly two tiles: the free dog
            // and the VIP cat.
            Assert.Equal(new[] { "dog.png", "cat.png" }, TileNames(Tiles));
            // Thumbnails arrive after the labels, so the test waits for the texture rather than
            // asserting right away.
            Until(() => Get(Tiles + "Item_0/elementIcon").GetComponent<RawImage>().texture != null, 5);
            Assert.False(Get(Tiles + "Item_0/Image_Vip").GetComponent<Image>().enabled);
            Assert.True(Get(Tiles + "Item_1/Image_Vip").GetComponent<Image>().enabled);

            // Placement records the full URL, not the relative path. Comparing counts before and
            // after keeps the check independent of objects already in the level.
            string dog = EngineSetup.ServerUrl + "/files/media/item1.png";
            int placed = Placed().Count(p => p == dog);
            Do("click " + Tiles + "Item_0");
            Assert.Equal(placed + 1, Placed().Count(p => p == dog));
            WwwUpload.Token = string.Empty;
        }

        [Fact]
        public void SearchAndPagingAskTheServerAndTheBuiltInCategoryComesFromTheView()
        {
            OpenEditor();
            // Another first-level category replaces the second list; 水果 holds 11 resources, ten a page.
            Do("click " + Tool + "classifyOne/Content/Item_3", "click " + Tool + "classifyOne/Content/Item_2");
            Assert.Equal("动物", Text(Tool + "classifyTwo/Content/Item_1/Text_Name"));
            Do("click " + Tool + "classifyTwo/Content/Item_2");
            // Eleven resources at ten a page give ten tiles here and a total of 2 pages.
            Until(() => TileNames(Tiles).Length == 10, 5);
            Assert.Equal("2", Text(Elements + "PagingView/text_Total"));
            Do("click " + Elements + "PagingView/button_NextPage");
            // The next page holds the one remaining resource.
            Until(() => TileNames(Tiles).Length == 1, 5);
            Assert.Equal(new[] { "fruit9.png" }, TileNames(Tiles));
            // The search replaces the paged tiles with the server's answer for the term.
            Do("set " + Elements + "inputFiled_SearchElements 香蕉");
            Until(() => TileNames(Tiles).SequenceEqual(new[] { "banana.png" }), 5);
            Assert.Equal(new[] { "banana.png" }, TileNames(Tiles));

            // The column tree's built-in "local" category: its line point is refused in a level that is not a line level.
            ThemeData.Instance.EduMenuData.Channel = "choice";
            Do("click " + Tool + "Panel_Classify/ViewPort/ClassifyItem(Clone)/Content/Item_1");
            Until(() => Shown(Tiles + "Item_0"), 5);
            Assert.Equal(new[] { "路径点" }, TileNames(Tiles));
            Do("click " + Tiles + "Item_0");
            Assert.Contains("非连线题，不能画线", Messages());
            WwwUpload.Token = string.Empty;
        }

        [Fact]
        public void AVipTileIsRefusedToAMemberWithoutVip()
        {
            OpenEditor();
            Do("click " + Tool + "classifyOne/Content/Item_2", "click " + Tool + "classifyTwo/Content/Item_1");
            Until(() => Shown(Tiles + "Item_1"), 5);
            int placed = Placed().Length;
            // Item_1 is the VIP tile; the member behind the token has no VIP, so nothing is
            // placed.
            Do("click " + Tiles + "Item_1");
            Assert.Contains("您的vip等级不够，请升级！", Messages());
            Assert.Equal(placed, Placed().Length);
            WwwUpload.Token = string.Empty;
        }

        [Fact]
        public void ThemeCategoryListsThemesAndOpeningOneRebuildsItsObjects()
        {
            OpenEditor();
            Do("click " + Tool + "classifyOne/Content/Item_4", "click " + Tool + "classifyTwo/Content/Item_1");
            Until(() => Shown(Themes + "Item_0"), 5);
            // The theme category swaps the element panel for the theme panel.
            Assert.False(Shown(Elements));
            Assert.Equal(new[] { "我的第一个主题" }, TileNames(Themes));
            Assert.True(Shown(Themes + "Item_0/Button_Delete"));

            Do("click " + Themes + "Item_0");
            // Opening a theme asks first, because loading it clears the scene.
            Assert.Contains("即将加载当前主题[我的第一个主题]所有内容，此场景将会被清空，是否加载？", Messages());
            Do("click MessageBox/OK");
            Until(() => ThemeData.Instance.ThemeResources.TotalObjectList.Count == 1, 5);
            Assert.Equal("片头视频", ThemeData.Instance.ThemeResources.TotalObjectList[0].Name);
            // The active theme id becomes the opened theme's id.
            Assert.Equal("3", StageRuntimeData.ThemeActiveInfo.ID);

            // The official themes: no delete; a search keeps the page size.
            Do("click " + Tool + "classifyTwo/Content/Item_2");
            Until(() => Shown(Themes + "Item_1"), 5);
            Assert.False(Shown(Themes + "Item_0/Button_Delete"));
            Do("set " + Tool + "ThemePanel/inputFiled_SearchTheme 主题");
            // The first term is in both official names, so both tiles stay and are asserted
            // without waiting.
            Assert.Equal(new[] { "森林主题", "海洋主题" }, TileNames(Themes));
            Do("set " + Tool + "ThemePanel/inputFiled_SearchTheme 海洋");
            // The narrower term needs the server's reply, so the test waits for one tile.
            Until(() => TileNames(Themes).Length == 1, 5);
            Assert.Equal(new[] { "海洋主题" }, TileNames(Themes));
            WwwUpload.Token = string.Empty;
        }

        [Fact]
        public void AnOwnThemeIsDeletedAfterItsConfirm()
        {
            var theme = new JsonObject { ["id"] = "9001", ["name"] = "旧主题", ["thumbnail"] = "/files/images/thumb.png", ["path"] = "/files/themes/mytheme.json", ["owner"] = "101" };
            OpenEditor();
            // Added after OpenEditor, so it follows the member's first theme as Item_1.
            Server.Store.Themes.Add(theme);
            Do("click " + Tool + "classifyOne/Content/Item_4", "click " + Tool + "classifyTwo/Content/Item_1");
            Until(() => Shown(Themes + "Item_1"), 5);
            Assert.Equal("旧主题", TileNames(Themes)[1]);

            // Cancel must leave the store untouched; only OK deletes.
            Do("click " + Themes + "Item_1/Button_Delete", "click MessageBox/Cancel");
            Assert.Contains(theme, Server.Store.Themes);
            Do("click " + Themes + "Item_1/Button_Delete", "click MessageBox/OK");
            Until(() => Messages().Contains("删除成功"), 5);
            Assert.DoesNotContain(theme, Server.Store.Themes);
            WwwUpload.Token = string.Empty;
        }

        [Fact]
        public void SavingAThemeNeedsANameAndItsToggleTurnedOffHidesThePage()
        {
            OpenEditor();
            // Cleared so that no theme opened earlier is active when the save page opens.
            StageRuntimeData.ThemeActiveInfo = null;
            Do("click Canvas/WorkMenu/toggle_SaveTheme");
            // Upload count is taken before submitting, to show that the refused save sends
            // nothing.
            int uploads = Server.Store.Uploads.Count;
            Do("click Canvas/WorkMenu/SaveTheme/SumbitOrder");
            Assert.Contains("主题名称不能为空", Messages());
            Assert.Equal(uploads, Server.Store.Uploads.Count);
            // The message is closed first, then the second toggle click turns the page off.
            Do("click MessageBox/OK", "click Canvas/WorkMenu/toggle_SaveTheme");
            Assert.False(Shown("Canvas/WorkMenu/SaveTheme"));
            WwwUpload.Token = string.Empty;
        }
    }
}

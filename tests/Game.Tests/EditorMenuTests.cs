/*
 * Tests of the level editor's menus, driven through the scene by name with Do, Get and Shown and
 * checked against ThemeData and the in-process server's Store. Editor resets static state that
 * survives between tests, loads the editor scene and waits for its data dictionary; MemberToken
 * logs in over HTTP when a test needs a token. The GAME_FILE_DIALOG variable gives the path a save
 * or export writes to, and with it null a save reports cancellation. Store is shared by all tests,
 * so tests that add stages or themes remove them at the end to keep the seeded lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The level editor's menus: the level's metadata, its preview, its publishing, its theme's save, and
    /// the project files, export, backups, settings and quitting.</summary>
    public class EditorMenuTests
    {
        /// <summary>
        /// Paths of scene objects as Do, Get and Shown take them; Order and Weights are pages under
        /// the work menu.
        /// </summary>
        const string Menu = "Canvas/WorkMenu/";
        const string Order = Menu + "SaveOrder/";
        const string Weights = Menu + "Percentage/";
        const string List = "Canvas/MenuPanel/menuList/";

        /// <summary>
        /// Reads the Dropdown component of the object at path, so the path must name an object that
        /// carries one.
        /// </summary>
        static Dropdown Drop(string path) => Get(path).GetComponent<Dropdown>();

        /// <summary>The editor's scene with a new, empty level (or the stage the page named), its data dictionary loaded.</summary>
        static void Editor(string stageId = null, string token = "")
        {
            // After Fresh, statics a previous test may have set are cleared: no file dialog
            // answer, and no weights, so the rate assertions see only this test's input.
            Fresh();
            Environment.SetEnvironmentVariable("GAME_FILE_DIALOG", null);
            Init3DStage.percnt = null;
            PercentagePage.psychologicalRate = PercentagePage.attentionRate = null;
            SceneLogicData.Instance.EditorLevelID = stageId;
            // The upload token a test passes in; it stays empty for tests that do not publish.
            WwwUpload.Token = token;
            // Before the first title bar exists Instance is null, and the ?. skips the call.
            TitleUI.Instance?.ClearBindingEvent();
            SceneManager.Load("TDEditor_Marry");
            // Waits up to 10 seconds for the channel dropdown to fill and, when a stage is named,
            // for that stage to load; the result is not asserted, so a timeout shows up as a
            // failed assertion later in the test.
            Until(() => Drop(Menu + "channel").options.Count > 0 && (stageId == null || ThemeData.Instance.LevelData.Id == stageId), 10f);
        }

        /// <summary>A token of the seeded VIP member, as the page hosting the editor would hand it over.</summary>
        static string MemberToken()
        {
            // MemberToken posts a login form to the server and returns the answer's data field;
            // .Result blocks until the reply arrives, and the phone and password must match a
            // member seeded in the server's data.
            using var http = new HttpClient();
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["mobileNumber"] = "13900000000", ["password"] = "123456" });
            return (string)JsonNode.Parse(http.PostAsync(EngineSetup.ServerUrl + "/member/login", form).Result.Content.ReadAsStringAsync().Result)["data"];
        }

        [Fact]
        public void ANewLevelTakesItsKindAndItsMenuFromTheDictionaryAndItsWeightsAsRateJson()
        {
            Editor();
            Assert.True(Shown("Canvas/StageModeSelect"));
            // Picking a mode hides the mode selection and sets the level's channel; the dropdown
            // then shows that channel's entry from the dictionary.
            Do("click Canvas/StageModeSelect/btnConnectLineTitle");
            Assert.False(Shown("Canvas/StageModeSelect"));
            Assert.Equal("line", ThemeData.Instance.EduMenuData.Channel);
            Assert.Equal("连线", Drop(Menu + "channel").options[Drop(Menu + "channel").value].text);

            // The second ability's own problem and way replace the first's.
            Do("set " + Menu + "category 1", "set " + Menu + "DropdownAges 4", "set " + Menu + "open 1", "set " + Menu + "DropdownCanTest 1");
            // Dropdown indexes are not the stored values: category index 1 gives the codes I, I01
            // and I0101, ages index 4 gives Ages 7, and DropdownCanTest index 1 stores "0".
            var menu = ThemeData.Instance.EduMenuData;
            Assert.Equal(("I", "I01", "I0101"), (menu.Category, menu.CategoryOne, menu.CategoryTwo));
            Assert.Equal("拼一拼", Drop(Menu + "categoryTwo").options[0].text);
            Assert.Equal(7, ThemeData.Instance.LevelData.Ages);
            Assert.Equal(("1", "0"), (menu.Open, menu.ICanTest));

            // An emptied weight counts as 0.
            Do("click " + Menu + "toggle_Percentage", "set " + Weights + "inputFieldJSLPer 40", "set " + Weights + "inputFieldQXZLPer 60",
               "set " + Weights + "inputFieldXXLPer ", "set " + Weights + "percentageSix 100", "click " + Weights + "Y_button");
            // The rate JSON always lists all eight names in one fixed order; 40 lands on C, 60 on
            // QX, and both the emptied field and the untouched ones come out as 0.
            Assert.Equal("[{\"name\":\"C\",\"per\":40},{\"name\":\"I\",\"per\":0},{\"name\":\"L\",\"per\":0},{\"name\":\"M\",\"per\":0},{\"name\":\"O\",\"per\":0},"
                + "{\"name\":\"T\",\"per\":0},{\"name\":\"CZ\",\"per\":0},{\"name\":\"QX\",\"per\":60}]", PercentagePage.psychologicalRate);
            Assert.EndsWith("{\"name\":\"ZYXZX\",\"per\":100}]", PercentagePage.attentionRate);
        }

        [Fact]
        public void PublishUploadsTheLevelFileThenAddsTheStageAndModifiesItAfter()
        {
            // Publishing needs a live token, so the test logs in as the seeded member first.
            Editor(token: MemberToken());
            Do("click Canvas/StageModeSelect/btnDragTitle", "click " + Menu + "toggle_Percentage", "set " + Weights + "inputFieldJYLPer 100",
               "click " + Weights + "Y_button", "set " + Menu + "open 1", "click " + Menu + "toggle_Produce");
            // For a level without an id only the add button shows; the modify button appears once
            // the level is published.
            Assert.False(Shown(Order + "SumbitOrder"));
            // The page shows the teacher-only state the menu chose.
            Assert.True(Get(Order + "toggleOpenState").GetComponent<Toggle>().isOn);

            // A level without a name is not sent.
            int stages = Server.Store.Stages.Count;
            // F2 is switched on now and shows later as the 1 in the second place of the stage's
            // label.
            Do("click " + Order + "Features/F2", "click " + Order + "EditorOrder");
            Assert.Contains("关卡名称不能为空", Messages());
            // The refusal happens in the editor, so the server's stage count is unchanged.
            Assert.Equal(stages, Server.Store.Stages.Count);

            // The number 007 becomes the last part of the stage's code.
            Do("set " + Order + "inputFieldlevelName 小熊找家", "set " + Order + "inputFieldlevelNum 007", "click " + Order + "EditorOrder");
            // Publishing runs asynchronously, so the test waits up to 5 seconds for the success
            // message before reading the server's state.
            Until(() => Messages().Length > 0 && Messages()[^1].EndsWith("上传成功"), 5f);
            // Once the add succeeds, EditorLevelID holds the server's id for the new stage.
            string id = SceneLogicData.Instance.EditorLevelID;
            var stage = Server.Store.Stage(id);
            Assert.Equal("小熊找家", (string)stage["name"]);
            Assert.Equal("drag", (string)stage["type"]);
            Assert.Equal("0100000", (string)stage["label"]);
            Assert.Equal("1", (string)stage["state"]);
            // M is the only weighted ability, M01 and M0101 come from the menu, and the last part
            // is the typed number; a second submit raises the fifth part from 1 to 2.
            Assert.Equal("M_M01_M0101_31_1_007", (string)stage["code"]);
            Assert.Contains("{\"name\":\"M\",\"per\":100}", (string)stage["psychologicalRate"]);
            // The level file is served back from the address the upload answered.
            using (var http = new HttpClient())
            {
                // configUrl is held as a server path, and Abs prefixes it with BaseUrl to make an
                // address the client can fetch.
                var file = JsonNode.Parse(http.GetStringAsync(Server.Store.Abs((string)stage["configUrl"])).Result);
                Assert.Equal("小熊找家", (string)file["levelData"]["name"]);
                Assert.Equal("drag", (string)file["eduMenuData"]["channel"]);
            }

            // Reopening the produce page now shows the modify button, because the level has an id.
            Do("click MessageBox/OK", "click " + Menu + "toggle_Produce");
            Assert.True(Shown(Order + "SumbitOrder"));
            Do("set " + Order + "inputFieldlevelName 小熊回家", "click " + Order + "SumbitOrder");
            // Modifying changes the same stage: its name is updated and the count stays one above
            // the seed.
            Until(() => (string)Server.Store.Stage(id)["name"] == "小熊回家", 5f);
            Assert.Equal("M_M01_M0101_31_2_007", (string)Server.Store.Stage(id)["code"]);
            Assert.Equal(stages + 1, Server.Store.Stages.Count);
            // Cleared so the published id does not stay on the shared SceneLogicData.
            SceneLogicData.Instance.EditorLevelID = null;
            // The other tests play the seeded courses.
            Server.Store.Stages.Remove(Server.Store.Stage(id));
        }

        [Fact]
        public void PublishWithALapsedTokenShowsTheServersRefusalAndAddsNothing()
        {
            // A token the server never issued, so the publish must be refused.
            Editor(token: "lapsed");
            int stages = Server.Store.Stages.Count, files = Server.Store.Uploads.Count;
            Do("click Canvas/StageModeSelect/btnSelectTitle", "click " + Menu + "toggle_Produce",
               "set " + Order + "inputFieldlevelName 过期", "click " + Order + "Features/F1", "click " + Order + "EditorOrder");
            Until(() => Messages().Length > 0, 5f);
            // The last message carries the error code the server answered with.
            Assert.Contains("102002", Messages()[^1]);
            Assert.Equal(stages, Server.Store.Stages.Count);
            // Nothing is left on the server: no stage and no uploaded file.
            Assert.Equal(files, Server.Store.Uploads.Count);
            // No id is assigned, so the level still counts as new.
            Assert.Empty(SceneLogicData.Instance.EditorLevelID);
        }

        [Fact]
        public void ASavedThemeShowsUnderMyThemesOpensAndIsModifiedByTheNextSave()
        {
            const string Save = Menu + "SaveTheme/";
            const string Themes = "Canvas/ToolPanel/ThemePanel/ThemeView/Content/";
            Editor("1002", MemberToken());
            // With no active theme, the first save adds a theme instead of modifying one.
            StageRuntimeData.ThemeActiveInfo = null;
            Assert.NotEmpty(ThemeData.Instance.ThemeResources.TotalObjectList);

            // The page uploads the thumbnail and the scene file, then adds the theme with the file's address.
            int themes = Server.Store.Themes.Count;
            Do("click " + Menu + "toggle_SaveTheme", "set " + Save + "inputName 春天", "set " + Save + "inputDes 一号厅", "click " + Save + "SumbitOrder");
            Until(() => Messages().Contains("添加成功"), 5f);
            Assert.Equal(themes + 1, Server.Store.Themes.Count);
            var theme = Server.Store.Themes[^1];
            string id = (string)theme["id"], path = (string)theme["path"];
            Assert.Equal(("春天", "一号厅", "102"), ((string)theme["name"], (string)theme["description"], (string)theme["owner"]));
            Assert.StartsWith(EngineSetup.ServerUrl + "/files/uploads/theme_", path);
            Assert.StartsWith(EngineSetup.ServerUrl + "/files/uploads/thumb_", (string)theme["thumbnail"]);
            // Upload keys are server paths, so the base address is cut off the theme's full path
            // with a range.
            Assert.Equal("drag", (string)JsonNode.Parse(Server.Store.Uploads[path[EngineSetup.ServerUrl.Length..]].Data)["eduMenuData"]["channel"]);

            // 我的主题 lists it; opening it downloads its file and clears the scene for its objects (the theme
            // loader rebuilds no level pieces).
            Do("click MessageBox/OK", "click Canvas/ToolPanel/classifyOne/Content/Item_4", "click Canvas/ToolPanel/classifyTwo/Content/Item_1");
            Until(() => Shown(Themes + "Item_0"), 5f);
            Assert.Equal("春天", Text(Themes + "Item_0/Text_Name"));
            // Only the theme just saved is listed there.
            Assert.False(Shown(Themes + "Item_1"));
            Do("click " + Themes + "Item_0");
            Assert.Contains("即将加载当前主题[春天]所有内容，此场景将会被清空，是否加载？", Messages());
            Do("click MessageBox/OK");
            // Confirming clears the scene; the wait ends when the object list is empty, since the
            // theme loader rebuilds no level pieces.
            Until(() => ThemeData.Instance.ThemeResources.TotalObjectList.Count == 0, 5f);
            Assert.Empty(ThemeData.Instance.ThemeResources.TotalObjectList);
            Assert.Empty(Messages());
            // The opened theme's id and path are now active, which makes the next save a modify.
            Assert.Equal((id, path), (StageRuntimeData.ThemeActiveInfo.ID, StageRuntimeData.ThemeActiveInfo.Path));

            // The opened theme is saved again under its id: modified, with a new file.
            Do("set " + Save + "inputName 夏天", "click " + Save + "SumbitOrder");
            Until(() => Messages().Contains("修改成功"), 5f);
            // The count does not grow, and the record read before is changed in place: new name,
            // and a new path for the newly uploaded file.
            Assert.Equal(themes + 1, Server.Store.Themes.Count);
            Assert.Equal("夏天", (string)theme["name"]);
            Assert.NotEqual(path, (string)theme["path"]);
            Do("click MessageBox/OK");
            // Removed so the server's themes return to the seed.
            Server.Store.Themes.Remove(theme);
            SceneLogicData.Instance.EditorLevelID = null;
        }

        [Fact]
        public void PreviewPlaysTheEditedLevelAndItsButtonRebuildsItInTheEditor()
        {
            Editor("1002");
            // Changed in memory only, to show that the preview and its way back keep unsaved
            // edits.
            ThemeData.Instance.LevelData.Name = "改过的名字";
            Do("click " + Menu + "toggle_Preview");
            // Loading the level scene can take a while, so the wait allows 15 seconds.
            Until(() => SceneManager.GetActiveScene().name == "LevelScene" && Get(Panel + "Edu_4") != null && Shown("Canvas/GameManager/go_Stage/Button_Preview"), 15f);
            Assert.True(SceneLogicData.Instance.BIsPreview);
            Assert.Equal("drag", ThemeData.Instance.EduMenuData.Channel);
            Assert.True(Shown("Canvas/GameManager/go_Stage/Button_Preview"));

            // The preview button goes back to the editor, which rebuilds the level from the edited
            // data, not from the server.
            Do("click Canvas/GameManager/go_Stage/Button_Preview");
            Until(() => SceneManager.GetActiveScene().name == "TDEditor_Marry" && Get(Panel + "Edu_4") != null, 15f);
            Assert.False(SceneLogicData.Instance.BIsPreview);
            Assert.Equal("改过的名字", ThemeData.Instance.LevelData.Name);
            Assert.Equal("drag", ThemeData.Instance.EduMenuData.Channel);
            // The level already has a channel, so the mode selection is not offered again.
            Assert.False(Shown("Canvas/StageModeSelect"));
            SceneLogicData.Instance.EditorLevelID = null;
        }

        [Fact]
        public void SaveWritesTheProjectFileAndACancelledDialogSavesNothing()
        {
            Editor();
            // With no dialog answer set, saving reports cancellation and writes nothing.
            Do("click Canvas/StageModeSelect/btnSelectTitle", "click Canvas/MenuPanel/button_Menu", "click " + List + "button_Save");
            Assert.Contains("取消!", Messages());

            // A fresh folder name for each run, so an earlier run's file cannot satisfy the
            // assertions.
            string file = Path.Combine(Path.GetTempPath(), "editor-" + Guid.NewGuid().ToString("N"), "level.yjh");
            Environment.SetEnvironmentVariable("GAME_FILE_DIALOG", file);
            Do("click Canvas/MenuPanel/button_Menu", "click " + List + "button_Save");
            // The select mode chosen above is saved as channel choice; the menu closes after a
            // save.
            Assert.Equal("choice", (string)JsonNode.Parse(File.ReadAllText(file))["eduMenuData"]["channel"]);
            Assert.False(Shown(List));
            // Saving over it again, answered no, leaves the file as it was.
            File.WriteAllText(file, "old");
            // Saving over an existing file asks first; Cancel keeps the old content.
            Do("click Canvas/MenuPanel/button_Menu", "click " + List + "button_Save", "click MessageBox/Cancel");
            Assert.Equal("old", File.ReadAllText(file));

            // New, without saving: the editor starts again.
            Do("click Canvas/MenuPanel/button_Menu", "click " + List + "button_New", "click MessageBox/Cancel");
            // Waits up to 10 seconds for the reloaded editor's mode selection and menu to appear.
            Until(() => SceneManager.GetActiveScene().name == "TDEditor_Marry" && Get("Canvas/StageModeSelect") != null && Get(Menu + "channel") != null, 10f);
            Assert.Equal("TDEditor_Marry", SceneManager.GetActiveScene().name);
            Environment.SetEnvironmentVariable("GAME_FILE_DIALOG", null);
        }

        [Fact]
        public void ExportCopiesTheStreamingAssetsAndTheLevelIntoTheChosenFolder()
        {
            Editor();
            Do("click Canvas/StageModeSelect/btnDragTitle");
            string dir = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
            // The dialog's answer ends in .wjjgl, while the export writes into the folder named
            // without that extension.
            Environment.SetEnvironmentVariable("GAME_FILE_DIALOG", dir + ".wjjgl");
            // No server address set: a warning, and going on exports all the same.
            Do("click Canvas/MenuPanel/button_Menu", "click " + List + "button_Build", "click Canvas/BuildPanel/button_Build");
            // With no server address configured the export warns first; OK exports all the same.
            Assert.Contains("服务器地址未设置！是否继续？", Messages());
            Do("click MessageBox/OK");
            Until(() => File.Exists(Path.Combine(dir, "AssetBundles/Texts/configuration.yjh")) && !Shown("Canvas/BuildPanel"), 5f);
            Assert.True(File.Exists(Path.Combine(dir, "AssetBundles/Texts/config.txt")));
            Assert.Equal("drag", (string)JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "AssetBundles/Texts/configuration.yjh")))["eduMenuData"]["channel"]);
            Environment.SetEnvironmentVariable("GAME_FILE_DIALOG", null);
        }

        [Fact]
        public void EveryHalfMinuteABackupIsKeptAndTheHistoryPageOpensIt()
        {
            // Old backups are deleted so the first history entry comes from this test.
            if (Directory.Exists(Path.Combine(Application.dataPath, "backup"))) Directory.Delete(Path.Combine(Application.dataPath, "backup"), true);
            Editor();
            Do("click Canvas/StageModeSelect/btnConnectLineTitle");
            // The wait allows 40 seconds, longer than the half-minute backup interval.
            Until(() => File.Exists(Path.Combine(Application.dataPath, "backup/backinfo")) && File.ReadAllText(Path.Combine(Application.dataPath, "backup/backinfo")).Contains("b_"), 40f);
            Do("click Canvas/MenuPanel/button_Menu", "click " + List + "button_History");
            Assert.NotEqual("无", Text("Canvas/historyPage/H1/text_Time"));
            // Only one backup has been made, so the second slot shows the empty marker.
            Assert.Equal("无", Text("Canvas/historyPage/H2/text_Time"));
            // Nothing chosen: the page stays.
            Do("click Canvas/historyPage/button_Act");
            Assert.True(Shown("Canvas/historyPage"));
            // With the first entry chosen, the action opens it and the page closes.
            Do("set Canvas/historyPage/H1/toggle on", "click Canvas/historyPage/button_Act");
            Assert.False(Shown("Canvas/historyPage"));
        }

        [Fact]
        public void QuitAsksFirstAndTheTitleBarsHomeLeavesTheEditorOnlyWhenConfirmed()
        {
            Editor();
            Do("click Canvas/MenuPanel/button_Menu", "click " + List + "button_Exit");
            Assert.Contains("确定退出?", Messages());
            // Only a confirmed quit sets quitRequested; asking alone and cancelling leave it
            // false.
            Assert.False(Application.quitRequested);
            Do("click MessageBox/Cancel");
            Assert.False(Application.quitRequested);
            Do("click Canvas/MenuPanel/button_Menu", "click " + List + "button_Exit", "click MessageBox/OK");
            Assert.True(Application.quitRequested);
            // CancelQuit clears the request so the rest of the test goes on in the same engine.
            Application.CancelQuit();

            // The settings' grid switch shows or hides the editing panel's grid.
            Do("click Canvas/MenuPanel/button_Setting", "set Canvas/MenuPanel/settingListPanel/toggle_ShowGrid on",
               "set Canvas/MenuPanel/settingListPanel/toggle_ShowGrid off");
            // Switching the grid off disables the editing panel's RawImage, and switching it on
            // enables it again.
            Assert.False(Get("Canvas_Editor/EditorArea/EditorMask/EditorPanel").GetComponent<RawImage>().enabled);
            Do("set Canvas/MenuPanel/settingListPanel/toggle_ShowGrid on");
            Assert.True(Get("Canvas_Editor/EditorArea/EditorMask/EditorPanel").GetComponent<RawImage>().enabled);

            // Home asks first: Cancel keeps the editor, and only OK loads the Home scene, waited
            // for up to 10 seconds.
            Do("click TitleUI/homeButton", "click MessageBox/Cancel");
            Assert.Equal("TDEditor_Marry", SceneManager.GetActiveScene().name);
            Do("click TitleUI/homeButton", "click MessageBox/OK");
            Until(() => SceneManager.GetActiveScene().name == "Home", 10f);
            Assert.Equal("Home", SceneManager.GetActiveScene().name);
        }
    }
}

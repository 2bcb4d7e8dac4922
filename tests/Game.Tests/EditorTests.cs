/*
 * Checks the editor's help button and its boot and page messages. The help test catches the
 * OpenURL line on the console and restores the console in finally. The boot test checks the loaded
 * dictionary and the token, then reloads the scene and checks the named stage.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The level editor (scene TDEditor_Marry), which its web build starts at.</summary>
    public class EditorTests
    {
        [Fact]
        public void HelpOpensTheHelpFileBesideTheEditorsData()
        {
            Fresh();
            SceneManager.Load("TDEditor_Marry");
            Player.Settle(1f);
            var printed = new StringWriter();
            var console = Console.Out;
            // Console output is redirected so the printed OpenURL call can be asserted.
            Console.SetOut(printed);
            try { Do("click Canvas/MenuPanel/button_Help", "click Canvas/MenuPanel/helpListPanel/button_Help"); }
            finally { Console.SetOut(console); }
            Assert.Contains("OpenURL " + Application.dataPath + "/help/help.pdf", printed.ToString());
            Assert.False(Shown("Canvas/MenuPanel/helpListPanel"));
        }

        [Fact]
        public void EditorBootsWithTheDataDictionaryAndTakesTheTokenAndStageFromItsPage()
        {
            Fresh();
            SceneLogicData.Instance.EditorLevelID = null;
            SceneManager.Load("TDEditor_Marry");
            Engine.Run(1.5f);
            Player.Settle(1f);
            // The whole dictionary must be loaded, one entry for each record the server holds.
            Assert.Equal(Server.Store.DataDict.Count, SceneLogicData.Instance.DataDictAllList.Count);

            Do("send WebFlashInteraction ReceiveTokenMessageFromhtml page-token", "send WebFlashInteraction ReceivestageIdMessageFromhtml 1002");
            // One message sets both the upload token and the logged-in user's token.
            Assert.Equal("page-token", WwwUpload.Token);
            Assert.Equal("page-token", UserModel.Instance.LoginUserInfo.Token);
            // The stage the page names is opened when the editor's scene starts again.
            SceneManager.Load("TDEditor_Marry");
            Engine.Run(1.5f);
            Player.Settle(1f);
            Assert.Equal("1002", StageRuntimeData.StageActiveInfo.StageId);
            Assert.Equal("drag", ThemeData.Instance.EduMenuData.Channel);
            // Reset so that later tests do not reopen stage 1002.
            SceneLogicData.Instance.EditorLevelID = null;
            WwwUpload.Token = string.Empty;
        }
    }
}

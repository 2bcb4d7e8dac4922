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
            EngineSetup.Init();
            SceneTable.Install();
            SceneManager.Load("TDEditor_Marry");
            Player.Settle(1f);
            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            try { Do("click Canvas/MenuPanel/button_Help", "click Canvas/MenuPanel/helpListPanel/button_Help"); }
            finally { Console.SetOut(console); }
            Assert.Contains("OpenURL " + Application.dataPath + "/help/help.pdf", printed.ToString());
            Assert.False(Shown("Canvas/MenuPanel/helpListPanel"));
        }
    }
}

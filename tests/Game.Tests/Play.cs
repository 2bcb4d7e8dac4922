using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>Runs the game as a user of the player does: scenes from the player's table, the
    /// player's typed commands, and what the screen then shows.</summary>
    public static class Play
    {
        public const string Login = "Canvas/PageGroup/LoginPage(Clone)/";
        public const string Hall = "Canvas/PageGroup/HallPage(Clone)/";
        public const string Parent = "Canvas/PageGroup/ParentCenterPage(Clone)/";

        /// <summary>The hall with nobody logged in and nothing saved, as on a fresh start of the program.</summary>
        public static void FreshHall()
        {
            Fresh();
            SceneManager.Load("Home2");
            Player.Settle(1f);
        }

        /// <summary>What a fresh start of the program holds: nobody logged in, nothing saved, no level or preview under way.</summary>
        public static void Fresh()
        {
            EngineSetup.Init();
            SceneTable.Install();
            // What the last test left in flight is answered first, in that test's scene.
            Until(() => Engine.PendingRequests == 0, 10f);
            WwwQueue.RemoveAllMission();
            App.Instance.StopAllCoroutines();
            PlayerPrefs.DeleteAll();
            UserModel.Instance.LoginUserInfo = new UserInfo();
            UserModel.Instance.UserChildInfo = new UserChildInfo();
            WwwUpload.Token = string.Empty;
            HallLogicData.Instance.IsLogOff = false;
            StageLoader.StageLoaderData = new StageLoaderData();
            ParentOperateData.Instance.CurrentOpeType = ParentOperateType.Normal;
            CheckPage.surePage = true;
            BaseStage.EventOnChoice.RemoveAllListeners();
            BaseStage.EventAnimTrigger.RemoveAllListeners();
            Time.timeScale = 1f;
            TimeManager.BStart = false;
            Input.mousePosition = Vector3.zero;
            SceneLogicData.Instance.BIsPreview = false;
            SceneLogicData.Instance.EditorResult = false;
            SceneLogicData.Instance.EditorLevelID = null;
            SceneLogicData.Instance.DataDictAllList = null;
            SceneLogicData.Instance.CanScaleDistance = true;
            ThemeData.Instance = null;
            StageRuntimeData.StageActiveInfo = null;
        }

        public static void Do(params string[] commands)
        {
            foreach (var c in commands)
            {
                Player.Run(c);
                Player.Settle(1f);
            }
        }

        /// <summary>Logs in from the hall with the phone and password given.</summary>
        public static void LogIn(string phone, string password)
        {
            Do("click " + Hall + "Button_DefaultPlane",
               "set " + Login + "PanelLoginContent/InputPhone " + phone,
               "set " + Login + "PanelLoginContent/InputPassword " + password,
               "click " + Login + "PanelLoginContent/ButtonLogin");
            Player.Settle(1f);
        }

        public const string Pin = Parent + "surePage/ParentSurePage/";

        /// <summary>Presses the digits on a PIN pad.</summary>
        public static void Keys(string pad, string digits)
        {
            foreach (var d in digits) Do("click " + pad + "Num" + d);
        }

        /// <summary>The seeded VIP member, logged in, through a hall button and the PIN into the parent centre.</summary>
        public static void EnterAsVip(string hallButton)
        {
            FreshHall();
            LogIn("13900000000", "123456");
            Do("click " + Hall + hallButton);
            Keys(Pin, "1234");
            Do("click " + Pin + "button_Sure");
        }

        public const string Panel = "Canvas_Editor/EditorArea/EditorMask/EditorPanel/";

        /// <summary>Gives the right answers of the seeded level showing now, by its kind.</summary>
        public static void AnswerLevel()
        {
            switch (ThemeData.Instance.EduMenuData.Channel)
            {
                case "choice": Do("click " + Panel + "Edu_1/RawImage_Content", "click " + Panel + "Edu_3/RawImage_Content"); break;
                case "drag": Do("drag " + Panel + "Edu_3/RawImage_Content " + Panel + "Edu_1/RawImage_Content",
                                "drag " + Panel + "Edu_4/RawImage_Content " + Panel + "Edu_2/RawImage_Content"); break;
                default: Do("draw " + Panel + "Edu_1 " + Panel + "Edu_2 " + Panel + "Edu_3"); break;
            }
        }

        /// <summary>Runs frames until the condition holds, or the seconds given are over; then two more, so that
        /// what has just been shown has started (as before a user could touch it).</summary>
        public static bool Until(System.Func<bool> done, float seconds)
        {
            var end = System.DateTime.UtcNow.AddSeconds(seconds);
            while (!done() && System.DateTime.UtcNow < end) Engine.Run(0.1f);
            bool held = done();
            if (held) { Engine.Frame(); Engine.Frame(); }
            return held;
        }

        /// <summary>Waits for the login's background download of the courses to end (three quiet seconds):
        /// it shares the loader's data with a level started meanwhile.</summary>
        public static void UntilDownloadsEnd()
        {
            var quiet = System.DateTime.UtcNow;
            Until(() => { if (Engine.PendingRequests > 0) quiet = System.DateTime.UtcNow; return (System.DateTime.UtcNow - quiet).TotalSeconds > 3; }, 60f);
        }

        /// <summary>Waits until a level of the kind given is on screen and its clock runs, then for its pieces to come in.</summary>
        public static void UntilLevel(string channel = "choice")
        {
            Until(() => TimeManager.BStart && ThemeData.Instance.EduMenuData?.Channel == channel && Get(Panel + "Edu_1") != null, 60f);
            Engine.Run(1f);
        }

        public static GameObject Get(string path) => Engine.FindPath(path);

        public static bool Shown(string path) => Get(path) is GameObject go && go.activeInHierarchy;

        public static string Text(string path) => Get(path).GetComponent<Text>().text;

        /// <summary>The toasts and message boxes showing now.</summary>
        public static string[] Messages() => Engine.RootObjects
            .Where(g => g.name == "SimpleMessage" || g.name == "MessageBox")
            .Select(g => g.transform.Find("Content").GetComponent<Text>().text).ToArray();

        public static string VerifyCode(string phone) => Server.Store.VerifyCodes[phone].Code;
    }
}

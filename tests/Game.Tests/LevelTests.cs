/*
 * Drives the training centre and the level scene through Play's helpers: each test starts from a
 * fresh hall, logs in one of the two seeded members, enters a course and then answers, drags,
 * draws, pauses or leaves levels. The checks read the active scene's name, the timer, the loader's
 * stage list, the server store's results and the summary and end pages. StartCourse bundles the
 * common entry path and ends in UntilLevel, so a test acts only once a choice level's clock runs
 * and its pieces exist. Tests that change shared static state, such as the time scale or the rest
 * countdown, put it back before returning.
 */
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The training centre and the level run, as far as they are joined so far.</summary>
    public class LevelTests
    {
        /// <summary>
        /// Path prefix of the training-centre page under the page group; course buttons such as
        /// Course_M and Course_C are found below it.
        /// </summary>
        const string Train = "Canvas/PageGroup/TrainCenterPage(Clone)/";

        [Fact]
        public void TrainingCourseNeedsVipDaysAndThenLoadsItsLevels()
        {
            // First with the member whose course click only opens go_TipPage, so the active scene
            // stays Home2.
            FreshHall();
            LogIn("13700000000", "123456");
            Do("click " + Hall + "Button_XunLian", "click " + Train + "Course_M");
            Assert.True(Shown(Train + "go_TipPage"));
            Assert.Equal("Home2", SceneManager.GetActiveScene().name);

            // Then with the seeded VIP member: after two seconds the level scene is active and the
            // loader holds three stages, the 1001 to 1003 that the course test below walks
            // through.
            FreshHall();
            LogIn("13900000000", "123456");
            Do("click " + Hall + "Button_XunLian", "click " + Train + "Course_M");
            UnityEngine.Engine.Run(2f);
            Assert.Equal("LevelScene", SceneManager.GetActiveScene().name);
            Assert.Equal(3, StageLoader.StageLoaderData.CurrentStageInfoList.Count);
        }

        /// <summary>The seeded VIP member, logged in, through the training centre into a course's first level.</summary>
        static void StartCourse(string course)
        {
            FreshHall();
            LogIn("13900000000", "123456");
            Do("click " + Hall + "Button_XunLian", "click " + Train + course);
            UntilLevel();
        }

        [Fact]
        public void ChoiceLevelCountsWrongAndRightTapsAndShowsTheServersScore()
        {
            StartCourse("Course_M");
            Assert.True(TimeManager.BStart);
            // The clock counts down, so a wrong tap shows as CurrentTime falling more than two
            // seconds below this reading; a reading of 30, for example, must drop below 28.
            float before = TimeManager.CurrentTime;
            // Edu_2 is not one of the right answers AnswerLevel gives a choice level (Edu_1 and
            // Edu_3), so this tap counts as exactly one error.
            Do("click " + Panel + "Edu_2/RawImage_Content");
            Assert.Equal(1, BaseStage.GameResultData.ErrorClick);
            Assert.True(TimeManager.CurrentTime < before - 2f);
            AnswerLevel();
            Until(() => Shown("Canvas/GameManager/summaryPage"), 20f);
            Assert.True(Shown("Canvas/GameManager/summaryPage"));
            // FindLast takes the newest result for stage 1001, since the shared store may already
            // hold results for it from earlier tests.
            var result = Server.Store.Results.FindLast(r => r.StageId == "1001");
            Assert.Equal(result.Score.ToString(), Text("Canvas/GameManager/summaryPage/text_Score"));
        }

        [Fact]
        public void CourseRunsItsDragAndLineLevelsToTheEndOfCoursePage()
        {
            StartCourse("Course_M");
            AnswerLevel();
            Until(() => Shown("Canvas/GameManager/summaryPage"), 20f);
            Do("click Canvas/GameManager/summaryPage/button_Continue");
            // UntilLevel waits for the next stage's channel to be drag before anything is dragged.
            UntilLevel("drag");
            Assert.Equal("drag", ThemeData.Instance.EduMenuData.Channel);
            // Dragging Edu_3 onto Edu_2 is a wrong pair (AnswerLevel drags Edu_3 to Edu_1), so one
            // error is counted and the level's result list still holds two entries.
            Do("drag " + Panel + "Edu_3/RawImage_Content " + Panel + "Edu_2/RawImage_Content");
            Assert.Equal(1, BaseStage.GameResultData.ErrorClick);
            Assert.Equal(2, ThemeData.Instance.LevelData.ResultData.Result.Count);
            AnswerLevel();
            // Once both right drags are made the result list is emptied.
            Assert.Empty(ThemeData.Instance.LevelData.ResultData.Result);
            Until(() => Shown("Canvas/GameManager/summaryPage"), 20f);
            Assert.True(Shown("Canvas/GameManager/summaryPage"));
            Assert.Equal(Server.Store.Results.FindLast(r => r.StageId == "1002").Score.ToString(), Text("Canvas/GameManager/summaryPage/text_Score"));

            Do("click Canvas/GameManager/summaryPage/button_Continue");
            UntilLevel("line");
            Assert.Equal("line", ThemeData.Instance.EduMenuData.Channel);
            AnswerLevel();
            Assert.Empty(ThemeData.Instance.LevelData.ResultDrawLineData.Result);
            // The last level's summary shows its own score.
            Until(() => Shown("Canvas/GameManager/summaryPage"), 20f);
            Assert.Equal(Server.Store.Results.FindLast(r => r.StageId == "1003").Score.ToString(), Text("Canvas/GameManager/summaryPage/text_Score"));
            // The end page follows the last summary by itself; the extra half second lets it
            // settle before it is checked.
            Until(() => Shown("Canvas/GameManager/gameOverPage"), 20f);
            UnityEngine.Engine.Run(0.5f);
            Assert.True(Shown("Canvas/GameManager/gameOverPage"));
            Assert.Contains("记忆力", Text("Canvas/GameManager/gameOverPage/text_Title"));
            // The end page's rank is the course target's.
            Do("click Canvas/GameManager/gameOverPage/button_Rank");
            Assert.Equal("昵称：小红", Text("Canvas/GameManager/gameOverPage/rankPage/First/textName"));
            Assert.Equal("昵称：小刚", Text("Canvas/GameManager/gameOverPage/rankPage/Second/textName"));
        }

        [Fact]
        public void AReplayOfACourseCountsEachMistakeOnce()
        {
            // Course_C is finished with one AnswerLevel and then replayed through the end page's
            // continue button; the single wrong tap on the replay must count as one error, with
            // nothing carried over from the first run.
            StartCourse("Course_C");
            AnswerLevel();
            Until(() => Shown("Canvas/GameManager/gameOverPage"), 20f);
            Do("click Canvas/GameManager/gameOverPage/button_Continue");
            // Waits for the end page to go away first, so that the level UntilLevel then finds is
            // the replay's.
            Until(() => !Shown("Canvas/GameManager/gameOverPage"), 20f);
            UntilLevel();
            Do("click " + Panel + "Edu_2/RawImage_Content");
            Assert.Equal(1, BaseStage.GameResultData.ErrorClick);
        }

        [Fact]
        public void PauseStopsTheClockUntilTheChildGoesOn()
        {
            StartCourse("Course_M");
            Do("click Canvas/GameManager/go_Stage/Button_Pause");
            // Read after the pause click: a second of running must leave it unchanged, while a
            // second after continuing must lower it.
            float paused = TimeManager.CurrentTime;
            UnityEngine.Engine.Run(1f);
            Assert.True(Shown("Canvas/GameManager/go_Stage/GamePausePage"));
            Assert.Equal(paused, TimeManager.CurrentTime);
            Do("click Canvas/GameManager/go_Stage/GamePausePage/button_Continue");
            UnityEngine.Engine.Run(1f);
            Assert.True(TimeManager.CurrentTime < paused);
            // Restores the normal time scale before the test ends, whatever the pause and continue
            // clicks left it at.
            UnityEngine.Time.timeScale = 1f;
        }

        [Fact]
        public void LoginStartsThePreDownloadOfEachTargetsLevelsWithTheirMedia()
        {
            FreshHall();
            LogIn("13900000000", "123456");
            // Four seconds let the login's background download run; then each stage id must have
            // its ThemeData file under persistentDataPath, and 1002 and 1003 one media file each.
            UnityEngine.Engine.Run(4f);
            string stages = UnityEngine.Application.persistentDataPath + "/StageAsset/QingBao/ThemeDatas/";
            foreach (var id in new[] { "1001", "1002", "1003" })
                Assert.True(System.IO.File.Exists(stages + id + "/ThemeData"), id);
            Assert.True(System.IO.File.Exists(stages + "1002/item3.png"));
            Assert.True(System.IO.File.Exists(stages + "1003/item2.png"));
        }

        [Fact]
        public void BackLeavesTheLevelForTheHall()
        {
            StartCourse("Course_M");
            Do("click Canvas/GameManager/go_Stage/Button_Back");
            Until(() => SceneManager.GetActiveScene().name == "Home2", 20f);
            Assert.Equal("Home2", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void StageByIdFromTheViewRunsThatStageAndSendsItsScore()
        {
            FreshHall();
            LogIn("13900000000", "123456");
            // The login's background download shares the loader's data with a level, so the test
            // waits for it to fall quiet before loading LevelScene by hand.
            UntilDownloadsEnd();
            SceneManager.Load("LevelScene");
            // The stage is named by writing its id into the load-stage text of the level scene's
            // view; 1001 is a choice level, as the next check confirms.
            Get("Canvas/GameManager/go_Stage/LoadStage/text_LoadStage").GetComponent<UnityEngine.UI.Text>().text = "1001";
            UntilLevel();
            Assert.Equal("choice", ThemeData.Instance.EduMenuData.Channel);
            // The result count before answering makes the new result the one found at that index.
            int results = Server.Store.Results.Count;
            AnswerLevel();
            Until(() => Server.Store.Results.Count > results, 20f);
            Assert.Equal("1001", Server.Store.Results[results].StageId);
            Until(() => Shown("Canvas/GameManager/summaryPage"), 5f);
            // Once the stage has ended, the appointed-stage flag is false again.
            Assert.False(SceneLogicData.Instance.BAppointStage);
        }

        [Fact]
        public void PlayPastTheDaysLimitSendsTheChildToTheHallUntilTheRestIsOver()
        {
            FreshHall();
            LogIn("13900000000", "123456");
            // Two seconds of the member's daily limit are left.
            UnityEngine.PlayerPrefs.SetInt("UserGameTime", int.Parse(UserModel.Instance.UserAntiAddictionInfo.GameTime) * 60 - 2);
            Do("click " + Hall + "Button_XunLian", "click " + Train + "Course_M");
            UntilLevel();
            // Three seconds of play use up the two seconds left, so the limit has passed when the
            // level is answered.
            UnityEngine.Engine.Run(3f);
            try
            {
                AnswerLevel();
                Until(() => SceneManager.GetActiveScene().name == "Home2", 20f);
                Assert.Equal("Home2", SceneManager.GetActiveScene().name);
                Assert.StartsWith("剩余解锁时长", Text("Video/CountDownPage/text_Show"));
                // FangChenMiTime must grow by 2 or 3 over 2.2 seconds, which allows for a tick
                // landing on either side of the window.
                int rested = UserModel.Instance.FangChenMiTime;
                UnityEngine.Engine.Run(2.2f);
                Assert.InRange(UserModel.Instance.FangChenMiTime - rested, 2, 3);
            }
            finally
            {
                // Stops the rest countdown and resets its page even when an assertion fails, so
                // the rest period does not outlast this test.
                ParentOperateData.Instance.BCountTimeCount = false;
                CountDownPage.Instance.Reset();
            }
        }
    }
}

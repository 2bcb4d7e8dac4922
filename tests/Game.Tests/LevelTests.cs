using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The training centre and the level run, as far as they are joined so far.</summary>
    public class LevelTests
    {
        const string Train = "Canvas/PageGroup/TrainCenterPage(Clone)/";
        const string Panel = "Canvas_Editor/EditorArea/EditorMask/EditorPanel/";

        [Fact]
        public void TrainingCourseNeedsVipDaysAndThenLoadsItsLevels()
        {
            FreshHall();
            LogIn("13700000000", "123456");
            Do("click " + Hall + "Button_XunLian", "click " + Train + "Course_M");
            Assert.True(Shown(Train + "go_TipPage"));
            Assert.Equal("Home2", SceneManager.GetActiveScene().name);

            FreshHall();
            LogIn("13900000000", "123456");
            Do("click " + Hall + "Button_XunLian", "click " + Train + "Course_M");
            UnityEngine.Engine.Run(2f);
            Assert.Equal("LevelScene", SceneManager.GetActiveScene().name);
            Assert.Equal(3, StageLoader.StageLoaderData.CurrentStageInfoList.Count);
        }

        [Fact]
        public void ChoiceLevelCountsWrongAndRightTapsAndShowsTheServersScore()
        {
            FreshHall();
            LogIn("13900000000", "123456");
            Do("click " + Hall + "Button_XunLian", "click " + Train + "Course_M");
            UnityEngine.Engine.Run(7f);
            Assert.True(TimeManager.BStart);
            float before = TimeManager.CurrentTime;
            Do("click " + Panel + "Edu_2/RawImage_Content");
            Assert.Equal(1, BaseStage.GameResultData.ErrorClick);
            Assert.True(TimeManager.CurrentTime < before - 2f);
            Do("click " + Panel + "Edu_1/RawImage_Content", "click " + Panel + "Edu_3/RawImage_Content");
            UnityEngine.Engine.Run(2f);
            Assert.True(Shown("Canvas/GameManager/summaryPage"));
            var result = Server.Store.Results.FindLast(r => r.StageId == "1001");
            Assert.Equal(result.Score.ToString(), Text("Canvas/GameManager/summaryPage/text_Score"));
        }
    }
}

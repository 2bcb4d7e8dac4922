using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The editor's answers panel and the drawing of a line level's answer lines.</summary>
    public class EditorAnswerTests
    {
        const string R = "Canvas/ResultPanel/";
        const string Rows = R + "scrollViewResult/Content/";
        const string Point = "Canvas/AttributePanel/pointPage/";

        /// <summary>The editor as its web page opens it on a stage, once the stage's answers are in the panel.</summary>
        static void Open(string stageId)
        {
            Fresh();
            SceneLogicData.Instance.EditorLevelID = stageId;
            SceneLogicData.Instance.EditorResult = false;
            ResultPanel.Instance = null;
            SceneManager.Load("TDEditor_Marry");
            Assert.True(Until(() => ThemeData.Instance.LevelData.Id == stageId && Get(Panel + "Edu_3") != null, 10));
            // The panel takes the stage's answers a moment after the stage is built.
            Engine.Run(2f);
            SceneLogicData.Instance.EditorLevelID = null;
        }

        /// <summary>The mouse at a point of the world's ground, then one press of a button (0 left, 1 right).</summary>
        static void Press(float x, float y, int button)
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
            Engine.Frame();
            Input.mouseDown[button] = true;
            Engine.Frame();
            Input.mouseDown[button] = false;
            Engine.Frame();
        }

        [Fact]
        public void AnOptionPickedForAnAnswerInTheEditorAnswersItWhenTheLevelIsPlayed()
        {
            Open("1002");
            Do("click " + R + "Toggle_Result", "click " + Rows + "Result_1", "click " + R + "StartEditor", "click " + Panel + "Edu_4");
            Assert.Equal(new[] { "3", "4" }, ThemeData.Instance.LevelData.ResultData.Result[0].OptionIdList);
            Assert.True(Shown(Rows + "Result_1/scrollDetailView/Content/Detail_2"));

            // Played as the menu's preview plays the level being edited.
            TimeManager.BStart = false;
            SceneLogicData.Instance.BIsPreview = true;
            SceneLogicData.Instance.SStageContent = JsonUtility.ToJson(ThemeData.Instance);
            SceneController.JumpToScene("LevelScene");
            try
            {
                Assert.True(Until(() => SceneManager.GetActiveScene().name == "LevelScene" && TimeManager.BStart, 15));
                Do("drag " + Panel + "Edu_4/RawImage_Content " + Panel + "Edu_1/RawImage_Content");
                Assert.Equal(0, BaseStage.GameResultData.ErrorClick);
                Assert.Equal(new[] { "3" }, ThemeData.Instance.LevelData.ResultData.Result[0].OptionIdList);
            }
            finally { SceneLogicData.Instance.BIsPreview = false; }
        }

        [Fact]
        public void AnswerRowsEditTheirAnswerAndTheOptionTabListsTheOptions()
        {
            Open("1002");
            var answers = ThemeData.Instance.LevelData.ResultData;
            Do("click " + R + "Toggle_Result",
               "set " + Rows + "Result_2/inputFieldSort 5",
               "click " + Rows + "Result_2/toggleIsAnswer",
               "click " + Rows + "Result_2/toggleAnswerType",
               "set " + Rows + "Result_2/inputFieldAnswerNum x");
            Assert.Equal(0, answers.Result[1].AnswerNum);
            Do("set " + Rows + "Result_2/inputFieldAnswerNum 1", "click " + R + "ToggleTeam");
            Assert.Equal(5, answers.Result[1].Sort);
            Assert.Equal(1, answers.Result[1].SelfIsAnswer);
            Assert.Equal(1, answers.Result[1].AnswerType);
            Assert.Equal(1, answers.Result[1].AnswerNum);
            Assert.True(answers.BIsResultTeam);
            Assert.Equal(0, answers.Result[0].Sort);

            // Without editing on, a click on an object picks it and adds nothing; with it on, the
            // second answer's row takes the option and a thumbnail's button takes that one off.
            Do("click " + Rows + "Result_2", "click " + Panel + "Edu_3");
            Assert.Equal(new[] { "4" }, answers.Result[1].OptionIdList);
            Do("click " + R + "StartEditor", "click " + Rows + "Result_2", "click " + Panel + "Edu_3");
            Assert.Equal(new[] { "4", "3" }, answers.Result[1].OptionIdList);
            Do("click " + Rows + "Result_2/scrollDetailView/Content/Detail_1/button");
            Assert.Equal(new[] { "3" }, answers.Result[1].OptionIdList);
            Do("click " + Rows + "Result_2/scrollDetailView/Content/Detail_1/button");
            Assert.Empty(answers.Result[1].OptionIdList);
            Assert.Equal(new[] { "3" }, answers.Result[0].OptionIdList);
            Do("click " + R + "EndEditor");
            Assert.False(Shown(Rows + "Result_1/scrollDetailView/Content/Detail_1/button"));
            Assert.True(Shown(Rows + "Result_1/scrollDetailView/Content/Detail_1"));

            Do("click " + R + "Toggle_BeiXuan");
            Assert.False(Shown(R + "scrollViewResult"));
            Assert.False(Get(R + "Toggle_Result").GetComponent<UnityEngine.UI.Toggle>().isOn);
            Assert.Equal("piece2", Text(R + "scrollViewOption/Content/Option_1/text_Name"));
            Assert.Equal(new[] { "3", "4" }, answers.OptionResult);
        }

        [Fact]
        public void ALineDrawnOnTheGroundBecomesAnAnswerLineOfTheLevel()
        {
            Open("1003");
            DrawPathManager.Instance.SetStartDrawCameraPath();
            Press(-300, -100, 0);
            Press(0, 150, 0);
            Press(300, -100, 0);
            Press(100, 100, 1);
            var line = ThemeData.Instance.LineSegmentData.LineSegmentList.Single();
            Assert.Equal(new[] { "(-300.0, -100.0)", "(0.0, 150.0)", "(300.0, -100.0)" }, line.pointList.Select(p => ((Vector2)p.Position.ToVector3()).ToString()));

            // The point's page sets the line's flags; a tolerance that is not a number is left out.
            SelectObjectSingleton.CurrentSelectedController = line.pointList[1].ETransform.GetComponent<PathPointController>();
            Do("set " + Point + "Toggle_Result on", "set " + Point + "inputFieldCal 1.5", "set " + Point + "inputFieldCal wide", "set " + Point + "Toggle_Display on");
            var answer = ThemeData.Instance.LevelData.ResultDrawLineData.Result.Last();
            Assert.Equal(2, ThemeData.Instance.LevelData.ResultDrawLineData.Result.Count);
            Assert.Equal(line.pointList.Select(p => p.Position), answer.PointPos);
            Assert.Equal(1.5f, answer.FCal);
            Assert.True(answer.BYiBiHua);
            Assert.Equal(1, answer.Sort);

            // Taken out of the answers, the line leaves the open answers tab.
            Do("click " + R + "Toggle_Result");
            Assert.True(Shown(R + "scrollDrawLineViewResult/Content/Line_2"));
            Do("set " + Point + "Toggle_Result off");
            Assert.False(Shown(R + "scrollDrawLineViewResult/Content/Line_2"));
        }

        [Fact]
        public void PointsInsertedDeletedOrMovedInALineAreItsAnswersPoints()
        {
            Open("1003");
            DrawPathManager.Instance.SetStartDrawCameraPath();
            Press(-300, -100, 0);
            Press(300, -100, 0);
            Press(300, 100, 0);
            Press(0, 0, 1);
            var line = ThemeData.Instance.LineSegmentData.LineSegmentList.Single();

            // The selection menu's insert: a point halfway to the next one.
            DrawPathManager.Instance.InsertIntoPoint(line.pointList[0]);
            Assert.Equal(new[] { 1, 2, 3, 4 }, line.pointList.Select(p => p.SequenceID));
            Assert.Equal("(0.0, -100.0)", ((Vector2)line.pointList[1].Position.ToVector3()).ToString());

            // Deleting the selected point joins its neighbours with one line.
            SelectObjectSingleton.CurrentSelectedController = line.pointList[2].ETransform.GetComponent<PathPointController>();
            SelectObjectSingleton.DestorySelectedObject();
            var middle = line.pointList[1].ETransform.GetComponent<PathPointController>();
            Assert.Same(line.pointList[2].ETransform.GetComponent<PathPointController>(), middle.lineBackPoint.EndPathPointBehaviour);
            Assert.Equal("(300.0, 100.0)", ((Vector2)middle.lineBackPoint.endPos).ToString());

            SelectObjectSingleton.CurrentSelectedController = line.pointList[0].ETransform.GetComponent<PathPointController>();
            Do("set " + Point + "Toggle_Result on");
            var answer = ThemeData.Instance.LevelData.ResultDrawLineData.Result.Last();
            Assert.Equal(new[] { -300.0, 0, 300 }, answer.PointPos.Select(p => Math.Round(p.X)));
            // The move gizmo drags the points after the first by its offset.
            DrawPathManager.Instance.InitLinePointTempData(line.Id);
            DrawPathManager.Instance.UpdateLineData(new Vector3(0, 50, 0));
            Assert.Equal(new[] { -100.0, -50, 150 }, answer.PointPos.Select(p => Math.Round(p.Y)));

            // The answers tab lists the line level's lines; a line's sort is its place in an ordered level.
            Do("click " + R + "Toggle_Result", "set " + R + "scrollDrawLineViewResult/Content/Line_2/inputFieldSort 0", "set " + R + "scrollDrawLineViewResult/Content/Line_1/inputFieldSort 1");
            Assert.Equal(0, answer.Sort);
            Assert.Equal(1, ThemeData.Instance.LevelData.ResultDrawLineData.Result[0].Sort);
        }
    }
}

/*
 * Tests the assessment run and the report screens. The first test logs in the other seeded member
 * and plays all six assessment stages with AnswerLevel, sampling the AnimTime counter after each.
 * It then checks that the store got six results and a twelve-score report and that a second
 * attempt the same day is refused, and removes its results at the end. The other tests open the
 * seeded member's first report through OpenSeededReport. They check its chart, the payment and
 * share unlocks on the store's report record and the e-mail address check, and set the stubs back
 * to cancel and the report's statuses back to 0 when done.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>The assessment and the reports it makes: preview, unlock, view, e-mail and share.</summary>
    public class ReportTests
    {
        const string Check = Parent + "ReportPage/checkPage/";
        const string Download = Check + "downloadPage/";

        /// <summary>
        /// Null until the level scene's GameManager exists; its Index tells which assessment stage
        /// is running.
        /// </summary>
        static GameManager Game => Get("Canvas/GameManager")?.GetComponent<GameManager>();

        [Fact]
        public void AssessmentRunsTheTestLevelsWithProgressVideosAndMakesTheReport()
        {
            FreshHall();
            LogIn("13700000000", "123456");
            UntilDownloadsEnd();
            int reports = Server.Store.Reports.Count;
            Do("click " + Hall + "Button_CeShi");
            // AnimTime is read after each stage, to show when the progress videos were played.
            var videosShown = new int[6];
            for (int i = 0; i < 6; i++)
            {
                // Waits until stage i is the one running and its pieces exist before answering.
                Until(() => TimeManager.BStart && Game?.Index == i && Get(Panel + "Edu_1") != null, 60f);
                AnswerLevel();
                // A stage ends with a summary, a higher index or the finish page; only the summary
                // needs a click to go on.
                Until(() => Shown("Canvas/GameManager/summaryPage") || Game.Index > i || Shown("Canvas/GameManager/finishGamePage"), 30f);
                videosShown[i] = PlayerPrefs.GetInt("AnimTime");
                if (Shown("Canvas/GameManager/summaryPage")) Do("click Canvas/GameManager/summaryPage/button_Continue");
            }
            // The progress videos play once each, at 30% and at 60% of the batch; the last stage resets the count.
            Assert.Equal(new[] { 0, 1, 1, 2, 2, 0 }, videosShown);
            Until(() => Shown("Canvas/GameManager/finishGamePage"), 10f);
            Engine.Run(0.5f);
            // Mode 0 results for child 203 are the assessment's, one for each of the six stages.
            Assert.Equal(6, Server.Store.Results.Count(r => r.ChildId == "203" && r.Mode == 0));

            Do("click Canvas/GameManager/finishGamePage/button_Check");
            Until(() => Shown("Canvas/GameManager/evaluatePage/checkPage"), 15f);
            // The report count taken before the run makes this index the new report.
            var report = Server.Store.Reports[reports];
            Assert.Equal("203", report.ChildId);
            Assert.Equal(12, report.Scores.Count);
            Assert.Contains("注意力", Text("Canvas/GameManager/evaluatePage/textFontContent"));
            Assert.Equal("100.00", Text("Canvas/GameManager/evaluatePage/Scores/Score0"));
            Until(() => Shown("Canvas/GameManager/evaluatePage/checkPage/button_DownLoad"), 15f);
            Assert.True(Shown("Canvas/GameManager/evaluatePage/checkPage/button_DownLoad"));

            // A second assessment on the same day is refused.
            Do("click Canvas/GameManager/evaluatePage/button_Return");
            // Returning waits for the hall button to exist and then settles before it is clicked
            // again.
            Until(() => Get(Hall + "Button_CeShi") != null, 10f);
            Player.Settle(1f);
            Do("click " + Hall + "Button_CeShi");
            Assert.Contains("今天已经使用过测试机会\n请明天再来", Messages());
            // The rank of the other tests counts every result: this run's are taken back.
            Server.Store.Results.RemoveAll(r => r.ChildId == "203" && r.Mode == 0);
        }

        /// <summary>The seeded member's report list in the parent centre, and the report opened from it.</summary>
        static void OpenSeededReport()
        {
            EnterAsVip("Button_JiaZhuang");
            Do("click " + Parent + "Panel_left/Report");
            Player.Settle(2f);
            Do("click " + Parent + "ReportPage/Content/Report_1/button_Check");
        }

        [Fact]
        public void ReportListOpensThePreviewWithItsChartFromTheScores()
        {
            OpenSeededReport();
            Assert.Equal("编号：EVA202511200001", Text(Parent + "ReportPage/Content/Report_1/text_Code"));
            Assert.True(Shown(Check + "button_DownLoad"));
            // A child under 7: the six-axis chart, memory (91) on its fifth axis; the four-axis chart folded away.
            var memory = Get(Check + "Chart6/P4").GetComponent<RectTransform>().anchoredPosition3D;
            // Each axis point is its full-length position scaled by the score: the fifth axis end
            // (-145, -82) times 0.91 gives (-131.95, -74.62).
            Assert.Equal(-145f * 0.91f, memory.x, 3);
            Assert.Equal(-82f * 0.91f, memory.y, 3);
            // The unused four-axis chart keeps its first point at the origin.
            Assert.Equal(Vector3.zero, Get(Check + "Chart4/P0").GetComponent<RectTransform>().anchoredPosition3D);
        }

        [Fact]
        public void UnlockingAReportNeedsAPaymentOrAShare()
        {
            OpenSeededReport();
            var report = Server.Store.Reports.First(r => r.Code == "EVA202511200001");
            // With the payment stub cancelling, PayWay0 closes the download page and records an
            // order with status 2, while the report stays locked and its button stays shown.
            Do("click " + Check + "button_DownLoad", "click " + Download + "PayWay0");
            Player.Settle(2f);
            Assert.False(Shown(Download));
            Assert.Equal(2, Server.Store.ReportOrders.Last().PaymentStatus);
            Assert.Equal(0, report.PaymentStatus);
            Assert.True(Shown(Check + "button_DownLoad"));

            try
            {
                cn.paysdk.unity.PaySDK.Answer = cn.paysdk.unity.PaySDKStatus.Status_Success;
                Do("click " + Check + "button_DownLoad", "click " + Download + "PayWay0");
                Player.Settle(2f);
            }
            finally { cn.paysdk.unity.PaySDK.Answer = cn.paysdk.unity.PaySDKStatus.Status_Cancel; }
            // A paid order unlocks the report, hides the download button and points the web view
            // at the report's page.
            Assert.Equal(1, report.PaymentStatus);
            Assert.False(Shown(Check + "button_DownLoad"));
            Assert.Equal("http://www.reports.example/src/evaluateView.html?code=EVA202511200001", Get("UniWebViewManager").GetComponent<UniWebView>().Url);
            // Puts the seeded report back to unpaid so that other tests find it locked.
            report.PaymentStatus = 0;
        }

        [Fact]
        public void SharingAReportUnlocksItOnlyWhenTheShareIsDone()
        {
            OpenSeededReport();
            var report = Server.Store.Reports.First(r => r.Code == "EVA202511200001");
            Do("click " + Check + "button_DownLoad");
            Assert.False(Shown(Download + "sharePage"));
            // PayWay4 opens the phone share page; a share the stub cancels leaves ShareStatus at
            // 0.
            Do("click " + Download + "PayWay4");
            Assert.True(Shown(Download + "phonePage"));
            Do("click " + Download + "phonePage/button_WeChat");
            Assert.Equal(0, report.ShareStatus);
            try
            {
                cn.sharesdk.unity3d.ShareSDK.Answer = cn.sharesdk.unity3d.ResponseState.Success;
                Do("click " + Download + "phonePage/button_WeChat");
                Player.Settle(2f);
            }
            finally { cn.sharesdk.unity3d.ShareSDK.Answer = cn.sharesdk.unity3d.ResponseState.Cancel; }
            Assert.Equal(1, report.ShareStatus);
            Assert.False(Shown(Check + "button_DownLoad"));
            // Puts the seeded report back to unshared so that other tests find it locked.
            report.ShareStatus = 0;
        }

        [Fact]
        public void ReportIsSentOnlyToAWellFormedAddress()
        {
            OpenSeededReport();
            // An address without a top-level part is rejected and nothing is saved; the full one
            // is sent and kept in PlayerPrefs under EmailAddress.
            Do("click " + Check + "button_SendEmail", "set " + Check + "sendEmailPage/input_Email parent@example");
            Do("click " + Check + "sendEmailPage/button_Sure");
            Assert.Contains("邮箱格式不正确", Messages());
            Assert.Equal("", PlayerPrefs.GetString("EmailAddress", ""));
            Do("set " + Check + "sendEmailPage/input_Email parent@example.com", "click " + Check + "sendEmailPage/button_Sure");
            Assert.Contains("发送邮箱成功", Messages());
            Assert.Equal("parent@example.com", PlayerPrefs.GetString("EmailAddress", ""));
        }
    }
}

/*
 * End-of-stage page. Each time it is shown, it asks the linked evaluation page to fetch the latest
 * report. Its two buttons either swap to that evaluation page or leave for the Home2 scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishGamePage : Page {

    [SerializeField]
    private Button button_Check;
    [SerializeField]
    private Button button_BackToHome;
    [SerializeField]
    private EvaluatePage evaluatePage;
    #region 系统函数

    public override void Start() {
        base.Start();
        button_BackToHome.onClick.AddListener(EventOnClickBack);
        button_Check.onClick.AddListener(EventOnClickCheck);
    }

    public override void Display(bool state) {
        base.Display(state);
        if (state) {
            // 显示时获取最新的本关报告
            if(evaluatePage) {
                evaluatePage.GetReportResult();
            }
        }
    }


    #endregion

    #region 自定义函数

    private void EventOnClickCheck() {
        // Hides this page before showing the evaluation page, so only one is visible; the report
        // was already requested when this page opened.
        Display(false);
        evaluatePage.Display(true);
    }

    private void EventOnClickBack() {
        Display(false);
        SceneController.JumpToScene("Home2");
    }

    #endregion

}

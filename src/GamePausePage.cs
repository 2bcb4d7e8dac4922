/*
 * Pause overlay: showing it stops click sounds and hiding it resumes background music. Continue
 * resets Time.timeScale to 1, flips TimeManager.BPause and shows or hides the page to match the
 * new flag. Going to the hall also resets timeScale, resumes music and calls StageHallContinueLoad
 * before switching to Home2.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePausePage : Page {

    #region 序列化✮
    [SerializeField]
    private Button button_Continue;
    [SerializeField]
    private Button button_BackHall;

    #endregion

    #region 系统函数

    public override void Start() {
        base.Start();
        button_Continue.onClick.AddListener(EventContinue);
        button_BackHall.onClick.AddListener(EventBackHall);
    }

    public override void Display(bool state) {
        base.Display(state);
        // 显示的时候音效暂停
        if (state) {
            AudioManager.Instance.StopClickAudio();
        } else {
            AudioManager.Instance.PlayBGAudio();
        }
    }

    #endregion

    #region 自定义函数

    private void EventContinue() {
        Time.timeScale = 1.0f;
        TimeManager.BPause = !TimeManager.BPause;
        Display(TimeManager.BPause);
    }

    private void EventBackHall() {
        Time.timeScale = 1.0f;
        AudioManager.Instance.PlayBGAudio();
        StageLoadManager.Instance.StageHallContinueLoad();
        SceneController.JumpToScene("Home2");
    }

    #endregion
}

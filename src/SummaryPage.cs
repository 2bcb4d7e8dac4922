using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The summary after a level: its time and score. The next level waits while it shows; the
/// continue button closes it.
/// </summary>
public class SummaryPage : Page
{
    [SerializeField]
    private Text text_FinishTime;
    [SerializeField]
    private Text text_Score;
    [SerializeField]
    private Button button_Continue;

    public bool BShow
    {
        get { return IsDisplaying; }
    }

    public override void Start()
    {
        base.Start();
        button_Continue.onClick.AddListener(delegate { Display(false); });
    }

    /// <summary>
    /// Shows the level's time in seconds and its score; with playAudio, the win sound plays.
    /// </summary>
    public void SetMessage(float finishTime, int score, bool playAudio)
    {
        text_FinishTime.text = finishTime.ToString("F1");
        text_Score.text = score.ToString();
        if (playAudio)
        {
            AudioManager.Instance.PlayClickAudio(AudioClickType.GameWin);
        }
    }
}

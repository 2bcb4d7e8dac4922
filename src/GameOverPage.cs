/*
 * Result page shown after a stage. SetResultInfo picks a pass or fail title, sound and message
 * from a score, naming the ability by the current TrainTarget letter. Display rebuilds
 * otherIsLandList each time the page opens, placing the islands other than the current one onto
 * the island buttons in order. The choice handlers use that list to load a different island, while
 * the other buttons go home, open the rank page, open sharing for the current target, or reload
 * stage 1 with a null argument.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverPage : Page {


    #region 序列化✮

    [SerializeField]
    private Button button_BackToHome;
    [SerializeField]
    private Button button_Rank;
    [SerializeField]
    private Button button_Show;
    [SerializeField]
    private Button button_Continue;
    [SerializeField]
    private RawImage image_Title;
    [SerializeField]
    private Text text_Title;
    [SerializeField]
    private SharePage sharePage;
    /// <summary>
    /// Index 0 is the pass title image and index 1 the fail image, as chosen in SetResultInfo.
    /// </summary>
    [SerializeField]
    private Texture2D[] resultArr = new Texture2D[2];

    /// <summary>
    /// Same order as islandStrArr, so isLandArr[i] is the image for islandStrArr[i].
    /// </summary>
    [SerializeField]
    private Texture2D[] isLandArr = new Texture2D[6];
    [SerializeField]
    private List<Button> islandButtonList;
    #endregion

    /// <summary>
    /// Order matters: a letter's position is both the island index sent to StageLoader and the
    /// index into isLandArr.
    /// </summary>
    private string[] islandStrArr = new string[] { "M", "I", "C", "L", "T", "O" };
    private Dictionary<string, string> islandDict = new Dictionary<string, string>() { { "M", "记忆力" }, { "I", "想象力" }, { "C", "计算力" }, { "L", "语言力" }, { "T", "思维力" }, { "O", "观察力" } };
    /// <summary>
    /// Filled by Display; entry k is the island index currently shown on islandButtonList[k].
    /// </summary>
    private List<int> otherIsLandList = new List<int>();

  

    [SerializeField]
    private RankPage rankPage;

    #region 系统函数

    public override void Start() {
        base.Start();
        button_BackToHome.onClick.AddListener(EventOnClickBackToHome);
        button_Rank.onClick.AddListener(EventOnClickRank);
        button_Show.onClick.AddListener(EventOnClickShow);
        button_Continue.onClick.AddListener(EventOnClickContinue);
        // Five slots because six islands minus the current one leaves five; each lambda captures a
        // fixed slot, and the island in that slot is looked up only at click time.
        islandButtonList[0].onClick.AddListener(() => EventOnClickChoice(0));
        islandButtonList[1].onClick.AddListener(() => EventOnClickChoice(1));
        islandButtonList[2].onClick.AddListener(() => EventOnClickChoice(2));
        islandButtonList[3].onClick.AddListener(() => EventOnClickChoice(3));
        islandButtonList[4].onClick.AddListener(() => EventOnClickChoice(4));

    }
    #endregion

    #region 自定义函数

    public void SetResultInfo (int num) {

        // 95 is the pass mark: 95 or more shows the pass image and win sound, while 94 takes the
        // fail branch.
        if (num >= 95) {

            image_Title.texture = resultArr[0];
            AudioManager.Instance.PlayClickAudio(AudioClickType.GameWin);
            // islandDict is indexed directly, so TrainTarget must be one of the six letters or
            // this lookup throws KeyNotFoundException.
            text_Title.text = "小朋友，恭喜你成功通过" + islandDict[StageLoader.StageLoaderData.TrainTarget] + "考验！";
        } else {
            image_Title.texture = resultArr[1];
             
            AudioManager.Instance.PlayClickAudio(AudioClickType.GameLose);
            text_Title.text = "小朋友，很遗憾你没有通过" + islandDict[StageLoader.StageLoaderData.TrainTarget] + "考验，继续努力哦！";
        }
    }


    // 点击切换岛屿
    private void EventOnClickChoice(int index) {
        // Example: with TrainTarget "C" (index 2), otherIsLandList is [0,1,3,4,5], so clicking
        // slot 2 loads island 3 as the string "3".
        StageLoader.OnClickLoadStage(1, otherIsLandList[index].ToString());
    }

    public override void Display(bool state) {
        base.Display(state);
        if (state) {
            // count advances only for kept islands, so the buttons are filled from slot 0 with no
            // gaps while i walks all six letters.
            int count = 0;
            otherIsLandList.Clear();
            for (int i = 0; i < islandStrArr.Length; i++) {
                if (islandStrArr[i] != StageLoader.StageLoaderData.TrainTarget) {
                    otherIsLandList.Add(i);
                    islandButtonList[count].GetComponent<RawImage>().texture = isLandArr[i];
                    count++;
                }
            }
        }
    }
    // 点击返回大厅
    private void EventOnClickBackToHome() {
        SceneController.JumpToScene("Home2");
    }

    // 点击排行榜
    private void EventOnClickRank() {
        rankPage.Display(true);
    }

    // 点击展示
    private void EventOnClickShow() {
        sharePage.InitData(StageLoader.StageLoaderData.TrainTarget, 2);
    }

    // 点击重来
    private void EventOnClickContinue() {
        // Passes null where EventOnClickChoice passes an island index string.
        StageLoader.OnClickLoadStage(1, null);
    }

    #endregion
}

/*
 * Drives a birthday picker made of three scrolling columns for year, month and day. On start it
 * seeds the columns from the stored child birthday; on confirm it writes the chosen date into a
 * label and hides itself. SetTime must run on each column before its Init, because Init builds the
 * items from that range and scrolls to the index SetTime stored.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 生日选择管理类
/// </summary>
public class BornTimeManager : MonoBehaviour
{
    [SerializeField]
    private BornView yearView;
    [SerializeField]
    private BornView monthView;
    [SerializeField]
    private BornView dayView;
    [SerializeField]
    private Button button_Sure;
    [SerializeField]
    private Button button_Cancel;

    [SerializeField]
    private Text text_Time;
    // Use this for initialization
    void Start()
    {
        button_Sure.onClick.AddListener(OnClickSure);
        button_Cancel.onClick.AddListener(OnClickCancel);

        Init();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        if(string.IsNullOrEmpty(UserModel.Instance.UserChildInfo.Birthday))
        {
            UserModel.Instance.UserChildInfo.Birthday = "2014-6-15";
        }

        //生成当前显示的时间
        string[] tBirStr = UserModel.Instance.UserChildInfo.Birthday.Split('-');
        // The year column covers the last 15 years. A stored year earlier than that gives a
        // negative offset, which is clamped to 0 so the earliest year shows. Month and day use
        // zero-based offsets, so "6" selects the sixth row.
        if (tBirStr.Length >= 3)
        {
            yearView.SetTime(System.DateTime.Now.Year - 14, System.DateTime.Now.Year, Mathf.Max(0, int.Parse(tBirStr[0]) - (System.DateTime.Now.Year - 14)));
            monthView.SetTime(1, 12, int.Parse(tBirStr[1]) - 1);
            dayView.SetTime(1, 31, int.Parse(tBirStr[2]) - 1);
        }
        else
        {
            yearView.SetTime(System.DateTime.Now.Year - 14, System.DateTime.Now.Year);
        }


        yearView.Init();
        monthView.Init();
        dayView.Init();
    }

    private void OnEnable()
    {

    }
    /// <summary>
    /// 点击确定
    /// </summary>
    private void OnClickSure()
    {
        yearView.GetTime();
        monthView.GetTime();
        dayView.GetTime();

        // The day is capped to the length of the chosen month, so day 31 with month 2 in a
        // non-leap year gives 28.
        int tDay = Mathf.Min(System.Convert.ToInt32(dayView.GetTime()), System.DateTime.DaysInMonth(System.Convert.ToInt32(yearView.GetTime()), System.Convert.ToInt32(monthView.GetTime())));
        text_Time.text = yearView.GetTime()+"-"+monthView.GetTime()+"-"+tDay;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击取消
    /// </summary>
    private void OnClickCancel()
    {
        gameObject.SetActive(false);
    }
}

/*
 * A date picker page. Opening it through the static Display resets the year and month pagers to
 * today and rebuilds the day list. After that, pager and scroll changes update year, mouth and day
 * and the shown "year-month-day" text. Sure passes that text to the listeners added for this
 * opening, Cancel passes an empty string, and both then clear the listeners and hide the page.
 * Awake must run before the static Display, because Awake sets the shared instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
/// <summary>
/// 分页视图控制器
/// </summary>
public class CalendarPanel : Page
{
    #region 需要设置组件
    [SerializeField] PagingView pagingView_Year = null;
    [SerializeField] PagingView pagingView_Mouth = null;
    [SerializeField] CalendarView calendarView = null;
    [SerializeField] Text currentText = null;
    [SerializeField] Button button_Sure = null;
    [SerializeField] Button button_Cancel = null;
    #endregion
    /// <summary>
    /// Set in Awake and dereferenced by the static Display, so it stays null until an instance has
    /// woken.
    /// </summary>
    private static CalendarPanel instance;

    [SerializeField] int year;
    [SerializeField] int mouth;
    [SerializeField] int day;
    /// <summary>
    /// Listeners build up across static Display calls until Sure or Cancel removes them all.
    /// </summary>
    CalendarEvent onSelectEnd = new CalendarEvent();
    [System.Serializable]
    public class CalendarEvent: UnityEvent<string> { }

    public override void Awake()
    {
        base.Awake();
        instance = this;

        // Starts hidden; only Display(true) fills the pagers and the day list.
        Display(false);
    }

    public override void Start()
    {
        base.Start();

        pagingView_Year.OnValueChanged.AddListener(OnYearValue);
        pagingView_Mouth.OnValueChanged.AddListener(OnMouthValue);
        calendarView.OnScrollValueChanged.AddListener(OnDayValue);

        button_Sure.onClick.AddListener(OnSure);
        button_Cancel.onClick.AddListener(OnCancel);
    }

    private void OnSure()
    {
        onSelectEnd.Invoke(currentText.text);
        // Cleared after each invoke so a callback from one selection does not fire on the next.
        onSelectEnd.RemoveAllListeners();
        Display(false);
    }

    private void OnCancel()
    {
        onSelectEnd.Invoke(string.Empty);
        onSelectEnd.RemoveAllListeners();
        Display(false);
    }

    private void OnYearValue(int arg0)
    {
        // Only a changed year rebuilds the day list, so repeated events with the same value do
        // nothing.
        if (year != arg0)
        {
            year = arg0;
            UpdateDay(year,mouth);
        }
    }

    private void OnMouthValue(int arg0)
    {
        if (mouth != arg0)
        {
            mouth = arg0;
            UpdateDay(year, mouth);
        }
    }

    private void OnDayValue(int arg0)
    {
        // A scroll value of 0 is treated as day 1, so the text never shows day 0.
        if(arg0 == 0)
        {
            arg0 = 1;
        }


        if (day != arg0 )
        {
            day = arg0;
            currentText.text = (year.ToString() + "-" + mouth.ToString() + "-" + day.ToString());
        }
    }

    public static void Display(UnityAction<string> state)
    {
        if (state != null)
        {
            instance.onSelectEnd.AddListener(state);
        }
        instance.Display(true);
    }

    public override void Display(bool state)
    {
        base.Display(state);

        if (state)
        {
            PageAttribute years = new PageAttribute();
            // PageCount, PageNo and the year field all start at the current year, e.g. 2024.
            years.PageCount = System.DateTime.Now.Year;
            this.year = years.PageNo = years.PageCount;
            pagingView_Year.MinValue = 1900;
            pagingView_Year.InitPagingView(years);

            PageAttribute mouths = new PageAttribute();
            mouths.PageCount = 12;
            // Starts at today's month, in the 1–12 range that DaysInMonth accepts.
            this.mouth = mouths.PageNo = System.DateTime.Now.Month;
            pagingView_Mouth.MinValue = 0;
            pagingView_Mouth.InitPagingView(mouths);

            UpdateDay(year, mouth);
        }
    }

    private void UpdateDay(int year,int mouth)
    {
        // DaysInMonth needs a month in 1–12; e.g. 2024-2 gives 29 entries named "1" to "29".
        int dayCount = System.DateTime.DaysInMonth(year, mouth);

        // Old entries are cleared first, so going from a 31-day month to a 30-day month leaves no
        // extra item.
        calendarView.ClearContent();

        for (int i = 0; i < dayCount; i++)
        {
            CalendarItemInfo info = new CalendarItemInfo();

            info.Name = (i + 1).ToString();
            calendarView.ViewContent.Add(info);
        }
        calendarView.InitScrollView();

        // day is kept, but clamped to the new month's last day, e.g. 31 becomes 28 for
        // 2023-2.
        if (day > dayCount) day = dayCount;
        // Unlike OnDayValue, this rewrites the text even when day is unchanged, so every year or
        // month change shows up.
        currentText.text = (this.year.ToString() + "-" + this.mouth.ToString() + "-" + day.ToString());
    }
}

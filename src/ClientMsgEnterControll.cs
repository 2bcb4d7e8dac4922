/*
 * Collects a new customer's details across three pages, reached by toggles or next buttons, checks
 * them and posts them to the server. Start reads today's date and wires the toggles and buttons.
 * It fills clientMsg once, which also finds the date dropdowns, and then fills the years and
 * selects the current month. On finish the model is read again from the UI, checked for blank
 * required entries and 11-character phone numbers, then posted. A successful reply returns to the
 * home page. Every element is found by child index, so the hierarchy order must not change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ClientMsgEnterControll : MonoBehaviour
{
    private List<Transform> m_MsgChoiceList = new List<Transform>(); //用于第二菜单的转换
    private List<Transform> m_MsgPageList = new List<Transform>();  //用于三个菜单界面的转换
    private Dropdown yearDrop;
    private Dropdown monthDrop;
    private Dropdown dayDrop;
    private ClientMsg clientMsg = new ClientMsg();
    /// <summary>
    /// Today's date as three strings: year, two-digit month, two-digit day.
    /// </summary>
    private string[] nowTime;
    private WwwText wt = new WwwText();

    // Use this for initialization
    void Start()
    {
        nowTime = System.DateTime.Now.ToString("yyyy:MM:dd").Split(':');
        // InitEnterMsg must run before setYears and setMonth, because it is what assigns yearDrop
        // and monthDrop.
        InitList();
        InitEnterMsg();
        setYears();
        setMonth();

    }
    /// <summary>
    /// 初始化显示信息列表
    /// </summary>
    private void InitList()
    {
        for (int i = 0; i < 3; ++i)
        {   //将菜单绑定
            // Child 1 holds the three toggles, and children 2, 3 and 4 are the matching pages, so
            // toggle i maps to page 2+i.
            base.transform.GetChild(1).GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener(ShowMsgPage);
            //将菜单添加到列表中
            m_MsgChoiceList.Add(base.transform.GetChild(1).GetChild(i));
            //将对应菜单的界面添加到列表中
            m_MsgPageList.Add(base.transform.GetChild(2 + i));
        }
        // Page 0's button at child 4 moves to page 1, page 1's child 6 moves to page 2, and page
        // 2's child 9 submits.
        m_MsgPageList[0].GetChild(4).GetComponent<Button>().onClick.AddListener(ToPersonPage);
        m_MsgPageList[1].GetChild(6).GetComponent<Button>().onClick.AddListener(ToMarryPage);
        m_MsgPageList[2].GetChild(9).GetComponent<Button>().onClick.AddListener(OnClickFinish);
    }

    //将菜单中的对应界面和Toggle绑定
    private void ShowMsgPage(bool b)
    {

        // The bool is only compared with each toggle's state. When a toggle turns on, each toggle
        // that is on calls ShowPage. When a toggle turns off, each toggle that is off calls
        // ShowPage. Either way, the last match in list order decides the visible page.
        foreach (Transform t in m_MsgChoiceList)
        {
            if (t.GetComponent<Toggle>().isOn == b)
            {
                ShowPage(m_MsgChoiceList.IndexOf(t));
            }
        }
    }

    private void ShowPage(int i)
    {
        for (int j = 0; j < 3; ++j)
        {
            if (j == i)
                m_MsgPageList[j].gameObject.SetActive(true);
            else
                m_MsgPageList[j].gameObject.SetActive(false);
        }
    }

    private void ToPersonPage()
    {
        ShowPage(1);
        // Setting isOn raises the toggle's onValueChanged, which also runs ShowMsgPage.
        m_MsgChoiceList[1].GetComponent<Toggle>().isOn = true;
    }

    private void ToMarryPage()
    {
        ShowPage(2);
        m_MsgChoiceList[2].GetComponent<Toggle>().isOn = true;
    }

    private void OnClickFinish()
    {
        // Re-reads the UI so the check uses the latest entries rather than the values read in
        // Start.
        InitEnterMsg();
        clientMsg.UpdateList();
        // Any blank entry in NecessaryMsg stops the submit with a prompt.
        for (int i = 0; i < clientMsg.NecessaryMsg.Count; i++)
        {
            if (string.IsNullOrEmpty(clientMsg.NecessaryMsg[i]))
            {
                MessageBox.DisplayBoxDelay("您所提交的信息不完备，请继续填写", 1.5f);
                return;
            }
        }

        WWWForm form = new WWWForm();
        // These optional fields go into the form only when non-empty.
        if (!string.IsNullOrEmpty(clientMsg.CustomerName)) form.AddField("customerName", clientMsg.CustomerName);
        if (!string.IsNullOrEmpty(clientMsg.Sex)) form.AddField("sex", clientMsg.Sex);
        if (!string.IsNullOrEmpty(clientMsg.BridegroomName)) form.AddField("bridegroomName", clientMsg.BridegroomName);
        if (!string.IsNullOrEmpty(clientMsg.BrideName)) form.AddField("brideName", clientMsg.BrideName);

        if (!string.IsNullOrEmpty(clientMsg.WeddingTime)) form.AddField("weddingTime", clientMsg.WeddingTime);
        if (!string.IsNullOrEmpty(clientMsg.StewardName)) form.AddField("stewardName", clientMsg.StewardName);
        if (!string.IsNullOrEmpty(clientMsg.Lobby)) form.AddField("lobby", clientMsg.Lobby);
        if (!string.IsNullOrEmpty(clientMsg.Color)) form.AddField("color", clientMsg.Color);

        // All four numbers must be exactly 11 characters, or nothing is sent. Only length is
        // checked, so letters would pass.
        if (clientMsg.MobileNumber.Length == 11 && clientMsg.BridegroomMobileNumber.Length == 11 && clientMsg.BrideMobileNumber.Length == 11 && clientMsg.StewardMobileNumber.Length == 11)
        {
            form.AddField("mobileNumber", clientMsg.MobileNumber);
            form.AddField("bridegroomMobileNumber", clientMsg.BridegroomMobileNumber);
            form.AddField("brideMobileNumber", clientMsg.BrideMobileNumber);
            form.AddField("stewardMobileNumber", clientMsg.StewardMobileNumber);
        }
        else
        {
            MessageBox.DisplayBoxDelay("您的手机号码不正确，请重新输入",1.5f);
            return;
        }
        
        // These fields are added even when empty.
        form.AddField("location", clientMsg.Location);
        form.AddField("weddingBudget", clientMsg.WeddingBudget);
        form.AddField("hobby", clientMsg.Hobby);
        form.AddField("tables", clientMsg.Tables);
        form.AddField("tablecloth", clientMsg.Tablecloth);
        form.AddField("chairCover", clientMsg.ChairCover);
        form.AddField("napkin", clientMsg.Napkin);
            wt.SourceUrl = WebPath.AddCustomerMsg();
            WwwUpload.Post(wt, form,null, HandleAddClient, true, true);
       
    }

    private void HandleAddClient(WwwObject wo)
    {
        Debug.Log(wt.TextContent);
        if (wt.NoneError)
        {
            RegisterAnalysis rAnalysis = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            // A reply that is not a success shows nothing to the user.
            if (rAnalysis.Success())
            {
                MessageBox.DisplayBoxDelay(rAnalysis.Message, 1.5f);
                HomeUI.Instance.DisplayHomePage();
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }

    private void InitEnterMsg()
    {
        clientMsg.CustomerName = m_MsgPageList[0].GetChild(0).Find("Text").GetComponent<Text>().text;
        clientMsg.MobileNumber = m_MsgPageList[0].GetChild(1).Find("Text").GetComponent<Text>().text;
        // Sex is sent as "1" when the Man toggle is on, otherwise "0".
        if (m_MsgPageList[0].GetChild(2).Find("Man").GetComponent<Toggle>().isOn) clientMsg.Sex = "1";
        else clientMsg.Sex = "0";
        clientMsg.Location = m_MsgPageList[0].GetChild(3).GetChild(0).Find("Label").GetComponent<Text>().text;
        clientMsg.BridegroomName = m_MsgPageList[1].GetChild(0).Find("Text").GetComponent<Text>().text;
        clientMsg.BridegroomMobileNumber = m_MsgPageList[1].GetChild(1).Find("Text").GetComponent<Text>().text;
        clientMsg.BrideName = m_MsgPageList[1].GetChild(2).Find("Text").GetComponent<Text>().text;
        clientMsg.BrideMobileNumber = m_MsgPageList[1].GetChild(3).Find("Text").GetComponent<Text>().text;
        clientMsg.WeddingBudget = m_MsgPageList[1].GetChild(5).Find("Text").GetComponent<Text>().text;
        yearDrop = m_MsgPageList[1].GetChild(4).Find("DropdownYear").GetComponent<Dropdown>();
        monthDrop = m_MsgPageList[1].GetChild(4).Find("DropdownMonth").GetComponent<Dropdown>();
        dayDrop = m_MsgPageList[1].GetChild(4).Find("DropdownDay").GetComponent<Dropdown>();
        // Joins the three dropdown captions with hyphens; captions Y, M and D give "Y-M-D".
        clientMsg.WeddingTime = ExtendTools.GetChildComponent<Text>(yearDrop.transform, "DropdownYearLabel").text + "-" + ExtendTools.GetChildComponent<Text>(monthDrop.transform, "DropdownMonthLabel").text + "-" + ExtendTools.GetChildComponent<Text>(dayDrop.transform, "DropdownDayLabel").text;
        Debug.Log(clientMsg.WeddingTime);
        clientMsg.StewardName = m_MsgPageList[2].GetChild(0).Find("Text").GetComponent<Text>().text;
        clientMsg.StewardMobileNumber = m_MsgPageList[2].GetChild(1).Find("Text").GetComponent<Text>().text;
        clientMsg.Hobby = m_MsgPageList[2].GetChild(2).Find("Text").GetComponent<Text>().text;
        clientMsg.Tables = m_MsgPageList[2].GetChild(3).Find("Text").GetComponent<Text>().text;
        clientMsg.Lobby = m_MsgPageList[2].GetChild(4).Find("Text").GetComponent<Text>().text;
        clientMsg.Tablecloth = m_MsgPageList[2].GetChild(5).Find("Text").GetComponent<Text>().text;
        clientMsg.ChairCover = m_MsgPageList[2].GetChild(6).Find("Text").GetComponent<Text>().text;
        clientMsg.Napkin = m_MsgPageList[2].GetChild(7).Find("Text").GetComponent<Text>().text;
        clientMsg.Color = m_MsgPageList[2].GetChild(8).Find("Text").GetComponent<Text>().text;

    }

    /// <summary>
    /// 设置日历年份
    /// </summary>
    private void setYears()
    {
        // Offers the current year and the next three: current year Y gives Y, Y+1, Y+2 and Y+3.
        yearDrop.options.Clear();
        Dropdown.OptionData item;
        int setYear = System.Convert.ToInt16(nowTime[0]);
        for (int i = 0; i < 4; i++)
        {
            item = new Dropdown.OptionData();
            item.text = (setYear + i).ToString();
            yearDrop.options.Add(item);
        }
        // Sets the caption directly; the selected index is not changed.
        yearDrop.captionText.text = nowTime[0];
    }

    private void setMonth()
    {
        int nowMonth = System.Convert.ToInt16(nowTime[1]);
        // Assumes the month dropdown lists twelve months in order, so month "03" selects index 2.
        monthDrop.value = nowMonth - 1;

    }

    /// <summary>
    /// Rebuilds the day list from the year and month captions. DaysInMonth gives 29 for February in
    /// a leap year.
    /// </summary>
    public void setDays()
    {
        dayDrop.options.Clear();
        Dropdown.OptionData item;
        // A caption that is not a number makes Convert.ToInt16 throw.
        int _year = System.Convert.ToInt16(yearDrop.captionText.text);
        int _month = System.Convert.ToInt16(monthDrop.captionText.text);
        int days = System.DateTime.DaysInMonth(_year, _month);
        for (int i = 0; i < days; i++)
        {
            item = new Dropdown.OptionData();
            // Zero-pads days 1 to 9: i = 4 gives "05", and i = 10 gives "11".
            if (i < 9)
                item.text = "0" + (i + 1).ToString();
            else
                item.text = (i + 1).ToString();
            dayDrop.options.Add(item);
        }
        // Every rebuild resets the selection to day 01.
        dayDrop.captionText.text = "01";
        dayDrop.value = 0;
    }
}

/*
 * Shows up to five saved backups from historyRecord as toggle rows and restores the chosen one.
 * Showing the page refreshes the rows, and the action button reads the first checked backup's JSON
 * file and passes it to ThemeLoader.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class HistoryItem : UnityEngine.MonoBehaviour
{
    public Toggle toggle;
    public Text text_Time;
    

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

public class HistoryPage : Page
{
    public HistoryRecord historyRecord;

    public Button button_Act;

    public List<HistoryItem> toggleList = new List<HistoryItem>();

    public override void Start()
    {
        base.Start();
        button_Act.onClick.AddListener(OnBackClick);
    }

    public override void Display(bool state)
    {
        base.Display(state);
        if (state)
        {
            UpdateHistory();
        }
    }

    /// <summary>
    /// Needs at least five HistoryItem entries in toggleList. Rows past the backup count are
    /// disabled and show the placeholder text; for example, 2 backups leave rows 2 to 4 disabled.
    /// </summary>
    public void UpdateHistory()
    {
        for (int i = 0; i < 5; i++)
        {
            if (i >= historyRecord.backRecord.backupInfoList.Count)
            {
                toggleList[i].toggle.interactable = false;
                toggleList[i].text_Time.text = "无";
            }
            else
            {
                toggleList[i].toggle.interactable = true;
                toggleList[i].text_Time.text = historyRecord.backRecord.backupInfoList[i].time;
            }
        }
    }


    private void OnBackClick()
    {
        int index = -1;
        // Only rows that have a backup are scanned, so a checked disabled row is ignored. If
        // nothing is checked, index stays at -1 and the method returns.
        for (int i = 0; i < historyRecord.backRecord.backupInfoList.Count; i++)
        {
            if (toggleList[i].toggle.isOn)
            {
                index = i;
                break;
            }
        }

        if (index < 0)
        {
            return;
        }
        Display(false);

        // The stored path is appended directly to dataPath, so it must begin with a separator.
        string json = FileHelper.ReadFromFile(UnityEngine.Application.dataPath + historyRecord.backRecord.backupInfoList[index].path);

        ThemeLoader.LoadThemeObjects(json);
    }
}

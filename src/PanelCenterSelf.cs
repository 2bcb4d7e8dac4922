/*
 * Runs a profile form that switches between a locked view mode and an edit mode. Enabling the
 * panel resets it to view mode with preset name and birth date texts. The edit button unlocks
 * every field and the save button, and saving parses the date fields, relocks the form and logs
 * the stored values. Sex is held as the integer passed in from the toggle callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class PanelCenterSelf : Page
{
    private RawImage head;
    private string nickname;
    private int sex;
    private int year;
    private int month;
    private int day;

    public InputField nameInput;
    public InputField yearInput;
    public InputField monthInput;
    public InputField dayInput;
    public Button btnBianji;
    public Button btnSave;
    public Toggle boy;
    public Toggle girl;

    WwwImage wi = new WwwImage();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs each time the object is enabled, so unsaved edits are replaced by the preset texts
    /// whenever the panel is reopened.
    /// </summary>
    private void OnEnable()
    {
        initCenterInf();
    }

    void initCenterInf()
    {
        // Chained assignment sets every editable control to non-interactable in one statement.
        girl.interactable = boy.interactable=btnSave.interactable=dayInput.interactable= monthInput.interactable=yearInput.interactable=nameInput.interactable=false;
        btnBianji.interactable = true;
        nameInput.text = "123456";
        yearInput.text = "2016";
        monthInput.text = "5";
        dayInput.text = "17";
    }

    public void OnClickSexToggle(int i)
    {
        sex = i;
    }

    public void OnClickBianji()
    {
        btnBianji.interactable = false;
        girl.interactable = boy.interactable = btnSave.interactable= dayInput.interactable=monthInput.interactable=yearInput.interactable = nameInput.interactable = true;
    }

    public void OnClickSave()
    {
        // All three fields must parse, and the checks short-circuit: for "2016", "5", "x" the year
        // and month fields are already overwritten, day fails, and the form stays in edit mode
        // with nothing logged.
        if (int.TryParse(yearInput.text, out year) && int.TryParse(monthInput.text, out month)
        && int.TryParse(dayInput.text, out day))
        {
            btnBianji.interactable = true;
            girl.interactable = boy.interactable = btnSave.interactable = dayInput.interactable = monthInput.interactable = yearInput.interactable = nameInput.interactable = false;

            nickname = nameInput.text;
            Debug.Log("保存成功");
            Debug.Log(nickname);
            Debug.Log(year + "," + month + "," + day);
            // Zero logs one label and any other value logs the other, so a sex that was never set
            // counts as zero.
            if (sex == 0)
            {
                Debug.Log("男");
            }
            else
            {
                Debug.Log("女");
            }
        }
    }


    void GetText()
    {
    }
    private void OnGetComplete(WwwObject wo)
    {
       JsonAnalysisInfo jai = JsonAnalysis.FromJson<JsonAnalysisInfo>(WwwRequest.TextContent);

        if (jai.Success())
        {
            initCenterInf();
        }
    }
    private void OnSendComplete(WwwObject wo)
    {
        JsonAnalysisInfo jai = JsonAnalysis.FromJson<JsonAnalysisInfo>(WwwRequest.TextContent);

        if (jai.Success())
        {

        }
      
    }
}

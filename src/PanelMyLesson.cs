/*
 * Lesson list page. On Start it clones the first child of Content three times, fills each clone's
 * texts and wires its BtnLoad button, then hides the original, which serves as a template.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 家长中心我的课程界面
/// </summary>
public class PanelMyLesson : Page
{
    private Transform content;
    public PanelMyLesson()
    {

    }
    // Use this for initialization
    void Start()
    {
        content = this.transform.GetChildComponent<Transform>("Content");

        initScroll();
    }

    private void initScroll()
    {
        // 现在位置 再层次引擎最下面（最底层）
        GameObject go = content.GetChild(0).gameObject;//拿游戏物体
        for (int i = 0; i < 3; i++)
        {
            GameObject newGO = Instantiate<GameObject>(go, content);
            newGO.transform.GetChildComponent<Text>("TextName").text = "课程" + i;
            // For i = 2 the row reads 课程2, with 6课时 total, 4课时 done and 2课时 time.
            newGO.transform.GetChildComponent<Text>("TextTotal").text = i * 3 + "课时";
            newGO.transform.GetChildComponent<Text>("TextDone").text = i * 2 + "课时";
            newGO.transform.GetChildComponent<Text>("TextTime").text = i + "课时";

            // newGO is declared inside the loop, so each lambda captures its own row and a click
            // logs that row's name.
            newGO.transform.GetChildComponent<Button>("BtnLoad").onClick.AddListener(() => { OnClickBtn(newGO.transform); });
        }
        go.SetActive(false);
    }

    private void OnClickBtn(Transform go)
    {
        Debug.Log(go.GetChildComponent<Text>("TextName").text);
    }
    // Update is called once per frame
    void Update()
    {

    }

    private void GetText()
    {
    }

    private void OnGetComplete(WwwObject wo)
    {
        JsonAnalysisInfo jai = JsonAnalysis.FromJson<JsonAnalysisInfo>(WwwRequest.TextContent);

        if (jai.Success())
        {
            // Child 0 is still the template, so a successful reply appends three more rows after
            // the existing ones.
            initScroll();
        }
    }

    private void OnSendComplete(WwwObject wo)
    {

    }
}

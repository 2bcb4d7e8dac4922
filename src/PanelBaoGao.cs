/*
 * Builds a three-row course list by cloning the first child of Content, filling each clone's name,
 * total and completed lesson texts and wiring its two buttons, then hides the template row. The
 * load button logs the clicked row's name, and a successful parse of the shared request text
 * rebuilds the rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBaoGao :Page
{
    Transform content;

    public override void Start()
    {
        content = ExtendTools.GetChildComponent<Transform>(transform, "Content");

           initScroll();
       
    }
    void initScroll()
    {
        GameObject temp = content.GetChild(0).gameObject;

        for (int i=0; i<3; i++)
        {
            GameObject go = Instantiate(temp,content);
            ExtendTools.GetChildComponent<Text>(go.transform, "TextName").text = "课程" + i;
            // Both counts come from the loop index: for i = 2 the total reads 6 and the done count
            // 4, each followed by the lesson suffix.
            ExtendTools.GetChildComponent<Text>(go.transform, "TextTotal").text = i*3+"课时";
            ExtendTools.GetChildComponent<Text>(go.transform, "TextDone").text = i * 2+"课时";

            // go is declared inside the loop, so each lambda captures its own row rather than the
            // last one created.
            ExtendTools.GetChildComponent<Button>(go.transform, "BtnLook").onClick.AddListener(()=>OnClickLook(go.transform));
            ExtendTools.GetChildComponent<Button>(go.transform, "BtnLoad").onClick.AddListener(()=>OnClickLoad(go.transform));
        }
        temp.SetActive(false);
    }
    void OnClickLook(Transform tr)
    {
    }
    void OnClickLoad(Transform go)
    {
        Debug.Log(ExtendTools.GetChildComponent<Text>(go, "TextName").text);
    }
    // Update is called once per frame
    void Update()
    {

    }

    void GetText()
    {
       

    }
    private void OnGetComplete(WwwObject wo)
    {
        JsonAnalysisInfo jai = JsonAnalysis.FromJson<JsonAnalysisInfo>(WwwRequest.TextContent);

        if (jai.Success())
        {
            initScroll();
         
        }
    }
    private void OnSendComplete(WwwObject wo)
    {
    }
    
}

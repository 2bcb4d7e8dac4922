/*
 * Shows three lesson rows cloned from the first child of Content, each with a begin button that
 * logs its lesson label. A separate chain requests text and, on a successful parse, loads images
 * one at a time: the shared index picks both the URL and the WwwImage slot, each texture is
 * appended to itemTex, and after the last URL the rows are built.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class PanelCeShi : Page
{
    Transform content;
    int index;
    List<string> PicturesUrl = new List<string>();
    List<WwwImage> wi = new List<WwwImage>();
    List<Texture> itemTex = new List<Texture>();

    void Start()
    {


        content = ExtendTools.GetChildComponent<Transform>(transform, "Content");

        initScroll();

      }
          void initScroll()
    {
        GameObject temp = content.GetChild(0).gameObject;

        for (int i = 0; i < 3; i++)
        {
            GameObject go = Instantiate(temp, content);
            ExtendTools.GetChildComponent<Text>(go.transform, "lesson").text = "课程" + i;

            ExtendTools.GetChildComponent<Button>(go.transform, "BtnBegin").onClick.AddListener(() => OnClickBtn(go.transform));
        }
        temp.SetActive(false);
    }
    void OnClickBtn(Transform go)
    
    {
        Debug.Log(ExtendTools.GetChildComponent<Text>(go, "lesson").text);
    }
    // Update is called once per frame
    void Update()
    {

    }

    void GetText()
    {
        WwwRequest.SourceUrl = "";
        WwwUpload.Get(WwwRequest, null, OnGetTextComplete, true, true);
    }
    private void OnGetTextComplete(WwwObject wo)
    {
        JsonAnalysisInfo jai = JsonAnalysis.FromJson<JsonAnalysisInfo>(WwwRequest.TextContent);

        if (jai.Success())
        {

            GetImages();
        }
    }
    private void GetImages()
    {
        // Needs wi and PicturesUrl to hold at least index + 1 entries; both lists start empty, so
        // they must be filled before the first call.
        wi[index].SourceUrl = PicturesUrl[index];
       
        WwwLoad.LoadImage(wi[index], null, OnHandleImagesRes);  
    }
    void OnHandleImagesRes(WwwObject obj)
    {

        // A null image stops the chain: index does not advance and neither another load nor the
        // row build happens.
        if (wi[index].ImageContent != null)
        {





            itemTex.Add(wi[index].ImageContent);



            // With three URLs, indices 0 and 1 pass this test and advance; at index 2 the test 2 <
            // 2 fails and initScroll runs.
            if (index < PicturesUrl.Count - 1)
            {
                index++;
                GetImages();

            }
            else
            {
                initScroll();

            }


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

/*
 * Shop page that builds three item rows from a template child of Content and records which
 * duration toggle was last switched on. A separate chain loads product images one at a time:
 * GetText sends WwwRequest, OnGetTextComplete starts GetImages on success, and each image callback
 * stores its texture and requests the next URL. When the last URL is done, the rows are rebuilt.
 * index and itemTex persist between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 家长中心 商城界面脚本
/// </summary>
public class PanelShop : Page
{
    private Transform content;

    /// <summary>
    /// Position in PicturesUrl and wi for the image chain. No shown code resets it.
    /// </summary>
    private int index = 0;
    /// <summary>
    /// Duration choice set by OnClickToggles: 0 for ToggleN, 1 for ToggleJd, 2 for ToggleYue.
    /// </summary>
    private int time = 0;

    //商品类图片
    private List<string> PicturesUrl = new List<string>();
    private List<WwwImage> wi = new List<WwwImage>();
    private List<Texture> itemTex = new List<Texture>();
    public PanelShop()
    {

    }
    // Use this for initialization
    void Start()
    {
        content = this.transform.GetChildComponent<Transform>("Content");
        initScroll();
    }

    /// <summary>
    /// 放入ScrollView的三个商品Item
    /// </summary>
    private void initScroll()
    {
        // 现在位置 再层次引擎最下面（最底层）
        GameObject go = content.GetChild(0).gameObject;//拿游戏物体
        for (int i = 0; i < 3; i++)
        {
            GameObject newGO = Instantiate<GameObject>(go, content);
            newGO.transform.GetChildComponent<Text>("lesson").text = "课程" + i;
            newGO.transform.GetChildComponent<Text>("lesson").text = "课程" + i + "介绍";

            newGO.transform.GetChildComponent<Button>("BtnBuy").onClick.AddListener(() => { OnClickBtn(newGO.transform); });

            // Each lambda looks up its own toggle's Transform by name, so OnClickToggles can tell
            // the three apart.
            newGO.transform.GetChildComponent<Toggle>("ToggleYue").onValueChanged.AddListener((bool value) => { OnClickToggles(newGO.transform.GetChildComponent<Transform>("ToggleYue"), value); });
            newGO.transform.GetChildComponent<Toggle>("ToggleJd").onValueChanged.AddListener((bool value) => { OnClickToggles(newGO.transform.GetChildComponent<Transform>("ToggleJd"), value); });
            newGO.transform.GetChildComponent<Toggle>("ToggleN").onValueChanged.AddListener((bool value) => { OnClickToggles(newGO.transform.GetChildComponent<Transform>("ToggleN"), value); });
        }
        go.SetActive(false);
    }

    private void OnClickBtn(Transform go)
    {
        Debug.Log(go.GetChildComponent<Text>("lesson").text);
    }

    private void OnClickToggles(Transform tr, bool value)
    {
        // Only a toggle turning on changes time; a toggle turning off is ignored.
        if (value)
        {
            Debug.Log(tr.GetChildComponent<Text>("Label").text);
            if (tr.name == "ToggleN")
            {
                time = 0;
            }
            if (tr.name == "ToggleJd")
            {
                time = 1;
            }
            if (tr.name == "ToggleYue")
            {
                time = 2;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 获取商城商品的图片
    /// </summary>
    private void GetText()
    {
        WwwRequest.SourceUrl = string.Empty;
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
        // wi and PicturesUrl must both hold an entry at index, or the list indexer throws.
        wi[index].SourceUrl = PicturesUrl[index];
        WwwLoad.LoadImage(wi[index], null, OnHandleImagesRes, false);
    }

    //返回商品图片的URL,并转换为Texture存放
    private void OnHandleImagesRes(WwwObject obj)
    {
        // A null image ends the chain without loading the remaining URLs or rebuilding the rows.
        if (wi[index].ImageContent != null)
        {
            itemTex.Add(wi[index].ImageContent as Texture);

            // With three URLs, index 0 and index 1 each advance and recurse. At index 2 the test 2
            // < 2 fails and initScroll runs.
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

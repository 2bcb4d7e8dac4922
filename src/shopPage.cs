/*
 * Builds a shop list of priced goods images. Start wires the close button, textures are downloaded
 * one at a time from goodsUrl through LoadTextures and OnGetEnd, and once the last one arrives
 * initGoods clones a template row for each texture. ShopInfo and GoodsInfo are serializable data
 * shapes for shop item records.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class shopPage : MonoBehaviour {
    public List<Texture> goods = new List<Texture>();
    List<string> goodsUrl = new List<string>();
    public float[] prices;

    Transform Content;
    Button BtnClose;
    int index;

    WwwText wt = new WwwText();
    WwwImage wi = new WwwImage();
    // Use this for initialization
    void Start () {
        init();
    }

    void init()
    {
        // The content transform is reached by fixed child positions under bg, so this lookup
        // depends on the prefab keeping that hierarchy.
        Content = this.transform.Find("bg").GetChild(0).GetChild(0).GetChild(0);
        BtnClose = this.transform.Find("bg").Find("btnclose").GetComponent<Button>();
        BtnClose.onClick.AddListener(()=> 
        {
            ShowShop(false);
        });
    }

    public void ShowShop(bool show)
    {

    }

    void initGoods()
    {
        // The first child is the template row: it is cloned once per texture and then destroyed,
        // so the list ends up holding only real rows.
        GameObject goodsPanel = Content.GetChild(0).gameObject;
        if (goods.Count > 0)
        {
            for (int i = 0; i < goods.Count; i++)
            {
                GameObject panel = Instantiate(goodsPanel, Content);
                // prices is indexed in step with goods, so it needs at least as many entries as
                // there are textures.
                panel.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = prices[i].ToString();
                panel.transform.GetChild(1).GetComponent<RawImage>().texture = goods[i];
            }
        }

        // Clones are appended after the template, so child 0 is still the template here; Destroy
        // takes effect at the end of the frame.
        Destroy(Content.GetChild(0).gameObject);
    }

    public void GetText()
    {
    }

    public void OnGetComplete(WwwObject arg0)
    {
    }

    public void LoadTextures()
    {
        // index is the position of the next URL to fetch; it starts at 0 and each completed image
        // advances it.
        wi.SourceUrl = goodsUrl[index];
        WwwLoad.LoadImage(this.wi, null, this.OnGetEnd, false);
    }

    public void OnGetEnd(WwwObject arg0)
    {
        // If a download yields no image, index is not advanced and no further load starts, so the
        // chain stops there.
        if (this.wi.ImageContent != null)
        {
            goods.Add(wi.ImageContent);

            // With three URLs, index reaches 3 after the third image, equals the count, and
            // initGoods builds the list.
            index++;
            if (index < goodsUrl.Count)
            {
                LoadTextures();
            }
            else//图片加载完成
            {
                initGoods();
            }
        }
    }
}

[System.Serializable]
public class ShopInfo
{
    [SerializeField]
    public List<GoodsInfo> goodsinfo;
}

[System.Serializable]
public class GoodsInfo
{
    [SerializeField]
    public string eq_commodityNumber;
    [SerializeField]
    public string eq_commodityName;
    [SerializeField]
    public string eq_id;
    [SerializeField]
    public string eq_isSale;
    [SerializeField]
    public int id;
    [SerializeField]
    public string commodityNumber;
    [SerializeField]
    public string commodityName;
    [SerializeField]
    public string commodityImgUrl;
    [SerializeField]
    public int commodityType;
    [SerializeField]
    public float commodityPrice;
    [SerializeField]
    public string commodityDesc;
    [SerializeField]
    public int sort;
    [SerializeField]
    public int isSale;
}

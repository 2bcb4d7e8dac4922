/*
 * Fetches the current account's hotel record from the server, keeps it in AppConfig.HotelInfo,
 * then downloads the hotel's pictures one at a time and shows each one as a copy of a template
 * item under content. Start caches the template and posts the request. OnGetComplete splits the
 * comma-separated picture list and starts a chain in which LoadTextures and OnGetEnd take turns,
 * advancing the shared index through TextureUrl. Once the last URL is loaded, ShowItems builds the
 * list and removes the template.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hotel : MonoBehaviour
{
    public List<Texture> itemTex = new List<Texture>();

    public int itemNum;

    public Transform content;

    GameObject item;

    private string[] TextureUrl;

    private int index;

    WwwImage wi = new WwwImage();

    WwwText wt = new WwwText();
    // Use this for initialization
    void Start ()
    {
        index = 0;
        // The template is the first child of content, and clones are appended after it. That is
        // why ShowItems can still find and destroy it at child 0 once cloning is done.
        item = content.GetChild(0).gameObject;
        GetText();
	}
	
	public void ShowItems()
    {
        itemNum = itemTex.Count;
        for (int i = 0; i < itemNum; i++)
        {
            GameObject obj = GameObject.Instantiate(item, content);
            obj.GetComponent<RawImage>().texture = itemTex[i];
            obj.SetActive(true);
        }
        GameObject.Destroy(content.GetChild(0).gameObject);
    }

    public void GetText()
    {
        WWWForm wf = new WWWForm();
        wt.SourceUrl = WebPath.HotelGetBySelfInfo();
        WwwUpload.Post(wt, wf, null, OnGetComplete, true, true);
    }

    public void OnGetComplete(WwwObject arg0)
    {
        HotelAnalysis ha = JsonAnalysis.FromJson<HotelAnalysis>(wt.TextContent);

        if (ha.Success())
        {
            // Stored globally: the order detail view reads the hotel's name, phone, address and
            // description from here.
            AppConfig.HotelInfo = ha.Data;
            if (ha.Data.Pictrues != null)
            {
                // For "a.jpg,b.jpg", TextureUrl gets two entries. OnGetEnd loads index 0, then
                // index 1, and calls ShowItems once index reaches 2.
                TextureUrl = ha.Data.Pictrues.Split(',');
                LoadTextures();
            }
            else
            {
                ShowItems();
            }
        }
    }

    public void LoadTextures()
    {
        wi.SourceUrl = TextureUrl[index];
        WwwLoad.LoadImage(wi, null, OnGetEnd, false);
    }

    public void OnGetEnd(WwwObject arg0)
    {
        if (wi.ImageContent != null)
        {
            itemTex.Add(wi.ImageContent);
            index++;
            if (index < TextureUrl.Length)
            {
                LoadTextures();
            }
            else
            {
                ShowItems();
            }
        }
    }
}

/// <summary>
/// Hotel record as the server returns it. The private fields are marked for Unity serialization so
/// a field-name based JSON parser can fill them, and the properties only pass values through.
/// Pictrues holds every picture URL in one comma-separated string.
/// </summary>
[Serializable]
public class HotelInfo
{
    [SerializeField]
    private string address;
    [SerializeField]
    private string description;
    [SerializeField]
    private string id;
    [SerializeField]
    private string name;
    [SerializeField]
    private string phoneNumber;
    [SerializeField]
    private string pictrues;

    public string Address
    {
        get { return address; }
        set { address = value; }
    }
    public string Description
    {
        get { return description; }
        set { description = value; }
    }
    public string Id
    {
        get { return id; }
        set { id = value; }
    }
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    public string PhoneNumber
    {
        get { return phoneNumber; }
        set { phoneNumber = value; }
    }
    public string Pictrues
    {
        get { return pictrues; }
        set { pictrues = value; }
    }
}

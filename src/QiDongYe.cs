/*
 * Shows a full-screen, swipeable slideshow of startup images fetched from the app boot endpoint,
 * with one toggle per slide and a skip button to Home2. Start finds the child transforms and posts
 * the request. The reply is sorted by Sort, one toggle and one RawImage are cloned per URL, then
 * the images load one after another through loadIndex. index is the current slide, shared by the
 * six-second auto-advance in Update, the mouse drag in OnGUI and the toggle handler; each places
 * ImagesPos at -1920 times index. Swiping past the last slide also jumps to Home2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class QiDongYe : MonoBehaviour
{
    /// <summary>
    /// Current slide. The strip's x position is -1920 * index.
    /// </summary>
    private int index;
    /// <summary>
    /// Slot whose image is being loaded. It advances one at a time in OnHandleImagesRes.
    /// </summary>
    private int loadIndex;
    private List<string> PicturesUrl = new List<string>();
    private List<UnityEngine.UI.Toggle> toggles = new List<Toggle>();
    private List<RawImage> QiDongImages = new List<RawImage>();
    private Transform ImagesPos;
    private Transform TogglesPos;
    private List<WwwImage> wi = new List<WwwImage>();
    /// <summary>
    /// Gets one entry per load attempt, null included, so positions match loadIndex. Its count caps
    /// the auto-advance.
    /// </summary>
    private List<Texture> itemTex = new List<Texture>();
    /// <summary>
    /// Seconds since the last slide change. Drags, swipes and toggles reset it to 0.
    /// </summary>
    private float timer;
    private float oldx;
    private float newx;
    private float curx;

    private Button button_Jump;

    private WwwText wt = new WwwText();

    List<AppFirstPageInfo> firstPageInfoList = new List<AppFirstPageInfo>();

    private string testUrl = "aHR0cDovLzI0OTQyMDYwNi0wMDEub3NzLWNuLWJlaWppbmcuYWxpeXVuY3MuY29tL2FwcGJvb3Qv\r\nNDRkZGU5YTQyYTFlNGI1MWFjODM3ZjE5ZjAxYWJlNTk=";

    // Use this for initialization
    void Start()
    {
        TogglesPos = ExtendTools.GetChildComponent<Transform>(transform, "Toggles");
        ImagesPos = ExtendTools.GetChildComponent<Transform>(transform, "imagePos");

        button_Jump = ExtendTools.GetChildComponent<Button>(transform, "Button_Jump");
        button_Jump.onClick.AddListener(() =>
        {
            SceneController.JumpToScene("Home2");
        });


        Debug.Log("firstPageInfoList:" + CodeEncryption.UnBase64String(testUrl));
        ResquestPicturesUrl();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Every 6 seconds the slideshow moves on one slide. With 3 loaded textures it stops at
        // index 2 and stays there.
        if (timer >= 6)
        {
            index++;
            timer = 0;
            if (index > itemTex.Count - 1)
            {
                index = itemTex.Count - 1;
                return;
            }
            ImagesPos.DOLocalMoveX(-1920 * index, 0.2f);
            toggles[index].isOn = true;
        }
    }
    void OnGUI()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        // Records the press x, follows drags live, and on release decides between the next slide,
        // the previous slide or snapping back.
        if (Event.current.type == EventType.MouseDown)
        {
            oldx = Event.current.mousePosition.x;
        }
        if (Event.current.type == EventType.MouseDrag)
        {
            timer = 0;
            curx = Event.current.mousePosition.x;
            // On slide 1, dragging 300 pixels right puts the strip at -1920 + 300 = -1620.
            float pos = -1920 * index + (curx - oldx);

            ImagesPos.localPosition = new Vector3(pos, 0, 0);
        }
        if (Event.current.type == EventType.MouseUp)
        {
            newx = Event.current.mousePosition.x;

            float dis = newx - oldx;
            // A release more than 500 pixels left of the press goes to the next slide, and more
            // than 500 right goes to the previous one.
            if (dis < -500)
            {
                index++;
                timer = 0;
                // Swiping past the last slide leaves the slideshow for Home2.
                if (index >= itemTex.Count)
                {
                    SceneController.JumpToScene("Home2");
                    return;
                }
                ImagesPos.DOLocalMoveX(-1920 * index, 0.2f);
                toggles[index].isOn = true;
            }
            else if (dis > 500)
            {
                index--;
                timer = 0;
                if (index < 0)
                {
                    // Swiping right on the first slide keeps index at 0 and does not move the
                    // strip.
                    index = 0;
                    return;
                }
                ImagesPos.DOLocalMoveX(-1920 * index, 0.2f);
                toggles[index].isOn = true;
            }
            else
            {
                // Drags of 500 pixels or less snap back to the current slide.
                ImagesPos.DOLocalMoveX(-1920 * index, 0.2f);
                toggles[index].isOn = true;
            }
        }
    }


    void ResquestPicturesUrl()
    {
        WWWForm form = new WWWForm();
        wt.SourceUrl = WebPath.GetAPPBoot();
        WwwUpload.Post(wt, form, null, OnHandleAPPFirstPage);
    }

    private void OnHandleAPPFirstPage(WwwObject arg0)
    {
        Debug.Log("OnHandleAPPFirstPage wt.TextContent:" + wt.TextContent);

        // A null reply does nothing. A reply that fails Success() or has no Data shows its message
        // for 1.5 seconds.
        if (wt.NoneError)
        {
            APPFirstPageAnalysis data = JsonAnalysis.FromJson<APPFirstPageAnalysis>(wt.TextContent);
            if (data != null && data.Success() && data.Data != null)
            {
                firstPageInfoList = data.Data;
                InitPictureShow();
            }
            else if (data != null)
            {
                MessageBox.DisplayBoxDelay(data.Message, 1.5f);
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }
    void InitPictureShow()//满屏显示
    {
        index = 0;
        loadIndex = 0;
        firstPageInfoList.Sort((left, right) =>
        {
            // Orders entries by Sort parsed as an integer, so "2" comes before "10". Entries are
            // treated as equal only when their Sort strings match.
            return int.Parse(left.Sort) <= int.Parse(right.Sort) ? left.Sort == right.Sort ? 0 : -1 : 1;
        });

        for (int i = 0; i < firstPageInfoList.Count; i++)
        {
            string src = firstPageInfoList[i].Url;
            PicturesUrl.Add(src);
        }

        // Child 0 of each container is the template. It is cloned per URL and then hidden.
        Toggle item = TogglesPos.GetChild(0).GetComponent<Toggle>();
        RawImage itemImage = ImagesPos.GetChild(0).GetComponent<RawImage>();
        for (int i = 0; i < PicturesUrl.Count; i++)
        {
            WwwImage w = new WwwImage();
            wi.Add(w);

            var cloneToggle = Toggle.Instantiate(item, TogglesPos);
            // Toggles sit 50 units apart. OnClickToggles turns the x position back into the slide
            // index.
            cloneToggle.transform.localPosition = new Vector3(50 * i, 0, 0);
            cloneToggle.onValueChanged.AddListener((bool value) =>
            {
                OnClickToggles(cloneToggle);
            });
            toggles.Add(cloneToggle);

            RawImage image = RawImage.Instantiate(itemImage, ImagesPos);
            // Images sit 1920 units apart, matching the -1920 * index offset used to show a slide.
            image.transform.localPosition = new Vector3(1920 * i, 0, 0);
            QiDongImages.Add(image);
        }
        item.gameObject.SetActive(false);
        itemImage.gameObject.SetActive(false);
        GetImages();
    }

    void GetText()
    {

    }
    private void OnGetTextComplete(WwwObject wo)
    {

    }

    /// <summary>
    /// Loads only the image at loadIndex. The next one is requested from the result handler.
    /// </summary>
    void GetImages()
    {
        wi[loadIndex].SourceUrl = PicturesUrl[loadIndex];

        WwwLoad.LoadImage(wi[loadIndex], null, OnHandleImagesRes, false);
    }

    private void OnHandleImagesRes(WwwObject obj)
    {
        // The entry is added even when the image is null, so itemTex stays aligned with the slots.
        // Only a non-null image is assigned.
        itemTex.Add(wi[loadIndex].ImageContent);
        if (wi[loadIndex].ImageContent != null)
        {
            QiDongImages[loadIndex].texture = itemTex[loadIndex];
        }
        // Chains to the next URL. After the last one it returns to slide 0 and selects the first
        // toggle.
        if (loadIndex < PicturesUrl.Count - 1)
        {
            loadIndex++;
            GetImages();
        }
        else
        {
            index = 0;
            if (toggles.Count > 0)
            {
                toggles[0].isOn = true;
            }
        }
    }

    public void OnClickToggles(Toggle to)
    {
        timer = 0;
        // A toggle at x = 100 gives index 100 / 50 = 2, using integer division after the cast.
        index = (int)to.transform.localPosition.x / 50;
        ImagesPos.DOLocalMoveX(-1920 * index, 0.2f);
    }
}

/// <summary>
/// Entry parsed by JsonAnalysis from the boot reply. Sort is text that the slideshow comparator
/// parses as an integer.
/// </summary>
[System.Serializable]
public class AppFirstPageInfo
{
    [SerializeField]
    private string id;
    [SerializeField]
    private string url;
    [SerializeField]
    private string sort;

    public string Id { get => id; set => id = value; }
    public string Url { get => url; set => url = value; }
    public string Sort { get => sort; set => sort = value; }
}

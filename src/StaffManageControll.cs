using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StaffManageControll : MonoBehaviour
{

    private PagingView pageView;
    [SerializeField]
    private StaffView staffView;
    /// <summary>
    /// Category name of the list being shown; page changes re-query with it, so it must match a
    /// Name in HomeData's source classify list.
    /// </summary>
    private string currentPageName = "摄影师";
    private PageAttribute pa = new PageAttribute();
    StaffInfo currentStaff = new StaffInfo();
    private List<HotelSourceInfo> sourceInfoList = new List<HotelSourceInfo>();
    private WwwText wt = new WwwText();
    /// <summary>
    /// Download slots for the current page; the callback turns a slot position back into a staff
    /// row and a picture kind.
    /// </summary>
    private List<WwwImage> wiList = new List<WwwImage>();
    /// <summary>
    /// Row of the most recently completed picture download, read by SetItemMsgTexture.
    /// </summary>
    int index = 0;
    // Use this for initialization
    void Start()
    {
        Init();
        OnQueryHotelStaff("摄影师", 1, 8);
    }

	private void Init()
	{
		ExtendTools.GetChildComponent<Toggle>(transform, "Toggle_Camerist").onValueChanged.AddListener(
			(b) => { OnToggleClick("摄影师",0, b); }
			);
		ExtendTools.GetChildComponent<Toggle>(transform, "Toggle_Dresser").onValueChanged.AddListener(
			(b) => { OnToggleClick("化妆师", 1, b); }
			);
		ExtendTools.GetChildComponent<Toggle>(transform, "Toggle_Host").onValueChanged.AddListener(
		   (b) => { OnToggleClick("司仪", 2, b); }
		   );
        pageView = ExtendTools.GetChildComponent<PagingView>(transform, "PagingView");
        pageView.OnValueChanged.AddListener(OnPageViewChangeClick);
    }

    void OnPageViewChangeClick(int pageNo)
    {
        // Cancelling queued downloads and emptying the slots means late callbacks from the
        // previous page get -1 from IndexOf and are dropped.
        WwwQueue.RemoveAllMission();
        wiList.Clear();
        OnQueryHotelStaff(currentPageName, pageNo, 8);
    }

	private void OnToggleClick(string name ,int j, bool b)
	{
		// Only the toggle being switched on triggers a query; the off event is ignored.
		if (b)
		{
            pageView.Reset();
			currentPageName = name;
            OnPageViewChangeClick(1);
		}
	}

    private void OnQueryHotelStaff(string name, int pageNo, int pageSize = 8)
    {
        string id = null;
        // No break, so if several classify entries share the name, the last one's Id wins.
        for (int i = 0; i < HomeData.Instance.m_SourceClassifyList.Count; i++)
        {
            if (name == HomeData.Instance.m_SourceClassifyList[i].Name)
            {
                id = HomeData.Instance.m_SourceClassifyList[i].Id;
            }
        }
        // An unknown category shows an empty pager with zero pages and sends no request.
        if (string.IsNullOrEmpty(id))
        {
            Debug.Log("没有找到对应的资源分类ID");
            pa.PageNo = 0;
            pa.PageCount = 0;
            pageView.InitPagingView(pa);
            return;
        }

        WWWForm data = new WWWForm();
        data.AddField("pageNo", pageNo);
        data.AddField("pageSize", pageSize);
        data.AddField("classifyId", id);
        wt.SourceUrl = WebPath.HotelSourcePageInfo();
        // The reply is read from the shared wt field in the handler, not from the callback
        // argument.
        WwwUpload.Post(wt, data, null, OnHandleQueryHotelStaff);
    }

    private void OnHandleQueryHotelStaff(WwwObject wo)
    {
        // The list is cleared before the error check, so a failed request leaves it empty.
        staffView.ClearContent();
        if (wt.NoneError)
        {
            HotelSourcePageAnalysis analysis = JsonAnalysis.FromJson<HotelSourcePageAnalysis>(wt.TextContent);

            if (analysis.Success())
            {
                PageAttribute pa = new PageAttribute();
                // int.Parse throws if the server sends a non-numeric page value.
                pa.PageNo = int.Parse(analysis.Data.PageNo);
                pa.PageCount = int.Parse(analysis.Data.PageCount);
                pageView.InitPagingView(pa);
                sourceInfoList = analysis.Data.Data;

                for (int i = 0; i < sourceInfoList.Count; i++)
                {
                    currentStaff = new StaffInfo();
                    currentStaff.Index = i;
                    currentStaff.Name = sourceInfoList[i].Name;
                    currentStaff.City = sourceInfoList[i].Description;
                    staffView.ViewContent.Add(currentStaff);
                    if (!string.IsNullOrEmpty(sourceInfoList[i].Pictures))
                    {
                        // Only the first two comma-separated URLs are used. For row 3 with
                        // "a.jpg,b.jpg", a.jpg lands in slot 6 (picture) and b.jpg in slot 7
                        // (header).
                        string[] urlList = sourceInfoList[i].Pictures.Split(',');
                        if (!string.IsNullOrEmpty(urlList[0]))
                        {
                            OnSendPicRequest(urlList[0]);
                        }
                        if (urlList.Length > 1)
                        {
                            if (!string.IsNullOrEmpty(urlList[1]))
                            {
                                OnSendPicRequest(urlList[1]);
                            }
                        }
                    }
                    // Each staff holds two entries, its picture then its header; a missing one stays null.
                    while (wiList.Count < (i + 1) * 2)
                    {
                        wiList.Add(null);
                    }
                }
                // Built only after every row is added to ViewContent.
                staffView.InitScrollView();
            }
        }
        else
        {
            Debug.Log("婚庆人员页面请求失败");
        }
    }

    void SetItemMsgTexture(Texture2D showPic, Texture2D header)
    {
        // Guards against a row index beyond the current page's data.
        if (index >= sourceInfoList.Count)
        {
            return;
        }
        staffView.SetPicture(index, showPic, header);
    }

    void OnSendPicRequest(string imagePath)
    {
        WwwImage ti = new WwwImage();
        ti.SourceUrl = imagePath;
        wiList.Add(ti);
        WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, ti, null, null, OnHandlePicShow, false);
    }
    private void OnHandlePicShow(WwwObject wo)
    {
        // Looks the download up by reference. For example, slot 5 gives row 2, and being odd, it
        // is the header.
        int n = wiList.IndexOf(wo as WwwImage);
        if (n < 0)
        {
            return;
        }
        index = n / 2;
        if (wo.NoneError)
        {
            currentStaff = staffView.ViewContent[index];
            if (n % 2 == 0)
            {
                currentStaff.ShowPic = wiList[n].ImageContent;
            }
            else
            {
                currentStaff.Header = wiList[n].ImageContent;
            }
            // Both textures are pushed each time, so the one not yet downloaded may still be null.
            SetItemMsgTexture(currentStaff.ShowPic, currentStaff.Header);
        }
        else
        {
            Debug.Log("图片加载失败");
        }
    }
}

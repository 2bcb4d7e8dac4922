/*
 * Shows a leaderboard and the current child's own standing. Display resets the three podium slots
 * and then posts two requests, each carrying the child id and, inside LevelScene, the stage's
 * train target: one for the ranking list and one through wt for the child's own rank. The list
 * response fills up to three podium items from the front of the list, in order, through the shared
 * index counter, and hands the rest to the RankView scroll view. The own-rank response fills the
 * rank, score, head picture and nickname. RankInfo mirrors a paged result and RankView is a scroll
 * view of RankItemInfo.
 */
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RankPage : Page
{
    public RankView m_RankView;

    [SerializeField]
    private RawImage rawImageHead;
    [SerializeField]
    private Text textSelfRankNum;
    [SerializeField]
    private Text textSelfRankScore;
    [SerializeField]
    private Text text_Name;
    [SerializeField]
    private Image Image_Tip;
    [SerializeField]
    private List<RankInfo> m_RankInfoList = new List<RankInfo>();
    /// <summary>
    /// Podium slots for the top three entries; Reset and SetThreeRank index 0 to 2, so at least
    /// three items must be assigned.
    /// </summary>
    [SerializeField]
    private List<RankItem> m_RankItemList = new List<RankItem>();

    /// <summary>
    /// Next podium slot that SetThreeRank fills; Reset sets it to 0 on each display so a refresh
    /// starts again at the first slot.
    /// </summary>
    private int index;

    /// <summary>
    /// Request object for the own-rank call; OnHandleChildRankMsg reads its error state and text
    /// from this same instance.
    /// </summary>
    WwwText wt = new WwwText();
    WwwImage wwwImage = new WwwImage();

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
        m_RankView.OnScrollValueChanged.AddListener(OnValueChanged);
    }
    public override void Display(bool state)
    {
        base.Display(state);

        // Reset runs before the ranking request so index is 0 when the response fills the podium.
        if (state)
        {
            Reset();
            UpdateRankView();
            GetChildRankMsg();

        }
    }

    /// <summary>
    /// Hides all three podium items so slots a shorter list doesn't fill stay hidden; a two-entry
    /// list leaves slot 2 off.
    /// </summary>
    private void Reset()
    {
        index = 0;
        m_RankItemList[0].gameObject.SetActive(false);
        m_RankItemList[1].gameObject.SetActive(false);
        m_RankItemList[2].gameObject.SetActive(false);
    }

    /// <summary>
    /// Same refresh sequence as the one-argument overload, with the page it was opened from passed
    /// on to the base.
    /// </summary>
    public override void Display(bool state, Page fromPage = null)
    {
        base.Display(state, fromPage);
        if (state)
        {
            Reset();

            UpdateRankView();
            GetChildRankMsg();
        }
    }
    private void UpdateRankView()
    {
        //更新排行榜
        WWWForm form = new WWWForm();
        form.AddField("childId", UserModel.Instance.UserChildInfo.Id);
        // Inside LevelScene the target-specific ranking endpoint is used and the train target is
        // sent; elsewhere only the child id goes to the general ranking endpoint.
        if (SceneController.IsScene("LevelScene"))
        {
            form.AddField("target", StageLoader.StageLoaderData.TrainTarget);
            WwwRequest.SourceUrl = WebPath.GetTargetRanking();
        }
        else {
            WwwRequest.SourceUrl = WebPath.GetRanking();
        }

        Debug.Log("获取排行榜信息:" + WwwRequest.SourceUrl+",childId:"+ UserModel.Instance.UserChildInfo.Id);
        WwwUpload.Post(WwwRequest, form, null, OnHandleUpdateRankView);

    }
    private void OnHandleUpdateRankView(WwwObject arg0)
    {
        // Clearing comes first, so a failed request or an empty list leaves the scroll view empty.
        m_RankView.ClearContent();
        if (WwwRequest.NoneError)
        {
            RankAnalysis rankInfo = JsonAnalysis.FromJson<RankAnalysis>(WwwRequest.TextContent);
            Debug.Log("OrderInfo:"+WwwRequest.TextContent+"");
            if (rankInfo.Success())
            {
                if (rankInfo.Data.List != null && rankInfo.Data.List.Count > 0)
                {
                    // The tip ends enabled only when the child's id is absent: each pass enables
                    // it and a match disables it and stops. For ids [A, B, self], passes 0 and 1
                    // enable it and pass 2 disables it.
                    for (int i = 0; i < rankInfo.Data.List.Count; i++)
                    {
                        Image_Tip.enabled = true;
                        if (rankInfo.Data.List[i].ChildId == UserModel.Instance.UserChildInfo.Id)
                        {
                            Image_Tip.enabled = false;
                            break;
                        }
                    }
                    // Front entries go to the podium and are removed, so the scroll view gets only
                    // what remains. maxCount is taken first because Count shrinks with each
                    // removal. A list of 2 fills two slots and leaves an empty list; a list of 5
                    // fills three slots and leaves 2.
                    if(rankInfo.Data.List.Count <= 3 && rankInfo.Data.List.Count>0)
                    {
                        int maxCount = rankInfo.Data.List.Count;
                        for (int i = 0; i < maxCount; i++)
                        {
                            SetThreeRank(rankInfo.Data.List[0]);
                            rankInfo.Data.List.RemoveAt(0);
                        }

                    }
                    else if (rankInfo.Data.List.Count > 3)
                    {
                        for(int i = 0; i < 3; i++)
                        {
                            SetThreeRank(rankInfo.Data.List[0]);
                            rankInfo.Data.List.RemoveAt(0);
                        }
                    }
      

                    // The trimmed list is assigned before InitScrollView so the view is built from
                    // the entries left after the podium.
                    m_RankView.ViewContent = rankInfo.Data.List;
                    m_RankView.ResetIndex = true;
                    m_RankView.InitScrollView();
                }
                else
                {
                    Debug.Log("没有排行榜数据");
                }
            }
            else {
                Debug.Log(rankInfo.Message);
            }
        }
    }
    /// <summary>
    /// Fills the podium item at index and advances index; a fourth call before Reset would index
    /// past the three slots.
    /// </summary>
    private void SetThreeRank(RankItemInfo info)
    {
        m_RankItemList[index].gameObject.SetActive(true);
        m_RankItemList[index].SetThreeRank(info);
        index++;
    }

    /// <summary>
    /// Sends the same fields as the ranking request, but posts through wt to the own-rank endpoint,
    /// so its response is read from a separate object.
    /// </summary>
    private void GetChildRankMsg()
    {
        WWWForm form = new WWWForm();
        if (SceneController.IsScene("LevelScene"))
        {
            form.AddField("target", StageLoader.StageLoaderData.TrainTarget);
        }
        form.AddField("childId", UserModel.Instance.UserChildInfo.Id);
        wt.SourceUrl = WebPath.MineRanking();
        WwwUpload.Post(wt, form, null, OnHandleChildRankMsg);
        Debug.Log("自身排行榜:" + wt.SourceUrl+",childId:"+UserModel.Instance.UserChildInfo.Id);
    }

    /// <summary>
    /// A response that parses but fails Success() changes nothing, so the previous self values stay
    /// on screen.
    /// </summary>
    private void OnHandleChildRankMsg(WwwObject arg0)
    {
        if (wt.NoneError)
        {
            Debug.Log("ChildInfo:" + wt.TextContent+"");
            ChildAnalysis childInfo = JsonAnalysis.FromJson<ChildAnalysis>(wt.TextContent);
            if (childInfo.Success())
            {
                SetSelfInfo(childInfo.Data);
            }

        }
        else {
            Debug.Log("获取孩子信息失败");
        }
    }

    /// <summary>
    /// Null data clears the rank and shows a score of 0; the nickname is set either way.
    /// </summary>
    private void SetSelfInfo(RankItemInfo info)
    {
        if (info != null)
        {
            textSelfRankNum.text = info.Ranking;

            // Score text must be numeric for float.Parse; it is shown with two decimals, so "87.5"
            // becomes "87.50".
            var score = float.Parse(info.Score);
            textSelfRankScore.text = score.ToString("0.00");

            // The head picture comes from UserModel, not from the response.
            rawImageHead.texture = UserModel.Instance.HeadTexture;
        }
        else {
            textSelfRankNum.text = string.Empty;
            textSelfRankScore.text = "0";
        }
        text_Name.text = UserModel.Instance.UserChildInfo.NickName;
    }

    /// <summary>
    /// Callback for an image request: arg0 is cast to WwwImage, and the head texture is replaced
    /// only when an image arrived and rawImageHead still exists.
    /// </summary>
    private void OnLoadEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            WwwImage wwwimage = (WwwImage)arg0;
            if (wwwimage.ImageContent != null && rawImageHead)
            {
                rawImageHead.texture = wwwimage.ImageContent;
            }
        }
    }

    private void OnValueChanged(int arg0)
    {
      
    }
}
/// <summary>
/// Serializable paged result: list holds the entries and the other fields describe page numbers,
/// size and navigation; each property reads and writes its field directly.
/// </summary>
[System.Serializable]
public class RankInfo
{
    [SerializeField]
    private int endRow;
    [SerializeField]
    private int firstPage;
    [SerializeField]
    private bool hasNextPage;
    [SerializeField]
    private bool hasPreviousPage;
    [SerializeField]
    private bool isFirstPage;
    [SerializeField]
    private bool isLastPage;
    [SerializeField]
    private int lastPage;
    [SerializeField]
    private List<RankItemInfo> list = new List<RankItemInfo>();
    [SerializeField]
    private int navigatePages;
    [SerializeField]
    private List<int> navigatepageNums = new List<int>();
    [SerializeField]
    private int nextPage;
    [SerializeField]
    private int pageNum;
    [SerializeField]
    private int pageSize;
    [SerializeField]
    private int pages;
    [SerializeField]
    private int prePage;
    [SerializeField]
    private int size;
    [SerializeField]
    private int startRow;
    [SerializeField]
    private int total;

    public int EndRow
    {
        get
        {
            return endRow;
        }

        set
        {
            endRow = value;
        }
    }

    public int FirstPage
    {
        get
        {
            return firstPage;
        }

        set
        {
            firstPage = value;
        }
    }

    public bool HasNextPage
    {
        get
        {
            return hasNextPage;
        }

        set
        {
            hasNextPage = value;
        }
    }

    public bool HasPreviousPage
    {
        get
        {
            return hasPreviousPage;
        }

        set
        {
            hasPreviousPage = value;
        }
    }

    public bool IsFirstPage
    {
        get
        {
            return isFirstPage;
        }

        set
        {
            isFirstPage = value;
        }
    }

    public bool IsLastPage
    {
        get
        {
            return isLastPage;
        }

        set
        {
            isLastPage = value;
        }
    }

    public int LastPage
    {
        get
        {
            return lastPage;
        }

        set
        {
            lastPage = value;
        }
    }

    public List<RankItemInfo> List
    {
        get
        {
            return list;
        }

        set
        {
            list = value;
        }
    }

    public int NavigatePages
    {
        get
        {
            return navigatePages;
        }

        set
        {
            navigatePages = value;
        }
    }

    public List<int> NavigatepageNums
    {
        get
        {
            return navigatepageNums;
        }

        set
        {
            navigatepageNums = value;
        }
    }

    public int NextPage
    {
        get
        {
            return nextPage;
        }

        set
        {
            nextPage = value;
        }
    }

    public int PageNum
    {
        get
        {
            return pageNum;
        }

        set
        {
            pageNum = value;
        }
    }

    public int PageSize
    {
        get
        {
            return pageSize;
        }

        set
        {
            pageSize = value;
        }
    }

    public int Pages
    {
        get
        {
            return pages;
        }

        set
        {
            pages = value;
        }
    }

    public int PrePage
    {
        get
        {
            return prePage;
        }

        set
        {
            prePage = value;
        }
    }

    public int Size
    {
        get
        {
            return size;
        }

        set
        {
            size = value;
        }
    }

    public int StartRow
    {
        get
        {
            return startRow;
        }

        set
        {
            startRow = value;
        }
    }

    public int Total
    {
        get
        {
            return total;
        }

        set
        {
            total = value;
        }
    }
}
/// <summary>
/// Scroll view over RankItemInfo; InitScrollView keeps the base behaviour unchanged.
/// </summary>
public class RankView : ScrollView<RankItemInfo>
{
    public override void InitScrollView()
    {
        base.InitScrollView();
    }

}

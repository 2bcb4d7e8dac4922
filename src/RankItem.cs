/*
 * Ranking list row. SetItemInfo fills the name, score, rank and head image from a RankItemInfo,
 * and SetThreeRank does the same without the rank text. The current child's head uses the texture
 * cached in UserModel. Other heads reuse one WwwImage per row, which is queued for download or
 * applied at once if it already holds an image; OnLoadEnd then sets the texture. RankItemInfo is
 * the serializable row data and keeps the score as a string.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排行榜item内容
/// </summary>
public class RankItem : ScrollItem<RankItemInfo>
{
    [SerializeField]
    private RawImage rawImageRankNum;
    [SerializeField]
    private RawImage rawImageHead;
    [SerializeField]
    private Text textName;
    [SerializeField]
    private Text textScore;
    [SerializeField]
    private Text textTime;
    [SerializeField]
    private Text textRank;

    /// <summary>
    /// Reused on every fill of this row; Dispose runs before each new URL is set.
    /// </summary>
    private WwwImage wwwImage = new WwwImage();

    public override void SetItemInfo(RankItemInfo scrolliteminfo, UnityEngine.Events.UnityAction<int> ua)
    {
        base.SetItemInfo(scrolliteminfo, ua);
        // Any exception, such as an unparsable score, is swallowed, and the fields after the
        // failing step keep their old values.
        try
        {
            textName.text = "昵称：" + scrolliteminfo.NickName;
            float score = float.Parse(scrolliteminfo.Score);
            // Two decimals: a score of "12.5" shows as 12.50.
            textScore.text = score.ToString("0.00");
            // The rank text is built from Index offset by three. SetThreeRank does not set this
            // field.
            textRank.text = scrolliteminfo.Index + 3 + "";
            if (UserModel.Instance.UserChildInfo.Id == scrolliteminfo.ChildId)
            {
                rawImageHead.texture = UserModel.Instance.HeadTexture;
            }
            else
            {
                wwwImage.Dispose();
                wwwImage.SourceUrl = scrolliteminfo.HeadPortrait;
                // An image already held is applied at once; otherwise the download is queued and
                // OnLoadEnd applies it later.
                if (wwwImage.ImageContent == null)
                {
                    WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwImage, null, null, OnLoadEnd, false);
                }
                else
                {
                    OnLoadEnd(wwwImage);
                }
            }
        }
        catch (System.Exception)
        {
        }

    }

    private void OnLoadEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            WwwImage wi = (WwwImage)arg0;
            // rawImageHead is checked because the row may be destroyed before a queued download
            // finishes.
            if (wi.ImageContent != null && rawImageHead)
            {
                rawImageHead.texture = wi.ImageContent;
            }
        }

    }

    public void SetThreeRank(RankItemInfo scrolliteminfo)
    {
        try
        {
            textName.text = "昵称：" + scrolliteminfo.NickName;
            float score = float.Parse(scrolliteminfo.Score);
            textScore.text = score.ToString("0.00");
            if (UserModel.Instance.UserChildInfo.Id == scrolliteminfo.ChildId)
            {
                rawImageHead.texture = UserModel.Instance.HeadTexture;
            }
            else
            {
                wwwImage.Dispose();
                wwwImage.SourceUrl = scrolliteminfo.HeadPortrait;
                if (wwwImage.ImageContent == null)
                {
                    WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwImage, null, null, OnLoadEnd, false);
                }
                else
                {
                    OnLoadEnd(wwwImage);
                }
            }
        }
        catch (System.Exception)
        {
        }

    }
}

/// <summary>
/// 新版本：排行榜数据
/// </summary>
[System.Serializable]
public class RankItemInfo : ScrollItemInfo
{
    /// <summary>
    /// All values arrive as strings; Score is parsed with float.Parse when the row is filled.
    /// </summary>
    [SerializeField]
    private string childId;
    [SerializeField]
    private string nickName;
    [SerializeField]
    private string score;
    [SerializeField]
    private string ranking;
    [SerializeField]
    private string headPortrait;

    public string ChildId { get => childId; set => childId = value; }
    public string NickName { get => nickName; set => nickName = value; }
    public string Score { get => score; set => score = value; }
    public string Ranking { get => ranking; set => ranking = value; }
    public string HeadPortrait { get => headPortrait; set => headPortrait = value; }
}

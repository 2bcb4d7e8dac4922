/*
 * Shows the boutique dishes as pages of tiles. On each enable it finds the classify named 精品菜 in
 * HomeData, requests that classify's items and keeps them all in m_hsInfoList. Paging happens
 * locally, eight items per page, by slicing that list and rebuilding the tile clones under the
 * first child. PagingView's page changes call PageTurn directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FoodMenuManage : MonoBehaviour
{
    [SerializeField]
    private PagingView pageView;
    /// <summary>
    /// Template tile that is cloned for each dish shown. It must carry a FoodItem component.
    /// </summary>
    public GameObject  mImage_Food0;
    /// <summary>
    /// Holds the most recently created clone; the clones on screen are tracked in changeList.
    /// </summary>
    public GameObject foodSimpeClone;
    private List<Toggle> toggleList = new List<Toggle>();
    /// <summary>
    /// Clones currently on screen, destroyed at the start of every page change.
    /// </summary>
    private List<GameObject> changeList = new List<GameObject>();
    private PageAttribute pa = new PageAttribute();
    [SerializeField]
    private WwwText wt = new WwwText();
    private List<HotelSourceInfo> m_hsInfoList = new List<HotelSourceInfo>();
    private void UpdateFoodInfo()
    {
        for(int i = 0; i < HomeData.Instance.m_SourceClassifyList.Count; i++)
        {
            // Each classify with this name sends its own request through the shared wt. With no
            // match, nothing is sent and the previous tiles stay.
            if("精品菜"==HomeData.Instance.m_SourceClassifyList[i].Name)
            {
                Debug.Log("找到了精品");
                WWWForm wf = new WWWForm();
                wf.AddField("classifyId", HomeData.Instance.m_SourceClassifyList[i].Id);
                wt.SourceUrl = WebPath.HotelSourcePageInfo();
                WwwUpload.Post(wt, wf, null, OnHandleFoodInfo, true, true);
            }
        }
    }

    private void OnHandleFoodInfo(WwwObject wObj)
    {
        if (wt.NoneError)
        {
            HotelSourcePageAnalysis model_lgIn = JsonAnalysis.FromJson<HotelSourcePageAnalysis>(wt.TextContent);
            // The code string is checked directly: 200 loads the list, a lost-token code offers a
            // return to login, and any other code shows the server message.
            if (model_lgIn.Code == "200")
            {
                // The page is fetched again each time it is shown; the last fetch is replaced.
                m_hsInfoList.Clear();
                for(int i=0; i < model_lgIn.Data.Data.Count; i++)
                {
                    HotelSourceInfo hotelSourceInfo = new HotelSourceInfo();
                    hotelSourceInfo.Id = model_lgIn.Data.Data[i].Id;
                    hotelSourceInfo.Name = model_lgIn.Data.Data[i].Name;
                    hotelSourceInfo.Price = model_lgIn.Data.Data[i].Price;
                    hotelSourceInfo.Description = model_lgIn.Data.Data[i].Description;
                    hotelSourceInfo.ClassifyId = model_lgIn.Data.Data[i].ClassifyId;
                    hotelSourceInfo.ClassifyName = model_lgIn.Data.Data[i].ClassifyName;
                    hotelSourceInfo.Pictures = model_lgIn.Data.Data[i].Pictures;
                    hotelSourceInfo.UserName = model_lgIn.Data.Data[i].UserName;
                    hotelSourceInfo.Video = model_lgIn.Data.Data[i].Video;
                    m_hsInfoList.Add(hotelSourceInfo);
                    
                }
                // The page count is the item count divided by eight, rounded up. For example, 17
                // items give 2 full pages plus 1 partial page, so 3, and zero items give 0 pages.
                int n = m_hsInfoList.Count / 8;
                if (m_hsInfoList.Count % 8 > 0)
                {
                    n++;
                }
                pa.PageNo = 1;
                pa.PageCount = n;
                pageView.InitPagingView(pa);
                // Draws page 1 right away, which also clears any tiles left from the previous
                // load.
                PageTurn(1);
            }          
            else if (WwwCode.IsTokenLose(model_lgIn.Code))
            {
                string title = "token失效，重新登录";
                MessageBox.DisplayBox(title, Common.EnterLogon);
            }
            else
            {
                MessageBox.DisplayBox(model_lgIn.Message);
            }
        }else
        {
            Debug.Log(wt.LoadError);
        }
    }

    /// <summary>
    /// pageindex is 1-based. Page p covers list positions (p-1)*8 to (p-1)*8+7, and positions past
    /// the end are skipped, so page 3 of 17 items holds only position 16.
    /// </summary>
    public void PageTurn(int pageindex)
    {

        int pagerSize = 8;
        List<HotelSourceInfo> tempHotelSourceInfoList0 = new List<HotelSourceInfo>();
        for (int i = 0; i < pagerSize; i++)
        {
            if ((pageindex - 1) * pagerSize + i < m_hsInfoList.Count)
            {
                tempHotelSourceInfoList0.Add(m_hsInfoList[(pageindex - 1) * pagerSize + i]);
            }
        }
        ShowPagedata(tempHotelSourceInfoList0);
    }
    private void ShowPagedata(List<HotelSourceInfo> hotelInfolist)
    {
        for(int i=0;i< changeList.Count; i++)
        {
            Destroy(changeList[i]);
        }
        changeList.Clear();
        for (int n = 0; n < hotelInfolist.Count; n++)
        {
            foodSimpeClone = Instantiate(mImage_Food0);
            foodSimpeClone.SetActive(true);
            // Clones are placed under this object's first child.
            foodSimpeClone.transform.SetParent(transform.GetChild(0));
            changeList.Add(foodSimpeClone);
            foodSimpeClone.GetComponent<FoodItem>().ChangeFoodImageAndName(hotelInfolist[n].Pictures, hotelInfolist[n].Name);
        }  
    }
    /// <summary>
    /// The fetch starts before the pager is looked up. The pager is only used once the response
    /// arrives, and by then InitPageView has run.
    /// </summary>
    private void OnEnable()
    {
        UpdateFoodInfo();
        InitPageView();
    }
    private void InitPageView()
    {
        pageView = transform.GetChildComponent<PagingView>("PagingView");
        pageView.OnValueChanged.AddListener(PageTurn);
    }
}

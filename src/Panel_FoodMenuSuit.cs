/*
 * Shows set-meal items as pages of four tiles, fetched in two steps: first the full classify list,
 * then the items of each classify named 套餐. Each step has its own WwwText, wt for the classify
 * list and my_wt for the items, and each handler reads only its own. The items are kept in
 * m_hotelsourceInfoList and paged locally by PageTurn, which rebuilds FoodSuitItem clones from a
 * template child found by name on enable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_FoodMenuSuit : MonoBehaviour {

    [SerializeField]
    private PagingView pageView;
    /// <summary>
    /// Reassigned on every enable to the child named Panel_FoodSuitItem, so any value set in the
    /// Inspector is replaced.
    /// </summary>
    public GameObject foodSuitPrefab;
    /// <summary>
    /// Last clone created; the clones on screen are tracked in changeList.
    /// </summary>
    private GameObject foodSuitClone;
    private List<GameObject> changeList = new List<GameObject>();
    private PageAttribute pa = new PageAttribute();
    [SerializeField]
    private WwwText wt = new WwwText();
    /// <summary>
    /// Carries the item request. OnHandleFoodInfo reads its result here, apart from the classify
    /// response held in wt.
    /// </summary>
    [SerializeField]
    private WwwText my_wt = new WwwText();
    public List<HotelSourceInfo> m_hotelsourceInfoList = new List<HotelSourceInfo>();
    //找到套餐的Id然后查询满足套餐的信息
    private void UpdateFoodData()
    {
        WWWForm wf = new WWWForm();
        wt.SourceUrl = WebPath.HotelSourceClassifyInfo();
        // The classify-list request sends an empty form, and the reply arrives in OnEnd.
        WwwUpload.Post(wt, wf, null, OnEnd, true, true);
    }
    private void OnEnd(WwwObject argo)
    {
        // A failed classify request is not logged and leaves the screen as it was.
        if (wt.NoneError)
        {
            HotelSourceAnalysis model_dl = JsonAnalysis.FromJson<HotelSourceAnalysis>(wt.TextContent);
            if (model_dl.Success())
            {
                // The classify records are copied into a local list that is used only for the name
                // search below.
                List<HotelSourceClassify> listClassifyInfo = new List<HotelSourceClassify>();
                for (int i = 0; i < model_dl.Data.Count; i++)
                {
                    HotelSourceClassify hotelSourceClassify = new HotelSourceClassify();
                    hotelSourceClassify.Id = model_dl.Data[i].Id;
                    hotelSourceClassify.Name = model_dl.Data[i].Name;
                    hotelSourceClassify.ParentId = model_dl.Data[i].ParentId;
                    hotelSourceClassify.Account = model_dl.Data[i].Account;
                    listClassifyInfo.Add(hotelSourceClassify);
                }
              
                for (int n = 0; n <listClassifyInfo.Count; n++)
                {
                    // Each match sends its own item request. With no match, no request is sent and
                    // the old tiles stay.
                    if("套餐"==listClassifyInfo[n].Name)
                    {
                        WWWForm wf = new WWWForm();
                        wf.AddField("classifyId", listClassifyInfo[n].Id);
                        my_wt.SourceUrl = WebPath.HotelSourcePageInfo();
                        WwwUpload.Post(my_wt, wf, null, OnHandleFoodInfo, true, true);
                    }
                }      
            }
        }
    }

    private void OnHandleFoodInfo(WwwObject obj)
    {
        if (my_wt.NoneError)
        {
            HotelSourcePageAnalysis model_lgIn = JsonAnalysis.FromJson<HotelSourcePageAnalysis>(my_wt.TextContent);
            // An unsuccessful item reply changes nothing: the list, pager and tiles all stay as
            // they were.
            if ((model_lgIn.Success()))
            {
                // The page is fetched again each time it is shown; the last fetch is replaced.
                m_hotelsourceInfoList.Clear();
                for (int i = 0; i < model_lgIn.Data.Data.Count; i++)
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
                    m_hotelsourceInfoList.Add(hotelSourceInfo);
                }
                // Four per page, as PageTurn shows them; 10 items give 3 pages.
                int n = m_hotelsourceInfoList.Count / 4;
                if (m_hotelsourceInfoList.Count % 4 > 0)
                {
                    n++;
                }
                pa.PageNo = 1;
                pa.PageCount = n;
                pageView.InitPagingView(pa);
                // Page 1 is drawn at once, which clears tiles from any earlier load.
                PageTurn(1);
            }
        }
        else
        {
            Debug.Log(my_wt.LoadError);
        }
    }

    private void OnEnable()
    {
        // The template is looked up before the fetch starts, so it is set by the time ShowPagedata
        // clones it.
        foodSuitPrefab= ExtendTools.GetChild(transform.gameObject, "Panel_FoodSuitItem").gameObject;
        UpdateFoodData();
        InitPageView();
    }
    private void InitPageView()
    {
        pageView = transform.GetChildComponent<PagingView>("PagingView");
        pageView.OnValueChanged.AddListener(PageTurn);
    }
    /// <summary>
    /// pageindex is 1-based. Page 3 of 10 items starts at position 8 and takes positions 8 and 9,
    /// skipping 10 and 11 because they are past the end.
    /// </summary>
    public void PageTurn(int pageindex)
    {

        int pagerSize = 4;
        List<HotelSourceInfo> tempHotelSourceInfoList0 = new List<HotelSourceInfo>();
        for (int i = 0; i < pagerSize; i++)
        {
            if ((pageindex - 1) * pagerSize + i < m_hotelsourceInfoList.Count)
            {
                tempHotelSourceInfoList0.Add(m_hotelsourceInfoList[(pageindex - 1) * pagerSize + i]);
            }
        }
        ShowPagedata(tempHotelSourceInfoList0);
    }
    private void ShowPagedata(List<HotelSourceInfo> hotelInfolist)
    {
        for (int i = 0; i < changeList.Count; i++)
        {
            Destroy(changeList[i]);
        }
        changeList.Clear();
        // The template is itself a child, and hiding it means only clones show. Clones of an
        // inactive template start inactive too, which is why each one is activated below.
        foodSuitPrefab.gameObject.SetActive(false);
        for (int n = 0; n < hotelInfolist.Count; n++)
        {
            foodSuitClone = Instantiate(foodSuitPrefab);
            foodSuitClone.SetActive(true);
            // Clones go under the first child of this object.
            foodSuitClone.transform.SetParent(transform.GetChild(0));
            changeList.Add(foodSuitClone);
            // The description is set now with its escaped line breaks made real, while the image
            // fills in once it downloads.
            foodSuitClone.GetComponent<FoodSuitItem>().ChangeDescribe(hotelInfolist[n].Description);
            foodSuitClone.GetComponent<FoodSuitItem>().ChangeSuitImage(hotelInfolist[n].Pictures);
        }
    }
}

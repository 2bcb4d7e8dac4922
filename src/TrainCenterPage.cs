/*
 * Page that sends each visible training button to a stage load when VIP days remain and shows a
 * tip panel otherwise. Start maps buttons 0 to 5 to their own index and buttons 6 to 8 all to id
 * 8. EventButton plays a click sound offset by 4 and loads stage 1 with the id when
 * VipRemainingDate is set and not "0". Every frame, Update recomputes the child's age from the
 * birthday and shows buttons 0 to 5 with image1 for ages up to 6, or buttons 6 to 8 with image2
 * otherwise. The two remaining buttons open the parent center's class shop or the home page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Description://训练中心
/// </summary>
public class TrainCenterPage : Page
{
    /// <summary>
    /// Start and UserIsSchoolAge index entries 0 through 8, so the list needs at least nine
    /// buttons.
    /// </summary>
    [SerializeField]
    List<Button> buttonList;//章节训练 单词学习 句子学习 字母学习 四会单词 四会句子 专项训练 暑期冬日专项训练
    [SerializeField]
    Button button_JoinVIP;//加入VIP
    [SerializeField]
    Button button_BackHall;//  返回大厅

    [SerializeField]
    GameObject go_TipPage;
    /// <summary>
    /// Set only by OnHandleUserIsVIP and only logged; stage access is decided by VipRemainingDate
    /// instead.
    /// </summary>
    bool bVIP;//是否为VIP

    [SerializeField]
    Image image1;
    [SerializeField]
    Image image2;

    /// <summary>
    /// Shared request object: UserIsVIP posts with it, and UserIsSchoolAge reads its NoneError
    /// state every frame.
    /// </summary>
    WwwText wt = new WwwText();
    
    public override void Start()
    {
        base.Start();

        bVIP = false;
       
        buttonList[0].onClick.AddListener(()=> {                   
            EventButton(0);
        });

        buttonList[1].onClick.AddListener(() => {
            EventButton(1);
        });

        buttonList[2].onClick.AddListener(() => {
            EventButton(2);
        });

        buttonList[3].onClick.AddListener(() => {
            EventButton(3);
        });

        buttonList[4].onClick.AddListener(() => {          
            EventButton(4);
        });
        buttonList[5].onClick.AddListener(() => {
            EventButton(5);
        });

        buttonList[6].onClick.AddListener(() =>
        {
            // Buttons 6, 7 and 8 pass the same id, so they load the same stage and play the same
            // click sound.
            EventButton(8);
        });
        buttonList[7].onClick.AddListener(() => {
            EventButton(8);
        });
        buttonList[8].onClick.AddListener(() => {
            EventButton(8);
        });

        button_JoinVIP.onClick.AddListener(OnBoxCallBack);
        button_BackHall.onClick.AddListener(BackToHall);
    }

    public void Update()
    {
        // Runs the age check every frame, parsing the birthday again each time.
        UserIsSchoolAge();
    }

    public override void Display(bool state, Page fromPage = null)
    {
        base.Display(state, fromPage);
        if (state == true)
        {
            // Reopening the page hides any tip panel left over from a non-VIP click.
            go_TipPage.SetActive(false);
        }      
    }

    void EventButton(int id)
    {
        // Example: id 0 plays AudioClickType value 4, and id 8 plays value 12.
        AudioManager.Instance.PlayClickAudio((AudioClickType)(id + 4));
        // An empty value or "0" counts as no VIP time left.
        if (!string.IsNullOrEmpty(UserModel.Instance.LoginUserInfo.VipRemainingDate) && UserModel.Instance.LoginUserInfo.VipRemainingDate != "0")
        {        
            StageLoader.OnClickLoadStage(1, id.ToString());
        }
        else
        {
            go_TipPage.SetActive(true);
        }
    }

    void OnBoxCallBack()
    {
        // The operation type is set before the parent center page is shown, so that page opens on
        // the class shop.
        ParentOperateData.Instance.CurrentOpeType = ParentOperateType.ClassShop;

        Display(false);
        PageManagement.DisplayPage(PageIdentify.ParentCenter, true, this, null);
    }

    void BackToHall()//返回大厅
    {
        Display(false);
        PageManagement.DisplayPage(PageIdentify.Home, true, this, null);
    }

    public void UserIsVIP()////儿童人群是否是会员
    {
        WWWForm form = new WWWForm();

        wt.SourceUrl = WebPath.IsVIP();
        WwwUpload.Post(wt, form, null, OnHandleUserIsVIP, true, true);
    }

    void OnHandleUserIsVIP(WwwObject arg0)
    {
        // Reads its results from the shared wt field rather than from arg0.
        if (wt.NoneError)
        {
            RegisterAnalysis vip = JsonAnalysis.FromJson<RegisterAnalysis>(wt.TextContent);
            if (vip.Success())
            {
                // Only the exact string "true" sets VIP; an unsuccessful response leaves bVIP
                // unchanged.
                if (vip.Data == "true")
                {
                    bVIP = true;
                }
                else
                {
                    bVIP = false;
                }
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
        Debug.Log("是否是会员：" + bVIP);
    }

    public void UserIsSchoolAge()
    {
        // The age layout is applied only while the shared request object reports no error.
        if (wt.NoneError)
        {
            string str = UserModel.Instance.UserChildInfo.Birthday;
            string age;
            // Subtracting the two yyyyMMdd numbers and dropping the last four digits gives whole
            // years, because the month-day part pulls the result below the year boundary until the
            // birthday comes; for example, a difference of 69714 yields 6 and 70000 yields 7.
            int birthday = int.Parse(System.DateTime.Today.ToString("yyyyMMdd")) - int.Parse(str.Replace("-", string.Empty));
            age = birthday.ToString();
            int yearbir = 0;
            // Differences of four digits or fewer, under one year, leave yearbir at 0.
            if (age.Length > 4)
            {
                yearbir = int.Parse(age.Substring(0, age.Length - 4));
            }

            //0-6的用户
            if (yearbir <= 6)
            {
                buttonList[0].gameObject.SetActive(true);
                buttonList[1].gameObject.SetActive(true);
                buttonList[2].gameObject.SetActive(true);
                buttonList[3].gameObject.SetActive(true);
                buttonList[4].gameObject.SetActive(true);
                buttonList[5].gameObject.SetActive(true);
                buttonList[6].gameObject.SetActive(false);
                buttonList[7].gameObject.SetActive(false);
                buttonList[8].gameObject.SetActive(false);
                image1.enabled = true;
                image2.enabled = false;
            } //7岁以上的用户
            else if (yearbir >= 7)
            {
                buttonList[0].gameObject.SetActive(false);
                buttonList[1].gameObject.SetActive(false);
                buttonList[2].gameObject.SetActive(false);
                buttonList[3].gameObject.SetActive(false);
                buttonList[4].gameObject.SetActive(false);
                buttonList[5].gameObject.SetActive(false);
                buttonList[6].gameObject.SetActive(true);
                buttonList[7].gameObject.SetActive(true);
                buttonList[8].gameObject.SetActive(true);
                image1.enabled = false;
                image2.enabled = true;
            }
        }
        else
        {
            Debug.Log("操作失败");
        }
    }
}

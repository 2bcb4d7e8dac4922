/*
 * Fills the about-us page when it starts, using the company info held by SceneMain's ComMgr. The
 * introduction's simple HTML is turned into plain text with indented paragraphs, and the WeChat
 * public account is appended when one is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class AboutUsPage : Page
{
    /// <summary>
    /// 公司介绍
    /// </summary>
    [SerializeField]
    private Text text_Introduce;

    [SerializeField]
    private Text text_Email;
    [SerializeField]
    private Text text_Phone;
    [SerializeField]
    private Text text_WX;
    
    public override void Start()
    {
        base.Start();
        if(SceneMain.Instance.ComMgr.CompanyInfo != null)
        {
            SetMessage(SceneMain.Instance.ComMgr.CompanyInfo);
        }
        
    }

    private void SetMessage(CompanyInfo companyInfo)
    {
        string tIntroduce = string.Empty;

        if(!string.IsNullOrEmpty(companyInfo.Introduce))
        {
            tIntroduce = companyInfo.Introduce;
        }

        if(!string.IsNullOrEmpty(companyInfo.CsWechatPublicAccount))
        {
            tIntroduce += "\n　　微信公众号:" + companyInfo.CsWechatPublicAccount;
        }

        // The tags are replaced with plain text, so "<p>A</p><p>B</p>" becomes two lines, each
        // starting with a newline and a full-width indent.
        tIntroduce = tIntroduce.Replace("&nbsp;", string.Empty);
        tIntroduce = tIntroduce.Replace("<br>", string.Empty);
        tIntroduce = tIntroduce.Replace("<p>", "\n　　");
        tIntroduce = tIntroduce.Replace("</p>", string.Empty);

        // An empty result leaves the Text's existing content in place.
        if (!string.IsNullOrEmpty(tIntroduce))
        {
            text_Introduce.text = tIntroduce;
        }

        Debug.Log("公司介绍str:" + tIntroduce);
    }

}

/*
 * Player info popup that finds its head image, name, sex and birth texts under a bg child and
 * writes fixed values into the texts. The texts are rewritten on Awake and again on every
 * OnEnable. Unity runs Awake before the first OnEnable, so the lookups already exist when OnEnable
 * uses them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 该脚本为玩家头像框上的信息脚本
/// </summary>
public class PlayerInfPage : Page
{
    private RawImage head;
    private Text NameText;
    private Text Sex;
    private Text Brith;
    private Button btnClose;

    private WwwImage wi = new WwwImage();

    public PlayerInfPage()
    {

    }

    private void Awake()
    {
        Transform bg = transform.Find("bg");

        head = bg.Find("head").GetComponent<RawImage>();
        // Each value text is the second child of its labelled node.
        NameText = bg.Find("name").GetChild(1).GetComponent<Text>();
        Sex = bg.Find("sex").GetChild(1).GetComponent<Text>();
        Brith = bg.Find("brith").GetChild(1).GetComponent<Text>();
        btnClose = bg.Find("ButtonClose").GetComponent<Button>();

        initInformations();
    }

    private void OnEnable()
    {
        initInformations();
    }

    /// <summary>
    /// 初始化角色信息
    /// </summary>
    private void initInformations()
    {
        NameText.text = "12345";
        Sex.text = "男";
        Brith.text = "2016年5月19日";
    }

    /// <summary>
    /// 请求text信息
    /// </summary>
    private void GetText()
    {
        WwwRequest.SourceUrl = string.Empty;

    }

    private void OnHandleRoleInfo(WwwObject wo)
    {

    }

    private void GetHeadImage()
    {

    }
    private void DownLoadHeader(WwwObject wo)
    {

    }

    private void OnClickClose()
    {

    }

    private void OnClickBianJi()
    {

    }
}


/// <summary>
/// Serializable type with no fields.
/// </summary>
[System.Serializable]
public class JsonInfo
{
}

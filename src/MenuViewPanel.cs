/*
 * Top menu page that exposes its single instance through a static property and wires a screenshot
 * button. A settings toggle slides the settings panel in and out with a DOTween move, and the page
 * shows one of two connection indicators. Start looks up missing serialized references by child
 * name. ViewThemeInfo is a page that writes the active theme name into a label when it
 * initialises.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

/// <summary>
/// 菜单面板
/// </summary>
public class MenuViewPanel : Page
{
    private static MenuViewPanel instance;
    [SerializeField]
    private Button m_ScreenShot;
    [SerializeField]
    private MyToggle toggle_Setting;
    [SerializeField]
    private GameObject m_ConnectSuccess;
    [SerializeField]
    private GameObject m_ConnectError;
    [SerializeField]
    private SettingListPanel panel_Setting;
    [SerializeField]
    private ViewThemeInfo viewThemeInfo;

    public static MenuViewPanel Instance
    {
        get
        {
            return instance;
        }
    }

    public override void Awake()
    {

        // instance is set after base.Awake, so it is still null while InitPage runs.
        base.Awake(); instance = this;
    }

    public override void Start()
    {
        base.Start();
        m_ScreenShot.onClick.AddListener(OnClickScreenShot);

        if (!viewThemeInfo)
        {
            viewThemeInfo = transform.GetChildComponent<ViewThemeInfo>("ViewThemeInfo");
        }
        if (!panel_Setting)
        {
            panel_Setting = transform.GetChildComponent<SettingListPanel>("SettingPanel");
        }
        if (!toggle_Setting)
        {
            toggle_Setting = transform.GetChildComponent<MyToggle>("Toggle_Setting");
        }
        toggle_Setting.onValueChanged.AddListener(OnSettingClick);
    }

    private void OnClickScreenShot()
    {
        // Captures Camera.main asynchronously at 828 by 512 and passes the texture to
        // OnCaputerEnd.
        CaputrePhoto.CaputrePhotoAnysc(Camera.main, OnCaputerEnd, 828, 512);
    }

    private void OnCaputerEnd(Texture2D obj)
    {
    }

    private void OnSettingClick(bool arg0)
    {
        if (panel_Setting)
        {
            // Turning the toggle on slides the panel to y -50, and turning it off slides it to y
            // 300, over 0.45 seconds.
            panel_Setting.GetComponent<RectTransform>().DOAnchorPosY(arg0 ? -50 : 300, 0.45F);
        }
    }

    private void SetConnectState(bool isConnect)
    {
        if (isConnect)
        {
            m_ConnectSuccess.SetActive(true);
            m_ConnectError.SetActive(false);
        }
        else
        {
            m_ConnectSuccess.SetActive(false);
            m_ConnectError.SetActive(true);
        }
    }
}

public class ViewThemeInfo : Page
{
    [SerializeField]
    private Text text_ThemeName;

    public override void InitPage()
    {
        base.InitPage();
        if (!text_ThemeName)
        {
            text_ThemeName = transform.GetChildComponent<Text>("Text_ThemeName");
        }
        // InitPage runs from Awake, so the name is read once at that point; for example, Ocean is
        // shown as [Ocean].
        text_ThemeName.text = "[" + StageRuntimeData.ThemeActiveInfo.Name + "]";
    }
}

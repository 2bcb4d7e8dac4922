/*
 * Top-bar buttons that open the menu, settings and help pages, plus a quit guard. The first quit
 * request is cancelled and a confirmation prompt appears; OK sets surequit and quits again, and
 * that second request goes through.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 菜单按钮
/// </summary>
public class MenuPanel : MonoBehaviour
{
    #region 菜单项定义

    [SerializeField] Button button_Menu = null;
    [SerializeField] MenuList menuList = null;
    [SerializeField] Button button_Setting = null;
    [SerializeField] SettingListPanel settingListPanel = null;
    [SerializeField] Button button_Help = null;
    [SerializeField] HelpListPanel helpListPanel = null;
    #endregion

    /// <summary>
    /// Stays false until the user confirms, so every unconfirmed quit request is cancelled and
    /// prompts again.
    /// </summary>
    private bool surequit = false;
    void Start()
    {
        menuList.Display(false);
        button_Menu.onClick.AddListener(OnMenuClick);
        button_Setting.onClick.AddListener(OnSetClick);
        button_Help.onClick.AddListener(OnHelpClick);
        BuildPanel.Instance.Display(false);
    }

    private void OnMenuClick()
    {
        ModelControl.EndControl();
        menuList.Display(true);
    }

    private void OnSetClick()
    {
        settingListPanel.Display(true);
    }

    private void OnHelpClick()
    {
        helpListPanel.Display(true);
    }

    public void OnApplicationQuit()
    {
        if (!surequit)
        {
            MessageBox.DisplayBox("确定退出?", OnQuitEnd);
            // Aborts this quit request so the prompt can wait for an answer.
            Application.CancelQuit();
        }
        else
        {
            Application.Quit();
        }
    }

    private void OnQuitEnd(MessageResult mr)
    {
        if (mr == MessageResult.OK)
        {
            surequit = true;
            Application.Quit();
        }
        else
        {
            surequit = false;
        }
    }
}

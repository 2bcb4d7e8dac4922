/*
 * Panel whose help button opens the help PDF under Application.dataPath through OpenURL, then
 * hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class HelpListPanel : Page
{
    [SerializeField]
    private Button button_Help;

    public override void Start()
    {
        base.Start();
        button_Help.onClick.AddListener(OnHelpClick);
    }

    void OnHelpClick()
    {
        UnityEngine.Application.OpenURL(UnityEngine.Application.dataPath + "/help/help.pdf");
        Display(false);
    }
}

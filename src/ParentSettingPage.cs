/*
 * Switches between child pages with a row of toggles: toggle i shows or hides pageList[i], and
 * showing this page turns on the first toggle and its page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ParentSettingPage : Page
{
    [SerializeField]
    private List<Toggle> toggleList;
    [SerializeField]
    private List<Page> pageList;

    public override void Start()
    {
        base.Start();
        // Each toggle is wired to a fixed index, so both lists need at least five entries in
        // matching order.
        toggleList[0].onValueChanged.AddListener((bool b) => OnClickToggle(0, b));
        toggleList[1].onValueChanged.AddListener((bool b) => OnClickToggle(1, b));
        toggleList[2].onValueChanged.AddListener((bool b) => OnClickToggle(2, b));
        toggleList[3].onValueChanged.AddListener((bool b) => OnClickToggle(3, b));
        toggleList[4].onValueChanged.AddListener((bool b) => OnClickToggle(4, b));
    }
    private void OnClickToggle(int index, bool value)
    {
        pageList[index].Display(value);
    }
    public override void Display(bool state)
    {
        base.Display(state);
        toggleList[0].isOn = true;
        pageList[0].Display(toggleList[0].isOn);
    }
}

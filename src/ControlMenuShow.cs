/*
 * Switches between two menu pages with a pair of toggles and recolors two tab backgrounds to
 * match. The toggles are the first two children under child 0's first child, and the pages are
 * children 1 and 2, paired by position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ControlMenuShow : MonoBehaviour {
    [SerializeField]
    private Text suitOrSingleTxt;
    [SerializeField]
    private Image suitImageBG;
    [SerializeField]
    private Image jingcaidapeiBG;
    private List<Transform> togglelist = new List<Transform>();
    private List<Transform> pagelist = new List<Transform>();
    void Start () {
        // Child 2 starts visible and child 1 hidden, with the suit tab highlighted.
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);
        suitImageBG.color = Color.red;
        Init();
    }
    private void Init()
    {
        for(int i = 0; i < 2; i++)
        {
            togglelist.Add(transform.GetChild(0).GetChild(0).GetChild(i));
            pagelist.Add(transform.GetChild(i+1));
            // Both toggles share one handler that receives only the new on/off value. ShowPage
            // works out which toggle changed by comparing each toggle's isOn with that value.
            togglelist[i].GetComponent<Toggle>().onValueChanged.AddListener(ShowPage);
        }
    }
    private void ShowPage(bool b)
    {
        foreach(var item in togglelist)
        {
            if (item.GetComponent<Toggle>().isOn == b)
            {
                ShowOurNeedPage(togglelist.IndexOf(item));
            }
        }
    }
    private void ShowOurNeedPage(int index)
    {
        // The page at the passed index is hidden and the other is shown. For example, index 0
        // hides child 1 and shows child 2.
        for(int i = 0; i < 2; i++)
        {
            if (i == index)
            {
                pagelist[i].gameObject.SetActive(false);
                suitOrSingleTxt.text = "精菜搭配";
                jingcaidapeiBG.color = Color.red;
                suitImageBG.color = Color.clear;
            }
            else
            {
                pagelist[i].gameObject.SetActive(true);
                suitOrSingleTxt.text = "套餐";
                suitImageBG.color = Color.red;
                jingcaidapeiBG.color = Color.clear;
            }
        }
    }
}

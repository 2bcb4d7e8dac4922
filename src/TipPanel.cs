using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One tooltip line under the active scene: DisplayTip(text) shows it, DisplayTip(false) hides it.
/// </summary>
public static class TipPanel
{
    private static Text tip;

    public static void DisplayTip(string text)
    {
        if (tip == null)
        {
            GameObject go = new GameObject("TipPanel");
            tip = go.AddComponent<Text>();
        }
        tip.text = text;
        tip.gameObject.SetActive(true);
    }

    public static void DisplayTip(bool show)
    {
        if (tip != null)
        {
            tip.gameObject.SetActive(show);
        }
    }
}

// Stand-in for the UniWebView plug-in's web view component: no browser here, so loading a page prints its
// address on the console, and Show/Hide only keep whether the view is shown.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public string Url { get; private set; }
    public bool Visible { get; private set; }

    public void Load(string url)
    {
        Url = url;
        Debug.Log("UniWebView open " + url);
    }
    public void Show() => Visible = true;
    public void Hide() => Visible = false;
}

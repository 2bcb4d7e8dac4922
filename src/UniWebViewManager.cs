using UnityEngine;

/// <summary>
/// Opens web pages in the app's one web view, kept across scene loads.
/// </summary>
public class UniWebViewManager : MonoBehaviour
{
    private static UniWebViewManager instance;
    private UniWebView webView;

    public static UniWebViewManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("UniWebViewManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<UniWebViewManager>();
                instance.webView = go.AddComponent<UniWebView>();
            }
            return instance;
        }
    }

    public void OpenURL(string url)
    {
        webView.Load(url);
        webView.Show();
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Downloads a picture from a web address and shows it on an Image once it has arrived.
/// </summary>
public class AsyncImageDownload : MonoBehaviour
{
    private static AsyncImageDownload instance;

    public static AsyncImageDownload GetInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("AsyncImageDownload");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<AsyncImageDownload>();
        }
        return instance;
    }

    public void SetAsyncImage(string url, Image image)
    {
        WwwImage wi = new WwwImage();
        wi.SourceUrl = url;
        WwwLoad.LoadImage(wi, null, delegate (WwwObject arg0)
        {
            if (wi.NoneError)
            {
                Texture2D texture = wi.ImageContent;
                image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
        }, false);
    }
}

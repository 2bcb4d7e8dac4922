/*
 * Loads a PNG from the assets folder of the packaged app through a WwwQueue download, using the
 * jar:file URL form. On success the texture is shown in the RawImage. On failure the error and URL
 * are logged and appended to str, which OnGUI draws every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestLoadImage : MonoBehaviour
{
    public RawImage raw;
    public string str;
    // Use this for initialization
    void Start()
    {
        WwwImage image = new WwwImage();
        image.SourceUrl = "jar:file:///" + Application.dataPath + "!/assets/AssetBundles/Toggletest.png";
        WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, image, null, null, OnLoadEnd, false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnLoadEnd(WwwObject arg0)
    {
        if (arg0.NoneError)
        {
            if (arg0 is WwwImage)
            {
                WwwImage image = arg0 as WwwImage;
                raw.texture = image.ImageContent;
            }
        }
        else
        {
            LogModel.Log("LoadResourceFailed error:" + arg0.LoadError);
            LogModel.Log("LoadResourceFailed arg0:" + arg0.SourceUrl);
            str +=arg0.LoadError;
            str+=arg0.SourceUrl;
        }
    }

    void OnGUI()
    {
        GUILayout.Label("mess:" + str);
    }
}

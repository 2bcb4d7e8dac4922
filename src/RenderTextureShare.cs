/*
 * Captures a share image: the instance is created on demand from a prefab under Resources, and
 * Show fills the share picture, head picture and nickname, activates the object and starts GetTex.
 * After a short delay GetTex reads 1920×1080 pixels from rt into a new texture, keeps it in
 * textureTemp and passes it to the callback given to Show.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RenderTextureShare : MonoBehaviour
{

    private static RenderTextureShare instance;

    public static RenderTextureShare Instance
    {
        get
        {
            // With no instance yet, the prefab is instantiated and Start is called at once, so the
            // child references are found before the caller uses them.
            if (instance == null)
            {
                GameObject RType = GameObject.Instantiate(Resources.Load("QingBao/Prefabs/RenderTexture") as GameObject);
                instance = RType.GetComponent<RenderTextureShare>();
                instance.Start();
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    [SerializeField]
    private RenderTexture rt;

    [SerializeField]
    private Transform CamObj;

    [SerializeField]
    private RawImage shareImage;
    public RawImage ShareImage { get => shareImage; set => shareImage = value; }

    [SerializeField]
    private RawImage rawHeadImage;

    [SerializeField]
    private Text textUserName;

    public Texture2D textureTemp;

    private CaptureCameraEnd OnCaptureCameraEnd = new CaptureCameraEnd();

    private void Awake()
    {
        // Keeps only the first instance; the setter can still replace it.
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    public void Start()
    {
        CamObj = ExtendTools.GetChild(this.gameObject, "RenderShareCamera");


        shareImage = ExtendTools.GetChildComponent<RawImage>(this.gameObject, "AddPlane");

        rawHeadImage = ExtendTools.GetChildComponent<RawImage>(this.gameObject, "headIcon");

        textUserName = ExtendTools.GetChildComponent<Text>(this.transform, "userName");
    }

    public void Show(Texture2D shareimage, UnityAction<Texture2D> onCaptureCameraEnd)
    {
        // Earlier callbacks are dropped so only the latest caller receives the capture.
        OnCaptureCameraEnd.RemoveAllListeners();
        if (onCaptureCameraEnd != null)
        {
            OnCaptureCameraEnd.AddListener(onCaptureCameraEnd);
        }
        ExtendTools.SetGameObjectActive(this, true);

        ShareImage.texture = shareimage;
        rawHeadImage.texture = UserModel.Instance.HeadTexture;
        textUserName.text = UserModel.Instance.UserChildInfo.NickName;

        StartCoroutine(GetTex());
    }

    public IEnumerator GetTex()
    {
        yield return new WaitForSeconds(0.05f);
        // ReadPixels copies from the active render texture, so rt is made active first and reset
        // afterwards; rt must be at least 1920×1080.
        RenderTexture.active = rt;
        Texture2D randertexture = new Texture2D(1920, 1080, TextureFormat.ARGB32, false);
        randertexture.ReadPixels(new Rect(0, 0, 1920, 1080), 0, 0);
        randertexture.Apply();
        textureTemp = randertexture;
        if (OnCaptureCameraEnd != null)
        {
            OnCaptureCameraEnd.Invoke(textureTemp);
        }
        RenderTexture.active = null;
    }


    public void Hide()
    {
        ExtendTools.SetGameObjectActive(this, false);
    }

    public Camera GetCamera()
    {
        return CamObj.GetComponent<Camera>();
    }
}

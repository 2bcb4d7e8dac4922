/*
 * Shows a PictureObject's image on a mesh: InitController finds the PictureRender child, gives its
 * renderer a fresh copy of the EObjectMaterial resource and, in preview or the TDView scene, puts
 * the downloaded texture on it. Start runs that setup and then subscribes to the object's change
 * events; a data change starts a new load, and the end of an edit runs the setup again.
 */
using UnityEngine;

public class PictureController : EBaseController<PictureObject>, IEController
{
    [SerializeField]
    private Transform pictureContent;//渲染UI

    [SerializeField]
    private Material pictureMaterial;//渲染使用的Material

    [SerializeField]
    private WwwImage wi = new WwwImage();

    public Material PictureMaterial
    {
        get { return pictureMaterial; }
        set { pictureMaterial = value; }
    }

    public new void Start()
    {
        InitController();
        BaseObject.OnDataChanged.AddListener(OnEObjectValueChanged);
        BaseObject.OnDataChangedEnd.AddListener(OnEObjectValueEnd);
    }
    public void InitController()
    {
        if (!pictureContent)
        {
            pictureContent = transform.GetChildComponent<Transform>("PictureRender");
        }
        Material temp = Resources.Load<Material>("Materials/EObjectMaterial");
        if (pictureContent)
        {
            // A new Material is built on every call, so each re-init replaces the previous
            // instance and the texture has to be set again below.
            pictureContent.GetComponent<MeshRenderer>().material = PictureMaterial = new Material(temp);
        }
        if (BaseObject.IsPreview || SceneController.IsScene("TDView"))//渲染图片
        {
            if (wi.ImageContent != null)//图片保持一次，不需要多次渲染
            {
                PictureMaterial.mainTexture = wi.ImageContent;
            }
            else//第一次加载图片
            {
                wi.SourceUrl = BaseObject.SourceUrl;
                WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wi, null, null, OnHandleRecPic, false);
            }
        }
    }
    public void OnEObjectValueChanged()
    {
        if (!string.IsNullOrEmpty(BaseObject.SourceUrl))
        {
            wi.SourceUrl = BaseObject.SourceUrl;
            WwwLoad.LoadImage(wi,null,OnHandleRecPic);
        }
    }
    private void OnHandleRecPic(WwwObject wo)
    {
        // Reads the controller's own wi, the same object passed to both loaders, rather than the
        // callback argument.
        if (wi.NoneError)
        {
            PictureMaterial.mainTexture = wi.ImageContent;
        }
        else
        {
            Debug.Log("加载图片失败");
        }
    }
    private void OnEObjectValueEnd()
    {
        InitController();
    }
    public void DestroyEobject()
    {
        ThemeData.RemoveFromResourcesList(BaseObject);
    }
    public EObject GetEObject()
    {
        return BaseObject;
    }
}

/*
 * Loads the image for a 2D UI element from its IEController's object, after the same 0.1 second
 * delay. Audio and video objects get a fixed texture instead. In the scene named LevelScene
 * nothing is loaded. Otherwise the image is downloaded or read from Resources, a TipButton showing
 * the object's name is added, and the controller is initialized once an image arrives without
 * error. Clicks select the controller, and pointer enter and exit toggle scene zoom permission.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIContainer : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler,IPointerExitHandler
{

    IEController controller;
    [SerializeField] WwwImage wwwImage = new WwwImage();
    [SerializeField] Vector3 vec_LoadBox = Vector3.one;
    public Vector3 Vec_LoadBox
    {
        get
        {
            return vec_LoadBox;
        }

        set
        {
            vec_LoadBox = value;
            // The Vector3 converts to Vector2, so z is dropped for the 2D collider.
            GetComponent<BoxCollider2D>().size = vec_LoadBox;
        }
    }
    IEnumerator Start()
    {
        yield return new WaitForSeconds(.1f);

        controller = GetComponent<IEController>();
        LoadObject();

    }

    void LoadObject()
    {
        if (controller == null)
        {
            Debug.Log("控制器丢失");
            return;
        }
        vec_LoadBox = controller.GetEObject().ThreeHigh.ToVector3();

        wwwImage.SourceUrl = controller.GetEObject().RefPrefabPath;

        // Audio and video return here, so neither loading nor InitController happens in this
        // method for them.
        if (controller.GetEObject().Type == EObjectType.Audio || controller.GetEObject().Type == EObjectType.Video)
        {
            RawImage image = ExtendTools.GetChildComponent<RawImage>(transform, "RawImage_Content");
            if (image)
            {
                image.texture = Resources.Load<Texture2D>(Common.sAudioTextureUrl);
                image.SetNativeSize();
            }
            return;
        }
        if ( SceneController.IsScene("LevelScene"))
        {
        }

        else
        {
            Texture2D bundleTexture;
            // As in the 3D container, any path containing "http" is queued for download unless
            // content is already present. A failed Resources load skips OnLoadEnd.
            if (wwwImage.SourceUrl.Contains("http"))
            {
                if (wwwImage.ImageContent == null)
                {
                    WwwQueue.AddMission(WwwQueue.WwwQueueType.DownLoad, wwwImage, null, OnLoading, OnLoadEnd);
                }
                else
                {
                    OnLoadEnd(wwwImage);
                }
            }
            else
            {
                bundleTexture = Resources.Load<Texture2D>(wwwImage.SourceUrl);
                if (bundleTexture)
                {
                    wwwImage.ImageContent = bundleTexture;
                    wwwImage.LoadError = string.Empty;
                    OnLoadEnd(wwwImage);
                }
            }
            // The tip is added whether or not the image load succeeded.
            TipButton tc = gameObject.AddComponent<TipButton>();
            tc.Content = controller.GetEObject().Name;
        }

        
    }
    void OnLoading(float arg0)
    {
    }
    void OnLoadEnd(WwwObject arg0)
    {
        // The argument is ignored. The check reads this component's own wwwImage.
        if (wwwImage.NoneError  && wwwImage.ImageContent != null && wwwImage.ImageContent !=null)
        {
            controller.InitController();
        }
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        //显示相关属性
        if (controller != null)
        {
            // Clicks before the controller is found are ignored.
            SelectObjectSingleton.CurrentSelectedController = controller;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Scene distance scaling is allowed only while the pointer is over this element.
        SceneLogicData.Instance.CanScaleDistance = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        SceneLogicData.Instance.CanScaleDistance = false;
    }
}

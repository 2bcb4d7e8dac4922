/*
 * Plays a VideoObject's URL on the VideoRender mesh: InitController finds the renderer and player,
 * points the player at the renderer's material, and starts or stops playback depending on the
 * object's preview flag or the TDView scene. Start subscribes to the object's events before the
 * first setup, and each finished edit runs the setup again.
 */
using UnityEngine;
using UnityEngine.Video;
public class VideoController : EBaseController<VideoObject>, IEController
{
    [SerializeField]
    private MeshRenderer videoRender;

    [SerializeField]
    private VideoPlayer videoPlayer;

    public VideoPlayer VideoPlayer
    {
        get { return videoPlayer; }
        set { videoPlayer = value; }
    }

    public void DestroyEobject()
    {
        ThemeData.RemoveFromResourcesList(BaseObject);
    }

    public EObject GetEObject()
    {
        return BaseObject;
    }

    public new void Start()
    {
        BaseObject.OnDataChanged.AddListener(OnEObjectValueChanged);
        BaseObject.OnDataChangedEnd.AddListener(OnEObjectValueEnd);
        InitController();
    }
    public void InitController()
    {
        if (!videoRender)
        {
            videoRender = transform.GetChildComponent<MeshRenderer>("VideoRender");
        }
        if (!VideoPlayer)
        {
            VideoPlayer = transform.GetChildComponent<VideoPlayer>("VideoPlayer");
        }
        if (VideoPlayer && videoRender)
        {
            // A Url source with MaterialOverride makes the frames replace the texture of the
            // target renderer's material.
            VideoPlayer.source = VideoSource.Url;
            VideoPlayer.renderMode = VideoRenderMode.MaterialOverride;
            VideoPlayer.targetMaterialRenderer = videoRender;
            if (BaseObject.IsPreview || SceneController.IsScene("TDView"))
            {
                // An empty URL leaves the player as it was, neither started nor stopped.
                if (!string.IsNullOrEmpty(BaseObject.SourceUrl))
                {
                    VideoPlayer.url = BaseObject.SourceUrl;
                    VideoPlayer.isLooping = BaseObject.Loop;
                    VideoPlayer.Prepare();
                    VideoPlayer.Play();
                }
            }
            else
            {
                VideoPlayer.Stop();
            }

        }
    }
    private void OnEObjectValueChanged()
    {
    }
    private void OnEObjectValueEnd()
    {
        InitController();
    }
}

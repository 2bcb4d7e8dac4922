/*
 * Start subscribes to the sound's end-of-edit event and then configures once. Each InitController
 * pass finds or adds the AudioSource and copies the loop flag. It then either plays or stops at
 * once, or starts a load whose callback stores the clip and then plays or stops. The single wa
 * request object is reused for every load, and its SourceUrl also records which file the clip came
 * from.
 */
using UnityEngine;

/// <summary>
/// Loads a sound's file into the AudioSource on its "RawImage_Content" and plays it while the
/// sound is previewed; reconfigures after every data edit.
/// </summary>
public class AudioController : EBaseController<AudioObject>, IEController
{
    [SerializeField]
    private AudioSource audioSource;

    private WwwAudio wa = new WwwAudio();

    public new void Start()
    {
        // The per-change handler is empty, so only the end of an edit reconfigures the sound.
        BaseObject.OnDataChanged.AddListener(OnEObjectValueChanged);
        BaseObject.OnDataChangedEnd.AddListener(OnEObjectValueEnd);
        InitController();
    }

    public void InitController()
    {
        if (!audioSource)
        {
            Transform content = transform.Find("RawImage_Content");
            audioSource = content.GetComponent<AudioSource>() ?? content.gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
        }
        audioSource.loop = BaseObject.Loop;
        // With no path there is nothing to load, and with the same path already in the clip the
        // load is skipped. An edit that changes only Loop or IsPreview therefore reapplies play or
        // stop to the current clip without fetching it again.
        if (string.IsNullOrEmpty(BaseObject.RefPrefabPath) || wa.SourceUrl == BaseObject.RefPrefabPath && audioSource.clip != null)
        {
            Play();
            return;
        }
        wa.SourceUrl = BaseObject.RefPrefabPath;
        wa.LocalData = !BaseObject.RefPrefabPath.Contains("http");
        wa.Name = BaseObject.Name;
        WwwLoad.LoadAudio(wa, null, OnLoadAudioEnd);
    }

    private void OnLoadAudioEnd(WwwObject wo)
    {
        if (wa.NoneError)
        {
            audioSource.clip = wa.AudioContent;
            Play();
        }
        else
        {
            // After a failed load the AudioSource keeps its previous clip and play state.
            Debug.Log("加载音频失败:" + wa.LoadError);
        }
    }

    private void Play()
    {
        // Stopping when not previewed means that turning preview off silences a sound that is
        // playing.
        if (BaseObject.IsPreview)
        {
            audioSource.Play();
        }
        else
        {
            audioSource.Stop();
        }
    }

    private void OnEObjectValueChanged()
    {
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

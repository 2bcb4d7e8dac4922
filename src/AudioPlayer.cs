/*
 * Wraps one AudioSource that it adds to its own object in Awake, offering play, stop and volume
 * calls, and can fire registered callbacks once the clip stops. Update polls the source each frame
 * and, after a listener has been added, invokes the listeners on the first frame the source is not
 * playing, then clears them.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventAudioStop : UnityEvent
{
}
public class AudioPlayer : MonoBehaviour {
    AudioSource audioSource;
    float volume;
    /// <summary>
    /// Reads straight from the AudioSource, so it reflects SetVolume and the volume of the last
    /// play call.
    /// </summary>
    public float Volume
    {
        get
        {
            volume = audioSource.volume;
            return volume;
        }
    }

    bool isAsyn;
    EventAudioStop eventAudioStop = new EventAudioStop();

    private void Awake()
    {
        audioSource = this.gameObject.AddComponent<AudioSource>();
    }

    public void AddEventListener(UnityAction audioStopAction)
    {
        isAsyn = true;
        eventAudioStop.AddListener(audioStopAction);
    }

    public void SetVolume(float volume)
    {
        audioSource.volume = volume;
        
    }

    public void PlayBGAudio(AudioClip clip, float volume = 1, bool loop = false)
    {
        audioSource.volume = volume;
        audioSource.clip = clip;
        audioSource.loop = loop;
        audioSource.Play();
    }

    public void PlayClickAudio(AudioClip clip, float volume = 1)
    {
        audioSource.volume = volume;
        audioSource.clip = clip;
        audioSource.Play();
    }

    public void AudioPlay()
    {
        audioSource.Play();
    }

    public void AudioStop()
    {
        audioSource.Stop();
    }

    public bool isPlay()
    {
        return audioSource.isPlaying;

    }

    /// <summary>
    /// Listeners fire only once per registration, because the flag and listener list are reset
    /// right after Invoke. A listener added while the source is already stopped fires on the next
    /// frame.
    /// </summary>
    private void Update()
    {
        if(isAsyn&&!isPlay())
        {
            eventAudioStop.Invoke();
            isAsyn = false;
            eventAudioStop.RemoveAllListeners();
        }
    }

}

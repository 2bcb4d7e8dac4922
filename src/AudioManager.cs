/*
 * Keeps one persistent audio object that plays a looping background clip on its own child player
 * and short click clips through a pool of ten child players. Awake registers the static instance,
 * keeps the object across scene loads, then loads both clip arrays from Resources, builds the pool
 * and applies volumes saved in PlayerPrefs as strings. Click clips are picked by casting an
 * AudioClickType value to an index into the click array, so the enum order must match the order of
 * that array.
 */
using UnityEngine;
using UnityEngine.Events;

public class AudioManager : MonoBehaviour {
    static AudioManager instance;
    public static AudioManager Instance
    {
        get { return instance; }
    }
    static AudioClip[] BGArr;
    static AudioClip[] ClickArr;
    AudioPlayer bgAudioPlayer;
    /// <summary>
    /// Created lazily as a child object the first time it is read, so Init can set its volume
    /// before anything plays.
    /// </summary>
    public AudioPlayer BGAudioPlayer
    {
        get
        {
            if (bgAudioPlayer == null)
            {
                GameObject go = new GameObject("AudioPlayer_BG");
                go.transform.SetParent(this.transform);
                bgAudioPlayer = go.AddComponent<AudioPlayer>();
            }
            return bgAudioPlayer;
        }

        set
        {
            bgAudioPlayer = value;
        }
    }
    AudioPool audioPool;

    float clickVolume=1;

    /// <summary>
    /// Re-reads the saved SoundVolume string on every get, so a stored value overrides whatever the
    /// setter assigned; the field is only returned as-is when nothing is saved. float.Parse throws
    /// if the stored string is not a number.
    /// </summary>
    public float ClickVolume
    {
        get
        {
            if (!string.IsNullOrEmpty(PlayerPrefs.GetString("SoundVolume")))
            {
                clickVolume = float.Parse(PlayerPrefs.GetString("SoundVolume"));
            }
            return clickVolume;
        }

        set
        {
            clickVolume = value;
        }
    }
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
        Init();
    }

    void Init()
    {
        BGArr = Resources.LoadAll<AudioClip>("Audio/Audio_BG");
        ClickArr = Resources.LoadAll<AudioClip>("Audio/Audio_Click");
        audioPool = new AudioPool();
        audioPool.CreateAudioPlayers(this.gameObject);
        // On first run MusicVolume is empty, so the background player gets 0.2 and that default is
        // saved; no default is written for SoundVolume, leaving the click players at the
        // AudioSource default of 1.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("MusicVolume")))
        {
            BGAudioPlayer.SetVolume(float.Parse(PlayerPrefs.GetString("MusicVolume")));
        }
        else
        {
            BGAudioPlayer.SetVolume(0.2f);
            PlayerPrefs.SetString("MusicVolume","0.2");
        }
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("SoundVolume")))
        {
            audioPool.SetVolume(float.Parse(PlayerPrefs.GetString("SoundVolume")));
        }
    }

    void Start()
    {

    }

    public void PlayBGAudio()
    {
         // Passes the player's current volume back in so replaying keeps the level set by Init or
         // ControlVolume, and loops the first background clip.
         BGAudioPlayer.PlayBGAudio(BGArr[0], BGAudioPlayer.Volume,true);
        BGAudioPlayer.AudioPlay();
    }

    /// <summary>
    /// Despite its name, this stops the background player, every pooled click player and every
    /// registered external AudioSource.
    /// </summary>
    public void StopClickAudio()
    {
        BGAudioPlayer.AudioStop();
        audioPool.StopPlay();
    }

    public void PlayClickAudio(AudioClickType audioClickType)
    {
	    // Returns quietly when the pool has not been built yet, which happens only before Init
	    // runs.
	    if(audioPool == null)
		    return;
        audioPool.PlayAudio(ClickArr[(int)audioClickType], ClickVolume);
    }

    /// <summary>
    /// If all pooled players are busy, PlayAudio returns null and the callback is never registered
    /// or invoked.
    /// </summary>
    public void PlayClickAudioAsyn(AudioClickType audioClickType,UnityAction audioStopAction)
    {
        AudioPlayer ap = audioPool.PlayAudio(ClickArr[(int)audioClickType], ClickVolume);
        if(ap!=null)
        {
            ap.AddEventListener(audioStopAction);
        }
    }

    /// <summary>
    /// Index 0 targets the background player and 1 the click pool; any other value changes nothing.
    /// Nothing is written to PlayerPrefs here.
    /// </summary>
    public void ControlVolume(int sourceIndex,float volume)
    {
        if (sourceIndex == 0)
        {
            BGAudioPlayer.SetVolume(volume);
        }
        if (sourceIndex == 1)
        {
            audioPool.SetVolume(volume);
        }
    }

    public void AddAudioSource(AudioSource audio)
    {
        audioPool.AddAudioSource(audio);
    }

    public void Clear()
    {
        audioPool.Clear();
    }
}

/*
 * Lets the player adjust music and sound volumes with two sliders that apply live to AudioManager
 * channels 0 and 1. Both values are saved as strings in PlayerPrefs only when the save button is
 * pressed. Showing the page loads the saved values into the sliders; hiding it reapplies them, so
 * unsaved slider moves are undone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
/// <summary>
/// 游戏设置界面类
/// </summary>
public class GameSettingPage : Page
{
    [SerializeField]
    private Button button_KeepSetting;
    [SerializeField]
    private Slider slider_Music;
    [SerializeField]
    private Slider slider_Sound;

    public override void Start()
    {
        base.Start();
        button_KeepSetting.onClick.AddListener(EventOnClick);
        slider_Music.onValueChanged.AddListener(EventOnBGVolumeChange);
        slider_Sound.onValueChanged.AddListener(EventOnSoundVolumeChange);
    }

    private void Init()
    {
        // A key that was never saved returns an empty string, which leaves the slider at its
        // current value.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("MusicVolume")))
        {
            slider_Music.value = float.Parse(PlayerPrefs.GetString("MusicVolume"));
        }
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("SoundVolume")))
        {
            slider_Sound.value = float.Parse(PlayerPrefs.GetString("SoundVolume"));
        }
    }

    /// <summary>
    /// 状态
    /// </summary>
    /// <param name="state"></param>
    public override void Display(bool state)
    {
        base.Display(state);
        if(state)
        {
            Init();
        }
        else
        {
            // With nothing saved, closing sets music to 0.2 and sound to 1.
            EventOnBGVolumeChange(float.Parse(PlayerPrefs.GetString("MusicVolume","0.2")));
            EventOnSoundVolumeChange(float.Parse(PlayerPrefs.GetString("SoundVolume", "1")));
        }
       
    }

    private void EventOnClick()
    {
        PlayerPrefs.SetString("MusicVolume", slider_Music.value.ToString());
        PlayerPrefs.SetString("SoundVolume", slider_Sound.value.ToString());

        MessageBox.DisplaySimpleMessage("保存成功",1.5f);
    }

    private void EventOnBGVolumeChange(float volume)
    {
        AudioManager.Instance.ControlVolume(0, volume);
    }

    private void EventOnSoundVolumeChange(float volume)
    {
        AudioManager.Instance.ControlVolume(1, volume);
    }
}

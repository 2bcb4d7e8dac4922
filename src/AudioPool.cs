/*
 * Holds a fixed set of ten child AudioPlayer objects for short sounds, plus a list of outside
 * AudioSources registered for bulk stopping. CreateAudioPlayers must run before PlayAudio,
 * SetVolume or StopPlay, because those loop over audioCount entries of audioList and need all of
 * them to exist.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 音频池
/// </summary>
public class AudioPool
{
   /// <summary>
    /// 音频集合
    /// </summary>
    List<AudioPlayer> audioList = new List<AudioPlayer>();

    /// <summary>
    /// 音源池
    /// </summary>
    List<AudioSource> sourceList = new List<AudioSource>();

    /// <summary>
    /// 音源的个数
    /// </summary>
    int audioCount = 10;
    public void CreateAudioPlayers(GameObject go)
    {
        // 完成初始化音频池物体创建和音源创建工作
        for (int i = 0; i < audioCount; i++)
        {
            GameObject gameObject = new GameObject("Audio_Click");
            gameObject.transform.parent = go.transform;
            gameObject.AddComponent<AudioPlayer>();
            audioList.Add(gameObject.GetComponent<AudioPlayer>());
        }
    }

    /// <summary>
    /// Takes the first player that is not currently playing, scanning from index 0: with players 0
    /// and 1 busy, a call uses player 2. When all ten are busy it returns null and the clip is not
    /// played.
    /// </summary>
    public AudioPlayer PlayAudio(AudioClip clip, float volume = 1)
    {

        for (int i = 0; i < audioCount; i++)
		{
			if(!audioList[i].isPlay())
			{
                audioList[i].PlayClickAudio(clip, volume);
                return audioList[i];
            }
		}
        return null;
    }

    public void SetVolume(float volume)
    {
        for (int i = 0; i < audioCount; i++)
        {
            audioList[i].SetVolume(volume);
        }
    }

    /// <summary>
    /// The bool checks skip destroyed objects, since Unity objects compare as false once destroyed.
    /// </summary>
    public void StopPlay()
    {
        for (int i = 0; i < audioCount; i++)
        {
            if (audioList[i])
            {
                audioList[i].AudioStop();
            }
        }
        for (int n = 0; n < sourceList.Count; n++)
        {
            if (sourceList[n])
            {
                sourceList[n].Stop();
            }
        }
    }

    public void AddAudioSource(AudioSource audio)
    {
        sourceList.Add(audio);
    }

    /// <summary>
    /// Stops and forgets only the registered external sources; the pooled players are left
    /// untouched.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < sourceList.Count; i++)
        {
            if (sourceList[i] != null)
            {
                sourceList[i].Stop();
            }
        }
        sourceList.Clear();
    }
}

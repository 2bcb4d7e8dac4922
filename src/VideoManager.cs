/*
 * Plays a video clip chosen by VideoType over a background RawImage and runs a callback once the
 * clip's length has elapsed. Awake keeps the parent object across scene loads and finds the
 * RawImage by name, so an object named RawImage_VideoBG must exist at that moment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class VideoManager : MonoBehaviour {
    static VideoManager instance;
    public static VideoManager Instance
    {
        // Searches the scene on every access instead of caching, and returns null when no
        // VideoManager is present.
        get {
            if(FindObjectOfType<VideoManager>())
            {
                instance = FindObjectOfType<VideoManager>();
            }
            else
            {
                instance = null;
            }
            return instance;
        }
    }

    VideoPlayer videoPlayer;
    public VideoClip[] clipList;

    RawImage RawImage_VideoBG;

    private void Awake()
    {
        DontDestroyOnLoad(this.transform.parent);
        videoPlayer = GetComponent<VideoPlayer>();
        RawImage_VideoBG = GameObject.Find("RawImage_VideoBG").GetComponent<RawImage>();
       
    }
    // Use this for initialization
    void Start () {
		
	}
    
    public void VideoPlayAsyn(VideoType videoType,Action action)
    {
        StartCoroutine(VideoPlayIenum(videoType,action));
    }

    IEnumerator VideoPlayIenum(VideoType videoType,Action action)
    {
        // The enum value is used directly as an index into clipList, so their orders must match.
        videoPlayer.clip = clipList[(int)videoType];
        videoPlayer.Play();
        RawImage_VideoBG.enabled = true;
        // Waits the clip's length in scaled game time rather than for the player's end, so the
        // callback fires on that schedule even if playback starts late or pauses.
        yield return new WaitForSeconds((float)videoPlayer.clip.length);
        action();
        // The image is hidden only after the callback returns.
        RawImage_VideoBG.enabled = false;
    }

}

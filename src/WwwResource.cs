/*
 * Defines audio and movie payload types for the loader and two static queues, one for downloads
 * and one for uploads. AddMission wraps an object and its callbacks in a WwwQueueObject and hands
 * it to the matching handle. The handle appends the entry or inserts it at position 1, then tries
 * to start the head entry. A download head is dispatched by the runtime type of its object to the
 * matching WwwLoad method. When that load reports completion, the entry's end callback runs, the
 * entry leaves the list and the next head starts; the handling flag keeps a second load from
 * starting meanwhile.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Events;
using System.IO;

[Serializable]
public class WwwAudio : WwwObject
{
    [SerializeField]
    private AudioClip audioContent;
    [SerializeField]
    private float audioTime = 0;
    [SerializeField]
    private bool three3D = false;
    [SerializeField]
    private bool stream = false;

    public WwwAudio()
    {
    }

    public AudioClip AudioContent
    {
        get { return this.audioContent; }
        set {
            this.audioContent = value;

            // A null clip leaves audioTime at the previous clip's length.
            if (audioContent != null)
            {
                this.audioTime = audioContent.length;
            }

        }
    }

    public float AudioTime
    {
        get { return this.audioTime; }
    }

    public bool Three3D
    {
        get { return this.three3D; }
        set { this.three3D = value; }
    }

    public bool Stream
    {
        get { return this.stream; }
        set { this.stream = value; }
    }

    public override void Dispose()
    {
        // Only the reference is dropped; the clip's length stays in audioTime.
        base.Dispose();
        this.audioContent = null;
    }
}

[Serializable]
public class WwwMovie : WwwObject
{
    [SerializeField]
    private Texture2D movieContent;
    [SerializeField]
    private AudioClip movieAudio;
    [SerializeField]
    private float movieTime = 0;

    public WwwMovie()
    {
    }

    public Texture2D MovieContent
    {
        get { return this.movieContent; }
        set {
            this.movieContent = value;
        }
    }

    public AudioClip MovieAudio
    {
        get { return this.movieAudio;}
    }

    public float MovieTime
    {
        get { return this.movieTime; }
    }

    public override void Dispose()
    {
        base.Dispose();
        movieAudio = null;
        movieContent = null;
    }
}

public class WwwQueue
{

    /// <summary>
    /// Both handles are static, so every caller in the process shares one download queue and one
    /// upload queue, and the two can be busy at the same time.
    /// </summary>
    private static WwwQueueHandle wwwQueueObject_Down = new WwwQueueHandle();
    private static WwwQueueHandle wwwQueueObject_Up = new WwwQueueHandle();

    public class WwwQueueObject
    {
        private WwwQueueType queueType;
        private WwwObject missionObject;
        private WWWForm wwwform = new WWWForm();
        private UnityAction<float> loadingAction;
        private UnityAction<WwwObject> loadendAction;

        public WwwQueueObject()
        {
        }

        public WwwObject MissionObject
        {
            get { return this.missionObject; }
            set { this.missionObject = value; }
        }

        public WwwQueueType QueueType
        {
            get { return this.queueType; }
            set { this.queueType = value; }
        }

        public WWWForm Wwwform
        {
            get { return this.wwwform; }
            set { this.wwwform = value; }
        }

        public UnityAction<float> LoadingAction
        {
            get { return this.loadingAction; }
            set { this.loadingAction = value; }
        }

        public UnityAction<WwwObject> LoadendAction
        {
            get { return this.loadendAction; }
            set { this.loadendAction = value; }
        }
    }

    public enum WwwQueueType
    {
        UpLoad,
        DownLoad,
    }
    
    public class WwwQueueHandle
    {

        private WwwQueueObject currentTarget = null;
        private List<WwwQueueObject> wwwQueueObjectList = new List<WwwQueueObject>();
        /// <summary>
        /// True from the moment a head entry is dispatched until its completion callback, or a
        /// clear, resets it.
        /// </summary>
        private bool handling = false;

        public WwwQueueHandle()
        {
        }

        public int CurrentCount
        {
            get { return this.wwwQueueObjectList.Count; }
        }

        public void AddMissionToQueue(WwwQueueObject target, bool chadui = false)
        {
            // With chadui the entry goes to position 1, right behind the head that may already be
            // loading: [A, B, C] plus D becomes [A, D, B, C]. On an empty list it becomes the head
            // and starts at once.
            if (!chadui)
            {
                this.wwwQueueObjectList.Add(target);
            }
            else
            {
                if (wwwQueueObjectList.Count > 0)
                {
                    this.wwwQueueObjectList.Insert(1, target);
                }
                else
                {
                    this.wwwQueueObjectList.Add(target);
                }
            }

            DoCurrentAction();
        }

        /// <summary>
        /// Removes only the first entry holding this object; removing index 0 while it is loading
        /// leaves the next entry queued.
        /// </summary>
        public void RemoveMissionFromQueue(WwwObject wo)
        {
            for (int i = 0; i < this.wwwQueueObjectList.Count; i++)
            {
                if (this.wwwQueueObjectList[i].MissionObject == wo)
                {
                    this.wwwQueueObjectList.RemoveAt(i);
                    return;
                }

            }
        }

        public void RemoveAllMission()
        {
            WwwRequestAnysc.Clear();

            // Clearing the flag lets the next AddMission start its entry immediately.
            this.wwwQueueObjectList.Clear();
            this.handling = false;
        }

        private void DoCurrentAction()
        {
            if (this.handling)
            {
                return;
            }

            // Set before dispatch, so a nested call from AddMissionToQueue during the load returns
            // at once; OnCurrentLoadEnd clears it before starting the next entry.
            this.handling = true;

            // The head stays in the list while it loads and is removed only in OnCurrentLoadEnd.
            this.currentTarget = GetNextMission();


            if (currentTarget != null)
            {
                if (currentTarget.QueueType == WwwQueueType.UpLoad)
                {

                }
                else if (currentTarget.MissionObject is WwwText)
                {
                    WwwLoad.LoadText(currentTarget.MissionObject as WwwText, currentTarget.LoadingAction, OnCurrentLoadEnd);
                }
                else if (currentTarget.MissionObject is WwwImage)
                {
                    WwwLoad.LoadImage(currentTarget.MissionObject as WwwImage, currentTarget.LoadingAction, OnCurrentLoadEnd);
                }
                else if (currentTarget.MissionObject is WwwBundle)
                {
                    WwwLoad.LoadQueueBundle(currentTarget.MissionObject as WwwBundle, currentTarget.LoadingAction, OnCurrentLoadEnd);
                }
                else if (currentTarget.MissionObject is WwwAudio)
                {
                    WwwLoad.LoadAudio(currentTarget.MissionObject as WwwAudio, currentTarget.LoadingAction, OnCurrentLoadEnd);
                }
                else if (currentTarget.MissionObject is WwwMovie)
                {
                    WwwLoad.LoadMovie(currentTarget.MissionObject as WwwMovie, currentTarget.LoadingAction, OnCurrentLoadEnd);
                }
                else
                {
                    handling = false;
                }
            }
            else
            {
                handling = false;
            }
        }

        private void OnCurrentLoadEnd(WwwObject arg0)
        {

            // A new event is built per completion, so the callback is attached once and runs once.
            WwwEndEvent endEvent = new WwwEndEvent();

            if (currentTarget != null)
            {
                endEvent.AddListener(currentTarget.LoadendAction);
                // Listeners get the queued mission object rather than arg0.
                endEvent.Invoke(currentTarget.MissionObject);
            }

            // Removal is by reference, so an entry already taken out by RemoveMissionFromQueue
            // makes this a no-op.
            if (this.wwwQueueObjectList.Count > 0)
            {
                this.wwwQueueObjectList.Remove(currentTarget);
            }

            this.handling = false;

            this.DoCurrentAction();
        }


        private WwwQueueObject GetNextMission()
        {
            if (this.wwwQueueObjectList.Count > 0)
            {
                // Returns the head without removing it, so repeated calls before completion return
                // the same entry.
                return this.wwwQueueObjectList[0];
            }

            return null;
        }

    }


    /// <summary>
    /// 尽量不要滥用
    /// </summary>
    public static void AddMission(WwwQueueType qt, WwwObject wo, WWWForm wf, UnityAction<float> loadingaction, UnityAction<WwwObject> loadendaction,bool chadui = false)
    {
        // A fresh wrapper is made per call, so adding the same object twice queues two separate
        // entries with their own callbacks.
        WwwQueueObject wqo = new WwwQueueObject();
        wqo.MissionObject = wo;
        wqo.Wwwform = wf;
        wqo.LoadingAction = loadingaction;
        wqo.LoadendAction = loadendaction;
        wqo.QueueType = qt;

        if (qt == WwwQueueType.DownLoad)
        {
            wwwQueueObject_Down.AddMissionToQueue(wqo, chadui);
        }

        if (qt == WwwQueueType.UpLoad)
        {
            // Upload entries ignore chadui and are always appended.
            wwwQueueObject_Up.AddMissionToQueue(wqo);
        }

    }

    public static void RemoveAllMission()
    {
        wwwQueueObject_Down.RemoveAllMission();
        wwwQueueObject_Up.RemoveAllMission();
    }

}

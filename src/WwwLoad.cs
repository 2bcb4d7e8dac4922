/*
 * Each Load method picks a request type and a closure that moves the downloaded bytes into its
 * loader, then passes both to Request. Run drives the request frame by frame, keeps the loader's
 * LoadError, Progress, LoadState and Size current, and calls the closure only on success. A hit in
 * WwwMemeryPool skips the network, and EndNextFrame delivers the result one frame later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

/// <summary>
/// Downloads into the loader object that is passed in. Each runs as a coroutine on
/// WwwRequestAnysc.Agent and calls onEnd once, with that object, whether it succeeded or not, and
/// never before the call returns.
/// Pooled images and queued bundles go through WwwMemeryPool, keyed by the loader's Name.
/// </summary>
public static class WwwLoad
{
    public static void LoadText(WwwText wt, UnityAction<float> progress, UnityAction<WwwObject> onEnd)
    {
        Request(wt, UnityWebRequest.Get(wt.RequestUrl), progress, delegate (UnityWebRequest done)
        {
            // Either handler value may be null; the fallbacks give readers an empty array and an
            // empty string instead.
            wt.Data = done.downloadHandler.data ?? new byte[0];
            wt.TextContent = done.downloadHandler.text ?? string.Empty;
        }, onEnd);
    }

    public static void LoadImage(WwwImage wi, UnityAction<float> progress, UnityAction<WwwObject> onEnd, bool pooled = true)
    {
        // The pool is keyed by Name, so a loader without one always downloads and never enters the
        // pool.
        pooled = pooled && !string.IsNullOrEmpty(wi.Name);
        MemeryBlock block = pooled ? WwwMemeryPool.CheckResouresLoaded(wi.Name, ResourcesType.Image) : null;
        if (block != null)
        {
            // If the pooled content is not a Texture2D, the cast yields null and ImageContent is
            // set to null.
            wi.ImageContent = block.Content as Texture2D;
            WwwRequestAnysc.Agent.StartCoroutine(EndNextFrame(wi, onEnd));
            return;
        }
        Request(wi, UnityWebRequest.Get(wi.RequestUrl), progress, delegate (UnityWebRequest done)
        {
            // The 2x2 size is only a start; LoadImage resizes the texture to the decoded picture.
            Texture2D texture = new Texture2D(2, 2);
            texture.name = wi.Name;
            texture.LoadImage(done.downloadHandler.data);
            // A pooled texture goes to the pool through AddMemeryBlock, and ImageContent is not
            // assigned in this branch.
            if (pooled)
            {
                WwwMemeryPool.AddMemeryBlock(wi, texture);
            }
            else
            {
                wi.ImageContent = texture;
            }
        }, onEnd);
    }

    public static void LoadBundle(WwwBundle wb, UnityAction<float> progress, UnityAction<WwwObject> onEnd)
    {
        Request(wb, UnityWebRequest.Get(wb.RequestUrl), progress, delegate (UnityWebRequest done)
        {
#pragma warning disable 618
            wb.Bundle = AssetBundle.LoadFromMemory(done.downloadHandler.data);
#pragma warning restore 618
        }, onEnd);
    }

    public static void LoadQueueBundle(WwwBundle wb, UnityAction<float> progress, UnityAction<WwwObject> onEnd)
    {
        MemeryBlock block = WwwMemeryPool.CheckResouresLoaded(wb.Name, ResourcesType.Bundle);
        if (block != null)
        {
            AssetBundle pooled = block.Content as AssetBundle;
            // The asset named like the loader is taken only when the pooled bundle holds it;
            // otherwise BundleContent keeps its earlier value, and onEnd still follows.
            if (pooled != null && pooled.Contains(wb.Name))
            {
                wb.BundleContent = pooled.LoadAsset<GameObject>(wb.Name);
            }
            WwwRequestAnysc.Agent.StartCoroutine(EndNextFrame(wb, onEnd));
            return;
        }
        Request(wb, UnityWebRequest.Get(wb.RequestUrl), progress, delegate (UnityWebRequest done)
        {
            WwwMemeryPool.AddMemeryBlock(wb, AssetBundle.LoadFromMemory(done.downloadHandler.data));
        }, onEnd);
    }

    public static void LoadAudio(WwwAudio wa, UnityAction<float> progress, UnityAction<WwwObject> onEnd)
    {
        Request(wa, UnityWebRequestMultimedia.GetAudioClip(wa.RequestUrl, AudioType.UNKNOWN), progress, delegate (UnityWebRequest done)
        {
            AudioClip clip = DownloadHandlerAudioClip.GetContent(done);
            // The clip takes the loader's Name, as the textures above do.
            clip.name = wa.Name;
            wa.AudioContent = clip;
        }, onEnd);
    }

    public static void LoadMovie(WwwMovie wm, UnityAction<float> progress, UnityAction<WwwObject> onEnd)
    {
        Request(wm, UnityWebRequestTexture.GetTexture(wm.RequestUrl), progress, delegate (UnityWebRequest done)
        {
            wm.MovieContent = DownloadHandlerTexture.GetContent(done);
        }, onEnd);
    }

    /// <summary>
    /// Runs the request on WwwRequestAnysc.Agent; on success onLoaded fills the loader, else the
    /// error lands in LoadError; onEnd is called once either way.
    /// </summary>
    internal static void Request(WwwObject wo, UnityWebRequest request, UnityAction<float> progress, UnityAction<UnityWebRequest> onLoaded, UnityAction<WwwObject> onEnd)
    {
        WwwRequestAnysc.Agent.StartCoroutine(Run(wo, request, progress, onLoaded, onEnd));
    }

    private static IEnumerator Run(WwwObject wo, UnityWebRequest request, UnityAction<float> progress, UnityAction<UnityWebRequest> onLoaded, UnityAction<WwwObject> onEnd)
    {
        // A reused loader starts clean, so no error or progress from an earlier load shows
        // through.
        wo.LoadError = string.Empty;
        wo.Progress = 0;
        wo.LoadState = LoadState.LoadIng;
        UnityWebRequestAsyncOperation operation = request.SendWebRequest();
        // Progress is sampled once per frame; a request that finishes in its first frame reports
        // no intermediate value, only the final 1.
        while (!operation.isDone)
        {
            wo.Progress = request.downloadProgress;
            if (progress != null)
            {
                progress(wo.Progress);
            }
            yield return null;
        }
        // An HTTP error status counts as a failure as well, and onLoaded is skipped. When the
        // request gives no error text, the message is built from SourceUrl.
        if (request.isNetworkError || request.isHttpError)
        {
            wo.LoadError = string.IsNullOrEmpty(request.error) ? "load failed: " + wo.SourceUrl : request.error;
            wo.LoadState = LoadState.LoadFail;
        }
        else
        {
            // Size is the byte count of the body and is recorded before onLoaded runs; it is 0
            // when there is no data.
            wo.Size = request.downloadHandler.data == null ? 0 : request.downloadHandler.data.Length;
            onLoaded(request);
            wo.LoadState = LoadState.LoadComplete;
        }
        // Both outcomes end at progress 1, so a progress bar always reaches its end.
        wo.Progress = 1;
        if (progress != null)
        {
            progress(1);
        }
        // The request is disposed before onEnd, after onLoaded has already copied out what it
        // needs.
        request.Dispose();
        End(wo, onEnd);
    }

    /// <summary>
    /// A load from the pool ends on the next frame, as a download does, never inside the call.
    /// </summary>
    private static IEnumerator EndNextFrame(WwwObject wo, UnityAction<WwwObject> onEnd)
    {
        // Waiting one frame makes a pool hit end after the caller has returned, as a download
        // does.
        yield return null;
        End(wo, onEnd);
    }

    private static void End(WwwObject wo, UnityAction<WwwObject> onEnd)
    {
        if (onEnd != null)
        {
            onEnd(wo);
        }
    }
}

using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

/// <summary>
/// Requests to the game server whose answer is text. needToken sends the login token with it (the
/// form field "token" on a POST, the query parameter "token" on a GET): only the calls made before
/// a login leave it out. showError shows a failed request's error to the user, for the callers that
/// do not tell the user themselves.
/// </summary>
public static class WwwUpload
{
    private static string token = string.Empty;

    public static string Token
    {
        get { return token; }
        set { token = value ?? string.Empty; }
    }

    public static void Post(WwwText wt, WWWForm form, UnityAction<float> progress, UnityAction<WwwObject> onEnd, bool needToken = true, bool showError = false)
    {
        form = form ?? new WWWForm();
        if (needToken)
        {
            form.AddField("token", token);
        }
        Send(wt, UnityWebRequest.Post(wt.RequestUrl, form), progress, onEnd, showError);
    }

    public static void Get(WwwText wt, UnityAction<float> progress, UnityAction<WwwObject> onEnd, bool needToken = true, bool showError = false)
    {
        string url = wt.RequestUrl;
        if (needToken)
        {
            url += (url.Contains("?") ? "&" : "?") + "token=" + Uri.EscapeDataString(token);
        }
        Send(wt, UnityWebRequest.Get(url), progress, onEnd, showError);
    }

    private static void Send(WwwText wt, UnityWebRequest request, UnityAction<float> progress, UnityAction<WwwObject> onEnd, bool showError)
    {
        WwwLoad.Request(wt, request, progress, delegate (UnityWebRequest done)
        {
            wt.Data = done.downloadHandler.data ?? new byte[0];
            wt.TextContent = done.downloadHandler.text ?? string.Empty;
        }, delegate (WwwObject wo)
        {
            if (showError && !wo.NoneError)
            {
                MessageBox.DisplaySimpleMessage(wo.LoadError, 2f);
            }
            if (onEnd != null)
            {
                onEnd(wo);
            }
        });
    }
}

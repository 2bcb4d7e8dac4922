// Stand-in for the ShareSDK plug-in (cn.sharesdk.unity3d) and its MiniJSON: sign-in and share with no
// WeChat or QQ behind them. Every request is answered through its handler on the next frame, as the
// native SDK's callback would be, with ShareSDK.Answer: Cancel, unless a test has set another answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { WeChat, WeChatMoments, QQ }
    public enum ResponseState { Success, Fail, Cancel }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable result);

        /// <summary>What every request answers. Only tests set it.</summary>
        public static ResponseState Answer = ResponseState.Cancel;
        /// <summary>The signed-in user's details that a Success answer hands back (user info, auth info). Only tests fill it.</summary>
        public static Hashtable UserInfo = new Hashtable();

        public EventHandler authHandler;
        public EventHandler showUserHandler;
        public EventHandler shareHandler;

        readonly HashSet<PlatformType> authorized = new HashSet<PlatformType>();
        int lastReqID;

        public void Authorize(PlatformType type)
        {
            if (Answer == ResponseState.Success) authorized.Add(type);
            Reply(() => authHandler, type, UserInfo);
        }
        public bool IsAuthorized(PlatformType type) => authorized.Contains(type);
        public void GetUserInfo(PlatformType type) => Reply(() => showUserHandler, type, UserInfo);
        public Hashtable GetAuthInfo(PlatformType type) => authorized.Contains(type) ? UserInfo : new Hashtable();
        public void ShareContent(PlatformType type, ShareContent content) => Reply(() => shareHandler, type, content.fields);

        void Reply(Func<EventHandler> handler, PlatformType type, Hashtable success)
        {
            int reqID = ++lastReqID;
            var state = Answer;
            var result = state == ResponseState.Success ? success
                : state == ResponseState.Fail ? new Hashtable { ["msg"] = "stand-in: no " + type + " here", ["stack"] = "" }
                : new Hashtable();
            IEnumerator Later()
            {
                yield return null;
                handler()?.Invoke(reqID, state, type, result);
            }
            if (isActiveAndEnabled) StartCoroutine(Later());
            else handler()?.Invoke(reqID, state, type, result);
        }
    }

    public class ShareContent
    {
        internal readonly Hashtable fields = new Hashtable();
        public void SetText(string text) => fields["text"] = text;
        public void SetTitle(string title) => fields["title"] = title;
        public void SetImageUrl(string url) => fields["imageUrl"] = url;
        public void SetImagePath(string path) => fields["imagePath"] = path;
        public void SetUrl(string url) => fields["url"] = url;
        public void SetTitleUrl(string url) => fields["titleUrl"] = url;
        public void SetShareType(int type) => fields["type"] = type;
    }

    public static class MiniJSON
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        /// <summary>A Hashtable, list, string, number or bool as JSON text.</summary>
        public static string jsonEncode(object json) => JsonSerializer.Serialize(json, options);
    }
}

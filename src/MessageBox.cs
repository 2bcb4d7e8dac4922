using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Message boxes, toasts and the progress line, built from code under the active scene. A box
/// holds its title, its text and its buttons ("OK", and "Cancel" where asked); a press closes it
/// and calls back with MessageResult.OK or MessageResult.Cancel.
/// </summary>
public static class MessageBox
{
    private const string OKLabel = "确定";
    private const string CancelLabel = "取消";
    private static GameObject progressBox;

    public static void DisplayBox(string content)
    {
        DisplayBox(string.Empty, content, new string[] { OKLabel }, null);
    }

    public static void DisplayBox(string content, UnityAction<MessageResult> callback)
    {
        DisplayBox(string.Empty, content, new string[] { OKLabel, CancelLabel }, callback);
    }

    public static void DisplayBox(string title, string content)
    {
        DisplayBox(title, content, new string[] { OKLabel }, null);
    }

    public static void DisplayBox(string title, string content, UnityAction<MessageResult> callback)
    {
        DisplayBox(title, content, new string[] { OKLabel, CancelLabel }, callback);
    }

    /// <summary>
    /// The first label is the OK button, the second the Cancel button.
    /// </summary>
    public static void DisplayBox(string title, string content, string[] buttons, UnityAction<MessageResult> callback)
    {
        GameObject box = CreateBox("MessageBox", title, content);
        for (int i = 0; i < buttons.Length && i < 2; i++)
        {
            MessageResult result = i == 0 ? MessageResult.OK : MessageResult.Cancel;
            Button button = AddText(box, result.ToString(), buttons[i]).gameObject.AddComponent<Button>();
            button.onClick.AddListener(delegate
            {
                Object.Destroy(box);
                if (callback != null)
                {
                    callback(result);
                }
            });
        }
    }

    /// <summary>
    /// Shows the text, closes after the delay, then calls back with OK.
    /// </summary>
    public static void DisplayBoxDelay(string content, float seconds, UnityAction<MessageResult> callback = null)
    {
        GameObject box = CreateBox("MessageBox", string.Empty, content);
        App.Instance.StartCoroutine(CloseLater(box, seconds, callback));
    }

    /// <summary>
    /// A toast: the text alone, for the given seconds.
    /// </summary>
    public static void DisplaySimpleMessage(string content, float seconds)
    {
        GameObject toast = new GameObject("SimpleMessage");
        AddText(toast, "Content", content);
        Object.Destroy(toast, seconds);
    }

    public static void DisplayProgress(string content, float progress)
    {
        DisplayProgress(string.Empty, content, progress);
    }

    /// <summary>
    /// One progress line at a time; a later call replaces it and it closes at 1.
    /// </summary>
    public static void DisplayProgress(string title, string content, float progress)
    {
        if (progressBox != null)
        {
            Object.Destroy(progressBox);
        }
        if (progress >= 1f)
        {
            progressBox = null;
            return;
        }
        progressBox = CreateBox("Progress", title, content);
        AddText(progressBox, "Percent", Mathf.RoundToInt(Mathf.Clamp01(progress) * 100) + "%");
    }

    private static GameObject CreateBox(string name, string title, string content)
    {
        GameObject box = new GameObject(name);
        if (!string.IsNullOrEmpty(title))
        {
            AddText(box, "Title", title);
        }
        AddText(box, "Content", content);
        return box;
    }

    private static Text AddText(GameObject parent, string name, string value)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        Text text = go.AddComponent<Text>();
        text.text = value;
        return text;
    }

    private static IEnumerator CloseLater(GameObject box, float seconds, UnityAction<MessageResult> callback)
    {
        yield return new WaitForSeconds(seconds);
        if (box != null)
        {
            Object.Destroy(box);
        }
        if (callback != null)
        {
            callback(MessageResult.OK);
        }
    }
}

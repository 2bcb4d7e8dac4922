using UnityEngine;

/// <summary>
/// Log lines of the editor's flow, to the console; any object is written as its text.
/// </summary>
public static class EditorDebug
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }
}

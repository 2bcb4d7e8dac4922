using UnityEngine;

/// <summary>
/// Log lines of the app's own flow, to the console.
/// </summary>
public static class LogModel
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }
}

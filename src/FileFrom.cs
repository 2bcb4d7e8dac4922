// Stands in for the OS's open, save and folder dialogs, which cannot be shown here: each dialog
// answers the path held by the environment variable GAME_FILE_DIALOG, or an empty string (the
// user cancelled) when it is not set.
using System;

/// <summary>
/// Asks the user for a file to open, a file to save or a folder to save into, and returns the
/// chosen path, or an empty string when the dialog is cancelled.
/// </summary>
public static class FileFrom
{
    private const string DialogVariable = "GAME_FILE_DIALOG";

    public static string OpenFile(string title, bool flag, string filter, string extension)
    {
        return Answer();
    }

    public static string SaveFile(string title, bool flag, string filter, string extension)
    {
        return Answer();
    }

    public static string SaveFolder(string title, bool flag, string filter, string extension)
    {
        return Answer();
    }

    private static string Answer()
    {
        return Environment.GetEnvironmentVariable(DialogVariable) ?? string.Empty;
    }
}

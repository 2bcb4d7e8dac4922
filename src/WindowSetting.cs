using UnityEngine;

/// <summary>
/// Maximises the app window to the whole screen, and restores it to the size it had before.
/// </summary>
public class WindowSetting
{
    private int restoreWidth = Screen.width;
    private int restoreHeight = Screen.height;

    public void MaximzeBtn_Click()
    {
        restoreWidth = Screen.width;
        restoreHeight = Screen.height;
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
    }

    public void RestoreBtn_Click()
    {
        Screen.SetResolution(restoreWidth, restoreHeight, false);
    }
}

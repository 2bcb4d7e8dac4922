using UnityEngine;

/// <summary>
/// Fits the main camera to the screen. With keep16To9 the view stays 16:9, with bars on the
/// screen's longer side; without it the view fills the screen.
/// </summary>
public static class ScreenResolution
{
    private const float DefaultAspect = 16f / 9f;

    public static void CheckResolution(bool keep16To9 = false)
    {
        Camera camera = Camera.main;
        if (camera == null)
        {
            return;
        }
        float aspect = (float)Screen.width / Screen.height;
        if (!keep16To9)
        {
            camera.rect = new Rect(0, 0, 1, 1);
            camera.aspect = aspect;
            return;
        }
        camera.aspect = DefaultAspect;
        if (aspect > DefaultAspect)
        {
            float width = DefaultAspect / aspect;
            camera.rect = new Rect((1 - width) / 2, 0, width, 1);
        }
        else
        {
            float height = aspect / DefaultAspect;
            camera.rect = new Rect(0, (1 - height) / 2, 1, height);
        }
    }
}

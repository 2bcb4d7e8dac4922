/*
 * Animates a camera's viewport rect so the camera fills the screen area that a UI RectTransform
 * covers on its root canvas. Start takes the camera's current rect as the first target and calls
 * UpdateCameraRect. With useUpdate set, LateUpdate repeats that call every 30th frame.
 * UpdateCameraRect works out the target rect and restarts the AdjustRect coroutine, which eases
 * the camera toward it.
 */
using System.Collections;
using UnityEngine;

public class CameraOverUI : MonoBehaviour
{
    public Camera camera_Target;
    public Canvas rootCanvas;
    public RectTransform rectTransform;
    private Rect targetRect;

    public bool useUpdate;
    void Start()
    {
        if (camera_Target)
        {
            targetRect = camera_Target.rect;
        }
        UpdateCameraRect();
    }
    void LateUpdate()
    {
        if (camera_Target && useUpdate)
        {
            if (rootCanvas && rectTransform)
            {
                // Runs on frames whose count is a multiple of 30, such as frame 30 or 60.
                if (Time.frameCount % 30 == 0)
                {
                    UpdateCameraRect();
                }
            }
        }
    }

    public void UpdateCameraRect()
    {
        if (this == null || this.gameObject == null)
        {
            return;
        }
        // Stopping the running AdjustRect keeps two coroutines from writing the camera rect in the
        // same frame; the new one sets the flag again.
        if (adjusting)
        {
            if (gameObject.activeInHierarchy)
            {
                StopAllCoroutines();
            }
        }
        // With no rectTransform, targetRect keeps the rect read in Start.
        if (rectTransform)
            targetRect = GetScreenRect(rootCanvas, rectTransform);

        if (gameObject.activeInHierarchy)
            StartCoroutine("AdjustRect");
    }

    private bool adjusting;
    private IEnumerator AdjustRect()
    {
        adjusting = true;
        float time = 0;
        // Each frame interpolates from the camera's current rect rather than from a fixed start,
        // and t grows by frame time, so the rect closes in quickly and the loop ends after about
        // one second.
        while (time <= 1)
        {
            Rect temp = new Rect();
            temp.x = Mathf.Lerp(camera_Target.rect.x, targetRect.x, time);
            temp.y = Mathf.Lerp(camera_Target.rect.y, targetRect.y, time);
            temp.width = Mathf.Lerp(camera_Target.rect.width, targetRect.width, time);
            temp.height = Mathf.Lerp(camera_Target.rect.height, targetRect.height, time);
            camera_Target.rect = temp;
            time += Time.deltaTime;
            yield return null;
        }
        adjusting = false;
    }


    /// <summary>
    /// Adds the local positions of every ancestor until the canvas is reached, so rt must sit under
    /// the root canvas. Worked example: a centred 1920-wide canvas has rect.x = -960; a 400-wide
    /// centred child at the origin gives x = 960 - 200 = 760, so x ≈ 0.396 and width ≈ 0.208.
    /// </summary>
    static Rect GetScreenRect(Canvas rootcanvas, RectTransform rt)
    {
        Rect result = new Rect();
        Rect uiScreenRect = rt.rect;
        RectTransform canvasRect = rootcanvas.rootCanvas.GetComponent<RectTransform>();
        Transform parent = rt.parent;
        float x = -canvasRect.rect.x + uiScreenRect.x + rt.localPosition.x;
        float y = -canvasRect.rect.y + uiScreenRect.y + rt.localPosition.y;
        while (parent != canvasRect)
        {
            RectTransform parRT = parent.GetComponent<RectTransform>();
            x += parRT.localPosition.x;
            y += parRT.localPosition.y;
            parent = parent.parent;
        }
        result.x = x / canvasRect.rect.width;
        result.y = y / canvasRect.rect.height;
        result.width = uiScreenRect.width / canvasRect.rect.width;
        result.height = uiScreenRect.height / canvasRect.rect.height;
        return result;
    }
}

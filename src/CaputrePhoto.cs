/*
 * Captures images asynchronously on coroutines run by App.Instance. One overload renders a given
 * camera into a temporary render texture; the other reads a region of the screen at end of frame.
 * Callbacks go onto one shared static event, so every listener registered before a capture
 * finishes receives that capture's texture, and all listeners are removed once it has been
 * invoked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CaptureCameraEnd : UnityEvent<Texture2D>
{

}
/// <summary>
/// 截取相机画面
/// </summary>
public class CaputrePhoto
{

    static CaptureCameraEnd captureCameraEnd = new CaptureCameraEnd();
    public static void CaputrePhotoAnysc(Camera target, UnityAction<Texture2D> ua, int width = 512, int height = 512)
    {
        if (ua != null)
        {
            captureCameraEnd.AddListener(ua);
        }
        App.Instance.StartCoroutine(IStartCaputreCameraViewAnysc(target, width, height)); 
    }
    static IEnumerator IStartCaputreCameraViewAnysc(Camera target, int width, int height)
    {
        yield return new WaitForEndOfFrame();
        // The camera draws once into a temporary texture with a 24-bit depth buffer, which is made
        // active so ReadPixels copies from it. The camera's target and the active texture are then
        // cleared and the temporary texture destroyed, leaving only the returned Texture2D.
        var rt = new RenderTexture(width, height, 24);
        target.targetTexture = rt;
        target.Render();

        RenderTexture.active = rt;
        var randertexture = new Texture2D(width, height, TextureFormat.ARGB32, false);
        randertexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        randertexture.Apply();
        target.targetTexture = null;
        Object.Destroy(rt);
        RenderTexture.active = null;
        yield return new WaitForEndOfFrame();
        captureCameraEnd.Invoke(randertexture);
        captureCameraEnd.RemoveAllListeners();
    }

    public static void CaputrePhotoAnysc( UnityAction<Texture2D> ua, int width = 512, int height = 512,int startPosx=0,int startPosy=0)
    {
        if (ua != null)
        {
            captureCameraEnd.AddListener(ua);
        }
        App.Instance.StartCoroutine(IStartCaputreCameraViewAnysc( width, height,startPosx,startPosy));
    }
    static IEnumerator IStartCaputreCameraViewAnysc( int width, int height, int startx, int starty)
    {
        Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false, false);
        screenShot.anisoLevel = 1;
        screenShot.filterMode = FilterMode.Bilinear;
        // Waits for end of frame so the screen holds the finished frame before its pixels are
        // read.
        yield return new WaitForEndOfFrame();
        //读取屏幕像素信息并存储为纹理数据，
        screenShot.ReadPixels(new Rect(startx, starty, width, height), 0, 0);
        yield return new WaitForEndOfFrame();
        screenShot.Apply();//前的各项工作都是为了这一步做铺垫；
        yield return new WaitForEndOfFrame();
        captureCameraEnd.Invoke(screenShot);
        captureCameraEnd.RemoveAllListeners();
    }

}

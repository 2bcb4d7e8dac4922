/*
 * Sets full-screen resolution to the display's current mode at start and pillarboxes or
 * letterboxes the main camera to a 16:9 view. ResetViewport shrinks the camera rect evenly on both
 * sides by the share of the screen that the 16:9 area does not fill.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour
{
    private int m_nScreenWidth;
    private int m_nScreenHeight;
    private float m_nOrgAspect;
    float DEFAULT_ASPECT = 16.0f / 9;

    void Start()
    {
        //获取当前屏幕的宽高
        m_nScreenWidth = Screen.currentResolution.width;
        m_nScreenHeight = Screen.currentResolution.height;

        //当屏幕宽高比，小于摄像机的FOV比时调整rect:
        if (Camera.main.aspect < DEFAULT_ASPECT)
        {
            //直接获取Screen.width和Screen.height，有二到三帧的延迟,建议屏幕尺寸改变时，自动适配后在真正设置Screen.SetResolution
        }

        //初始化Screen
        Screen.SetResolution(m_nScreenWidth, m_nScreenHeight, true);
        //加载当前屏幕宽高比
        m_nOrgAspect = (float)m_nScreenWidth / m_nScreenHeight;
        //重置当前屏幕
        ResetViewport(true);
    }

    void ResetViewport(bool b16_9)//bool b16_9 判断实际比例是否大于或等于DEFAULT_ASPECT
    {
        if (b16_9)
        {
            Camera.main.aspect = DEFAULT_ASPECT;
            if (m_nOrgAspect > (DEFAULT_ASPECT))
            {
                float value = m_nScreenHeight * DEFAULT_ASPECT;//sw=0.8f时,未有黑边的宽。

                // Example: at 2400x1080, value is 1920 and viewPortWidth is 0.2, so the rect
                // starts at x 0.1 with width 0.8.
                float viewPortWidth = (1 - value / m_nScreenWidth);//若宽比大于0.8  则两边需要有个屏幕宽的viewPortWidth
                // The small threshold leaves the rect unchanged when the ratio already matches
                // within float error.
                if (viewPortWidth > 0.0001f)
                {
                    float fTemp = viewPortWidth;
                    Camera.main.rect = new Rect(fTemp * 0.5f, 0, 1 - fTemp, 1);
                }
            }
            else
            {
                // Example: at 1024x768, value is 576 and viewPortHeight is 0.25, so the rect
                // starts at y 0.125 with height 0.75.
                float value = m_nScreenWidth / DEFAULT_ASPECT;//sw=0.8时,未有黑边的高度
                float viewPortHeight = (1 - value / m_nScreenHeight);
                if (viewPortHeight > 0.0001f)
                {
                    float fTemp = viewPortHeight;
                    Camera.main.rect = new Rect(0, fTemp * 0.5f, 1, 1 - fTemp);
                }
            }
        }
        else
        {
            //不改变FOV

            Camera.main.rect = new Rect(0, 0, 1, 1);
            Camera.main.aspect = m_nOrgAspect;
        }
    }

    public void GetScreenResolution()//获取系统所支持的屏幕分辨率
    {
        Resolution[] resolutions = Screen.resolutions;
    }
}

using UnityEngine;
using UnityEngine.UI;

public class PanelFCM : Page
{
    private int restTime;

    private int gameTime;

    public PanelFCM()
    {

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 点击休息时间选项
    /// </summary>
    /// <param name="time"></param>
    public void OnClickRestToggles(int time)
    {
        // The toggle passes its own value in, so restTime holds whatever number the toggle's event
        // was set up with.
        restTime = time;
        Debug.Log(restTime);
    }

    /// <summary>
    /// 点击游戏时间选项
    /// </summary>
    /// <param name="time"></param>
    public void OnClickGameToggles(int time)
    {
        gameTime = time;
        Debug.Log(gameTime);
    }

    /// <summary>
    /// 点击保存按钮
    /// </summary>
    public void OnClickSave()
    {
        // Saving only logs; restTime and gameTime are never sent from here.
        Debug.Log("保存设置");
    }

    private void OnSendComplete(WwwObject wo)
    {
        JsonAnalysisInfo jai = JsonAnalysis.FromJson<JsonAnalysisInfo>(WwwRequest.TextContent);
        if (jai.Success())
        {

        }
    }
}

/*
 * Shows model and image memory sizes from WwwMemeryPool every frame, each divided by 1024 for the
 * kb figures.
 */
using UnityEngine;
using UnityEngine.UI;
public class EditorState : Page
{
    [SerializeField]
    private Text text_Content;

    public override void Start()
    {
        base.Start();
        text_Content = ExtendTools.GetChildComponent<Text>(transform, "Text_Content");
    }

    private void Update()
    {
        text_Content.text =string.Format("系统数据[模型:{0}kb][图片:{1}kb]", WwwMemeryPool.ModelSize/1024, WwwMemeryPool.ImageSize / 1024);
    }
}

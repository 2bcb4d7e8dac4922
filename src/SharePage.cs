using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Sharing to WeChat friends or moments, of a report (mode 1) or a course's result (mode 2) for a
/// training target. Only a share that the SDK reports done calls back: first
/// EventClickShareCallBack, then EventClickShareBackCallBack.
/// </summary>
public class SharePage : Page
{
    [SerializeField]
    private Text text_Target;
    [SerializeField]
    private Button button_WeChat;
    [SerializeField]
    private Button button_Moments;

    public UnityEvent EventClickShareCallBack = new UnityEvent();
    public UnityEvent EventClickShareBackCallBack = new UnityEvent();

    public override void Start()
    {
        base.Start();
        button_WeChat.onClick.AddListener(delegate { Share(PlatformType.WeChat); });
        button_Moments.onClick.AddListener(delegate { Share(PlatformType.WeChatMoments); });
        Messenger.AddListener(Events.HomeEvent.ShareSuccess, OnShareSuccess);
    }

    public void InitData(string code, int mode)
    {
        text_Target.text = code;
        SDKManager.Instance.shareState = mode == 1 ? ShareState.ReportShare : ShareState.Normol;
        Display(true);
    }

    private void Share(PlatformType platform)
    {
        SDKManager.Instance.SdkShareContent(platform);
    }

    private void OnShareSuccess()
    {
        if (!IsDisplaying)
        {
            return;
        }
        EventClickShareCallBack.Invoke();
        EventClickShareBackCallBack.Invoke();
        Display(false);
    }
}

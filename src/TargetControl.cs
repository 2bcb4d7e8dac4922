using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TargetControl : Page
{
    [SerializeField]
    private Slider slider_View;

    public override void Start()
    {
        base.Start();
        if (slider_View)
        {
            slider_View.onValueChanged.AddListener(OnViewChanged);
        }
        // Reads CameraWork without checking slider_View, unlike the listener above, so a missing
        // slider throws here.
        slider_View.value = CameraWork.Instance.MaxCamera.desiredDistance;
    }
    private void OnViewChanged(float arg0)
    {
        CameraWork.Instance.MaxCamera.SetDesiredDistance(arg0);
    }

    public void OnFindSelectedClick()
    {
        // Lets the next LookAtTarget change the view distance once.
        SceneLogicData.Instance.CanScaleDistance = true;//设置场景大小可以改变一次
        CameraWork.LookAtTarget();
    }

    private void OnGUI()
    {
        Event e = Event.current;
        // OnGUI runs several times per frame, so only the key-down event focuses.
        if (e.type == EventType.KeyDown && e.control&&e.keyCode == KeyCode.F)
        {
            OnFindSelectedClick();
        }
    }
    private void FixedUpdate()
    {
        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            // After a scroll, the slider shows the value it writes: the size in a 2-D view, the
            // distance in a 3-D one.
            slider_View.value = CameraWork.Instance.MaxCamera.blindCamera.orthographic ? CameraWork.Instance.MaxCamera.desiredSize : CameraWork.Instance.MaxCamera.desiredDistance;
        }
    }
}

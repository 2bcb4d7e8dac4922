/*
 * Editor settings panel that wires toggles to shared display state. The three display toggles
 * write a flag on SceneLogicData.Instance, when it exists, and then call Reset on the current
 * selection control. The grid toggle enables a RawImage found by path, and the auto toggle sets
 * EditorPanel.AutoOpen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingListPanel : Page
{
    [SerializeField]
    private Dropdown dropdown;
    [SerializeField]
    private Slider sun;
    [SerializeField]
    private Slider time;
    [SerializeField]
    private Slider quity;
    [SerializeField]
    private Dropdown shadow;

    [SerializeField]
    private Toggle toggle_AutoShowPanel;
    [SerializeField]
    private Toggle toggle_ShowGrid;
    [SerializeField]
    private Toggle toggle_DisplaySelectTeffect;
    [SerializeField]
    private Toggle toggle_DisplayVirtualLine;
    [SerializeField]
    private Toggle toggle_DisplayUIBox;
    [SerializeField]
    private EditorPanel editorPanel;
    private int selectIndex = 0;

    public override void Start()
    {
        base.Start();
        toggle_AutoShowPanel.onValueChanged.AddListener(OnAutoChanged);

        // The virtual-line listener is added before the toggle is set off, so turning it off here
        // can fire its handler. The box and select-effect toggles are set off before their
        // listeners are added.
        toggle_DisplayVirtualLine.onValueChanged.AddListener(OnDisplayVirtualLineChanged);
        toggle_DisplayVirtualLine.isOn = false;
        toggle_DisplayUIBox.isOn = false;
        toggle_DisplaySelectTeffect.isOn = false;

        // Each scene flag is forced off to match its toggle; each assignment is skipped when no
        // SceneLogicData instance exists yet.
        if (SceneLogicData.Instance!=null)
        {
            SceneLogicData.Instance.DisplauUIVirtualLine = false;
        }
        if (SceneLogicData.Instance != null)
        {
            SceneLogicData.Instance.DisplayUIBox = false;
        }
        if (SceneLogicData.Instance != null)
        {
            SceneLogicData.Instance.DisplaySelectUIteffect = false;
        }
        
        toggle_DisplayUIBox.onValueChanged.AddListener(OnDisplayBoxChanged);
        toggle_DisplaySelectTeffect.onValueChanged.AddListener(OnDisplaySelectUIChanged);
        toggle_ShowGrid.onValueChanged.AddListener(OnShowGrid);
    }

    private void OnShowGrid(bool arg0)
    {
        // The grid is the RawImage on the object at this hierarchy path, looked up on every
        // change; only the component's enabled flag changes, and the object stays active.
        GameObject.Find("Canvas_Editor/EditorArea/EditorMask/EditorPanel").GetComponent<RawImage>().enabled = arg0;
    }

    private void OnAutoChanged(bool arg0)
    {
        if (editorPanel!=null)
        {
            editorPanel.AutoOpen = arg0;
        }
    }

    private void OnDisplayBoxChanged(bool arg0)
    {
        if (SceneLogicData.Instance != null)
         {
             SceneLogicData.Instance.DisplayUIBox = arg0;
         }
        // Reset runs even when SceneLogicData.Instance is null, so the selection control is
        // refreshed on every toggle change.
        SelectObjectSingleton.CurrentSelectControl.Reset();
    }

    private void OnDisplaySelectUIChanged(bool arg0)
    {
        if (SceneLogicData.Instance != null)
        {
            SceneLogicData.Instance.DisplaySelectUIteffect = arg0;
        }
        SelectObjectSingleton.CurrentSelectControl.Reset();
    }

    private void OnDisplayVirtualLineChanged(bool arg0)
    {
        if (SceneLogicData.Instance != null)
        {
            SceneLogicData.Instance.DisplauUIVirtualLine = arg0;
        }
        SelectObjectSingleton.CurrentSelectControl.Reset();
    }

    /// <summary>
    /// Records the chosen resolution index before asking for confirmation; the result of the
    /// message box is passed to OnCallBack.
    /// </summary>
    public void OnScreenChanged(int i)
    {
        selectIndex = i;
        MessageBox.DisplayBox("确定切换分辨率，请先保存场景，否则将丢失场景数据!", OnCallBack);
    }
    public override void Display(bool state)
    {
        base.Display(state);
    }
    private void OnCallBack(MessageResult arg0)
    {
    }
    /// <summary>
    /// 刷新
    /// </summary>
    public void SetUpdate() {
    }

}

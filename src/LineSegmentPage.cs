/*
 * Edits the level's line colors (normal, right, error) and line thickness in
 * ThemeData.Instance.LevelData.LineInfo. Awake finds the controls by child name and wires their
 * handlers, and Display(true) copies the stored values into them. Each color button opens
 * ColorPanel with the stored color and a callback that copies the pick back and tints the swatch.
 * Every thickness change goes through EditorLineSize, which keeps the stored size, input text,
 * slider and preview height in step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class LineSegmentPage : Page
{
    [SerializeField]
    private Button btnNormolColor;
    [SerializeField]
    private Image imageNormolColor;
    
    [SerializeField]
    private Button btnErrorColor;
    [SerializeField]
    private Image imageErrorColor;

    [SerializeField]
    private Button btnRightColor;
    [SerializeField]
    private Image imageRightColor;

    [SerializeField]
    private InputField inputFieldLineSize;
    [SerializeField]
    private Image imageLineSize;
    [SerializeField]
    private Slider SliderLineSize;

    public override void Awake()
    {
        base.Awake();
        // Each swatch is its button's own Image, so tinting the swatch tints the button itself.
        btnNormolColor = this.gameObject.GetChildComponent<Button>("LineColorBtn");
        btnNormolColor.onClick.AddListener(ShowNormolColorPanel);
        imageNormolColor = btnNormolColor.GetComponent<Image>();

        btnErrorColor = this.gameObject.GetChildComponent<Button>("LineErrorColorBtn");
        btnErrorColor.onClick.AddListener(ShowErrorColorPanel);
        imageErrorColor = btnErrorColor.GetComponent<Image>();

        btnRightColor = this.gameObject.GetChildComponent<Button>("LineRightColorBtn");
        btnRightColor.onClick.AddListener(ShowRightColorPanel);
        imageRightColor = btnRightColor.GetComponent<Image>();

        inputFieldLineSize = this.gameObject.GetChildComponent<InputField>("LineSizeInput");
        inputFieldLineSize.onEndEdit.AddListener(OnEditorLineSizeOver);
        imageLineSize = this.gameObject.GetChildComponent<Image>("LineSizeImage");

        SliderLineSize = this.gameObject.GetChildComponent<Slider>("LineSizeSlider");
        SliderLineSize.onValueChanged.AddListener(OnSliderValueChanged);
    }

    public override void Display(bool state)
    {
        base.Display(state);

        // Values are reloaded every time the page is shown, so the controls reflect the current
        // level data.
        if (state)
        {
            OnEObjectValueChanged();
        }
    }

    /// <summary>
    /// 普通颜色的选择框
    /// </summary>
    private void ShowNormolColorPanel()
    {
        ColorPanel.Display(ThemeData.Instance.LevelData.LineInfo.LineNormolcolor, btnNormolColor.GetComponent<RectTransform>(), OnColorSelectEnd);
    }

    /// <summary>
    /// 右
    /// </summary>
    private void ShowRightColorPanel()
    {
        ColorPanel.Display(ThemeData.Instance.LevelData.LineInfo.LineRightcolor, btnRightColor.GetComponent<RectTransform>(), OnRightColorSelectEnd);
    }

    /// <summary>
    /// 错误
    /// </summary>
    private void ShowErrorColorPanel()
    {
        ColorPanel.Display(ThemeData.Instance.LevelData.LineInfo.LineErrorcolor, btnErrorColor.GetComponent<RectTransform>(), OnErrorColorSelectEnd);
    }
    
    /// <summary>
    /// 编辑框输入改变
    /// </summary>
    /// <param name="arg0"></param>
    private void OnEditorLineSizeOver(string arg0)
    {
        try
        {
            // Typed sizes are clamped to 2–80, so "100" becomes 80 and "1" becomes 2. Text that
            // int.Parse rejects, such as "abc" or an empty field, lands in the catch and sets 2.
            int index = int.Parse(arg0);
            if (index < 2) index = 2;
            if (index > 80) index = 80;
            EditorLineSize(index);
        }catch(System.Exception e)
        {
            EditorLineSize(2);
        }
    }

    /// <summary>
    /// 线条
    /// </summary>
    /// <param name="arg0"></param>
    private void OnSliderValueChanged(float arg0)
    {
        Debug.Log("OnSliderValueChanged:" + arg0);
        // Convert.ToInt32 rounds to the nearest integer, with halves going to the even number: 2.5
        // becomes 2 and 3.5 becomes 4.
        int lineSize = System.Convert.ToInt32(arg0);             
        EditorLineSize(lineSize);
    }

    /// <summary>
    /// 普通
    /// </summary>
    /// <param name="arg0"></param>
    private void OnColorSelectEnd(Color arg0)
    {
        // The picked color is copied into the existing LineInfo color, and the swatch takes the
        // picked Color directly.
        ThemeData.Instance.LevelData.LineInfo.LineNormolcolor.CopyValue(arg0);
        imageNormolColor.color = arg0;
    }

    /// <summary>
    /// 右
    /// </summary>
    /// <param name="arg0"></param>
    private void OnRightColorSelectEnd(Color arg0)
    {
        ThemeData.Instance.LevelData.LineInfo.LineRightcolor.CopyValue(arg0);
        imageRightColor.color = arg0;
    }

    /// <summary>
    /// 错误
    /// </summary>
    /// <param name="arg0"></param>
    private void OnErrorColorSelectEnd(Color arg0)
    {
        ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.CopyValue(arg0);
        imageErrorColor.color = arg0;
    }
    
    private void OnEObjectValueChanged()
    {
        this.imageNormolColor.color = ThemeData.Instance.LevelData.LineInfo.LineNormolcolor.ToColor();
        this.imageErrorColor.color = ThemeData.Instance.LevelData.LineInfo.LineErrorcolor.ToColor();
        this.imageRightColor.color = ThemeData.Instance.LevelData.LineInfo.LineRightcolor.ToColor();
        // The stored size is passed through EditorLineSize, which writes the same value back while
        // syncing the controls.
        EditorLineSize(ThemeData.Instance.LevelData.LineInfo.LineSize);
    }

    /// <summary>
    /// 对线条的大小进行编辑
    /// </summary>
    /// <param name="lineSize"></param>
    private void EditorLineSize(int lineSize)
    {
        // Setting the slider value re-enters this method through OnSliderValueChanged when the
        // value changes. The nested call assigns the same value, so no further event fires.
        ThemeData.Instance.LevelData.LineInfo.LineSize = lineSize;
        this.inputFieldLineSize.text = lineSize + "";
        this.SliderLineSize.value = lineSize;
        // The preview keeps its width, and its height equals the line size in UI units, so a size
        // of 12 gives a 12-unit-tall bar.
        imageLineSize.rectTransform.sizeDelta = new Vector2(imageLineSize.rectTransform.sizeDelta.x, lineSize);
    }
}

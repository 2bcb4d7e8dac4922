/*
 * A color picker page reached through a singleton that is found in the scene or created on demand.
 * The static Display shows the page, seeds the picker and the current color from an EColor, adds
 * an optional callback and places the content. Picker changes go through OnColorPicked into
 * CurrentColor, whose setter fires onColorPicked; hiding the page removes all those listeners.
 * ColorSelectItem pairs a slider with an input field and sets both from one value.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[System.Serializable]
public class ColorPickedEvent:UnityEvent<Color> { }

[System.Serializable]
public class ColorSelectItem
{
    [SerializeField] Slider slider_Item;
    [SerializeField] InputField input_Item;
    public InputField Input_Item { get => input_Item; set => input_Item = value; }
    public Slider Slider_Item { get => slider_Item; set => slider_Item = value; }

    /// <summary>
    /// Finds both controls by child name under root; must run before BlindEvent, which dereferences
    /// them.
    /// </summary>
    public void SetItem(Transform root,string slidername,string inputname)
    {
        this.slider_Item = root.GetChildComponent<Slider>(slidername);
        this.input_Item = root.GetChildComponent<InputField>(inputname);
    }

    public void BlindEvent(UnityAction<float> slider,UnityAction<string> input)
    {
        slider_Item.onValueChanged.AddListener(slider);
        input_Item.onValueChanged.AddListener(input);
    }

    public void SetValue(float value)
    {
        // Each control is checked on its own, so an item with only one of the two still takes the
        // value.
        if(slider_Item)
        slider_Item.value = value;
        if (input_Item)
            input_Item.text = (value).ToString();
    }
}

public class ColorPanel : Page
{
    [SerializeField] RectTransform pageContent;
    [SerializeField] SpringGUI.ColorPicker colorPicker;
    [SerializeField] Color currentColor = Color.white;
    [SerializeField] ColorPickedEvent onColorPicked = new ColorPickedEvent();
    public Color CurrentColor
    {
        get => currentColor;
        set
        {
            currentColor = value;
            // Every assignment fires the event, even when the color is unchanged; the static
            // Display writes the backing field instead and so skips this notification.
            onColorPicked.Invoke(currentColor);
        }
    }

    private static ColorPanel instance;
    public static ColorPanel Instance
    {
        get
        {
            // On every access, a ColorPanel already in the scene takes the place of the cached
            // one.
            if(FindObjectOfType <ColorPanel>())
            {
                instance = FindObjectOfType <ColorPanel>();
            }

            //再看面板有没有被实例化
            if (instance == null)
            {
                Canvas testcanvas = null;
                Canvas[] canvases = FindObjectsOfType<Canvas>();
                // When there is no canvas, a screen-space overlay canvas scaled against 1920x1080
                // is built to host the panel.
                if (canvases == null || canvases.Length < 1)
                {
                    GameObject objCanvas = new GameObject();
                    objCanvas.name = "Canvas";
                    testcanvas = objCanvas.AddComponent<Canvas>();
                    testcanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                    CanvasScaler canvasScaler = objCanvas.AddComponent<CanvasScaler>();
                    canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
                    canvasScaler.referenceResolution = new Vector2(1920f, 1080f);
                    objCanvas.AddComponent<GraphicRaycaster>();
                }
                else
                {
                    testcanvas = canvases[0];
                    // Otherwise the canvas with the highest sortingOrder is picked, and a tie
                    // keeps the earlier one; e.g. orders 0, 5, 5 pick the first 5.
                    for (int i = 1; i < canvases.Length; i++)
                    {
                        if (canvases[i].sortingOrder > testcanvas.sortingOrder)
                        {
                            testcanvas = canvases[i];
                        }
                    }
                }

                // The path is resolved relative to a Resources folder.
                GameObject objParent = GameObject.Instantiate(Resources.Load<GameObject>("UIPrefabs/ColorPanel/ColorPanel"));
                if (objParent)//如果预制体不丢失
                {
                    objParent.name = "ColorPanel";

                    //先看实例化面板上挂载的有没有脚本
                    instance = objParent.GetComponent<ColorPanel>();
                    //如果面板上面没有挂载脚本的话就进行脚本实例化
                    if (instance == null)
                    {
                        instance = objParent.AddComponent<ColorPanel>();
                    }
                    instance.enabled = true;

                    //设置父物体
                    objParent.transform.SetParent(testcanvas.transform);
                    //设置面板的父级物体的保持原有样式不变
                    objParent.GetComponent<RectTransform>().anchorMin = Vector2.zero;
                    // Anchors from 0 to 1 with zero size delta and zero position stretch the panel
                    // over the whole parent canvas.
                    objParent.GetComponent<RectTransform>().anchorMax = Vector2.one;
                    objParent.GetComponent<RectTransform>().pivot= Vector2.one * 0.5f;
                    objParent.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                    objParent.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                    objParent.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    objParent.transform.localScale = Vector3.one;
                }
                else
                {
                    Debug.LogError("消息框组件丢失!");
                }
            }

            return instance;
        }
        set => instance = value;
    }

    public override void InitPage()
    {
        base.InitPage();

        // Both are found by child name under pageRoot, replacing any values set in the Inspector.
        pageContent = pageRoot.GetChildComponent<RectTransform>("ColorContent");
        colorPicker = pageRoot.GetChildComponent< SpringGUI.ColorPicker>("ColorPicker");

        colorPicker.onPicker.AddListener(OnColorPicked);
        colorPicker.Init();
    }

    private void OnColorPicked(Color arg0)
    {
        this.CurrentColor = arg0;
    }

    public override void Display(bool state)
    {
        base.Display(state);
        if (!state)
        {
            // Because listeners are dropped on hide, the end callback from a static Display call
            // only hears picks made during that opening.
            onColorPicked.RemoveAllListeners();
        }
    }

    public static void Display(EColor c,RectTransform target = null,UnityAction<Color> end = null)
    {
        Instance.Display(true);
        Instance.currentColor = c.ToColor();

        if (Instance.colorPicker)
        {
            Instance.colorPicker.Color = c.ToColor();
        }

        if(end != null)
        {
            Instance.onColorPicked.AddListener(end);
        }

        if (target)
        {
            // x maps the mouse from screen pixels to a 1920-wide space, then subtracts twice the
            // target width; e.g. mouse at 960 of 1920 with a 100-wide target gives 760. y is the
            // target's world y plus its height.
            Instance.pageContent.anchoredPosition = new Vector2(Input.mousePosition.x/Screen.width*1920-target.sizeDelta.x*2,target.position.y + target.sizeDelta.y);
        }
        else
        {
            Instance.pageContent.anchoredPosition = Vector2.zero;
        }
    }
}

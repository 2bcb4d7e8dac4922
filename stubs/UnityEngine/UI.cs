// Stand-in for Unity's UI (UnityEngine.UI): the controls keep their values and raise their events as
// Unity's do when the host clicks or sets them; graphics and layout groups are plain holders (no drawing).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public class Font : Object { public Font() { } public Font(string name) { this.name = name; } public int fontSize { get; set; } }
    public struct UIVertex { public Vector3 position; public Vector3 normal; public Color32 color; public Vector2 uv0, uv1; public Vector4 tangent; public static UIVertex simpleVert => new UIVertex(); }
    /// <summary>
    /// Alpha is not stored here: SetAlpha is ignored and GetAlpha always gives 1, where Unity keeps
    /// the value set.
    /// </summary>
    public class CanvasRenderer : Component { public void SetAlpha(float a) { } public float GetAlpha() => 1; public void Clear() { } }
    [Serializable] public class RectOffset { public int left, right, top, bottom; public RectOffset() { } public RectOffset(int l, int r, int t, int b) { left = l; right = r; top = t; bottom = b; } public int horizontal => left + right; public int vertical => top + bottom; }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public bool raycastTarget { get; set; } = true;
        public virtual Material material { get; set; }
        public virtual Texture mainTexture => null;
        public RectTransform rectTransform => (RectTransform)transform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public virtual void SetNativeSize() { }
        /// <summary>
        /// The alpha goes straight into the color, and the duration is ignored; Unity tweens the
        /// CanvasRenderer's alpha over the duration and leaves color alone.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var c = m_Color; c.a = alpha; m_Color = c; }
    }

    public class MaskableGraphic : Graphic { public bool maskable { get; set; } = true; }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        /// <summary>
        /// This shares the sprite field, so setting it replaces sprite; in Unity the override is
        /// kept apart and sprite stays as it was.
        /// </summary>
        public Sprite overrideSprite { get => m_Sprite; set => m_Sprite = value; }
        public Type type { get; set; }
        public override Texture mainTexture => m_Sprite?.texture;
        public override void SetNativeSize() { if (m_Sprite != null) rectTransform.sizeDelta = m_Sprite.rect.size; }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        public Texture texture { get => m_Texture; set => m_Texture = value; }
        public override Texture mainTexture => m_Texture;
        public override void SetNativeSize() { if (m_Texture != null) rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height); }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
        public float lineSpacing { get; set; } = 1;
        /// <summary>
        /// A rough guess of one fontSize per character; Unity measures the glyphs of the font.
        /// </summary>
        public float preferredWidth => m_Text.Length * fontSize;
        public float preferredHeight => (m_Text.Count(c => c == '\n') + 1) * fontSize * lineSpacing;
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor, selectedColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock => new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.gray, colorMultiplier = 1, fadeDuration = 0.1f };
    }
    [Serializable] public struct SpriteState { public Sprite highlightedSprite, pressedSprite, disabledSprite, selectedSprite; }
    [Serializable] public struct Navigation { public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 } public Mode mode; public static Navigation defaultNavigation => new Navigation { mode = Mode.Automatic }; }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler, IMoveHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Graphic targetGraphic { get; set; }
        public Transition transition { get; set; } = Transition.ColorTint;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public Navigation navigation { get; set; } = Navigation.defaultNavigation;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public virtual bool IsInteractable() => m_Interactable && (GetComponentInParent<CanvasGroup>()?.interactable ?? true);
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
        public virtual void OnMove(AxisEventData eventData) { }
        public virtual void Select() => EventSystem.current.SetSelectedGameObject(gameObject);
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
        void Press() { if (IsActive() && IsInteractable()) m_OnClick.Invoke(); }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Press(); }
        public virtual void OnSubmit(BaseEventData eventData) => Press();
    }

    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition { None, Fade }
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        public ToggleTransition toggleTransition = ToggleTransition.Fade;

        public ToggleGroup group
        {
            get => m_Group;
            set { m_Group?.UnregisterToggle(this); m_Group = value; if (value != null && isActiveAndEnabled) value.RegisterToggle(this); if (value != null && m_IsOn) value.NotifyToggleOn(this); }
        }
        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            // In a group that may not be all off, the last toggle on stays on.
            if (m_Group != null && isActiveAndEnabled && (value || !m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
            {
                if (!value) { m_IsOn = true; return; }
                m_Group.NotifyToggleOn(this, notify);
            }
            if (graphic != null) graphic.CrossFadeAlpha(value ? 1 : 0, 0, true);
            if (notify) onValueChanged.Invoke(m_IsOn);
        }
        void InternalToggle() { if (IsActive() && IsInteractable()) isOn = !isOn; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) InternalToggle(); }
        public virtual void OnSubmit(BaseEventData eventData) => InternalToggle();
        protected override void OnEnable() { base.OnEnable(); if (m_Group != null) { m_Group.RegisterToggle(this); if (m_IsOn) m_Group.NotifyToggleOn(this, false); } }
        protected override void OnDisable() { m_Group?.UnregisterToggle(this); base.OnDisable(); }
    }

    public class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
        internal void RegisterToggle(Toggle t) { if (!toggles.Contains(t)) toggles.Add(t); }
        public void UnregisterToggle(Toggle t) => toggles.Remove(t);
        public void NotifyToggleOn(Toggle on) => NotifyToggleOn(on, true);
        public void NotifyToggleOn(Toggle on, bool sendCallback)
        {
            foreach (var t in toggles.ToArray())
                if (t != on && t.isOn) { if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false); }
        }
        public bool AnyTogglesOn() => toggles.Any(t => t.isOn);
        public void SetAllTogglesOff() { bool a = allowSwitchOff; allowSwitchOff = true; foreach (var t in toggles.ToArray()) t.isOn = false; allowSwitchOff = a; }
        /// <summary>
        /// The argument is ignored and callbacks are always sent; Unity sends none when it is
        /// false.
        /// </summary>
        public void SetAllTogglesOff(bool sendCallback) => SetAllTogglesOff();
    }

    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue, m_MaxValue = 1, m_Value;
        [SerializeField] bool m_WholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();
        public Direction direction { get; set; }
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
        public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }
        public void SetValueWithoutNotify(float v) => Set(v, false);
        void Set(float v, bool notify)
        {
            float n = Mathf.Clamp(v, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers) n = Mathf.Round(n);
            if (m_Value == n) return;
            m_Value = n;
            if (notify) onValueChanged.Invoke(n);
        }
        /// <summary>
        /// A drag does not move the value here; Unity sets the value from the pointer's position.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
    }

    public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        [SerializeField] float m_Value, m_Size = 0.2f;
        public ScrollEvent onValueChanged = new ScrollEvent();
        public Direction direction { get; set; }
        public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
        public float value { get => m_Value; set { float v = Mathf.Clamp01(value); if (m_Value == v) return; m_Value = v; onValueChanged.Invoke(v); } }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler, IInitializePotentialDragHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        [SerializeField, Wired] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;
        [SerializeField] bool m_Horizontal = true, m_Vertical = true;
        [SerializeField] Vector2 m_NormalizedPosition = new Vector2(0, 1);
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport ?? (RectTransform)transform; set => m_Viewport = value; }
        public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
        public bool vertical { get => m_Vertical; set => m_Vertical = value; }
        public Scrollbar verticalScrollbar { get; set; }
        public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        /// <summary>A drag moves the content along the axes the view scrolls on.</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (m_Content == null) return;
            var d = eventData.delta;
            // Only the content moves here; Unity also updates normalizedPosition and raises
            // onValueChanged.
            m_Content.anchoredPosition += new Vector2(m_Horizontal ? d.x : 0, m_Vertical ? d.y : 0);
        }
        public virtual void OnEndDrag(PointerEventData eventData) { }
        /// <summary>
        /// The scroll wheel does nothing here; Unity moves the content.
        /// </summary>
        public virtual void OnScroll(PointerEventData data) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
    }

    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        [SerializeField] ContentType m_ContentType;
        [SerializeField] int m_CharacterLimit;
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] Text m_TextComponent;
        public Text textComponent { get => m_TextComponent; set => m_TextComponent = value; }
        public Graphic placeholder { get; set; }
        public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public ContentType contentType { get => m_ContentType; set => m_ContentType = value; }
        public TouchScreenKeyboardType keyboardType { get; set; }
        public bool isFocused { get; private set; }

        public string text
        {
            get => m_Text;
            set
            {
                var v = value ?? "";
                // Only the character limit applies; Unity also filters characters by the content
                // type's validation.
                if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
                if (m_Text == v) return;
                m_Text = v;
                if (textComponent != null) textComponent.text = m_ContentType == ContentType.Password || m_ContentType == ContentType.Pin ? new string('*', v.Length) : v;
                m_OnValueChanged.Invoke(v);
            }
        }
        /// <summary>What a user's typing does: the text changes, then editing ends.</summary>
        public void Type(string v) { isFocused = true; text = v; isFocused = false; m_OnEndEdit.Invoke(m_Text); }
        public void ActivateInputField() => isFocused = true;
        public virtual void OnPointerClick(PointerEventData eventData) => ActivateInputField();
        public virtual void OnSubmit(BaseEventData eventData) { isFocused = false; m_OnEndEdit.Invoke(m_Text); }
    }
    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [Serializable]
        public class OptionData
        {
            public string text; public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();
        public RectTransform template { get; set; }
        [SerializeField, Wired] Text m_CaptionText;
        public Text captionText { get => m_CaptionText; set => m_CaptionText = value; }
        public Image captionImage { get; set; }
        public Text itemText { get; set; }
        public Image itemImage { get; set; }
        public List<OptionData> options { get => m_Options; set { m_Options = value; RefreshShownValue(); } }
        public DropdownEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public int value { get => m_Value; set => Set(value, true); }
        public void SetValueWithoutNotify(int v) => Set(v, false);
        void Set(int v, bool notify)
        {
            v = m_Options.Count == 0 ? 0 : Mathf.Clamp(v, 0, m_Options.Count - 1);
            if (m_Value == v) return;
            m_Value = v;
            RefreshShownValue();
            if (notify) m_OnValueChanged.Invoke(v);
        }
        public void RefreshShownValue() { if (captionText != null) captionText.text = m_Options.Count > m_Value ? m_Options[m_Value].text : ""; }
        public void AddOptions(List<OptionData> o) { m_Options.AddRange(o); RefreshShownValue(); }
        public void AddOptions(List<string> o) { m_Options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
        public void AddOptions(List<Sprite> o) { m_Options.AddRange(o.Select(s => new OptionData(s))); RefreshShownValue(); }
        /// <summary>
        /// No list of options appears; Unity builds one from the template.
        /// </summary>
        public void Show() { }
        public void Hide() { }
        public virtual void OnPointerClick(PointerEventData eventData) => Show();
        public virtual void OnSubmit(BaseEventData eventData) => Show();
        public virtual void OnCancel(BaseEventData eventData) => Hide();
    }

    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout { get; set; }
        public float minHeight { get; set; } = -1;
        public float preferredWidth { get; set; } = -1;
        public float preferredHeight { get; set; } = -1;
    }
    /// <summary>Places its active children one after another (a grid: row by row) at the end of each frame.</summary>
    public abstract class LayoutGroup : UIBehaviour
    {
        protected virtual Vector2 Place(int index, Vector2 size, Vector2 start) => start;
        void LateUpdate()
        {
            var start = new Vector2(m_Padding.left, -m_Padding.top);
            int i = 0;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf || child.GetComponent<LayoutElement>()?.ignoreLayout == true) continue;
                var rt = (RectTransform)child;
                // Children are only placed, never resized, and alignment is ignored; Unity's
                // layout groups also size children and honour alignment.
                rt.anchoredPosition = Place(i++, rt.sizeDelta, start);
                if (this is HorizontalOrVerticalLayoutGroup) start = rt.anchoredPosition + (this is VerticalLayoutGroup
                    ? new Vector2(0, -rt.sizeDelta.y - ((HorizontalOrVerticalLayoutGroup)this).spacing)
                    : new Vector2(rt.sizeDelta.x + ((HorizontalOrVerticalLayoutGroup)this).spacing, 0));
            }
        }
        [SerializeField] RectOffset m_Padding = new RectOffset();
        public RectOffset padding { get => m_Padding; set => m_Padding = value; }
        public float preferredWidth { get; set; }
        public float preferredHeight { get; set; }
    }
    public class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class AspectRatioFitter : UIBehaviour { public float aspectRatio { get; set; } = 1; }
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(1920, 1080);
    }
    public class GraphicRaycaster : UIBehaviour { public bool ignoreReversedGraphics { get; set; } = true; }
    public class Mask : UIBehaviour { public bool showMaskGraphic { get; set; } = true; }

    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();
        public int currentVertCount => verts.Count;
        public int currentIndexCount => indices.Count;
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void SetUIVertex(UIVertex v, int i) => verts[i] = v;
        public void AddVert(UIVertex v) => verts.Add(v);
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) => verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 });
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(indices.Select(i => verts[i])); }
        public void Dispose() { }
    }
    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic => GetComponent<Graphic>();
        public abstract void ModifyMesh(VertexHelper vh);
        public virtual void ModifyMesh(Mesh mesh) { }
    }
    public class Shadow : BaseMeshEffect { public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f); public Vector2 effectDistance { get; set; } = new Vector2(1, -1); public override void ModifyMesh(VertexHelper vh) { } }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// No layout is done here; children move only in a layout group's LateUpdate, while Unity
        /// rebuilds the layout at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}

// Stand-in for Unity's UnityEvent/UnityAction (UnityEngine.Events) and the pointer events of
// UnityEngine.EventSystems: listeners are plain delegates; the host raises pointer events by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    /// <summary>
    /// Listeners are plain delegates kept in a list. Each Invoke walks a copy of that list, so a
    /// listener may add or remove listeners while it runs, and an exception from one listener is
    /// logged without stopping the rest. ExecuteEvents sends pointer events to the handler
    /// components on an object, or on its nearest ancestor that has one.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();
        protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
        protected void Remove(Delegate d) { int i = listeners.LastIndexOf(d); if (i >= 0) listeners.RemoveAt(i); }
        public void RemoveAllListeners() => listeners.Clear();
        /// <summary>The calls a prefab holds; a copy of the prefab makes them on its own objects.</summary>
        internal readonly List<(Object target, System.Reflection.MethodInfo method, object[] args)> persistent = new List<(Object, System.Reflection.MethodInfo, object[])>();
        internal void AddPersistent(Object target, System.Reflection.MethodInfo method, object[] args)
        {
            persistent.Add((target, method, args));
            Add((UnityAction)(() => method.Invoke(target, args)));
        }
        protected IEnumerable<T> Each<T>() where T : Delegate => listeners.ToArray().Cast<T>();
        protected static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { foreach (var l in Each<UnityAction>()) Safe(() => l()); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        // A call the prefab holds may take no argument, as Unity's inspector allows.
        public void Invoke(T0 a) { foreach (var l in listeners.ToArray()) Safe(() => { if (l is UnityAction<T0> f) f(a); else ((UnityAction)l)(); }); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
        public void Invoke(T0 a, T1 b) { foreach (var l in Each<UnityAction<T0, T1>>()) Safe(() => l(a, b)); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => Remove(call);
        public void Invoke(T0 a, T1 b, T2 c) { foreach (var l in Each<UnityAction<T0, T1, T2>>()) Safe(() => l(a, b, c)); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) => Remove(call);
        public void Invoke(T0 a, T1 b, T2 c, T3 d) { foreach (var l in Each<UnityAction<T0, T1, T2, T3>>()) Safe(() => l(a, b, c, d)); }
    }
}

namespace UnityEngine.EventSystems
{

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is ignored here, and selectedObject is a plain property. In
        /// Unity, selectedObject reads and sets the event system's current selection.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
        public bool used { get; private set; }
        public void Use() => used = true;
        public GameObject selectedObject { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector3 worldPosition;
        public Vector2 screenPosition;
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public Vector2 scrollDelta { get; set; }
        public InputButton button { get; set; }
        public int pointerId { get; set; }
        public bool dragging { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public Camera pressEventCamera { get; set; }
        public Camera enterEventCamera { get; set; }
        public List<GameObject> hovered { get; } = new List<GameObject>();
    }

    public class AxisEventData : BaseEventData { public AxisEventData(EventSystem e) : base(e) { } public Vector2 moveVector { get; set; } }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
        protected virtual void Reset() { }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem instance;
        /// <summary>
        /// When no event system is set, this stub makes one on a new GameObject; Unity gives null
        /// instead.
        /// </summary>
        public static EventSystem current { get => instance ?? (instance = new GameObject("EventSystem").AddComponent<EventSystem>()); set => instance = value; }
        public GameObject currentSelectedGameObject { get; private set; }
        /// <summary>
        /// Both overloads only store the object here; Unity also sends deselect and select events
        /// to the old and new selections.
        /// </summary>
        public void SetSelectedGameObject(GameObject go) => currentSelectedGameObject = go;
        public void SetSelectedGameObject(GameObject go, BaseEventData data) => currentSelectedGameObject = go;
        /// <summary>
        /// Always false in this stub, whatever the pointer; Unity answers from a raycast over the
        /// UI.
        /// </summary>
        public bool IsPointerOverGameObject() => false;
        public bool IsPointerOverGameObject(int pointerId) => false;
        /// <summary>
        /// Leaves the list untouched here, while Unity fills it with the hits of its raycasters.
        /// </summary>
        public void RaycastAll(PointerEventData data, List<RaycastResult> results) { }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);
        public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler => (h, d) => h.OnPointerDown((PointerEventData)d);
        public static EventFunction<IPointerUpHandler> pointerUpHandler => (h, d) => h.OnPointerUp((PointerEventData)d);
        public static EventFunction<IPointerEnterHandler> pointerEnterHandler => (h, d) => h.OnPointerEnter((PointerEventData)d);
        public static EventFunction<IPointerExitHandler> pointerExitHandler => (h, d) => h.OnPointerExit((PointerEventData)d);
        public static EventFunction<IBeginDragHandler> beginDragHandler => (h, d) => h.OnBeginDrag((PointerEventData)d);
        public static EventFunction<IDragHandler> dragHandler => (h, d) => h.OnDrag((PointerEventData)d);
        public static EventFunction<IEndDragHandler> endDragHandler => (h, d) => h.OnEndDrag((PointerEventData)d);
        public static EventFunction<IDropHandler> dropHandler => (h, d) => h.OnDrop((PointerEventData)d);

        /// <summary>Calls the handler on each active, enabled component of the object that has it.</summary>
        public static bool Execute<T>(GameObject target, BaseEventData data, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool any = false;
            foreach (var c in target.GetComponents<T>())
            {
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                try { functor(c, data); } catch (Exception e) { Debug.LogException(e); }
                any = true;
            }
            return any;
        }
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData data, EventFunction<T> functor) where T : IEventSystemHandler
        {
            for (var t = root.transform; t != null; t = t.parent)
                if (Execute(t.gameObject, data, functor)) return t.gameObject;
            return null;
        }
        /// <summary>
        /// Any component of type T counts here, even a disabled one; Unity passes over components
        /// that aren't active and enabled.
        /// </summary>
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (var t = root?.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponents<T>().Length > 0) return t.gameObject;
            return null;
        }
    }
}

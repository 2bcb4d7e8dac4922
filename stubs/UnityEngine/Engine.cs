// Stand-in for Unity's player loop: the MonoBehaviour lifecycle in Unity's order, coroutines,
// Invoke, deferred Destroy and the frame clock. The host (stubs/Player, or a test) calls Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives the imitated player loop: each Frame advances the clock, runs pending Start calls,
    /// then Update, due Invoke and delayed actions, coroutine steps, LateUpdate, end-of-frame
    /// coroutine steps and queued destroys, and finally a pending scene load. Lifecycle messages
    /// are looked up by name and called through reflection, and their exceptions are logged rather
    /// than thrown. An activation change walks the object and its active children, running every
    /// Awake before any OnEnable. Each coroutine keeps a stack of nested enumerators and resumes
    /// once its wait condition holds.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<(float at, Action action)> delayed = new List<(float, Action)>();
        internal static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        internal static bool building;
        internal static int inFrame;
        internal static int pendingRequests;

        /// <summary>Web requests still on their way; the host waits on these to let the screen settle.</summary>
        public static int PendingRequests => pendingRequests;

        /// <summary>The objects at the top of the hierarchy, the active scene's and the DontDestroyOnLoad ones.</summary>
        public static GameObject[] RootObjects => roots.Where(g => !g.destroyed && g.transform.parent == null).ToArray();

        /// <summary>The object at PATH from its scene root ("Root/Child/..."), active ones first.</summary>
        public static GameObject FindPath(string path)
        {
            var parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (var root in RootObjects.OrderBy(r => r.activeSelf ? 0 : 1))
            {
                if (root.name != parts[0]) continue;
                var t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                if (t != null) return t.gameObject;
            }
            return null;
        }

        internal class InvokeEntry { public MonoBehaviour target; public string method; public float at; public float repeat; }

        internal static IEnumerable<GameObject> AllObjects()
        {
            var stack = new Stack<Transform>(roots.ToArray().Reverse().Select(r => r.transform));
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (t.gameObject.destroyed) continue;
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        internal static IEnumerable<GameObject> Descendants(Transform t)
        {
            yield return t.gameObject;
            foreach (var c in t.children.ToArray()) foreach (var g in Descendants(c)) yield return g;
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => go.components.OfType<MonoBehaviour>().ToArray();

        internal static void Call(MonoBehaviour mb, string method)
        {
            var m = mb.FindMethod(method);
            if (m == null || m.GetParameters().Length != 0) return;
            try
            {
                var r = m.Invoke(mb, null);
                if (r is IEnumerator e && (method == "Start")) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
        }

        /// <summary>Awake, then OnEnable, for a component just added to an object that is active.</summary>
        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || !c.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && c.gameObject.activeInHierarchy) CallEnable(mb);
        }

        internal static void CallEnable(MonoBehaviour mb)
        {
            if (mb.enabledCalled) return;
            mb.enabledCalled = true;
            if (!mb.started && !toStart.Contains(mb)) toStart.Add(mb);
            Call(mb, "OnEnable");
        }

        internal static void CallDisable(MonoBehaviour mb)
        {
            if (!mb.enabledCalled) return;
            mb.enabledCalled = false;
            // This stub stops the behaviour's coroutines when it is disabled. In Unity, disabling
            // a behaviour leaves its coroutines running, and only deactivating the object stops
            // them.
            foreach (var c in mb.coroutines.ToArray()) c.Stop();
            Call(mb, "OnDisable");
        }

        internal static void CallDestroy(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            foreach (var c in mb.coroutines.ToArray()) c.Stop();
            invokes.RemoveAll(i => i.target == mb);
            if (mb.awoken) Call(mb, "OnDestroy");
        }

        /// <summary>An object's activeInHierarchy changed: wake, enable or disable what it holds and its children.</summary>
        internal static void ActivationChanged(GameObject go, bool active)
        {
            var all = new List<GameObject>();
            void Walk(GameObject g)
            {
                if (!g.activeSelf && g != go) return;
                all.Add(g);
                foreach (var c in g.transform.children.ToArray()) Walk(c.gameObject);
            }
            Walk(go);
            if (active)
            {
                foreach (var g in all) foreach (var mb in Behaviours(g)) if (!mb.awoken && g.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake"); }
                foreach (var g in all) foreach (var mb in Behaviours(g)) if (mb.enabled && !mb.destroyed && g.activeInHierarchy) CallEnable(mb);
            }
            else foreach (var g in all) foreach (var mb in Behaviours(g)) CallDisable(mb);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is Transform t) obj = t.gameObject;
            obj.OnDestroyNow();
        }

        internal static void Delay(float seconds, Action action) => delayed.Add((Time.time + seconds, action));

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) =>
            invokes.Add(new InvokeEntry { target = mb, method = method, at = Time.time + time, repeat = repeat });

        /// <summary>Runs one frame: Start, Update, coroutines, LateUpdate, end of frame, then pending Destroys.</summary>
        public static void Frame()
        {
            inFrame++;
            try { FrameBody(); } finally { inFrame--; }
            SceneManagement.SceneManager.RunPendingLoad();
        }

        static void FrameBody()
        {
            Time.Advance();
            foreach (var mb in toStart.ToArray())
            {
                if (mb.destroyed || !mb.isActiveAndEnabled) continue;
                toStart.Remove(mb);
                if (mb.started) continue;
                mb.started = true;
                Call(mb, "Start");
            }
            var live = AllObjects().Where(g => g.activeInHierarchy).SelectMany(Behaviours).Where(b => b.started && b.enabled).ToArray();
            foreach (var mb in live) if (!mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
            foreach (var e in invokes.ToArray())
            {
                if (e.at > Time.time || !invokes.Contains(e)) continue;
                if (e.repeat >= 0) e.at += Math.Max(e.repeat, 0.0001f); else invokes.Remove(e);
                if (e.target != null && e.target.isActiveAndEnabled) Call(e.target, e.method);
            }
            foreach (var d in delayed.Where(d => d.at <= Time.time).ToArray()) { delayed.Remove(d); d.action(); }
            foreach (var c in coroutines.ToArray()) if (!c.endOfFrame) c.Step();
            foreach (var mb in live) if (!mb.destroyed && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            foreach (var c in coroutines.ToArray()) if (c.endOfFrame) c.Step();
            var dq = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var o in dq) DestroyNow(o);
        }

        /// <summary>Runs frames for the given seconds of real time, about 60 a second.</summary>
        public static void Run(float seconds)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            do { Frame(); System.Threading.Thread.Sleep(16); } while (DateTime.UtcNow < until);
        }
    }

    public static class Time
    {
        static readonly DateTime start = DateTime.UtcNow;
        static DateTime last = DateTime.UtcNow;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup => (float)(DateTime.UtcNow - start).TotalSeconds;
        public static int frameCount { get; private set; }
        internal static void Advance()
        {
            var now = DateTime.UtcNow;
            unscaledDeltaTime = Math.Min((float)(now - last).TotalSeconds, 0.1f);
            last = now;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            frameCount++;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
        /// <summary>
        /// This stub draws nothing, while Unity shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        /// <summary>
        /// The body is empty, so a false condition logs nothing here, unlike Unity, which logs an
        /// assertion failure.
        /// </summary>
        public static void Assert(bool condition) { }
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction { readonly Func<bool> p; public WaitUntil(Func<bool> predicate) { p = predicate; } public override bool keepWaiting => !p(); }
    public sealed class WaitWhile : CustomYieldInstruction { readonly Func<bool> p; public WaitWhile(Func<bool> predicate) { p = predicate; } public override bool keepWaiting => p(); }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> done = () => true;
        internal Action completed;
        public bool isDone => done();
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        /// <summary>
        /// Handlers added here are dropped and never run, unlike Unity's completion event, which
        /// calls them when the operation finishes.
        /// </summary>
        public event Action<AsyncOperation> completedEvent { add { } remove { } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> waiting;
        internal bool endOfFrame, finished;
        internal string methodName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
        internal bool Runs(IEnumerator e) => stack.Contains(e);

        internal void Stop()
        {
            finished = true;
            owner.coroutines.Remove(this);
            Engine.coroutines.Remove(this);
        }

        internal void Step()
        {
            if (finished) return;
            if (owner == null || !owner.gameObject.activeInHierarchy) { Stop(); return; }
            if (waiting != null && !waiting()) return;
            waiting = null; endOfFrame = false;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Stop(); return; }
                if (finished) return;
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                switch (y)
                {
                    case null: waiting = NextFrame(); return;
                    case WaitForSeconds w: { float until = Time.time + w.seconds; waiting = () => Time.time >= until; return; }
                    case WaitForEndOfFrame _: endOfFrame = true; return;
                    // This stub only waits for the next frame here, while Unity resumes after the
                    // next physics step.
                    case WaitForFixedUpdate _: waiting = NextFrame(); return;
                    case Coroutine c: waiting = () => c.finished; return;
                    case AsyncOperation op: waiting = () => op.isDone; return;
                    case CustomYieldInstruction cy: waiting = () => !cy.keepWaiting; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    default: waiting = NextFrame(); return;
                }
            }
            Stop();
        }

        static Func<bool> NextFrame() { int f = Time.frameCount; return () => Time.frameCount > f; }
    }
}

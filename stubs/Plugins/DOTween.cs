// Stand-in for the DOTween plug-in (DG.Tweening): tweens really move their value over the frames of their
// duration with their ease, loop, wait out their delay and run in sequences; one hidden runner object
// advances them all each frame by Time.deltaTime (unscaled after SetUpdate(true)).
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only nine of DOTween's eases; the plug-in's others (the cubic, elastic, bounce and flash
    /// families, among more) can't be named with this stub.
    /// </summary>
    public enum Ease { Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InBack, OutBack }
    public enum LoopType { Restart, Yoyo }
    /// <summary>Fast takes the shortest way to the end angles (never a full turn); FastBeyond360 turns all the way.</summary>
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal float duration, delay, delayLeft, position, lastTo = -1;
        internal int loops = 1, lastLoop = -1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, started, completed, killed, newLoop, backwardLoop;
        internal TweenCallback onComplete, onUpdate;
        internal Sequence parent;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;
        internal virtual bool TargetGone => false;
        internal virtual void Startup() { }
        /// <summary>Shows the tween at t, the linear fraction (0..1) of one loop.</summary>
        internal abstract void Apply(float t);

        internal void Advance(float dt)
        {
            if (delayLeft > 0) { delayLeft -= dt; if (delayLeft > 0) return; dt = -delayLeft; delayLeft = 0; }
            GoTo(position + dt);
        }

        /// <summary>Whether going to `to` (seconds from the start) would change nothing: still before the start, or still past the end.</summary>
        internal bool Settled(float to) => to < 0 ? lastTo < 0 : to >= FullDuration && lastTo >= FullDuration;

        /// <summary>Puts the tween at `to` seconds from its start (all loops; below 0 is its start state), then runs its callbacks.</summary>
        internal void GoTo(float to)
        {
            if (!started) { started = true; Startup(); }
            lastTo = to;
            position = Math.Clamp(to, 0, FullDuration);
            bool end = to >= FullDuration;
            int loop = end ? Math.Max(loops, 1) - 1 : duration > 0 ? (int)(position / duration) : 0;
            float t = end ? 1 : duration > 0 ? position / duration - loop : 0;
            backwardLoop = loopType == LoopType.Yoyo && loop % 2 == 1;
            if (backwardLoop) t = 1 - t;
            newLoop = loop != lastLoop;
            lastLoop = loop;
            Apply(t);
            Safe(onUpdate);
            if (!end) completed = false;
            else if (!completed) { completed = true; Safe(onComplete); }
        }

        internal static void Safe(TweenCallback callback)
        {
            try { callback?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    /// <summary>A tween of one value of one target; the start value is read when the tween starts (after its delay).</summary>
    public class Tweener : Tween
    {
        readonly Object target;
        readonly Func<Action<float>> setup;
        Action<float> apply;

        internal Tweener(Object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = Math.Max(duration, 0);
            this.setup = setup;
            TweenRunner.Add(this);
        }

        internal override bool TargetGone => !ReferenceEquals(target, null) && target == null;
        internal override void Startup() => apply = setup();
        internal override void Apply(float t) { if (!TargetGone) apply(Evaluate(ease, t)); }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - MathF.Cos(t * MathF.PI / 2);
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2);
                case Ease.InOutSine: return (1 - MathF.Cos(t * MathF.PI)) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: { float u = t - 1; return u * u * ((s + 1) * u + s) + 1; }
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    /// <summary>Tweens and callbacks placed on one timeline; each nested tween runs when the timeline reaches its place.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        readonly List<(float at, TweenCallback callback)> callbacks = new List<(float, TweenCallback)>();
        float lastInsertAt, last = -1;

        internal Sequence()
        {
            ease = Ease.Linear;
            TweenRunner.Add(this);
        }

        public Sequence Join(Tween t) => Insert(lastInsertAt, t);
        public Sequence Insert(float atPosition, Tween t)
        {
            t.parent = this;
            if (t.loops < 0) t.loops = 1;
            items.Add((atPosition, t));
            lastInsertAt = atPosition;
            duration = Math.Max(duration, atPosition + t.delay + t.FullDuration);
            return this;
        }

        internal override void Apply(float t)
        {
            float at = t * duration;
            bool back = at < last;
            // Going back (a restart or a yoyo), the nested tweens rewind last to first, so the earliest one's start shows.
            for (int k = 0; k < items.Count; k++)
            {
                var (start, tween) = items[back ? items.Count - 1 - k : k];
                float local = at - start - tween.delay;
                if (!tween.killed && !tween.Settled(local)) tween.GoTo(local);
            }
            float from = newLoop ? -1 : last;
            if (!backwardLoop) foreach (var (when, callback) in callbacks.ToArray()) if (when > from && when <= at) Safe(callback);
            last = at;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>
        /// DOTween ignores SetLoops once the tween has started, but this stub changes the loop
        /// count at any time; a running tween then reaches its end on the new count.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        /// <summary>
        /// DOTween ignores SetDelay once the tween has started, but this stub sets the delay left
        /// again at any time, so a running tween halts until that delay passes.
        /// </summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = t.delayLeft = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Object target, float duration, Func<Action<float>> setup) => new Tweener(target, duration, setup);
        static float Lerp(float a, float b, float e) => a + (b - a) * e;
        static Vector2 Lerp(Vector2 a, Vector2 b, float e) => a + (b - a) * e;
        static float Snap(float v, bool snapping) => snapping ? Mathf.Round(v) : v;
        static float Shortest(float angle) { angle %= 360; return angle > 180 ? angle - 360 : angle < -180 ? angle + 360 : angle; }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, duration, () => { var from = t.position; return e => t.position = Vector3.LerpUnclamped(from, endValue, e); });

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            To(t, duration, () => { float from = t.localPosition.x; return e => { var p = t.localPosition; p.x = Lerp(from, endValue, e); t.localPosition = p; }; });

        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            To(t, duration, () => { var from = t.localScale; return e => t.localScale = Vector3.LerpUnclamped(from, endValue, e); });

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            To(t, duration, () => { float from = t.localScale.x; return e => { var s = t.localScale; s.x = Lerp(from, endValue, e); t.localScale = s; }; });

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            To(t, duration, () =>
            {
                var from = t.localEulerAngles;
                var by = endValue - from;
                if (mode == RotateMode.Fast) by = new Vector3(Shortest(by.x), Shortest(by.y), Shortest(by.z));
                return e => t.localRotation = Quaternion.Euler(from + by * e);
            });

        /// <summary>The scale jumps between vibrato-per-second random offsets of the strength's size (shrinking to none with fadeOut), then returns to where it was.</summary>
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            var tween = To(t, duration, () =>
            {
                var from = t.localScale;
                int n = Math.Max(2, (int)(vibrato * duration));
                var offsets = new Vector3[n + 1];
                var dir = Vector3.one.normalized;
                float r() => UnityEngine.Random.Range(-randomness, randomness);
                for (int i = 1; i < n; i++)
                {
                    dir = Quaternion.Euler(r(), r(), r()) * -dir;
                    offsets[i] = dir * strength * (fadeOut ? 1 - (float)i / n : 1);
                }
                return e =>
                {
                    float x = e * n;
                    int i = Math.Min((int)x, n - 1);
                    t.localScale = from + Vector3.LerpUnclamped(offsets[i], offsets[i + 1], x - i);
                };
            });
            return tween.SetEase(Ease.Linear);
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) =>
            To(t, duration, () => { var from = t.anchoredPosition; return e => { var p = Lerp(from, endValue, e); t.anchoredPosition = new Vector2(Snap(p.x, snapping), Snap(p.y, snapping)); }; });

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false) =>
            To(t, duration, () => { float from = t.anchoredPosition.x; return e => t.anchoredPosition = new Vector2(Snap(Lerp(from, endValue, e), snapping), t.anchoredPosition.y); });

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false) =>
            To(t, duration, () => { float from = t.anchoredPosition.y; return e => t.anchoredPosition = new Vector2(t.anchoredPosition.x, Snap(Lerp(from, endValue, e), snapping)); });

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) =>
            To(t, duration, () => { var from = t.sizeDelta; return e => { var s = Lerp(from, endValue, e); t.sizeDelta = new Vector2(Snap(s.x, snapping), Snap(s.y, snapping)); }; });
    }

    /// <summary>The hidden object that advances every running tween once a frame; made on first use, kept across scene loads.</summary>
    sealed class TweenRunner : MonoBehaviour
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner instance;

        internal static void Add(Tween t)
        {
            tweens.Add(t);
            if (instance != null) return;
            var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideAndDontSave };
            DontDestroyOnLoad(go);
            instance = go.AddComponent<TweenRunner>();
        }

        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || t.parent != null) continue;
                if (t.TargetGone) { t.killed = true; continue; }
                try { t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime); }
                catch (Exception e) { Debug.LogException(e); t.killed = true; }
                if (t.completed) t.killed = true;
            }
            tweens.RemoveAll(t => t.killed || t.parent != null);
        }
    }
}

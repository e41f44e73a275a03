// Stand-in for DOTween (DG.Tweening, with its UI module shortcuts): tweens and sequences that play on their own
// from the frame after they are made, advance with the engine's frames (Host.Tick, scaled game time), take their
// start values when they start, reach their end values and call their callbacks. A tween whose target has been
// destroyed is killed silently (DOTween's safe mode). Only what the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
    public struct QuaternionOptions { }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tweener of one value; the type arguments only name what DOTween's would.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal TweenerCore(object target, float duration, Action startup, Action<float> apply) : base(target, duration, startup, apply) { }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, OutQuad, OutElastic }
    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1, completedLoops;
        internal Ease ease = Ease.Unset;
        internal TweenCallback onComplete, onStepComplete;
        internal bool active = true, sequenced;
        float position;
        bool playing;

        /// <summary>Puts the tween at a time of its current loop (start values are taken the first time).</summary>
        internal abstract void Goto(float time);
        /// <summary>Back to the start of a loop.</summary>
        internal virtual void Rewind() => Goto(0);
        internal abstract bool TargetGone();

        internal float Eased(float time)
        {
            if (duration <= 0 || time >= duration) return 1;
            float t = Math.Max(0, time / duration);
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutElastic:
                    if (t == 0) return 0;
                    const float period = 0.3f, amplitude = 1.70158f;
                    float s = period / (2 * Mathf.PI) * (float)Math.Asin(1 / amplitude);
                    return amplitude * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - s) * (2 * Mathf.PI) / period) + 1;
                case Ease.Unset when this is Sequence: return t;
                default: return -t * (t - 2);
            }
        }

        /// <summary>Advances a playing root tween by a frame's time; false once it has ended.</summary>
        internal bool Advance(float dt)
        {
            if (!playing) { playing = true; dt = 0; }
            position += dt;
            while (active && position >= duration)
            {
                Goto(duration);
                completedLoops++;
                onStepComplete?.Invoke();
                if (loops >= 0 && completedLoops >= loops || duration <= 0)
                {
                    Complete();
                    return false;
                }
                position -= duration;
                Rewind();
            }
            if (active) Goto(position);
            return active;
        }

        internal void Complete()
        {
            active = false;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;
        bool started;

        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.startup = startup; this.apply = apply;
        }

        internal override void Goto(float time)
        {
            if (!started) { started = true; startup(); }
            apply(Eased(time));
        }

        internal override void Rewind() { if (started) apply(Eased(0)); }
        internal override bool TargetGone() => target is UnityEngine.Object o && !o;
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback call)> items = new List<(float, Tween, TweenCallback)>();
        readonly HashSet<int> done = new HashSet<int>();
        float lastInsert;

        internal Sequence() { }

        internal Sequence Add(float at, Tween tween, TweenCallback call)
        {
            if (tween != null)
            {
                tween.sequenced = true;
                DOTween.playing.Remove(tween);
                duration = Math.Max(duration, at + tween.duration * Math.Max(1, tween.loops));
            }
            else duration = Math.Max(duration, at);
            if (tween != null) lastInsert = at;
            items.Add((at, tween, call));
            return this;
        }

        internal float End => duration;
        internal float LastInsert => lastInsert;

        internal override void Goto(float time)
        {
            time = duration * Eased(time);
            for (int i = 0; i < items.Count; i++)
            {
                var (at, tween, call) = items[i];
                if (time < at || done.Contains(i)) continue;
                if (tween == null) { done.Add(i); call?.Invoke(); continue; }
                float local = time - at, full = tween.duration * Math.Max(1, tween.loops);
                if (local < full) { tween.Goto(tween.duration <= 0 ? 0 : local % tween.duration); continue; }
                done.Add(i);
                tween.Goto(tween.duration);
                tween.onStepComplete?.Invoke();
                tween.onComplete?.Invoke();
            }
        }

        internal override void Rewind()
        {
            done.Clear();
            for (int i = items.Count - 1; i >= 0; i--) items[i].tween?.Rewind();
        }

        internal override bool TargetGone() => items.Any(i => i.tween != null && i.tween.TargetGone());
    }

    public static class DOTween
    {
        internal static readonly List<Tween> playing = new List<Tween>();

        static DOTween() => Host.Tick += Update;

        static void Update()
        {
            foreach (var t in playing.ToArray())
            {
                if (!t.active) { playing.Remove(t); continue; }
                if (t.TargetGone()) { t.active = false; playing.Remove(t); continue; }
                if (!t.Advance(Time.deltaTime)) playing.Remove(t);
            }
        }

        internal static T Play<T>(T t) where T : Tween
        {
            playing.Add(t);
            return t;
        }

        public static Sequence Sequence() => Play(new Sequence());

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Play(new TweenerCore<float, float, FloatOptions>(setter.Target, duration, () => from = getter(),
                f => setter(from + (endValue - from) * f)));
        }

        public static int Kill(object target, bool complete = false)
        {
            var list = playing.Where(t => Equals(t.target, target)).ToList();
            foreach (var t in list) t.Kill(complete);
            return list.Count;
        }

        public static int KillAll(bool complete = false)
        {
            var list = playing.ToList();
            foreach (var t in list) t.Kill(complete);
            return list.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static Sequence Append(this Sequence s, Tween t) => s.Add(s.End, t, null);
        public static Sequence Join(this Sequence s, Tween t) => s.Add(s.LastInsert, t, null);
        public static Sequence AppendInterval(this Sequence s, float interval) => s.Add(s.End + interval, null, null);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.Add(s.End, null, callback);
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween => t;

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) { t.Goto(t.duration); t.Complete(); }
            t.active = false;
            DOTween.playing.Remove(t);
        }
    }

    /// <summary>The shortcuts on Unity objects (DOTween's ShortcutExtensions and its UI module).</summary>
    public static class ShortcutExtensions
    {
        static TweenerCore<A, B, O> Float<A, B, O>(object target, Func<float> get, Action<float> set, float end, float duration) where O : struct
        {
            float from = 0;
            return DOTween.Play(new TweenerCore<A, B, O>(target, duration, () => from = get(), f => set(from + (end - from) * f)));
        }

        static TweenerCore<Vector3, Vector3, VectorOptions> Axis(Transform t, bool local, int axis, float end, float duration) =>
            Float<Vector3, Vector3, VectorOptions>(t, () => Get(local ? t.localPosition : t.position, axis), v =>
            {
                var p = local ? t.localPosition : t.position;
                if (axis == 0) p.x = v; else p.y = v;
                if (local) t.localPosition = p; else t.position = p;
            }, end, duration);

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : v.y;
        static float Near(float from, float to) => from + ((to - from) % 360 + 540) % 360 - 180;

        /// <summary>
        /// These four moves ignore snapping in this stub, whereas DOTween rounds the tweened values
        /// to whole numbers when snapping is true.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, false, 0, endValue, duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, false, 1, endValue, duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, true, 0, endValue, duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) => Axis(t, true, 1, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform t, Vector3 endValue, float duration)
        {
            var from = Vector3.zero;
            return DOTween.Play(new TweenerCore<Vector3, Vector3, VectorOptions>(t, duration, () => from = t.localScale,
                f => t.localScale = Vector3.LerpUnclamped(from, endValue, f)));
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, to = endValue;
            return DOTween.Play(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(t, duration, () =>
            {
                from = t.localEulerAngles;
                if (mode == RotateMode.Fast) to = new Vector3(Near(from.x, endValue.x), Near(from.y, endValue.y), Near(from.z, endValue.z));
            }, f => t.localEulerAngles = Vector3.LerpUnclamped(from, to, f)));
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup g, float endValue, float duration) =>
            Float<float, float, FloatOptions>(g, () => g.alpha, a => g.alpha = a, endValue, duration);

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic g, float endValue, float duration) =>
            Float<Color, Color, ColorOptions>(g, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), endValue, duration);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic g, Color endValue, float duration)
        {
            var from = Color.white;
            return DOTween.Play(new TweenerCore<Color, Color, ColorOptions>(g, duration, () => from = g.color,
                f => g.color = new Color(from.r + (endValue.r - from.r) * f, from.g + (endValue.g - from.g) * f,
                    from.b + (endValue.b - from.b) * f, from.a + (endValue.a - from.a) * f)));
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image image, float endValue, float duration) =>
            Float<float, float, FloatOptions>(image, () => image.fillAmount, v => image.fillAmount = v, Mathf.Clamp01(endValue), duration);

        public static TweenerCore<float, float, FloatOptions> DOValue(this Slider slider, float endValue, float duration, bool snapping = false) =>
            Float<float, float, FloatOptions>(slider, () => slider.value, v => slider.value = snapping ? Mathf.Round(v) : v, endValue, duration);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}

// Stand-in for the DOTween tweening library (DG.Tweening): the static DOTween entry points
// (Sequence, To, Kill/TogglePause/Play/Pause by id or target), the enums the game names (Ease,
// LoopType, RotateMode), the callback delegate and the easing curves. Tweens are driven by the
// stand-in engine's frame loop (Engine.Tick), advancing by the scaled Time.deltaTime each frame.
// Written from the game's calls only; the curves are the standard Penner easing equations.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub's Ease lists fewer curves than DOTween's, which also has Quart, Quint, Elastic and
    /// Flash curves among others; only the values listed here can be named.
    /// </summary>
    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce,
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public static class DOTween
    {
        /// Top-level tweens in creation order (nested tweens are driven by their sequence).
        static readonly List<Tween> s_active = new List<Tween>();
        static readonly Action s_update = Update;
        static int s_generation = -1;

        public static DG.Tweening.Sequence Sequence()
        {
            var s = new DG.Tweening.Sequence();
            Register(s);
            return s;
        }

        /// <summary>
        /// Here DOTween.To takes only float and int getters and setters, while DOTween's own
        /// overloads also cover Vector2, Vector3, Color, Quaternion and other value types.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Register(new ValueTweener<float>(null, () => getter(), v => setter(v), endValue, duration,
                (a, b, t) => a + (b - a) * t));

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Register(new ValueTweener<int>(null, () => getter(), v => setter(v), endValue, duration,
                (a, b, t) => (int)Math.Round(a + (b - a) * (double)t, MidpointRounding.AwayFromZero)));

        /// Kills the top-level tweens whose id or target is the given object; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in Matching(targetOrId)) { t.Kill(complete); n++; }
            return n;
        }

        public static int TogglePause(object targetOrId)
        {
            int n = 0;
            foreach (var t in Matching(targetOrId)) { t.playing = !t.playing; n++; }
            return n;
        }

        public static int Play(object targetOrId)
        {
            int n = 0;
            foreach (var t in Matching(targetOrId)) if (!t.playing && !t.complete) { t.playing = true; n++; }
            return n;
        }

        public static int Pause(object targetOrId)
        {
            int n = 0;
            foreach (var t in Matching(targetOrId)) if (t.playing) { t.playing = false; n++; }
            return n;
        }

        static List<Tween> Matching(object targetOrId)
        {
            var list = new List<Tween>();
            if (targetOrId == null) return list;
            foreach (var t in s_active) if (t.active && t.Matches(targetOrId)) list.Add(t);
            return list;
        }

        internal static T Register<T>(T tween) where T : Tween
        {
            EnsureAttached();
            s_active.Add(tween);
            return tween;
        }

        internal static void Unregister(Tween tween) => s_active.Remove(tween);

        /// Engine.Reset() drops every Tick handler and starts a new generation: the tweens left belong
        /// to the previous world and are dropped too, then the handler is attached again.
        static void EnsureAttached()
        {
            if (s_generation == Engine.Generation) return;
            s_generation = Engine.Generation;
            foreach (var t in s_active) t.active = false;
            s_active.Clear();
            Engine.Tick += s_update;
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in s_active.ToArray())
                if (t.active) t.Step(dt);
            s_active.RemoveAll(t => !t.active);
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { UnityEngine.Debug.LogException(e); }
        }
    }

    /// The easing curves: t in [0, 1] -> eased progress (Back may overshoot).
    internal static class Easing
    {
        const float HalfPi = (float)(Math.PI / 2);

        public static float Evaluate(Ease ease, float t, float overshoot)
        {
            if (t <= 0) t = 0;
            if (t >= 1) t = 1;
            float s = overshoot;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { float u = t - 1; return u * u * u + 1; }
                case Ease.InOutCubic: { if (t < 0.5f) return 4 * t * t * t; float u = 2 * t - 2; return 0.5f * u * u * u + 1; }
                case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t == 0 || t == 1) return t;
                    return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1 - 0.5f * (float)Math.Pow(2, -20 * t + 10);
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: { float u = t - 1; return (float)Math.Sqrt(1 - u * u); }
                case Ease.InOutCirc:
                    if (t < 0.5f) return 0.5f * (1 - (float)Math.Sqrt(1 - 4 * t * t));
                    { float u = 2 * t - 2; return 0.5f * ((float)Math.Sqrt(1 - u * u) + 1); }
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: { float u = t - 1; return u * u * ((s + 1) * u + s) + 1; }
                case Ease.InOutBack:
                    {
                        float s2 = s * 1.525f, u = 2 * t;
                        if (u < 1) return 0.5f * (u * u * ((s2 + 1) * u - s2));
                        u -= 2;
                        return 0.5f * (u * u * ((s2 + 1) * u + s2) + 2);
                    }
                case Ease.InBounce: return 1 - OutBounce(1 - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? 0.5f * (1 - OutBounce(1 - 2 * t)) : 0.5f * OutBounce(2 * t - 1) + 0.5f;
                default: return t;
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}

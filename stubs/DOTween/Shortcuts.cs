// Stand-in for the DOTween tweening library (DG.Tweening): the shortcut tweens the game starts on
// Unity objects (Transform scale/move/rotate/shake/jump, Material and SpriteRenderer colour and fade,
// UI Image colour and fill) and Transform.DOKill. Each shortcut's target is the object it animates,
// so DOTween.Kill(thatObject) finds it. Start values are read when the tween starts (after its delay).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// A tween of one value through a getter and a setter.
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> m_get;
        readonly Action<T> m_set;
        readonly Func<T, T, float, T> m_lerp;
        T m_start, m_end;

        public ValueTweener(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
            : base(target, duration)
        {
            m_get = get; m_set = set; m_end = end; m_lerp = lerp;
        }

        internal override void Capture() => m_start = m_get();
        internal override void MakeFrom()
        {
            var current = m_get();
            m_start = m_end;
            m_end = current;
            m_set(m_start);
        }
        internal override void Apply(float t) => m_set(m_lerp(m_start, m_end, t));
    }

    /// A rotation tween through a getter and a setter of a rotation (world or local).
    internal sealed class RotateTweener : Tweener
    {
        readonly Func<Quaternion> m_get;
        readonly Action<Quaternion> m_set;
        readonly RotateMode m_mode;
        Vector3 m_end, m_startEuler, m_delta;
        Quaternion m_startRot;

        public RotateTweener(Transform target, Func<Quaternion> get, Action<Quaternion> set, Vector3 end, float duration, RotateMode mode)
            : base(target, duration)
        {
            m_get = get; m_set = set; m_end = end; m_mode = mode;
        }

        bool Adds => m_mode == RotateMode.LocalAxisAdd || m_mode == RotateMode.WorldAxisAdd;

        internal override void Capture()
        {
            m_startRot = m_get();
            if (!Adds) SetAngles(m_startRot.eulerAngles, m_end);
        }

        void SetAngles(Vector3 from, Vector3 to)
        {
            m_startEuler = from;
            m_delta = to - from;
            if (m_mode == RotateMode.Fast)
                m_delta = new Vector3(Shortest(m_delta.x), Shortest(m_delta.y), Shortest(m_delta.z));
        }

        static float Shortest(float d)
        {
            d = Mathf.Repeat(d, 360);
            return d > 180 ? d - 360 : d;
        }

        internal override void MakeFrom()
        {
            var current = m_get();
            if (m_mode == RotateMode.LocalAxisAdd) m_startRot = current * Quaternion.Inverse(Quaternion.Euler(m_end));
            else if (m_mode == RotateMode.WorldAxisAdd) m_startRot = Quaternion.Inverse(Quaternion.Euler(m_end)) * current;
            else
            {
                SetAngles(m_end, current.eulerAngles);
                m_startRot = Quaternion.Euler(m_end);
            }
            m_set(m_startRot);
        }

        internal override void Apply(float t)
        {
            switch (m_mode)
            {
                case RotateMode.LocalAxisAdd: m_set(m_startRot * Quaternion.Euler(m_end * t)); break;
                case RotateMode.WorldAxisAdd: m_set(Quaternion.Euler(m_end * t) * m_startRot); break;
                default: m_set(Quaternion.Euler(m_startEuler + m_delta * t)); break;
            }
        }
    }

    /// Shakes a transform's local position around where it started, through points drawn from
    /// UnityEngine.Random when it starts; it ends back at the start position.
    internal sealed class ShakeTweener : Tweener
    {
        readonly Transform m_t;
        readonly Vector3 m_strength;
        readonly int m_vibrato;
        readonly float m_randomness;
        readonly bool m_snapping, m_fadeOut, m_rotation;
        Vector3 m_origin;
        Vector3[] m_points;

        /// Shakes the local position, or with rotation the local euler angles.
        public ShakeTweener(Transform t, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut,
            bool rotation = false)
            : base(t, duration)
        {
            m_t = t; m_strength = strength; m_vibrato = vibrato; m_randomness = randomness;
            m_snapping = snapping; m_fadeOut = fadeOut; m_rotation = rotation;
        }

        internal override void Capture()
        {
            m_origin = m_rotation ? m_t.localEulerAngles : m_t.localPosition;
            int n = Math.Max(2, (int)Math.Round(m_vibrato * duration));
            m_points = new Vector3[n + 1];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i < n; i++)
            {
                if (i > 1) angle += 180 + UnityEngine.Random.Range(-m_randomness, m_randomness);
                float fade = m_fadeOut ? (n - i) / (float)n : 1;
                float rad = angle * Mathf.Deg2Rad;
                var p = new Vector3((float)Math.Cos(rad) * m_strength.x, (float)Math.Sin(rad) * m_strength.y,
                    (UnityEngine.Random.value * 2 - 1) * m_strength.z) * fade;
                if (m_snapping) p = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z));
                m_points[i] = p;
            }
        }

        internal override void MakeFrom() => Capture();

        internal override void Apply(float t)
        {
            if (m_points == null) return;
            int n = m_points.Length - 1;
            float x = Mathf.Clamp01(t) * n;
            int i = Math.Min((int)x, n - 1);
            var v = m_origin + Vector3.LerpUnclamped(m_points[i], m_points[i + 1], x - i);
            if (m_rotation) m_t.localEulerAngles = v; else m_t.localPosition = v;
        }
    }

    /// Moves a transform's position to an end point in numJumps hops of the given height.
    internal sealed class JumpTweener : Tweener
    {
        readonly Transform m_t;
        readonly Vector3 m_end;
        readonly float m_power;
        readonly int m_jumps;
        readonly bool m_snapping;
        Vector3 m_start;

        public JumpTweener(Transform t, Vector3 end, float power, int jumps, float duration, bool snapping) : base(t, duration)
        {
            m_t = t; m_end = end; m_power = power; m_jumps = Math.Max(1, jumps); m_snapping = snapping;
        }

        internal override void Capture() => m_start = m_t.position;
        internal override void MakeFrom() => Capture();

        internal override void Apply(float t)
        {
            var p = Vector3.LerpUnclamped(m_start, m_end, t);
            float hop = Mathf.Clamp01(t) * m_jumps;
            float f = hop - (float)Math.Floor(hop);
            if (t >= 1) f = 0;
            p.y += m_power * 4 * f * (1 - f);
            if (m_snapping) p = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z));
            m_t.position = p;
        }
    }

    internal static class Lerps
    {
        public static readonly Func<float, float, float, float> Float = (a, b, t) => a + (b - a) * t;
        public static readonly Func<Vector3, Vector3, float, Vector3> Vector = (a, b, t) => a + (b - a) * t;
        public static readonly Func<Color, Color, float, Color> Colour = (a, b, t) => Color.LerpUnclamped(a, b, t);

        public static Tweener Register<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp) =>
            DOTween.Register(new ValueTweener<T>(target, get, set, end, duration, lerp));

        public static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;
        public static Vector3 Snap(Vector3 v, bool snapping) =>
            snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
    }

    /// Shortcuts on Transform and Material.
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            Lerps.Register(t, () => t.localScale, v => t.localScale = v, endValue, duration, Lerps.Vector);

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            Lerps.Register(t, () => t.localScale.x, v => { var s = t.localScale; s.x = v; t.localScale = s; }, endValue, duration, Lerps.Float);

        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            Lerps.Register(t, () => t.localScale.y, v => { var s = t.localScale; s.y = v; t.localScale = s; }, endValue, duration, Lerps.Float);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Lerps.Register(t, () => t.position, v => t.position = Lerps.Snap(v, snapping), endValue, duration, Lerps.Vector);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Lerps.Register(t, () => t.position.y, v => { var p = t.position; p.y = Lerps.Snap(v, snapping); t.position = p; }, endValue, duration, Lerps.Float);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Lerps.Register(t, () => t.localPosition, v => t.localPosition = Lerps.Snap(v, snapping), endValue, duration, Lerps.Vector);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Lerps.Register(t, () => t.localPosition.y, v => { var p = t.localPosition; p.y = Lerps.Snap(v, snapping); t.localPosition = p; }, endValue, duration, Lerps.Float);

        /// Rotates the world rotation to the given Euler angles (Fast: the short way; FastBeyond360:
        /// the full difference; the AxisAdd modes add the angles around local or world axes).
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Register(new RotateTweener(t, () => t.rotation, q => t.rotation = q, endValue, duration, mode));

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Register(new RotateTweener(t, () => t.localRotation, q => t.localRotation = q, endValue, duration, mode));

        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            DOTween.Register(new ShakeTweener(t, duration, strength, vibrato, randomness, snapping, fadeOut));

        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool fadeOut = true) =>
            DOTween.Register(new ShakeTweener(t, duration, strength, vibrato, randomness, false, fadeOut, true));

        /// <summary>
        /// This stub's DOJump returns a single Tweener, unlike DOTween's DOJump, which returns a
        /// Sequence.
        /// </summary>
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            DOTween.Register(new JumpTweener(t, endValue, jumpPower, numJumps, duration, snapping));

        /// Kills the tweens whose target is this transform; returns how many.
        public static int DOKill(this Transform t, bool complete = false) => DOTween.Kill(t, complete);

        public static Tweener DOColor(this Material m, Color endValue, float duration) =>
            Lerps.Register(m, () => m.color, v => m.color = v, endValue, duration, Lerps.Colour);
    }

    /// Shortcuts on SpriteRenderer.
    public static class ShortcutExtensions43
    {
        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
            Lerps.Register(r, () => r.color, v => r.color = v, endValue, duration, Lerps.Colour);

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) =>
            Lerps.Register(r, () => r.color.a, v => { var c = r.color; c.a = v; r.color = c; }, endValue, duration, Lerps.Float);
    }

    /// Shortcuts on UI graphics.
    public static class ShortcutExtensionsUI
    {
        public static Tweener DOColor(this Image image, Color endValue, float duration) =>
            Lerps.Register(image, () => image.color, v => image.color = v, endValue, duration, Lerps.Colour);

        public static Tweener DOFillAmount(this Image image, float endValue, float duration) =>
            Lerps.Register(image, () => image.fillAmount, v => image.fillAmount = Mathf.Clamp01(v), Mathf.Clamp01(endValue), duration, Lerps.Float);
    }
}

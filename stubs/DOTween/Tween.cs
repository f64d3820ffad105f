// Stand-in for the DOTween tweening library (DG.Tweening): the tween objects. Tween is the base
// (delay, loops, ease, id/target, callbacks, Goto/Elapsed/Duration/Kill), Tweener animates one value
// from the value it finds when it starts (after its delay) to an end value, Sequence lays out child
// tweens and callbacks on a timeline (Append, AppendCallback, Insert, InsertCallback) and drives them
// itself. The chainable settings (SetEase, SetLoops, OnComplete, From...) are extension methods.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        /// Times closer than this count as reached (frame times are sums of floats).
        internal const double Eps = 1e-5;

        /// The object the tween animates (or the one given by SetTarget); DOTween.Kill(target) finds it.
        public object target;
        internal object id;
        internal float delay;
        internal int loops = 1; // -1: forever
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;
        internal float overshoot = 1.70158f;
        internal bool autoKill = true;
        internal TweenCallback onStart, onUpdate, onComplete;
        internal Sequence parent;

        internal bool active = true;   // false once killed
        internal bool playing = true;
        internal bool started;         // start values taken, OnStart fired
        internal bool complete;        // reached the end of its last loop
        internal double delayElapsed;
        internal int loop;             // index of the current loop
        internal double pos;           // position inside the current loop
        internal bool fresh = true;    // the current loop has not been rendered yet

        internal abstract double LoopDuration { get; }
        internal abstract Ease DefaultEase { get; }
        internal double FullDuration => loops < 0 ? double.PositiveInfinity : LoopDuration * loops;
        /// Room the tween takes inside a sequence.
        internal double Span => delay + FullDuration;
        internal double ElapsedFull => loop * LoopDuration + pos;

        // ---- public controls the game calls -------------------------------------------------

        /// Length of one loop, or of all loops (infinite loops: +Infinity).
        public float Duration(bool includeLoops = true) => (float)(includeLoops ? FullDuration : LoopDuration);

        /// Current position (after the delay), including the completed loops or inside the current one.
        public float Elapsed(bool includeLoops = true) => (float)(includeLoops ? ElapsedFull : pos);

        /// Jumps to the given time (delay skipped), applying the values and firing the callbacks on the
        /// way when going forward; then plays if andPlay, else pauses.
        public void Goto(float to, bool andPlay = false)
        {
            if (!active || parent != null) return;
            delayElapsed = delay;
            double full = Math.Max(0, Math.Min(to, FullDuration));
            if (!started) Startup(false);
            bool end;
            if (full < ElapsedFull - Eps) { Rewind(); end = AdvanceTo(full, true); }
            else end = AdvanceTo(full, false);
            if (!active) return;
            DOTween.Fire(onUpdate);
            playing = andPlay;
            if (end) Finish();
        }

        /// Kills the tween; with complete, it first jumps to its end (values and callbacks).
        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && !this.complete && loops >= 0 && parent == null)
            {
                autoKill = true;
                Goto((float)FullDuration, true);
            }
            MarkKilled();
            if (parent == null) DOTween.Unregister(this);
        }

        // ---- engine ------------------------------------------------------------------------

        internal bool Matches(object targetOrId) =>
            ReferenceEquals(target, targetOrId) || ReferenceEquals(id, targetOrId)
            || (id != null && !(id is UnityEngine.Object) && id.Equals(targetOrId));

        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        internal virtual void MarkKilled() => active = false;

        /// One frame for a top-level tween.
        internal void Step(float dt)
        {
            if (TargetDestroyed) { MarkKilled(); return; }
            if (!playing || complete) return;
            double d = dt;
            if (delayElapsed < delay)
            {
                delayElapsed += d;
                if (delayElapsed < delay - Eps) return;
                d = delayElapsed - delay;
                delayElapsed = delay;
            }
            if (!started) { Startup(false); if (!active) return; }
            bool end = AdvanceTo(ElapsedFull + d, false);
            if (!active) return;
            DOTween.Fire(onUpdate);
            if (end && active) Finish();
        }

        void Finish()
        {
            if (complete) return;
            complete = true;
            playing = false;
            DOTween.Fire(onComplete);
            if (autoKill && active) { MarkKilled(); DOTween.Unregister(this); }
        }

        internal void Startup(bool silent)
        {
            if (started) return;
            started = true;
            OnStartup();
            if (!silent) DOTween.Fire(onStart);
        }

        internal abstract void OnStartup();

        /// Renders the span [from, to] of the current loop (to may be below from when a sequence runs
        /// backwards); includeFrom: the start of the loop is rendered for the first time.
        internal abstract void RenderSegment(double from, double to, bool includeFrom, bool silent);

        /// A new loop begins (after the previous one reached its end).
        internal virtual void BeginLoop() { }

        /// Back to the start of the first loop, values restored to their start, no callbacks.
        internal virtual void Rewind()
        {
            loop = 0; pos = 0; fresh = true; complete = false;
        }

        /// Moves forward to the elapsed time `full` (delay excluded, loops included). Returns true when
        /// the end of the last loop is reached.
        internal bool AdvanceTo(double full, bool silent)
        {
            double d = LoopDuration;
            if (d <= 0)
            {
                if (fresh) { fresh = false; RenderSegment(0, 0, true, silent); }
                loop = loops > 0 ? loops - 1 : 0;
                return active;
            }
            while (active)
            {
                double local = full - loop * d;
                if (local >= d - Eps) local = d;
                if (local > pos || fresh)
                {
                    bool include = fresh;
                    fresh = false;
                    double from = pos;
                    pos = local;
                    RenderSegment(from, local, include, silent);
                    if (!active) return false;
                }
                if (pos < d) return false;
                if (loops >= 0 && loop >= loops - 1) return true;
                if (full <= (loop + 1) * d + Eps) return false;
                loop++;
                pos = 0;
                fresh = true;
                BeginLoop();
            }
            return false;
        }

        /// Driven by a parent sequence: t is the time since the tween's place in the sequence
        /// (its own delay included).
        internal void NestedForward(double t, bool silent)
        {
            if (!active || complete) return;
            double inner = t - delay;
            if (inner < -Eps) return;
            if (inner < 0) inner = 0;
            if (!started) Startup(silent);
            bool end = AdvanceTo(Math.Min(inner, FullDuration), silent);
            if (!active) return;
            if (!silent) DOTween.Fire(onUpdate);
            if (end && !complete)
            {
                complete = true;
                if (!silent) DOTween.Fire(onComplete);
            }
        }

        /// Driven by a parent sequence running backwards: set to time t, no callbacks.
        internal void NestedBackward(double t)
        {
            if (!active || !started) return;
            double inner = Math.Max(0, t - delay);
            if (inner >= ElapsedFull - Eps) return;
            Rewind();
            AdvanceTo(Math.Min(inner, FullDuration), true);
        }
    }

    public abstract class Tweener : Tween
    {
        internal readonly float duration;
        internal bool isFrom;
        bool m_broken;

        internal Tweener(object target, float duration)
        {
            this.target = target;
            this.duration = Math.Max(0, duration);
            ease = DefaultEase;
        }

        internal override double LoopDuration => duration;
        internal override Ease DefaultEase => Ease.OutQuad;

        /// Reads the start value from the target.
        internal abstract void Capture();
        /// Turns the tween around: the end value given becomes the start (applied at once), the
        /// target's current value becomes the end.
        internal abstract void MakeFrom();
        /// Sets the target to the value at progress t (0 start, 1 end; loops of Incremental add).
        internal abstract void Apply(float t);

        internal override void OnStartup()
        {
            if (!isFrom) Guard(Capture);
        }

        internal override void RenderSegment(double from, double to, bool includeFrom, bool silent)
        {
            float f = duration > 0 ? (float)(to / duration) : 1;
            if (loopType == LoopType.Yoyo && (loop & 1) == 1) f = 1 - f;
            float e = Easing.Evaluate(ease, f, overshoot);
            if (loopType == LoopType.Incremental) e += loop;
            Guard(() => Apply(e));
        }

        internal override void Rewind()
        {
            base.Rewind();
            if (started) Guard(() => Apply(Easing.Evaluate(ease, 0, overshoot)));
        }

        internal void DoFrom()
        {
            if (isFrom || started) return;
            isFrom = true;
            Guard(MakeFrom);
        }

        /// A tween whose target was destroyed stops silently; any other failure is logged once.
        void Guard(Action a)
        {
            if (m_broken) return;
            if (TargetDestroyed) { m_broken = true; if (parent == null) MarkKilled(); return; }
            try { a(); }
            catch (Exception ex)
            {
                m_broken = true;
                if (parent == null) MarkKilled();
                if (!TargetDestroyed) UnityEngine.Debug.LogException(ex);
            }
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public double at;
            public Tween tween;
            public TweenCallback callback;
            public int order;
        }

        readonly List<Item> m_items = new List<Item>();
        List<Item> m_sorted;

        internal Sequence() { ease = DefaultEase; }

        internal override Ease DefaultEase => Ease.Linear;

        internal override double LoopDuration
        {
            get
            {
                double d = 0;
                foreach (var i in m_items) d = Math.Max(d, i.tween != null ? i.at + i.tween.Span : i.at);
                return d;
            }
        }

        public Sequence Append(Tween t) => Insert((float)LoopDuration, t);

        public Sequence AppendCallback(TweenCallback callback) => InsertCallback((float)LoopDuration, callback);

        public Sequence Insert(float atPosition, Tween t)
        {
            if (t == null || !t.active || t.parent != null || t == this) return this;
            DOTween.Unregister(t);
            t.parent = this;
            if (t.loops < 0) t.loops = 1;
            Add(new Item { at = Math.Max(0, atPosition), tween = t });
            return this;
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            if (callback != null) Add(new Item { at = Math.Max(0, atPosition), callback = callback });
            return this;
        }

        void Add(Item item)
        {
            item.order = m_items.Count;
            m_items.Add(item);
            m_sorted = null;
        }

        List<Item> Sorted
        {
            get
            {
                if (m_sorted != null) return m_sorted;
                m_sorted = new List<Item>(m_items);
                m_sorted.Sort((a, b) => a.at != b.at ? a.at.CompareTo(b.at) : a.order.CompareTo(b.order));
                return m_sorted;
            }
        }

        internal override void MarkKilled()
        {
            base.MarkKilled();
            foreach (var i in m_items) if (i.tween != null) i.tween.MarkKilled();
        }

        internal override void OnStartup() { }

        internal override void RenderSegment(double from, double to, bool includeFrom, bool silent)
        {
            double d = LoopDuration;
            if (loopType == LoopType.Yoyo && (loop & 1) == 1) { from = d - from; to = d - to; includeFrom = false; }
            if (ease != Ease.Linear && d > 0)
            {
                from = d * Easing.Evaluate(ease, (float)(from / d), overshoot);
                to = d * Easing.Evaluate(ease, (float)(to / d), overshoot);
                from = Math.Max(0, Math.Min(d, from));
                to = Math.Max(0, Math.Min(d, to));
            }
            if (to >= from) MoveForward(from, to, includeFrom, silent);
            else MoveBackward(from, to, silent);
        }

        void MoveForward(double a, double b, bool includeA, bool silent)
        {
            foreach (var i in Sorted.ToArray())
            {
                if (!active) return;
                if (i.callback != null)
                {
                    bool after = includeA ? i.at >= a - Eps : i.at > a + Eps;
                    if (after && i.at <= b + Eps && !silent) DOTween.Fire(i.callback);
                }
                else if (b + Eps >= i.at)
                    i.tween.NestedForward(b - i.at, silent);
            }
        }

        void MoveBackward(double a, double b, bool silent)
        {
            var items = Sorted.ToArray();
            for (int k = items.Length - 1; k >= 0 && active; k--)
            {
                var i = items[k];
                if (i.callback != null)
                {
                    if (i.at < a - Eps && i.at > b - Eps && !silent) DOTween.Fire(i.callback);
                }
                else i.tween.NestedBackward(b - i.at);
            }
        }

        internal override void BeginLoop()
        {
            if (loopType != LoopType.Yoyo) RewindChildren();
        }

        internal override void Rewind()
        {
            base.Rewind();
            RewindChildren();
        }

        void RewindChildren()
        {
            var items = Sorted;
            for (int k = items.Count - 1; k >= 0; k--)
            {
                var t = items[k].tween;
                if (t != null && t.started && t.active) t.Rewind();
            }
        }
    }

    /// The chainable settings, as extension methods returning the tween they were called on.
    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease == Ease.Unset ? t.DefaultEase : ease;
            return t;
        }

        /// overshoot: how far Back eases go past the ends (default 1.70158).
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.SetEase(ease);
            t.overshoot = overshoot;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.started) t.delay = Math.Max(0, delay);
            return t;
        }

        /// loops: -1 loops forever; Yoyo counts each way as one loop.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t.started) return t;
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// false: the finished tween is kept (not killed) so it can be gone to again.
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// Plays the tween from the given end value back to the target's current value; the target
        /// jumps to the given value at once.
        public static T From<T>(this T t) where T : Tweener { t.DoFrom(); return t; }
    }
}

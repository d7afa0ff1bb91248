// Replacement for the DOTween library (DG.Tweening), written for this project: tweens, sequences,
// loops, eases and callbacks, driven once per frame by the stand-in engine (Engine.Step). Not
// DOTween's code; only what the game's scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InBack, OutBack, InOutBack }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public static class DOTween
    {
        /// <summary>Multiplies the time every tween receives.</summary>
        public static float timeScale = 1;

        static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            active.Add(t);
            return t;
        }

        /// <summary>Called by the engine once per frame. Tweens made during the update wait for the next one.</summary>
        internal static void Update(float dt)
        {
            dt *= timeScale;
            foreach (Tween t in active.ToArray())
            {
                if (t.parent == null) t.Advance(dt);
            }
            active.RemoveAll(t => t.killed || t.completed || t.parent != null);
        }

        /// <summary>Called by the engine when a scene starts: kills everything.</summary>
        internal static void Clear()
        {
            foreach (Tween t in active) t.killed = true;
            active.Clear();
            timeScale = 1;
        }

        /// <summary>A callback's exception is logged, as DOTween's safe mode does, and the tween goes on.</summary>
        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            if (t <= 0) return 0;
            if (t >= 1) return 1;
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1; return t * t * t + 1;
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 + 4 * (t - 1) * (t - 1) * (t - 1);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    t *= 2;
                    if (t < 1) return 0.5f * t * t * ((s2 + 1) * t - s2);
                    t -= 2;
                    return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
                default: return t;
            }
        }
    }

    public abstract class Tween
    {
        internal const float Eps = 1e-6f;
        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal TweenCallback onComplete;
        internal Sequence parent;
        /// <summary>locked: has played (or been nested), so it takes no more settings or items.</summary>
        internal bool killed, completed, paused, locked;
        double elapsed;

        /// <summary>Loops of one run; -1 is endless (counted as 1 inside a sequence).</summary>
        internal int LoopCount => loops < 0 ? (parent == null ? -1 : 1) : Math.Max(1, loops);
        internal float Full => LoopCount < 0 ? float.PositiveInfinity : duration * LoopCount;
        internal Tween Root => parent == null ? this : parent.Root;
        internal bool Dead => Root.killed;

        /// <summary>Shows the state at the given time (0 to Full, delay excluded).</summary>
        internal abstract void Render(float to);

        /// <summary>Puts a played tween back to its start state, without callbacks.</summary>
        internal abstract void Rewind();

        /// <summary>A top-level tween's frame: delay first, then the timeline, then OnComplete.</summary>
        internal void Advance(float dt)
        {
            if (killed || completed || paused) return;
            locked = true;
            elapsed += dt;
            if (elapsed < delay - Eps) return;
            float full = Full, t = (float)(elapsed - delay);
            if (t >= full - Eps) t = full;
            Render(t);
            if (killed || t < full) return;
            completed = true;
            DOTween.Fire(onComplete);
        }
    }

    /// <summary>Moves one value from its start (read when it first plays) to the end value.</summary>
    public sealed class Tweener : Tween
    {
        internal UnityEngine.Object target;
        /// <summary>Reads the start value and returns the setter, which takes the eased progress.</summary>
        internal Func<Action<float>> setup;
        Action<float> set;

        internal Tweener()
        {
            ease = Ease.OutQuad;
        }

        internal override void Render(float to)
        {
            locked = true;
            if (target == null)
            {
                // A destroyed target kills the tween (and the sequence holding it) silently.
                Root.killed = true;
                return;
            }
            if (set == null) set = setup();
            int k = 0;
            float u = 1;
            if (to >= Full) k = Math.Max(LoopCount - 1, 0);
            else if (duration > 0)
            {
                k = (int)(to / duration);
                u = Mathf.Clamp01((to - k * duration) / duration);
            }
            if (loopType == LoopType.Yoyo && k % 2 == 1) u = 1 - u;
            float e = DOTween.Evaluate(ease, u);
            if (loopType == LoopType.Incremental) e += k;
            set(e);
        }

        internal override void Rewind()
        {
            if (set != null) Render(0);
        }
    }

    /// <summary>A timeline of tweens and callbacks, played as one tween.</summary>
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Item> items = new List<Item>();
        internal float lastInsert;
        int loop;
        float inner, position;
        bool loopBegun;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        /// <summary>Ignored once the sequence has started; a refused tween then plays on its own.</summary>
        internal Sequence Add(float at, Tween t, TweenCallback callback)
        {
            if (locked) return this;
            float start = at;
            if (t != null)
            {
                if (t.locked || t.killed || t.parent != null || t == this) return this;
                t.parent = this;
                t.locked = true;
                lastInsert = at;
                start += t.delay;
                duration = Math.Max(duration, start + t.Full);
            }
            int i = items.Count;
            while (i > 0 && items[i - 1].at > start) i--;
            items.Insert(i, new Item { at = start, tween = t, callback = callback });
            return this;
        }

        internal void AddInterval(float interval)
        {
            if (locked) return;
            duration += interval;
            lastInsert = duration;
        }

        internal override void Render(float to)
        {
            locked = true;
            int n = LoopCount;
            float d = duration;
            if (to >= position)
            {
                while (true)
                {
                    bool last = n > 0 && loop >= n - 1;
                    if (last || (d > 0 && to < (loop + 1) * d - Eps))
                    {
                        SeekLocal(last && to >= Full ? d : Mathf.Clamp(to - loop * d, 0, d));
                        break;
                    }
                    SeekLocal(d);
                    if (Dead) return;
                    loop++;
                    loopBegun = false;
                    if (loopType != LoopType.Yoyo)
                    {
                        for (int i = items.Count - 1; i >= 0 && !Dead; i--) items[i].tween?.Rewind();
                        inner = 0;
                    }
                    // An endless sequence of no length plays one pass per update.
                    if (d <= 0 && n < 0) break;
                }
            }
            else
            {
                while (true)
                {
                    if (loop == 0 || to >= loop * d - Eps)
                    {
                        SeekLocal(Mathf.Clamp(to - loop * d, 0, d));
                        break;
                    }
                    SeekLocal(0);
                    if (Dead) return;
                    loop--;
                    if (loopType != LoopType.Yoyo)
                    {
                        foreach (Item it in items) it.tween?.Render(it.tween.Full);
                        inner = d;
                    }
                }
            }
            position = to;
        }

        /// <summary>Moves the inner timeline to the current loop's local time, through yoyo and ease.</summary>
        void SeekLocal(float local)
        {
            float d = duration, u = d > 0 ? local / d : 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) u = 1 - u;
            float from = inner, to = d > 0 ? DOTween.Evaluate(ease, u) * d : 0;
            bool first = !loopBegun && (loop == 0 || loopType != LoopType.Yoyo);
            loopBegun = true;
            inner = to;
            if (to >= from)
            {
                // Forward: callbacks in (from, to], plus those at the start of a loop; items in time order.
                for (int i = 0; i < items.Count && !Dead; i++)
                {
                    Item it = items[i];
                    if (it.tween == null)
                    {
                        if ((it.at > from + Eps || first && it.at >= from - Eps) && it.at <= to + Eps) DOTween.Fire(it.callback);
                    }
                    else if (it.at <= to + Eps && it.at + it.tween.Full >= from - Eps)
                    {
                        it.tween.Render(Mathf.Clamp(to - it.at, 0, it.tween.Full));
                    }
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0 && !Dead; i--)
                {
                    Item it = items[i];
                    if (it.tween == null)
                    {
                        if (it.at >= to - Eps && it.at < from - Eps) DOTween.Fire(it.callback);
                    }
                    else if (it.at <= from + Eps && it.at + it.tween.Full >= to - Eps)
                    {
                        it.tween.Render(Mathf.Clamp(to - it.at, 0, it.tween.Full));
                    }
                }
            }
        }

        internal override void Rewind()
        {
            if (!locked) return;
            for (int i = items.Count - 1; i >= 0 && !Dead; i--) items[i].tween?.Rewind();
            loop = 0;
            inner = 0;
            position = 0;
            loopBegun = false;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (!t.locked) t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t.locked) return t;
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.locked) t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) => s.Add(s.duration, t, null);

        /// <summary>At the start of the last Append or Insert, or at the end of a later AppendInterval.</summary>
        public static Sequence Join(this Sequence s, Tween t) => s.Add(s.lastInsert, t, null);

        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Add(atPosition, t, null);

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.Add(s.duration, null, callback);
    }

    public static class TweenExtensions
    {
        /// <summary>Does nothing on a killed, completed or nested tween; complete jumps to the end first.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed || t.completed || t.parent != null) return;
            if (complete && t.LoopCount > 0)
            {
                t.locked = true;
                t.Render(t.Full);
                if (t.killed) return;
                t.completed = true;
                DOTween.Fire(t.onComplete);
            }
            t.killed = true;
        }

        public static bool IsPlaying(this Tween t) => !t.killed && !t.completed && !t.paused;

        public static void TogglePause(this Tween t)
        {
            if (!t.killed && !t.completed) t.paused = !t.paused;
        }
    }
}

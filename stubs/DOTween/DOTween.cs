// Stand-in for the tweening library's core (DG.Tweening): tweens and sequences run by the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Unset, Linear, InOutQuart }
    public enum UpdateType { Normal, Fixed }
    public enum LoopType { Restart, Incremental }
    public enum RotateMode { Fast, FastBeyond360 }

    public class DOTween
    {
        // Tweens run on their own until they end; parts of a sequence are run by it only.
        internal static readonly List<Tween> active = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Tweener.Make(null, duration, () => new[] { getter() }, v => setter(v[0]), endValue);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Tweener.Make(null, duration, () => { Color c = getter(); return new[] { c.r, c.g, c.b, c.a }; },
                v => setter(new Color(v[0], v[1], v[2], v[3])), endValue.r, endValue.g, endValue.b, endValue.a);
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            active.Add(s);
            return s;
        }

        // Called by the frame loop: in each fixed step (fixed tweens) and once a frame (normal ones), with scaled time.
        internal static void Tick(bool fixedStep)
        {
            float dt = Time.deltaTime;
            foreach (Tween t in active.ToArray())
            {
                if ((t.updateType == UpdateType.Fixed) != fixedStep) continue;
                try
                {
                    t.Run(dt);
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Engine.Report(e);
                }
            }
            active.RemoveAll(t => t.killed || t.complete);
        }

        internal static void Clear()
        {
            active.Clear();
        }
    }

    public abstract class Tween
    {
        public float timeScale = 1f;
        internal UpdateType updateType;
        internal Ease ease;
        internal bool speedBased, killed, complete, started, setUp;
        internal int loops = 1, done;
        internal LoopType loopType;
        internal TweenCallback onStart, onComplete;

        // Moves on by dt seconds; returns the time left over when it completes, else -1.
        internal float Run(float dt)
        {
            if (killed || complete) return -1f;
            if (Lost())
            {
                killed = true;
                return -1f;
            }
            if (!setUp)
            {
                setUp = true;
                Setup();
            }
            if (!started)
            {
                started = true;
                onStart?.Invoke();
                if (killed) return -1f;
            }
            dt *= timeScale;
            while (true)
            {
                float left = Pass(dt);
                if (left < 0f || killed) return -1f;
                if (loops != -1 && ++done >= loops)
                {
                    complete = true;
                    onComplete?.Invoke();
                    return left;
                }
                Rewind(loopType == LoopType.Incremental);
                // A loop that took no time goes on at the next step.
                if (left >= dt) return -1f;
                dt = left;
            }
        }

        internal virtual bool Lost() { return false; }
        internal virtual void Setup() { }
        // One loop: returns the time left over at its end, else -1.
        internal abstract float Pass(float dt);
        // Back to the loop's start; incremental: the start moves on by one loop's change.
        internal abstract void Rewind(bool incremental);

        // A sequence part played again: it starts and completes again.
        internal void Restart(bool incremental)
        {
            Rewind(incremental);
            started = complete = false;
            done = 0;
        }
    }

    // Moves a few floats (a position, a color, a volume...) from the start value, read when it starts, to the end.
    public sealed class Tweener : Tween
    {
        internal UnityEngine.Object target;
        bool hasTarget;
        Func<float[]> get;
        Action<float[]> set;
        float[] from, to;
        float duration;
        double elapsed;
        internal bool shortestAngle;
        internal float[] punch;
        internal int vibrato;
        internal float elasticity;

        internal static Tweener Make(UnityEngine.Object target, float duration, Func<float[]> get, Action<float[]> set, params float[] to)
        {
            Tweener t = new Tweener { target = target, hasTarget = !ReferenceEquals(target, null), duration = duration, get = get, set = set, to = to };
            DOTween.active.Add(t);
            return t;
        }

        internal override bool Lost() { return hasTarget && target == null; }

        internal override void Setup()
        {
            from = get();
            if (punch != null) to = (float[])from.Clone();
            float sq = 0f;
            for (int i = 0; i < to.Length; i++)
            {
                if (shortestAngle) to[i] = from[i] + ((to[i] - from[i]) % 360f + 540f) % 360f - 180f;
                sq += (to[i] - from[i]) * (to[i] - from[i]);
            }
            // Speed-based: the duration given is a speed in units per second.
            if (speedBased) duration = (float)Math.Sqrt(sq) / duration;
        }

        internal override float Pass(float dt)
        {
            elapsed += dt;
            bool end = elapsed + 1e-5 >= duration;
            float k = end ? 1f : Eval(ease, (float)(elapsed / duration));
            float[] v = new float[to.Length];
            for (int i = 0; i < v.Length; i++)
            {
                if (end) v[i] = to[i];
                else if (punch != null) v[i] = from[i] + punch[i] * Wave(k);
                else v[i] = from[i] + (to[i] - from[i]) * k;
            }
            set(v);
            return end ? Math.Max(0f, (float)(elapsed - duration)) : -1f;
        }

        internal override void Rewind(bool incremental)
        {
            elapsed = 0;
            if (!incremental) return;
            for (int i = 0; i < to.Length; i++)
            {
                float change = to[i] - from[i];
                from[i] = to[i];
                to[i] += change;
            }
        }

        // Punch: swings vibrato times, fading out to 0 at the end; swings back are scaled by elasticity.
        float Wave(float k)
        {
            float s = (float)Math.Sin(k * vibrato * Math.PI) * (1f - k);
            return s < 0f ? s * elasticity : s;
        }

        static float Eval(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutQuart:
                    return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (t - 1f) * (t - 1f) * (t - 1f) * (t - 1f);
                default:
                    // Unset: the library's default, out-quad.
                    return t * (2f - t);
            }
        }
    }

    // Plays its parts one after another, as one tween.
    public sealed class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();
        int index;

        public Sequence Append(Tween t)
        {
            DOTween.active.Remove(t);
            parts.Add(t);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            return Append(Tweener.Make(null, interval, () => new float[0], v => { }));
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return Append(Tweener.Make(null, 0f, () => new float[0], v => { }).OnComplete(callback));
        }

        internal override float Pass(float dt)
        {
            for (; index < parts.Count; index++)
            {
                dt = parts[index].Run(dt);
                if (parts[index].killed) killed = true;
                if (dt < 0f) return -1f;
            }
            return dt;
        }

        internal override void Rewind(bool incremental)
        {
            index = 0;
            foreach (Tween t in parts) t.Restart(incremental);
        }
    }
}

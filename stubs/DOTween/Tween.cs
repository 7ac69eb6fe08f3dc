// Replacement for DOTween written for this project (not DOTween's code): Tween, Tweener, Sequence,
// TweenerCore and the option types that appear in its inferred generic arguments.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A tween or a sequence. Its time runs on the frame clock once it is live.</summary>
    public abstract class Tween
    {
        internal object target;
        internal float delay, duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, playing = true, active = true, started, complete;
        internal TweenCallback onComplete;
        internal Sequence parent;
        internal int born;
        double waited, position;

        internal Tween() { }

        /// <summary>Captures the start values; false when the target is gone (the tween is then dead).</summary>
        internal abstract bool Startup();

        /// <summary>Puts the target where it is at this time after the delay; finishes at the end.</summary>
        internal abstract void Goto(double time);

        internal void Reset()
        {
            started = complete = false;
            waited = position = 0;
        }

        internal double FullDuration => delay + (double)duration * Math.Max(loops, 1);

        /// <summary>One frame of a top-level tween: the delay first, then its own time.</summary>
        internal void Advance(double dt)
        {
            if (!started)
            {
                waited += dt;
                if (waited < delay - DOTween.Eps) return;
                dt = Math.Max(0, waited - delay);
                started = true;
                if (!Startup()) return;
            }
            position += dt;
            Goto(position);
        }

        /// <summary>A tween inside a sequence, at this time from its place in the sequence.</summary>
        internal void GotoNested(double time)
        {
            if (time < delay - DOTween.Eps) return;
            if (!started)
            {
                started = true;
                if (!Startup()) return;
            }
            Goto(Math.Max(0, time - delay));
        }

        /// <summary>Goes to the end at once (its OnComplete runs), unless it loops for ever.</summary>
        internal void Complete()
        {
            if (loops >= 0) Advance(FullDuration);
        }

        internal void Finish()
        {
            complete = true;
            if (parent == null) Die();
            DOTween.Invoke(onComplete);
        }

        /// <summary>Killed silently (its target is gone).</summary>
        internal void Die()
        {
            active = false;
            DOTween.Remove(this);
        }

        internal virtual void DoKill()
        {
            if (!active) return;
            Die();
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener() { }

        /// <summary>Starts the tween from this value (of the end value's type) instead of the target's.</summary>
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1);

        /// <summary>Sets the target at this eased progress (0 start, 1 end); false when the target is gone.</summary>
        internal abstract bool Apply(float eased);

        internal override void Goto(double time)
        {
            double full = loops < 0 ? double.PositiveInfinity : (double)duration * loops;
            if (duration <= 0 || time >= full - DOTween.Eps)
            {
                GotoEnd();
                if (active) Finish();
                return;
            }
            double k = Math.Floor((time + DOTween.Eps) / duration);
            double n = Math.Min(1, Math.Max(0, time - k * duration) / duration);
            if (loopType == LoopType.Yoyo && k % 2 == 1) n = 1 - n;
            Apply(Easing.Eval(ease, (float)n));
        }

        /// <summary>The end value, or the start value after an even number of yoyo loops.</summary>
        void GotoEnd() => Apply(loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0f : 1f);
    }

    /// <summary>A timeline of intervals, callbacks and (inside DOJump) tweens, run in order.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<double, object>> items = new List<KeyValuePair<double, object>>();
        int next, loopsDone;
        double loopStart;

        internal Sequence() { ease = Ease.Linear; }

        internal void AddInterval(float interval) => duration += Math.Max(0, interval);

        internal void AddCallback(TweenCallback callback) => items.Add(new KeyValuePair<double, object>(duration, callback));

        internal void AddTween(Tween t)
        {
            DOTween.Remove(t);
            t.parent = this;
            if (t.loops < 0) t.loops = 1;
            items.Add(new KeyValuePair<double, object>(duration, t));
            duration += (float)t.FullDuration;
        }

        internal override bool Startup() => true;

        internal override void Goto(double time)
        {
            while (true)
            {
                double local = time - loopStart;
                bool end = local >= duration - DOTween.Eps;
                double at = end || ease == Ease.Linear ? local : Easing.Eval(ease, (float)(local / duration)) * (double)duration;
                RunTo(at, end);
                if (!active || complete || !end) return;
                if (loops >= 0 && ++loopsDone >= loops)
                {
                    Finish();
                    return;
                }
                loopStart += duration;
                ResetItems();
                if (duration <= DOTween.Eps) return;
            }
        }

        void RunTo(double at, bool end)
        {
            while (next < items.Count)
            {
                var item = items[next];
                if (!end && item.Key > at + DOTween.Eps) return;
                if (item.Value is TweenCallback cb)
                {
                    next++;
                    DOTween.Invoke(cb);
                    if (!active) return;
                    continue;
                }
                var t = (Tween)item.Value;
                if (t.active && !t.complete)
                {
                    t.GotoNested(end ? double.MaxValue : at - item.Key);
                    if (!active || t.active && !t.complete) return;
                }
                next++;
            }
        }

        void ResetItems()
        {
            next = 0;
            foreach (var item in items)
                if (item.Value is Tween t && t.active) t.Reset();
        }

        internal override void DoKill()
        {
            base.DoKill();
            foreach (var item in items)
                if (item.Value is Tween t) t.active = false;
        }
    }

    /// <summary>Builds the tweeners: how each kind of value is read, made relative and interpolated.</summary>
    internal static class Make
    {
        static TweenerCore<T1, T2, TO> Core<T1, T2, TO>(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 end, float duration,
            Func<T1, T2> toStart, Func<T2, T2, T2> add, Func<TweenerCore<T1, T2, TO>, float, T1> eval) where TO : struct =>
            new TweenerCore<T1, T2, TO>
            {
                target = target, getter = getter, setter = setter, changeValue = end, duration = duration,
                toStart = toStart, add = add, eval = eval
            };

        static float Lerp(float a, float b, float t) => t == 0 ? a : t == 1 ? b : a + (b - a) * t;

        static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;

        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;

        static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            Vector3 end, float duration, bool snapping = false) =>
            Core<Vector3, Vector3, VectorOptions>(target, getter, setter, end, duration, v => v, (a, b) => a + b,
                (c, t) => Snap(Lerp(c.startValue, c.endValue, t), snapping));

        /// <summary>Tweens one axis (0 x, 1 y, 2 z) and leaves the others as they are.</summary>
        internal static TweenerCore<Vector3, Vector3, VectorOptions> Axis(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            int axis, float end, float duration, bool snapping = false) =>
            Core<Vector3, Vector3, VectorOptions>(target, getter, setter, new Vector3(axis == 0 ? end : 0, axis == 1 ? end : 0, axis == 2 ? end : 0),
                duration, v => v, (a, b) => a + b, (c, t) =>
                {
                    var v = getter();
                    float s = axis == 0 ? c.startValue.x : axis == 1 ? c.startValue.y : c.startValue.z;
                    float e = axis == 0 ? c.endValue.x : axis == 1 ? c.endValue.y : c.endValue.z;
                    float x = Snap(Lerp(s, e, t), snapping);
                    return new Vector3(axis == 0 ? x : v.x, axis == 1 ? x : v.y, axis == 2 ? x : v.z);
                });

        internal static TweenerCore<Color, Color, ColorOptions> Color(object target, DOGetter<Color> getter, DOSetter<Color> setter,
            Color end, float duration) =>
            Core<Color, Color, ColorOptions>(target, getter, setter, end, duration, v => v,
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a),
                (c, t) => t == 0 ? c.startValue : t == 1 ? c.endValue : new Color(
                    Lerp(c.startValue.r, c.endValue.r, t), Lerp(c.startValue.g, c.endValue.g, t),
                    Lerp(c.startValue.b, c.endValue.b, t), Lerp(c.startValue.a, c.endValue.a, t)));

        /// <summary>Rotation to Euler angles. Fast: each angle the short way round (relative: the full
        /// amount). LocalAxisAdd: the start rotation turned by the angles about its own axes.</summary>
        internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotation(object target, DOGetter<Quaternion> getter,
            DOSetter<Quaternion> setter, Vector3 end, float duration, RotateMode mode) =>
            Core<Quaternion, Vector3, QuaternionOptions>(target, getter, setter, end, duration, q => q.eulerAngles, (a, b) => a + b, (c, t) =>
            {
                if (mode == RotateMode.LocalAxisAdd)
                    return t == 0 ? c.startRaw : c.startRaw * Quaternion.Euler(t == 1 ? c.changeValue : c.changeValue * t);
                if (t == 1) return Quaternion.Euler(c.endValue);
                if (t == 0) return c.startSet ? Quaternion.Euler(c.startValue) : c.startRaw;
                var by = c.endValue - c.startValue;
                if (!c.relative) by = new Vector3(Wrap(by.x), Wrap(by.y), Wrap(by.z));
                return Quaternion.Euler(c.startValue + by * t);
            });

        static float Wrap(float angle)
        {
            angle %= 360f;
            if (angle > 180f) angle -= 360f;
            else if (angle < -180f) angle += 360f;
            return angle;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tweener of a T1 value (read and written through getter and setter) towards a T2 end value.</summary>
    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal T1 startRaw;
        internal T2 startValue, endValue, changeValue;
        internal bool startSet;
        internal Func<T1, T2> toStart;
        internal Func<T2, T2, T2> add;
        internal Func<TweenerCore<T1, T2, TPlugOptions>, float, T1> eval;

        internal TweenerCore() { }

        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1)
        {
            if (newStartValue is T2 v)
            {
                startValue = v;
                startSet = true;
            }
            if (newDuration > 0) duration = newDuration;
            return this;
        }

        internal override bool Startup()
        {
            // As DOTween's safe mode: a target that cannot be read (destroyed) kills the tween silently.
            try { startRaw = getter(); }
            catch { Die(); return false; }
            if (!startSet) startValue = toStart(startRaw);
            endValue = relative ? add(startValue, changeValue) : changeValue;
            return true;
        }

        internal override bool Apply(float eased)
        {
            try { setter(eval(this, eased)); return true; }
            catch { Die(); return false; }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { }

    public struct QuaternionOptions { }

    public struct ColorOptions { }
}

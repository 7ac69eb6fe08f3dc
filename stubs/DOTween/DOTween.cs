// Replacement for DOTween written for this project (not DOTween's code): the DOTween entry points,
// the enums and delegates src names, the eases, and the clock that advances every live tween once a
// frame on UnityEngine.Host.Tick.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG
{
    // src names `DG` only in a `using`; a namespace reaches a referencing assembly only through a type.
    internal static class DGNamespace
    {
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>The eases src names, Linear, and OutQuad (the default ease of a tweener).</summary>
    public enum Ease { Linear, InSine, OutSine, InOutSine, OutQuad, InOutQuad, InOutQuint, OutExpo, OutBounce, InOutElastic }

    public enum LoopType { Restart, Yoyo }

    /// <summary>Fast: the shortest way to the end angles. LocalAxisAdd: adds the angles about the local axes.</summary>
    public enum RotateMode { Fast, LocalAxisAdd }

    public static class DOTween
    {
        /// <summary>Time tolerance (seconds) when deciding that a delay, an interval or a tween has ended.</summary>
        internal const double Eps = 1e-4;

        static readonly List<Tween> live = new List<Tween>();

        static DOTween() { Host.Tick += Update; }

        public static Sequence Sequence() => Register(new Sequence());

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Register(Make.Color(null, getter, setter, endValue, duration));

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Register(Make.Vector(null, getter, setter, endValue, duration));

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration) =>
            Register(Make.Rotation(null, getter, setter, endValue, duration, RotateMode.Fast));

        /// <summary>Kills every tween and sequence; returns how many.</summary>
        public static int KillAll()
        {
            var all = live.ToArray();
            foreach (var t in all) t.DoKill();
            return all.Length;
        }

        /// <summary>Tweens start (autoplay) on the frame after the one they were made in.</summary>
        internal static T Register<T>(T t) where T : Tween
        {
            t.born = Time.frameCount;
            live.Add(t);
            return t;
        }

        internal static void Remove(Tween t) => live.Remove(t);

        internal static int KillTarget(object target, bool complete)
        {
            int n = 0;
            foreach (var t in live.ToArray())
                if (t.active && ReferenceEquals(t.target, target)) { if (complete) t.Complete(); t.DoKill(); n++; }
            return n;
        }

        /// <summary>Runs a callback; an exception in it is logged as Unity would and the tween goes on.</summary>
        internal static void Invoke(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { World.Report(e); }
        }

        static void Update()
        {
            double dt = Time.deltaTime;
            int frame = Time.frameCount;
            foreach (var t in live.ToArray())
            {
                if (!t.active || t.complete || !t.playing || t.born >= frame) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.DoKill(); continue; }
                t.Advance(dt);
            }
        }
    }

    internal static class Easing
    {
        const double HalfPi = Math.PI / 2;

        /// <summary>Eased progress for t in [0, 1]; exactly 0 at the start and 1 at the end.</summary>
        internal static float Eval(Ease ease, float time)
        {
            if (time <= 0) return 0;
            if (time >= 1) return 1;
            double t = time;
            switch (ease)
            {
                case Ease.InSine: return (float)(1 - Math.Cos(t * HalfPi));
                case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
                case Ease.OutQuad: return (float)(1 - (1 - t) * (1 - t));
                case Ease.InOutQuad: return (float)(t < 0.5 ? 2 * t * t : 1 - Math.Pow(-2 * t + 2, 2) / 2);
                case Ease.InOutQuint: return (float)(t < 0.5 ? 16 * Math.Pow(t, 5) : 1 - Math.Pow(-2 * t + 2, 5) / 2);
                case Ease.OutExpo: return (float)(1 - Math.Pow(2, -10 * t));
                case Ease.OutBounce: return (float)Bounce(t);
                case Ease.InOutElastic:
                    const double c = 2 * Math.PI / 4.5;
                    return (float)(t < 0.5
                        ? -(Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * c)) / 2
                        : Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * c) / 2 + 1);
                default: return time;
            }
        }

        static double Bounce(double t)
        {
            const double n = 7.5625, d = 2.75;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) return n * (t -= 1.5 / d) * t + 0.75;
            if (t < 2.5 / d) return n * (t -= 2.25 / d) * t + 0.9375;
            return n * (t -= 2.625 / d) * t + 0.984375;
        }
    }
}

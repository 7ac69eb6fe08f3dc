// Replacement for DOTween written for this project (not DOTween's code): the settings, control and
// Transform shortcut extension methods that src calls. On a null tween they do nothing and return null.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        /// <summary>Runs once, when the tween ends after all its loops (not when it is killed).</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        /// <summary>-1 loops for ever; Yoyo plays every other loop backwards.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null) return null;
            t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>The end value is added to the start value read when the tween starts.</summary>
        public static T SetRelative<T>(this T t) where T : Tween => t.SetRelative(true);

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (t != null) t.relative = isRelative;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null) t.delay = Math.Max(0, delay);
            return t;
        }

        /// <summary>Tweens here always die when they complete.</summary>
        public static T SetAutoKill<T>(this T t) where T : Tween => t;

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s?.AddInterval(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s?.AddCallback(callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Tweens play by themselves; this resumes a paused one.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active) t.playing = false;
            return t;
        }

        /// <summary>Stops the tween where it is.</summary>
        public static void Kill(this Tween t) => t?.DoKill();
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.Register(Make.Vector(target, () => target.position, x => target.position = x, endValue, duration, snapping));

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.Register(Make.Vector(target, () => target.localPosition, x => target.localPosition = x, endValue, duration, snapping));

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.Register(Make.Axis(target, () => target.localPosition, x => target.localPosition = x, 1, endValue, duration, snapping));

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Register(Make.Vector(target, () => target.localScale, x => target.localScale = x, endValue, duration));

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration) =>
            DOTween.Register(Make.Axis(target, () => target.localScale, x => target.localScale = x, 0, endValue, duration));

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Register(Make.Rotation(target, () => target.rotation, x => target.rotation = x, endValue, duration, mode));

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Register(Make.Rotation(target, () => target.localRotation, x => target.localRotation = x, endValue, duration, mode));

        /// <summary>Moves to endValue in numJumps hops of height jumpPower: x and z go straight, y follows
        /// a parabola for each hop on top of the straight line.</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            int jumps = Math.Max(1, numJumps);
            var move = Make.Vector(target, () => target.position, x => target.position = x, endValue, duration, snapping);
            move.ease = Ease.Linear;
            var straight = move.eval;
            move.eval = (c, t) =>
            {
                var p = straight(c, t);
                if (t <= 0 || t >= 1) return p;
                double u = t * jumps % 1.0;
                p.y += (float)(jumpPower * 4 * u * (1 - u));
                return p;
            };
            var s = new Sequence { target = target };
            s.AddTween(move);
            return DOTween.Register(s);
        }

        /// <summary>Adds the change of each frame to localPosition, so it adds up with other tweens.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            var moved = new Vector3(0, 0, 0);
            return DOTween.Register(Make.Vector(target, () => new Vector3(0, 0, 0), x =>
            {
                target.localPosition = target.localPosition + (x - moved);
                moved = x;
            }, byValue, duration, snapping));
        }

        /// <summary>Kills the tweens whose target is this component, first sending them to their end
        /// when complete is true; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.KillTarget(target, complete);
    }
}

// Replacement for the DOTween library, not the library itself: a small tween engine with only the
// calls the scripts make. Tweens advance with the engine's frames, with linear easing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public enum LogBehaviour { ErrorsOnly }

    /// <summary>
    /// A change over time, with loops and a callback after the last loop.
    /// </summary>
    public class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative;
        internal Action onComplete;
        bool begun;
        float elapsed;

        public float Duration(bool includeLoops = true)
        {
            return !includeLoops ? duration : loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        // Takes the start values, when the tween first runs.
        internal virtual void Begin()
        {
        }

        // Shows the tween at t, 0 at its start and 1 at its end.
        internal virtual void Apply(float t)
        {
        }

        /// <summary>
        /// Moves the tween to time e, loops included; with Yoyo every second loop runs backwards.
        /// True once the last loop is over (never with -1 loops).
        /// </summary>
        internal bool Goto(float e)
        {
            if (!begun)
            {
                begun = true;
                Begin();
            }
            bool over = loops >= 0 && e >= duration * loops;
            int loop = over ? loops - 1 : (int)(e / duration);
            float t = over ? 1 : e / duration - loop;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t);
            return over;
        }

        internal bool Step(float dt)
        {
            return Goto(elapsed += dt);
        }
    }

    /// <summary>
    /// Tweens a Vector3 from the getter's value at the start to the end value.
    /// </summary>
    public class Tweener : Tween
    {
        Func<Vector3> getter;
        Action<Vector3> setter;
        Vector3 from, to;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.to = to;
            this.duration = duration;
            DOTween.tweens.Add(this);
        }

        internal override void Begin()
        {
            from = getter();
            if (relative)
            {
                to += from;
            }
        }

        internal override void Apply(float t)
        {
            setter(from + (to - from) * t);
        }
    }

    /// <summary>
    /// Tweens placed on one timeline; the sequence runs them.
    /// </summary>
    public class Sequence : Tween
    {
        List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastAppend;

        public Sequence Append(Tween t)
        {
            lastAppend = duration;
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(lastAppend, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add((atPosition, t));
            duration = Math.Max(duration, atPosition + t.Duration());
            return this;
        }

        internal override void Apply(float t)
        {
            foreach (var (at, tween) in items)
            {
                tween.Goto(Math.Clamp(t * duration - at, 0, tween.Duration()));
            }
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
        }

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return new Tweener(getter, setter, endValue, duration);
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            tweens.Add(s);
            return s;
        }

        // Called by the engine once a frame.
        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToList().Where(t => t.Step(dt)))
            {
                tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class TweenExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Axis(() => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Axis(() => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Axis(() => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            Color from = target.color;
            return Axis(() => { from = target.color; return 0; }, k => target.color = new Color(
                from.r + (endValue.r - from.r) * k, from.g + (endValue.g - from.g) * k,
                from.b + (endValue.b - from.b) * k, from.a + (endValue.a - from.a) * k), 1, duration);
        }

        // Tweens one float through the x of a Vector3 tween.
        static Tweener Axis(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return DOTween.To(() => new Vector3(getter(), 0, 0), v => setter(v.x), new Vector3(endValue, 0, 0), duration);
        }
    }
}

// Stand-in for the DOTween package (DG.Tweening): the scale and rotation tweens the scripts start
// move their value over frames, on scaled time or, with SetUpdate(true), unscaled, and call
// OnComplete at the end; DOKill stops them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();

        readonly Transform target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 to;
        readonly float duration;
        Vector3 from;
        float elapsed;
        internal bool unscaled;
        internal TweenCallback onComplete;

        static Tween()
        {
            Engine.lateFrame += () =>
            {
                foreach (Tween t in running.ToArray()) t.Step();
            };
        }

        internal Tween(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.to = to;
            this.duration = duration;
            from = getter();
            running.Add(this);
        }

        internal static int Kill(Transform target) => running.RemoveAll(t => t.target == target);

        void Step()
        {
            if (!target)
            {
                running.Remove(this);
                return;
            }
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            // This stub moves the value linearly from start to end, unlike DOTween, whose default
            // ease is OutQuad.
            setter(Vector3.Lerp(from, to, t));
            if (t >= 1)
            {
                running.Remove(this);
                onComplete?.Invoke();
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration)
            : base(target, getter, setter, to, duration) { }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            new Tweener(t, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            new Tweener(t, () => t.localScale, v => t.localScale = v, new Vector3(endValue, t.localScale.y, t.localScale.z), duration);

        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            new Tweener(t, () => t.localScale, v => t.localScale = v, new Vector3(t.localScale.x, endValue, t.localScale.z), duration);

        /// <summary>Stops the tweens running on the transform where they are.</summary>
        public static int DOKill(this Transform t) => Tween.Kill(t);

        /// <summary>Turns the local angles, each the short way round.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 start = t.localEulerAngles;
            Vector3 end = new Vector3(Near(start.x, endValue.x), Near(start.y, endValue.y), Near(start.z, endValue.z));
            return new Tweener(t, () => start, v => t.localEulerAngles = v, end, duration);
        }

        static float Near(float from, float to)
        {
            float d = ((to - from) % 360 + 540) % 360 - 180;
            return from + d;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}

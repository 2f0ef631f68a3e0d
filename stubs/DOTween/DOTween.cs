// Stand-in for the DOTween plug-in (DG.Tweening): the called tweens (DOScale, DOMove, DORotate) with
// SetUpdate and OnComplete, advanced each frame by the engine's time (unscaled with SetUpdate(true))
// with DOTween's default ease, OutQuad.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();
        static bool hooked;
        readonly Action<float> apply;
        readonly float duration;
        readonly Transform target;
        float elapsed;
        bool unscaled;
        TweenCallback onComplete;

        internal Tweener(Transform target, float duration, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.apply = apply;
            if (!hooked) { hooked = true; EngineLoop.Updated += Step; }
            running.Add(this);
        }

        public Tweener SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        static void Step()
        {
            foreach (Tweener t in running.ToArray())
            {
                if (t.target == null) { running.Remove(t); continue; }
                t.elapsed += t.unscaled ? Time.step : Time.deltaTime;
                float k = duration01(t);
                t.apply(1 - (1 - k) * (1 - k));
                if (k < 1f) continue;
                running.Remove(t);
                if (t.onComplete != null) t.onComplete();
            }
        }

        static float duration01(Tweener t) { return t.duration <= 0 ? 1f : Math.Min(1f, t.elapsed / t.duration); }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The start value is read when the tween is made, here and in DOMove and DORotate; DOTween
        /// reads it when the tween starts, on its first update, so a change made before that update
        /// is lost here but becomes the start there.
        /// </summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale, to = Vector3.one * endValue;
            return new Tweener(target, duration, k => target.localScale = Vector3.LerpUnclamped(from, to, k));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return new Tweener(target, duration, k => target.position = Vector3.LerpUnclamped(from, endValue, k));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = target.rotation, to = Quaternion.Euler(endValue);
            return new Tweener(target, duration, k => target.rotation = Quaternion.SlerpUnclamped(from, to, k));
        }
    }
}

// Stand-in for the DOTween library: a tween moves its value to the end over the duration on the
// engine's frame loop, shaped by its ease.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, OutElastic }

    public class Tween
    {
        /// <summary>
        /// Tweens start linear in this stub, unlike DOTween, whose default ease is OutQuad.
        /// </summary>
        internal Ease ease = Ease.Linear;

        internal float Shape(float t) => ease == Ease.OutElastic && t > 0f && t < 1f
            ? (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1)
            : t;
    }

    public class Tweener : Tween { }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            return Run(target, duration, k => target.localScale = new Vector3(
                from.x + (endValue - from.x) * k, from.y + (endValue - from.y) * k, from.z + (endValue - from.z) * k));
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color from = target.color;
            return Run(target, duration, k => target.color = new Color(from.r + (endValue.r - from.r) * k,
                from.g + (endValue.g - from.g) * k, from.b + (endValue.b - from.b) * k, from.a + (endValue.a - from.a) * k));
        }

        private static Tweener Run(UnityEngine.Object target, float duration, Action<float> apply)
        {
            var tween = new Tweener();
            float elapsed = 0f;
            EngineHost.updaters.Add(() =>
            {
                if (!target)
                    return false;
                elapsed += Time.deltaTime;
                float t = duration > 0f ? Math.Min(1f, elapsed / duration) : 1f;
                apply(tween.Shape(t));
                return t < 1f;
            });
            return tween;
        }
    }
}

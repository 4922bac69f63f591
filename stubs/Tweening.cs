// Stand-in for DOTween: not DOTween. Each tween moves its value over game time through the player
// loop, from the value it finds when its delay ends; a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { OutQuad, Linear, InSine }

    public delegate void TweenCallback();

    public class Tweener
    {
        private static readonly List<Tweener> running = new List<Tweener>();
        private Component target;
        private float duration, delay, elapsed;
        private Func<Action<float>> begin;
        private Action<float> apply;
        private Ease ease;
        private TweenCallback onComplete;

        internal static Tweener Start(Component target, float duration, Func<Action<float>> begin)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin };
            running.Add(t);
            return t;
        }

        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal static void Step(float dt)
        {
            foreach (var t in running.ToArray())
            {
                if (t.target == null) { running.Remove(t); continue; }
                t.elapsed += dt;
                if (t.elapsed < t.delay) continue;
                if (t.apply == null) t.apply = t.begin();
                float k = t.duration <= 0 ? 1 : Math.Min(1, (t.elapsed - t.delay) / t.duration);
                Engine.Guard(() => t.apply(t.ease == Ease.Linear ? k : t.ease == Ease.InSine ? 1 - (float)Math.Cos(k * Math.PI / 2) : k * (2 - k)));
                if (k < 1) continue;
                running.Remove(t);
                if (t.onComplete != null) Engine.Guard(() => t.onComplete());
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 to, float duration)
        {
            return Tweener.Start(t, duration, () => { var from = t.position; return k => t.position = Vector3.LerpUnclamped(from, to, k); });
        }

        public static Tweener DOMoveY(this Transform t, float to, float duration)
        {
            return Tweener.Start(t, duration, () => { var from = t.position.y; return k => t.position = new Vector3(t.position.x, from + (to - from) * k, t.position.z); });
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration)
        {
            return Tweener.Start(t, duration, () => { var from = t.localPosition; return k => t.localPosition = Vector3.LerpUnclamped(from, to, k); });
        }

        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            return Tweener.Start(t, duration, () => { var from = t.localScale; return k => t.localScale = Vector3.LerpUnclamped(from, to, k); });
        }

        /// <summary>Shakes the scale by punch, fading out, and ends where it began.</summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return Tweener.Start(t, duration, () =>
            {
                var from = t.localScale;
                // Elasticity is ignored and the shake is one sine of vibrato half-turns fading
                // linearly to the start; DOTween's punch uses elasticity.
                return k => t.localScale = from + punch * (float)(Math.Sin(k * Math.PI * Math.Max(1, vibrato)) * (1 - k));
            }).SetEase(Ease.Linear);
        }

        public static Tweener DOFillAmount(this Image image, float to, float duration)
        {
            return Tweener.Start(image, duration, () => { var from = image.fillAmount; return k => image.fillAmount = from + (to - from) * k; });
        }

        public static Tweener DOFade(this Graphic g, float to, float duration)
        {
            return Tweener.Start(g, duration, () =>
            {
                var from = g.color;
                return k => g.color = Color.LerpUnclamped(from, new Color(from.r, from.g, from.b, to), k);
            });
        }

        public static Tweener DOColor(this Material m, Color to, float duration)
        {
            // The tween is tied to the material's renderer, so a Material made without one has a
            // null target and is dropped on its first step unchanged; DOTween tweens the material
            // itself.
            return Tweener.Start(m.owner, duration, () => { var from = m.color; return k => m.color = Color.LerpUnclamped(from, to, k); });
        }

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 to, float duration)
        {
            return Tweener.Start(t, duration, () =>
            {
                var from = t.sizeDelta;
                return k => t.sizeDelta = new Vector2(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k);
            });
        }
    }
}

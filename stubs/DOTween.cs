// Stand-in for DOTween (DG.Tweening): tweens that move a value to its end over their duration, frame by frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only Linear and OutBack exist here; DOTween offers many more eases.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutBack
    }

    public class Tweener
    {
        internal object Target;
        internal float Duration;
        internal Func<Action<float>> Begin;
        private Action<float> _apply;
        private float _delay;
        private float _elapsed;
        private bool _isIndependentUpdate;
        /// <summary>
        /// The ease starts at Linear, so a tween that never calls SetEase moves linearly here,
        /// while DOTween's default ease is OutQuad.
        /// </summary>
        private Ease _ease;
        private Action _onComplete;

        public Tweener SetDelay(float delay)
        {
            _delay = delay;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            _ease = ease;
            return this;
        }

        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            _isIndependentUpdate = isIndependentUpdate;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            _onComplete = action;
            return this;
        }

        internal bool Step(float deltaTime, float unscaledDeltaTime)
        {
            _elapsed += _isIndependentUpdate ? unscaledDeltaTime : deltaTime;
            if (_elapsed < _delay)
            {
                return false;
            }
            if (_apply == null)
            {
                _apply = Begin();
            }
            var t = Duration > 0 ? Mathf.Min(1, (_elapsed - _delay) / Duration) : 1;
            _apply(_ease == Ease.OutBack ? 1 + 2.70158f * Mathf.Pow(t - 1, 3) + 1.70158f * Mathf.Pow(t - 1, 2) : t);
            if (t < 1)
            {
                return false;
            }
            if (_onComplete != null)
            {
                _onComplete();
            }
            return true;
        }
    }

    public static class DOTween
    {
        private static List<Tweener> _tweens = new List<Tweener>();

        internal static Tweener To(object target, float duration, Func<Action<float>> begin)
        {
            var tween = new Tweener { Target = target, Duration = duration, Begin = begin };
            _tweens.Add(tween);
            return tween;
        }

        internal static int Kill(object target)
        {
            return _tweens.RemoveAll(t => t.Target == target);
        }

        internal static void Clear()
        {
            _tweens.Clear();
        }

        internal static void Step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (_tweens.Contains(tween) && tween.Step(deltaTime, unscaledDeltaTime))
                {
                    _tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                var start = target.alpha;
                return t => target.alpha = start + (endValue - start) * t;
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                var start = target.anchoredPosition;
                return t => target.anchoredPosition = start + (endValue - start) * t;
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                var start = target.anchoredPosition.y;
                return t => target.anchoredPosition.y = start + (endValue - start) * t;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                var start = target.localScale;
                return t => target.localScale = start + (endValue - start) * t;
            });
        }

        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }
    }
}

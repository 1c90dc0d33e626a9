// Stand-in for DOTween (DG.Tweening): the entry points and the shortcuts the game calls, built on the
// small tween engine in Tween.cs.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>
        /// This stub leaves the body empty, so the recycling, safe mode and log settings passed in
        /// have no effect. The real DOTween.Init sets DOTween up with them.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Vector(null, () => getter(), v => setter(v), endValue, duration);
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Float(null, () => startValue, v => setter(v), endValue, duration);
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Float(null, () => getter().a, a =>
            {
                Color c = getter();
                c.a = a;
                setter(c);
            }, endValue, duration);
        }

        internal static Tweener Float(Object target, System.Func<float> get, System.Action<float> set, float endValue, float duration)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            float from = 0f;
            float to = 0f;
            t.startup = () =>
            {
                from = get();
                to = t.relative ? from + endValue : endValue;
            };
            t.apply = e => set(from + (to - from) * e);
            return t;
        }

        internal static Tweener Vector(Object target, System.Func<Vector3> get, System.Action<Vector3> set, Vector3 endValue, float duration)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            Vector3 from = Vector3.zero;
            Vector3 to = Vector3.zero;
            t.startup = () =>
            {
                from = get();
                to = t.relative ? from + endValue : endValue;
            };
            t.apply = e => set(from + (to - from) * e);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Float(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Float(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Float(target, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // Each Euler component is lerped on its own from eulerAngles, which reads back between
            // 0 and 360, so a turn from 350 to 10 degrees goes back through 180 in this stub. The
            // real DORotate, in its default fast mode, takes the shorter way.
            return DOTween.Vector(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Float(target, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
        }
    }

    /// <summary>The shortcuts for UI: rect transforms, graphics and canvas groups.</summary>
    public static class ShortcutExtensions46
    {
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Vector(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Float(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Vector(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);
        }

        /// <summary>Shakes the anchored position about where it was, vibrato times a second, and ends there.</summary>
        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, float strength = 100f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Tweener t = new Tweener { target = target, duration = duration, ease = Ease.Linear };
            Vector2 origin = Vector2.zero;
            Vector2 offset = Vector2.zero;
            int steps = System.Math.Max(1, (int)(vibrato * duration));
            int step = -1;
            float angle = Random.Range(0f, 360f);
            t.startup = () => origin = target.anchoredPosition;
            t.apply = e =>
            {
                int s = (int)(e * steps);
                if (s >= steps)
                {
                    target.anchoredPosition = origin;
                    return;
                }
                if (s != step)
                {
                    step = s;
                    angle += 180f + Random.Range(-randomness, randomness);
                    float size = fadeOut ? strength * (1f - e) : strength;
                    offset = new Vector2(System.MathF.Cos(angle * Mathf.Deg2Rad), System.MathF.Sin(angle * Mathf.Deg2Rad)) * size;
                    if (snapping)
                    {
                        offset = new Vector2(System.MathF.Round(offset.x), System.MathF.Round(offset.y));
                    }
                }
                target.anchoredPosition = origin + offset;
            };
            return t;
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Float(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }
    }
}

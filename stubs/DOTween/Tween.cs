// Stand-in for DOTween (DG.Tweening): a small working tween engine. Tweens run in scaled time, advanced each
// frame after the coroutines by an updater object of their own; sequences, loops, eases, delays and callbacks.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        OutQuad,
        OutQuart,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    /// <summary>A tween or a sequence: its delay, then its loops, each one cycle of duration seconds.</summary>
    public abstract class Tween
    {
        internal Object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool relative;
        internal TweenCallback onComplete;
        internal bool nested;
        internal bool killed;
        internal bool completed;
        private bool started;
        private int lastLoop;
        private float elapsed;

        internal Tween()
        {
            TweenUpdater.Add(this);
        }

        /// <summary>The time the tween takes in a sequence: the delay and every loop (one for an endless one).</summary>
        internal float FullLength
        {
            get { return delay + duration * System.Math.Max(loops, 1); }
        }

        public float Duration()
        {
            return loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        internal void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            Goto(elapsed);
        }

        /// <summary>Shows the tween as it is at this time from its start, delay included; a destroyed target kills it quietly.</summary>
        internal void Goto(float time)
        {
            if (killed || (!ReferenceEquals(target, null) && target == null))
            {
                killed = true;
                return;
            }
            if (!started)
            {
                if (time < delay)
                {
                    return;
                }
                started = true;
                Startup();
            }
            float t = System.Math.Max(0f, time - delay);
            int loop;
            bool done;
            if (duration <= 0f)
            {
                loop = System.Math.Max(loops, 1) - 1;
                done = true;
            }
            else
            {
                loop = (int)(t / duration);
                done = loops >= 0 && loop >= loops;
                if (done)
                {
                    loop = loops - 1;
                }
            }
            if (loop < lastLoop)
            {
                lastLoop = loop;
            }
            while (lastLoop < loop)
            {
                Render(Backward(lastLoop) ? 0f : duration);
                lastLoop++;
                if (loopType == LoopType.Restart)
                {
                    Render(0f);
                    Rewound();
                }
            }
            float position = done ? duration : System.Math.Min(t - loop * duration, duration);
            Render(Backward(loop) ? duration - position : position);
            if (done && !completed)
            {
                completed = true;
                if (onComplete != null)
                {
                    onComplete();
                }
            }
            else if (!done)
            {
                completed = false;
            }
        }

        private bool Backward(int loop)
        {
            return loopType == LoopType.Yoyo && loop % 2 == 1;
        }

        internal virtual void Startup()
        {
        }

        /// <summary>Shows one cycle at this position, from 0 to duration.</summary>
        internal abstract void Render(float position);

        internal virtual void Rewound()
        {
        }
    }

    /// <summary>A tween of one value from its value at the start (after the delay) to the end value, or by it when relative.</summary>
    public sealed class Tweener : Tween
    {
        internal System.Action startup;
        internal System.Action<float> apply;

        internal override void Startup()
        {
            startup();
        }

        internal override void Render(float position)
        {
            apply(duration > 0f ? Evaluate(ease, position / duration) : 1f);
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - System.MathF.Cos(t * System.MathF.PI * 0.5f);
                case Ease.OutSine:
                    return System.MathF.Sin(t * System.MathF.PI * 0.5f);
                case Ease.OutQuart:
                    return 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
                case Ease.OutBack:
                    float u = t - 1f;
                    return 1f + u * u * (2.70158f * u + 1.70158f);
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }

    /// <summary>Tweens and callbacks placed on one timeline.</summary>
    public sealed class Sequence : Tween
    {
        private struct Item
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
        }

        private readonly List<Item> items = new List<Item>();
        private float lastStart;
        private float lastPosition = -1f;

        public Sequence Append(Tween t)
        {
            return Add(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Add(lastStart, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            return Add(atPosition, t);
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { start = duration, callback = callback });
            return this;
        }

        private Sequence Add(float start, Tween t)
        {
            t.nested = true;
            items.Add(new Item { start = start, tween = t });
            lastStart = start;
            duration = System.Math.Max(duration, start + t.FullLength);
            return this;
        }

        /// <summary>Moves the tweens the play head passes or stands on; callbacks fire when it passes them going forward.</summary>
        internal override void Render(float position)
        {
            // The sequence's own ease is not used here, so its play head moves linearly through
            // the timeline, whereas DOTween applies a sequence's SetEase to its whole timeline.
            float from = lastPosition;
            lastPosition = position;
            bool forward = position >= from;
            float low = System.Math.Min(from, position);
            float high = System.Math.Max(from, position);
            for (int n = 0; n < items.Count; n++)
            {
                Item item = items[forward ? n : items.Count - 1 - n];
                if (item.tween == null)
                {
                    if (forward && item.start > from && item.start <= position)
                    {
                        item.callback();
                    }
                }
                else if (item.start <= high && item.start + item.tween.FullLength >= low)
                {
                    item.tween.Goto(System.Math.Clamp(position - item.start, 0f, item.tween.FullLength));
                }
            }
        }

        internal override void Rewound()
        {
            lastPosition = -1f;
        }
    }

    /// <summary>Advances the running tweens in LateUpdate; made on demand, so a fresh world gets a fresh one.</summary>
    internal sealed class TweenUpdater : MonoBehaviour
    {
        private static TweenUpdater current;
        [System.NonSerialized]
        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (current == null)
            {
                current = new GameObject("[DOTween]").AddComponent<TweenUpdater>();
            }
            current.tweens.Add(tween);
        }

        /// <summary>
        /// In this stub tweens advance in LateUpdate, after every Update of the frame, whereas
        /// DOTween by default updates its tweens in Update.
        /// </summary>
        private void LateUpdate()
        {
            float deltaTime = Time.deltaTime;
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                if (!tweens[i].nested)
                {
                    tweens[i].Advance(deltaTime);
                }
            }
            tweens.RemoveAll(t => t.nested || t.killed || t.completed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>A number of loops, or -1 for loops without end.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : System.Math.Max(loops, 1);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        /// <summary>Ties the tween to a game object: it is killed when that object is destroyed.</summary>
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween
        {
            t.target = gameObject;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}

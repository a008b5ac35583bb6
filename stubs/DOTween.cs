// A small working replacement for the DOTween tween library (DG.Tweening), with the members the
// game calls: tweens move their value linearly over the engine's frames, a Sequence runs its parts
// in order, OnComplete runs at the end, and a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal TweenCallback onComplete;
        internal bool killed;

        /// <summary>Advances by dt; returns the time left over once the tween has ended, or -1 while it runs.</summary>
        internal abstract float Advance(float dt);

        internal void Complete()
        {
            if (onComplete != null) Engine.Guard(() => onComplete());
        }
    }

    public class Tweener : Tween
    {
        private readonly Object _target;
        private readonly float _duration;
        private readonly Action _capture;
        private readonly Action<float> _apply;
        private float _elapsed;
        private bool _started;
        private readonly bool _free;

        internal Tweener(Object target, float duration, Action capture, Action<float> apply)
        {
            _target = target; _duration = duration; _capture = capture; _apply = apply;
            _free = ReferenceEquals(target, null);
        }

        internal override float Advance(float dt)
        {
            if (!_free && _target == null) { killed = true; return -1; }
            if (!_started) { _started = true; _capture(); }
            _elapsed += dt;
            _apply(_duration <= 0 ? 1 : Mathf.Clamp01(_elapsed / _duration));
            return _elapsed >= _duration ? _elapsed - _duration : -1;
        }
    }

    public class Sequence : Tween
    {
        private readonly Queue<Tween> _parts = new Queue<Tween>();

        public Sequence Append(Tween tween)
        {
            DOTween.Running.Remove(tween);
            _parts.Enqueue(tween);
            return this;
        }

        public Sequence AppendInterval(float interval) => Append(new Tweener(null, interval, () => { }, _ => { }));

        public Sequence AppendCallback(TweenCallback callback) =>
            Append(new Tweener(null, 0, () => { }, _ => { }) { onComplete = callback });

        internal override float Advance(float dt)
        {
            while (_parts.Count > 0)
            {
                var part = _parts.Peek();
                float left = part.Advance(dt);
                if (part.killed) { killed = true; return -1; }
                if (left < 0) return -1;
                _parts.Dequeue();
                part.Complete();
                dt = left;
            }
            return dt;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Running = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T tween) where T : Tween
        {
            Running.Add(tween);
            return tween;
        }

        internal static Tweener To(Object target, float duration, Action capture, Action<float> apply) =>
            Add(new Tweener(target, duration, capture, apply));

        internal static void Update(float dt)
        {
            foreach (var tween in Running.ToList())
            {
                if (!Running.Contains(tween)) continue;
                float left = tween.Advance(dt);
                if (!tween.killed && left < 0) continue;
                Running.Remove(tween);
                if (!tween.killed) tween.Complete();
            }
        }

        internal static void KillAll() => Running.Clear();
    }

    public static class TweenExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            Vector3 start = default;
            return DOTween.To(t, duration, () => start = t.localScale, p => t.localScale = Vector3.Lerp(start, end, p));
        }

        public static Tweener DOScale(this Transform t, float end, float duration) => t.DOScale(new Vector3(end, end, end), duration);

        public static Tweener DOLocalMoveX(this Transform t, float end, float duration)
        {
            float start = 0;
            return DOTween.To(t, duration, () => start = t.localPosition.x, p =>
            {
                var pos = t.localPosition;
                pos.x = Mathf.Lerp(start, end, p);
                t.localPosition = pos;
            });
        }

        public static Tweener DOFade(this CanvasGroup g, float end, float duration)
        {
            float start = 0;
            return DOTween.To(g, duration, () => start = g.alpha, p => g.alpha = Mathf.Lerp(start, end, p));
        }

        public static Tweener DOFade(this Graphic g, float end, float duration) =>
            g.DOColor(new Color(g.color.r, g.color.g, g.color.b, end), duration);

        public static Tweener DOColor(this Graphic g, Color end, float duration)
        {
            Color start = default;
            return DOTween.To(g, duration, () => start = g.color, p => g.color = Color.Lerp(start, end, p));
        }

        public static Tweener DOFade(this SpriteRenderer r, float end, float duration)
        {
            Color start = default;
            return DOTween.To(r, duration, () => start = r.color, p => r.color = Color.Lerp(start, new Color(start.r, start.g, start.b, end), p));
        }

        public static Tweener DOFade(this Outline o, float end, float duration)
        {
            Color start = default;
            return DOTween.To(o, duration, () => start = o.effectColor, p => o.effectColor = Color.Lerp(start, new Color(start.r, start.g, start.b, end), p));
        }

        public static Tweener DOValue(this Slider s, float end, float duration)
        {
            float start = 0;
            return DOTween.To(s, duration, () => start = s.value, p => s.value = Mathf.Lerp(start, end, p));
        }
    }
}

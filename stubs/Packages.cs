// Stands in for three packages the scripts use: TextMeshPro's 3D text, Cinemachine's virtual camera and
// DOTween's tweens and sequences.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }
}

namespace Cinemachine
{
    /// <summary>
    /// The live camera is the one with the highest priority.
    /// </summary>
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority { get; set; } = 10;
    }
}

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
    }

    public abstract class Tween
    {
        private float _elapsed;
        private bool _begun;
        internal float duration;
        internal Ease ease;

        internal abstract void Begin();
        internal abstract void Apply(float t);

        /// <summary>
        /// Moves the tween on by that much time and returns what is left over once it has finished,
        /// or a negative number while it runs.
        /// </summary>
        internal virtual float Advance(float deltaTime)
        {
            if (!_begun)
            {
                _begun = true;
                Begin();
            }
            _elapsed += deltaTime;
            float t = duration <= 0 ? 1 : Math.Min(_elapsed / duration, 1);
            Apply(ease == Ease.OutQuad ? t * (2 - t) : t);
            return _elapsed >= duration ? _elapsed - duration : -1;
        }
    }

    /// <summary>
    /// Reads its start value when it begins, then sets the eased value each frame.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly Func<Action<float>> _begin;
        private Action<float> _apply;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            _begin = begin;
            DOTween.active.Add(this);
        }

        internal override void Begin() => _apply = _begin();
        internal override void Apply(float t) => _apply(t);
    }

    /// <summary>
    /// Plays its tweens one after the other.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> _tweens = new();
        private int _current;

        internal Sequence() => DOTween.active.Add(this);

        public Sequence Append(Tween tween)
        {
            DOTween.active.Remove(tween);
            _tweens.Add(tween);
            return this;
        }

        internal override void Begin()
        {
        }

        internal override void Apply(float t)
        {
        }

        internal override float Advance(float deltaTime)
        {
            for (; _current < _tweens.Count; _current++)
            {
                deltaTime = _tweens[_current].Advance(deltaTime);
                if (deltaTime < 0)
                    return -1;
            }
            return deltaTime;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new();

        public static Sequence Sequence() => new();

        internal static void Step(float deltaTime)
        {
            foreach (var tween in active.ToList().Where(t => t.Advance(deltaTime) >= 0))
                active.Remove(tween);
        }

        internal static void Reset() => active.Clear();
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        /// <summary>
        /// Tweens play as soon as they are made; Play keeps them playing.
        /// </summary>
        public static T Play<T>(this T tween) where T : Tween => tween;

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                Vector3 from = target.position;
                return t => target.position = from + (endValue - from) * t;
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                float from = target.position.y;
                return t => target.position = new Vector3(target.position.x, from + (endValue - from) * t, target.position.z);
            });
        }
    }
}

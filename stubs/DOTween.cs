// Replacement for DOTween (DG.Tweening), with only the members the game's scripts call: each tween moves
// its value from where it stands to the target over its duration, a frame at a time from the engine's
// own frame loop, then calls its OnComplete once. A zero duration ends at once.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        TweenCallback onComplete;

        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            if (duration <= 0f)
                apply(1f);
            TweenRunner.Add(this);
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Moves the value on by one frame; true once it has reached the target.</summary>
        internal bool Step(float deltaTime)
        {
            elapsed += deltaTime;
            float t = duration <= 0f ? 1f : Mathf.Clamp(elapsed / duration, 0f, 1f);
            apply(t);
            if (t < 1f)
                return false;
            if (onComplete != null)
                onComplete();
            return true;
        }
    }

    /// <summary>The scene object that steps every running tween once a frame.</summary>
    class TweenRunner : MonoBehaviour
    {
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            TweenRunner runner = FindObjectOfType<TweenRunner>() ?? new GameObject("[DOTween]").AddComponent<TweenRunner>();
            runner.tweens.Add(tween);
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
                if (tween.Step(Time.deltaTime))
                    tweens.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            float from = target.color.a;
            return new Tween(duration, t =>
            {
                Color c = target.color;
                c.a = from + (endValue - from) * t;
                target.color = c;
            });
        }

        public static Tween DOIntensity(this Light target, float endValue, float duration)
        {
            float from = target.intensity;
            return new Tween(duration, t => target.intensity = from + (endValue - from) * t);
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return new Tween(duration, t => target.position = from + (endValue - from) * t);
        }

        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = target.rotation, to = Quaternion.Euler(endValue);
            return new Tween(duration, t => target.rotation = Quaternion.Lerp(from, to, t));
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.localPosition.x;
            return new Tween(duration, t => target.localPosition.x = from + (endValue - from) * t);
        }
    }
}

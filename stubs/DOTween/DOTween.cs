// Stand-in for DOTween: only what the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform target;
        internal Quaternion startRotation;
        internal Quaternion endRotation;
        internal float duration;
        internal float elapsed;
        internal TweenCallback onComplete;

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Turns the transform from its current rotation to Quaternion.Euler(endValue) over
        /// duration seconds of game time.
        /// </summary>
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Tween tween = new Tween();
            tween.target = target;
            tween.startRotation = target.rotation;
            tween.endRotation = Quaternion.Euler(endValue);
            tween.duration = duration;
            TweenRunner.Get().tweens.Add(tween);
            return tween;
        }
    }

    /// <summary>
    /// Hidden object that advances the running tweens each frame.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        internal List<Tween> tweens = new List<Tween>();

        internal static TweenRunner Get()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            return instance;
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.target == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += Time.deltaTime;
                if (tween.elapsed < tween.duration)
                {
                    // The turn runs at a steady rate by linear Slerp. DOTween's default ease is
                    // OutQuad, so a real turn starts fast and slows before the end.
                    tween.target.rotation = Quaternion.Slerp(tween.startRotation, tween.endRotation, tween.elapsed / tween.duration);
                }
                else
                {
                    tween.target.rotation = tween.endRotation;
                    tweens.Remove(tween);
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
            }
        }
    }
}

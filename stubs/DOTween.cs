// Stand-in for DOTween (DG.Tweening): not this project's code. A small working replacement: a
// tween moves a transform's scale, local position or angles from where it is to the end, linearly,
// as the engine stand-in runs frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear
    }

    public enum LoopType
    {
        Yoyo
    }

    public class Tweener
    {
        private static readonly List<Tweener> alive = new List<Tweener>();
        private readonly Vector3 from, to;
        private readonly float duration;
        private readonly Action<Vector3> apply;
        private float elapsed;
        private int loops = 1;
        private bool autoKill = true, playing = true, complete;
        private TweenCallback onComplete;

        internal Tweener(Vector3 from, Vector3 to, float duration, Action<Vector3> apply)
        {
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.apply = apply;
            alive.Add(this);
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (var tween in alive.ToArray())
            {
                if (tween.playing && !tween.complete)
                    tween.Advance(deltaTime);
            }
        }

        // Yoyo loops run to the end and back in turn; a finite tween ends where its last loop ends.
        private void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            if (loops >= 0 && elapsed >= duration * loops)
            {
                apply(loops % 2 == 1 ? to : from);
                complete = true;
                onComplete?.Invoke();
                if (autoKill)
                    Kill();
                return;
            }
            int loop = (int)(elapsed / duration);
            float t = elapsed / duration - loop;
            if (loop % 2 == 1)
                t = 1 - t;
            apply(new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t));
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener SetAutoKill(bool autoKillOnCompletion)
        {
            autoKill = autoKillOnCompletion;
            return this;
        }

        /// <summary>
        /// Linear is the only ease here, and every tween moves that way.
        /// </summary>
        public Tweener SetEase(Ease ease)
        {
            return this;
        }

        /// <summary>
        /// -1 loops forever.
        /// </summary>
        public Tweener SetLoops(int count, LoopType loopType)
        {
            loops = count;
            return this;
        }

        public void Pause()
        {
            playing = false;
        }

        public void Play()
        {
            playing = true;
        }

        public void Kill()
        {
            alive.Remove(this);
        }

        public void Restart()
        {
            elapsed = 0;
            complete = false;
            playing = true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target.localScale, endValue, duration, v => target.localScale = v);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target.localPosition, endValue, duration, v => target.localPosition = v);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target.eulerAngles, endValue, duration, v => target.eulerAngles = v);
        }
    }
}

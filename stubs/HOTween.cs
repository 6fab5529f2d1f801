// Stand-in for HOTween (Holoville.HOTween): a tween moves public fields or properties of its target to the given
// values over real (unscaled) frame time, advanced each frame by a hidden behaviour as HOTween's own does in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType { EaseOutQuart, Linear, EaseOutSine, EaseInOutSine, EaseOutExpo }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType easeType;
        internal float timeScale = 1;
        internal Action onComplete;

        public TweenParms Prop(string propName, object endValue) { props.Add(new KeyValuePair<string, object>(propName, endValue)); return this; }

        public TweenParms Ease(EaseType ease) { easeType = ease; return this; }

        public TweenParms TimeScale(float scale) { timeScale = scale; return this; }

        public TweenParms OnComplete(Action function) { onComplete = function; return this; }
    }

    public class Tweener
    {
        readonly object target;
        readonly float duration;
        readonly TweenParms parms;
        readonly object[] from;
        float elapsed;
        internal bool killed;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            from = parms.props.Select(p => Member(p.Key, null)).ToArray();
        }

        public void Kill() => killed = true;

        // Reads the field or property, or writes it when a value is given.
        object Member(string name, object value)
        {
            var field = target.GetType().GetField(name);
            var property = target.GetType().GetProperty(name);
            if (value == null) return field != null ? field.GetValue(target) : property.GetValue(target);
            if (field != null) field.SetValue(target, value);
            else property.SetValue(target, value);
            return value;
        }

        internal void Step(float deltaTime)
        {
            elapsed += deltaTime * parms.timeScale;
            float t = duration > 0 ? Math.Min(elapsed / duration, 1) : 1;
            float e = Eased(t);
            for (int i = 0; i < from.Length; i++)
            {
                object end = parms.props[i].Value;
                // Only Vector3 and float members are interpolated here, and other types fail the
                // cast, whereas HOTween tweens more types, such as Color or int, through its
                // plugins.
                Member(parms.props[i].Key, from[i] is Vector3 v ? v + ((Vector3)end - v) * e : (float)from[i] + (Convert.ToSingle(end) - (float)from[i]) * e);
            }
            if (t < 1) return;
            killed = true;
            parms.onComplete?.Invoke();
        }

        float Eased(float t)
        {
            switch (parms.easeType)
            {
                case EaseType.Linear: return t;
                case EaseType.EaseOutSine: return (float)Math.Sin(t * Math.PI / 2);
                case EaseType.EaseInOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2;
                case EaseType.EaseOutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                default: return 1 - (float)Math.Pow(1 - t, 4);
            }
        }
    }

    public static class HOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static GameObject runner;

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            if (runner == null) (runner = new GameObject("HOTween")).AddComponent<Runner>();
            var tweener = new Tweener(target, duration, parms);
            tweens.Add(tweener);
            return tweener;
        }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tweener tweener in tweens.ToList().Where(t => !t.killed)) tweener.Step(Time.unscaledDeltaTime);
                tweens.RemoveAll(t => t.killed);
            }
        }
    }
}

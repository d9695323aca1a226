// Stand-in for DOTween (DG.Tweening) and HOTween (Holoville.HOTween): one small tween core for both.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Moves a field or property of target (none for a plain delay) from its value now to `to`.
    public class Tween
    {
        public static List<Tween> all = new List<Tween>();
        static TweenRunner runner;
        public object target, from, to;
        public FieldInfo field;
        public PropertyInfo prop;
        public float duration, elapsed;
        public Func<float, float> ease = t => t * (2 - t);
        public int loops = 1;
        public bool yoyo, ignoreTimeScale;
        public Action onComplete;

        static Tween()
        {
            Host.OnReset += () => all.Clear();
        }

        public Tween(object target, string name, object to, float duration)
        {
            const BindingFlags F = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            this.target = target;
            this.to = to;
            this.duration = duration;
            // Unlike DOTween, where two tweens of one member both keep running, this stub cancels
            // the older tween once the member is found.
            if (name != null)
            {
                field = target.GetType().GetField(name, F);
                prop = field != null ? null : target.GetType().GetProperty(name, F) ?? throw new MissingMemberException(target.GetType().Name, name);
                from = field != null ? field.GetValue(target) : prop.GetValue(target);
                // A new tween of a member takes over from one still running on it.
                all.RemoveAll(t => t.target == target && t.field == field && t.prop == prop);
            }
            if (runner == null)
            {
                GameObject go = new GameObject("[Tweens]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            all.Add(this);
        }

        public Tween SetUpdate(bool ignoreTimeScale)
        {
            this.ignoreTimeScale = ignoreTimeScale;
            return this;
        }

        // Advances by dt and sets the member; true once the last loop is over.
        public bool Step(float dt)
        {
            elapsed += dt;
            bool done = duration <= 0 || (loops >= 0 && elapsed >= duration * loops);
            float c = elapsed / duration, p = yoyo && loops % 2 == 0 ? 0 : 1;
            int n = (int)c;
            if (!done)
                p = yoyo && n % 2 == 1 ? n + 1 - c : c - n;
            object v = Lerp(ease(p));
            if (field != null)
                field.SetValue(target, v);
            else if (prop != null)
                prop.SetValue(target, v);
            return done;
        }

        object Lerp(float e)
        {
            if (from is Vector2 u)
                return u + ((Vector2)to - u) * e;
            if (from is Vector3 v)
                return v + ((Vector3)to - v) * e;
            if (from is Color c)
                return new Color(c.r + (((Color)to).r - c.r) * e, c.g + (((Color)to).g - c.g) * e, c.b + (((Color)to).b - c.b) * e, c.a + (((Color)to).a - c.a) * e);
            float a = Convert.ToSingle(from);
            return a + (Convert.ToSingle(to) - a) * e;
        }
    }

    public class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            foreach (Tween t in Tween.all.ToArray())
            {
                if (!Tween.all.Contains(t))
                    continue;
                if (t.target is UnityEngine.Object o && o == null)
                    Tween.all.Remove(t);
                else if (t.Step(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    Tween.all.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback) =>
            new Tween(null, null, null, delay) { ignoreTimeScale = true, onComplete = callback.Invoke };
    }

    public static class ShortcutExtensions
    {
        public static Tween DOAnchorPos(this RectTransform target, Vector2 to, float duration) =>
            new Tween(target, "anchoredPosition", to, duration);

        public static Tween DOScale(this Transform target, Vector3 to, float duration) =>
            new Tween(target, "localScale", to, duration);
    }
}

namespace Holoville.HOTween
{
    using DG.Tweening;

    public enum EaseType { Linear, EaseOutExpo }
    public enum UpdateType { Update }
    public enum LoopType { Restart, Yoyo }

    public class TweenParms
    {
        public Dictionary<string, object> props = new Dictionary<string, object>();
        /// <summary>
        /// HOTween's default ease is EaseOutExpo. This stub defaults to out-quad, t·(2−t), which
        /// gives 0.75 at half time where EaseOutExpo gives about 0.97.
        /// </summary>
        public Func<float, float> ease = t => t * (2 - t);
        public int loops = 1;
        public bool yoyo;
        public Action onComplete;

        public TweenParms Prop(string name, object value)
        {
            props[name] = value;
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType == EaseType.Linear ? t => t : t => t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
            return this;
        }

        public TweenParms UpdateType(UpdateType updateType) => this;

        public TweenParms Loops(int count, LoopType loopType)
        {
            loops = count;
            yoyo = loopType == LoopType.Yoyo;
            return this;
        }

        public TweenParms OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class HOTween
    {
        // One tween per Prop; only the last gets OnComplete, so it fires once.
        public static void To(object target, float duration, TweenParms parms)
        {
            Tween last = null;
            foreach (KeyValuePair<string, object> p in parms.props)
                last = new Tween(target, p.Key, p.Value, duration) { ease = parms.ease, loops = parms.loops, yoyo = parms.yoyo };
            if (last != null)
                last.onComplete = parms.onComplete;
        }

        public static void Kill(object target) => Tween.all.RemoveAll(t => t.target == target);
    }
}

// Stand-in for the HOTween plug-in (Holoville.HOTween): tweens a named field or property of a
// target (float, Vector2, Vector3, Color, Quaternion) from its value when the tween starts to the
// given one, with delay, ease, loops and callbacks. The engine stand-in advances the tweens each
// frame in scaled time; a tween whose target has been destroyed ends without completing.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween
{
    /// <summary>
    /// Only four ease types exist in this stub, while HOTween's EaseType also has sine, cubic,
    /// elastic, bounce and other curves. Its LoopType also has Incremental.
    /// </summary>
    public enum EaseType { Linear, EaseInQuad, EaseOutQuad, EaseInOutQuad }
    public enum LoopType { Restart, Yoyo }

    public class TweenParms
    {
        internal readonly List<(string name, object to)> props = new List<(string, object)>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenDelegate.TweenCallback onUpdate, onComplete;

        public TweenParms Prop(string p_propName, object p_endVal) { props.Add((p_propName, p_endVal)); return this; }
        public TweenParms Ease(EaseType p_easeType) { ease = p_easeType; return this; }
        public TweenParms Delay(float p_delay) { delay = p_delay; return this; }
        public TweenParms Loops(int p_loops) => Loops(p_loops, LoopType.Restart);
        public TweenParms Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return this; }
        public TweenParms OnUpdate(TweenDelegate.TweenCallback p_function) { onUpdate = p_function; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = p_function; return this; }
    }

    public class Tweener
    {
        internal object target;
        internal float duration, elapsed;
        internal TweenParms parms;
        internal object[] from;
        internal bool isComplete;
    }

    public static class HOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        static HOTween() { Engine.tweenUpdate += Update; }

        public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
        {
            var t = new Tweener { target = p_target, duration = p_duration, parms = p_parms };
            tweens.Add(t);
            return t;
        }

        public static int Kill(object p_target)
        {
            int n = 0;
            foreach (Tweener t in tweens) if (ReferenceEquals(t.target, p_target) && !t.isComplete) { t.isComplete = true; n++; }
            tweens.RemoveAll(t => t.isComplete);
            return n;
        }

        internal static void Clear() => tweens.Clear();

        static void Update(float dt)
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.isComplete) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.isComplete = true; continue; }
                TweenParms p = t.parms;
                t.elapsed += dt;
                float local = t.elapsed - p.delay;
                if (local < 0) continue;
                try
                {
                    if (t.from == null) t.from = p.props.ConvertAll(pr => Member(t.target, pr.name, null)).ToArray();
                    bool done = p.loops >= 0 && local >= t.duration * Math.Max(1, p.loops);
                    float frac;
                    int loop;
                    if (done || t.duration <= 0) { loop = Math.Max(1, p.loops) - 1; frac = 1; done = true; }
                    else { loop = (int)(local / t.duration); frac = local / t.duration - loop; }
                    if (p.loopType == LoopType.Yoyo && loop % 2 == 1) frac = 1 - frac;
                    float e = Ease(p.ease, frac);
                    for (int i = 0; i < p.props.Count; i++) Member(t.target, p.props[i].name, Lerp(t.from[i], p.props[i].to, e));
                    p.onUpdate?.Invoke();
                    if (done) { t.isComplete = true; p.onComplete?.Invoke(); }
                }
                catch (Exception ex) { t.isComplete = true; Engine.Exception(ex); }
            }
            tweens.RemoveAll(t => t.isComplete);
        }

        static float Ease(EaseType ease, float t) => ease switch
        {
            EaseType.Linear => t,
            EaseType.EaseInQuad => t * t,
            EaseType.EaseInOutQuad => t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t),
            _ => t * (2 - t),
        };

        /// <summary>
        /// Any type other than these five keeps its start value and jumps to the end value only
        /// when t reaches 1 in this stub. HOTween interpolates more types, such as int, through its
        /// plug-ins.
        /// </summary>
        static object Lerp(object a, object b, float t) => a switch
        {
            float f => f + (Convert.ToSingle(b) - f) * t,
            Vector2 v => v + ((Vector2)b - v) * t,
            Vector3 v => v + ((Vector3)b - v) * t,
            Color c => new Color(c.r + (((Color)b).r - c.r) * t, c.g + (((Color)b).g - c.g) * t, c.b + (((Color)b).b - c.b) * t, c.a + (((Color)b).a - c.a) * t),
            Quaternion q => Quaternion.Lerp(q, (Quaternion)b, t),
            _ => t < 1 ? a : b,
        };

        /// <summary>Reads the named member, or writes it when a value is given.</summary>
        static object Member(object target, string name, object value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            Type type = target.GetType();
            if (type.GetProperty(name, flags) is PropertyInfo prop)
            {
                if (value == null) return prop.GetValue(target);
                prop.SetValue(target, value);
                return null;
            }
            FieldInfo field = type.GetField(name, flags) ?? throw new MissingMemberException(type.Name, name);
            if (value == null) return field.GetValue(target);
            field.SetValue(target, value);
            return null;
        }
    }
}

// Stand-in for the Unity engine's player loop and clock: the host advances time with
// PlayerLoop.Advance; each frame runs Start once, then Update, due Invoke/InvokeRepeating
// calls and coroutines, then LateUpdate, on live components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        /// <summary>
        /// In Unity, unscaledTime ignores Time.timeScale and can differ from time; this stub has no
        /// time scale, so the two always match.
        /// </summary>
        public static float unscaledTime => time;
        public static int frameCount { get; internal set; }
    }

    /// <summary>A running coroutine: each yielded value waits one frame; a yielded
    /// IEnumerator runs first, to its end.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
    }

    public static class PlayerLoop
    {
        private sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        private static readonly List<Behaviour> Behaviours = new List<Behaviour>();
        private static readonly HashSet<Behaviour> Started = new HashSet<Behaviour>();
        private static readonly List<InvokeEntry> Invokes = new List<InvokeEntry>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> MethodCache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Exceptions thrown by engine messages are logged, as Unity logs them, and the
        /// frame goes on.</summary>
        public static Action<Exception> OnException = ex => Debug.LogError(ex.ToString());

        internal static void Register(Behaviour b) => Behaviours.Add(b);

        private static MethodInfo Find(Type type, string method)
        {
            if (MethodCache.TryGetValue((type, method), out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            MethodCache[(type, method)] = found;
            return found;
        }

        internal static object Send(Object target, string method)
        {
            var m = Find(target.GetType(), method);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, null);
            }
            catch (TargetInvocationException ex)
            {
                OnException(ex.InnerException ?? ex);
                return null;
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat) =>
            Invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + Math.Max(0f, delay), repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            Invokes.RemoveAll(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            try
            {
                while (!co.done && co.stack.Count > 0)
                {
                    var top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        continue;
                    }

                    // Any other yielded value, WaitForSeconds included, resumes the coroutine on
                    // the next frame, whereas Unity holds a WaitForSeconds for the requested
                    // seconds.
                    if (top.Current is IEnumerator nested)
                    {
                        co.stack.Push(nested);
                        continue;
                    }

                    return;
                }
            }
            catch (Exception ex)
            {
                OnException(ex);
            }

            co.done = true;
        }

        /// <summary>Forgets every registered component and pending call, and restarts the clock.</summary>
        public static void Reset()
        {
            Behaviours.Clear();
            Started.Clear();
            Invokes.Clear();
            Coroutines.Clear();
            Time.time = 0f;
            Time.frameCount = 0;
        }

        /// <summary>Runs frames until <paramref name="seconds"/> have passed, each at most
        /// <paramref name="step"/> long.</summary>
        public static void Advance(float seconds, float step = 0.1f)
        {
            if (seconds <= 0f)
            {
                Frame(0f);
                return;
            }

            float left = seconds;
            while (left > 1e-5f)
            {
                float dt = Math.Min(step, left);
                Frame(dt);
                left -= dt;
            }
        }

        /// <summary>One frame of <paramref name="dt"/> seconds.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            Behaviours.RemoveAll(b => b.destroyed);
            var live = Behaviours.Where(b => b.isActiveAndEnabled).ToList();
            foreach (var b in live)
                if (!b.destroyed && Started.Add(b)) Send(b, "Start");
            foreach (var b in live)
                if (b.isActiveAndEnabled) Send(b, "Update");
            foreach (var entry in Invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (entry.target.destroyed)
                {
                    Invokes.Remove(entry);
                    continue;
                }

                if (entry.repeat > 0f) entry.due += entry.repeat;
                else Invokes.Remove(entry);
                if (entry.target.gameObject != null && entry.target.gameObject.IsLive) Send(entry.target, entry.method);
            }

            foreach (var co in Coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.IsLive)
                {
                    co.done = true;
                    continue;
                }

                Step(co);
            }

            Coroutines.RemoveAll(c => c.done);
            foreach (var b in live)
                if (b.isActiveAndEnabled) Send(b, "LateUpdate");
        }
    }
}

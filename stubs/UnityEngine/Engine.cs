// Stand-in for the Unity engine's player loop, the stand-in's own class (the engine has no such API):
// it sends Awake, Start, Update and the application messages, runs coroutines and the
// RuntimeInitializeOnLoadMethod hooks, and sets inspector values as a scene load would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static bool _loaded;
        private static int _frame;

        internal static void Add(MonoBehaviour behaviour)
        {
            Behaviours.Add(behaviour);
            if (behaviour.gameObject.activeSelf)
            {
                Awake(behaviour);
            }
        }

        internal static void Remove(Component component)
        {
            if (component is MonoBehaviour behaviour && Behaviours.Remove(behaviour) && behaviour.awoken)
            {
                Send(behaviour, "OnDestroy");
            }
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken && !behaviour.destroyed)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        /// <summary>Runs one frame: the load hooks on the first, then Start, Update and the coroutines.</summary>
        public static void Frame()
        {
            var clock = Stopwatch.StartNew();
            if (!_loaded)
            {
                _loaded = true;
                var hooks = typeof(Engine).Assembly.GetTypes().SelectMany(t => t.GetMethods(Members))
                    .Where(m => m.IsStatic && m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)));
                foreach (var hook in hooks)
                {
                    Invoke(hook, null);
                }
            }
            _frame++;
            foreach (var behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                if (Send(behaviour, "Start") is IEnumerator routine)
                {
                    StartCoroutine(behaviour, routine);
                }
            }
            foreach (var behaviour in Live())
            {
                Send(behaviour, "Update");
            }
            foreach (var coroutine in Coroutines.ToList())
            {
                if (coroutine.frame < _frame && !coroutine.over && !Waiting(coroutine.routine.Current))
                {
                    Step(coroutine);
                }
            }
            Coroutines.RemoveAll(c => c.over);
            // Frames are paced to the target rate, or to 60 a second (a display's refresh) while none is set.
            int rate = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
            Thread.Sleep(Math.Max(0, 1000 / rate - (int)clock.ElapsedMilliseconds));
        }

        /// <summary>Runs frames until the condition holds; false when maxFrames pass first.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                Frame();
            }
            return condition();
        }

        /// <summary>True when no coroutine is running.</summary>
        public static bool Idle => Coroutines.All(c => c.over);

        /// <summary>What the device does when the app goes to the background (true) or comes back (false).</summary>
        public static void SendApplicationPause(bool pause) => Broadcast("OnApplicationPause", pause);

        internal static void Broadcast(string message, params object[] args)
        {
            foreach (var behaviour in Live())
            {
                Send(behaviour, message, args);
            }
        }

        /// <summary>Sets a serialized field as the scene file sets it in the inspector.</summary>
        public static void SetInspectorValue(Object target, string field, object value)
        {
            Hierarchy(target.GetType()).Select(t => t.GetField(field, Members)).First(f => f != null).SetValue(target, value);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            Coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            coroutine.frame = _frame;
            try
            {
                coroutine.done = !coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                coroutine.done = true;
                Debug.LogError(e);
            }
        }

        // A yielded instruction (WWW, WaitUntil, ...) keeps the coroutine waiting while its MoveNext is true.
        private static bool Waiting(object current) => current is IEnumerator instruction && instruction.MoveNext();

        private static List<MonoBehaviour> Live() => Behaviours.Where(b => b.awoken && b.gameObject.activeSelf && !b.destroyed).ToList();

        private static IEnumerable<Type> Hierarchy(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                yield return type;
            }
        }

        private static object Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = Hierarchy(behaviour.GetType()).SelectMany(t => t.GetMethods(Members))
                .FirstOrDefault(m => !m.IsStatic && m.Name == message && m.GetParameters().Length == args.Length);
            return method == null || behaviour.destroyed && message != "OnDestroy" ? null : Invoke(method, behaviour, args);
        }

        private static object Invoke(MethodInfo method, object target, params object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }
    }
}

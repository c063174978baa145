// Stand-in for the Unity engine's own side, for the example and the tests: a scene load puts each
// component on a GameObject with its inspector values, and the player loop runs Start, frames,
// Invoke and coroutines in simulated engine time (a five-second wait costs no real time).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using ChartboostSDK;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 64;

        private static readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        private static readonly List<(MonoBehaviour owner, float due, Action action)> pending = new List<(MonoBehaviour, float, Action)>();

        private static float time;

        // True while an Invoke, a coroutine step or a Start is still to run.
        public static bool Busy
        {
            get { return pending.Count > 0; }
        }

        // Puts the component on a GameObject of its own, sets its serialized fields by name (text is
        // converted to the field's type, as a scene load does), runs Awake at once and Start in the
        // next frame.
        public static MonoBehaviour Load(Type type, params (string field, object value)[] fields)
        {
            var component = (MonoBehaviour)Activator.CreateInstance(type);
            component.gameObject = new GameObject();
            foreach (var (field, value) in fields)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                info.SetValue(component, Convert.ChangeType(value, info.FieldType, CultureInfo.InvariantCulture));
            }
            components.Add(component);
            Call(component, "Awake");
            Schedule(component, 0, () => Call(component, "Start"));
            return component;
        }

        // Advances engine time by one frame and runs what has fallen due, earliest first.
        public static void Frame()
        {
            time += FrameTime;
            while (true)
            {
                int next = -1;
                for (int i = 0; i < pending.Count; i++)
                {
                    if (pending[i].due <= time && (next < 0 || pending[i].due < pending[next].due))
                        next = i;
                }
                if (next < 0)
                    return;
                var (owner, _, action) = pending[next];
                pending.RemoveAt(next);
                if (!owner.gameObject.destroyed)
                    action();
            }
        }

        // Runs frames until that many seconds of engine time have passed, at least one frame.
        public static void Wait(float seconds)
        {
            float end = time + seconds;
            do
            {
                Frame();
            } while (time < end);
        }

        // Starts afresh as a new game run: no objects, nothing pending, the scripts' static fields
        // and the networks' state back to their defaults.
        public static void NewRun()
        {
            foreach (var component in components)
            {
                foreach (var field in component.GetType().GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!field.IsInitOnly && !field.IsLiteral)
                        field.SetValue(null, null);
                }
            }
            components.Clear();
            pending.Clear();
            time = 0;
            Application.targetFrameRate = -1;
            Advertisement.isInitialized = false;
            Chartboost.Clear();
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action action)
        {
            pending.Add((owner, time + Math.Max(delay, FrameTime), action));
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                Schedule(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine));
        }

        internal static void Unload()
        {
            foreach (var component in components)
            {
                if (!component.gameObject.keepOnLoad)
                    Object.Destroy(component.gameObject);
            }
        }

        private static void Call(MonoBehaviour component, string method)
        {
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

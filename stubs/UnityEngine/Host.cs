// Stand-in for Unity: the host loop that runs the scene's scripts frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The scene's objects and the frame loop. One frame is 1/60 s times the time scale: Awake for
    /// every new script, Start, FixedUpdate per 0.02 s, Update, then due Invokes and coroutines, then
    /// pending Destroys. Messages reach only enabled scripts on active objects.
    /// </summary>
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, Action run, float due, bool routine)> timers =
            new List<(MonoBehaviour owner, Action run, float due, bool routine)>();
        static float fixedTime;

        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            foreach (var script in Scripts(true).Where(script => !script.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            foreach (var script in Scripts(false).Where(script => !script.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            for (; fixedTime + 0.02f <= Time.time; fixedTime += 0.02f)
            {
                Scripts(false).ForEach(script => Send(script, "FixedUpdate"));
            }
            Scripts(false).ForEach(script => Send(script, "Update"));
            foreach (var timer in timers.Where(timer => timer.due <= Time.time).OrderBy(timer => timer.due).ToList())
            {
                if (timers.Remove(timer))
                {
                    timer.run();
                }
            }
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            Input.EndFrame();
        }

        // Starts a new play session: no objects, time at zero, nothing held.
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            timers.Clear();
            Time.timeScale = 1f;
            Time.time = Time.deltaTime = fixedTime = 0;
            Input.Reset();
        }

        static List<MonoBehaviour> Scripts(bool disabledToo)
        {
            return objects.Where(go => go.activeSelf).SelectMany(go => go.components).OfType<MonoBehaviour>()
                .Where(script => disabledToo || script.enabled).ToList();
        }

        // Messages are found by name, private ones too.
        internal static void Send(MonoBehaviour script, string message)
        {
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Schedule(MonoBehaviour owner, Action run, float seconds, bool routine)
        {
            timers.Add((owner, run, Time.time + seconds, routine));
        }

        // Runs the coroutine to its next yield and waits as it asks.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float seconds = routine.Current is WaitForSeconds wait ? wait.seconds : 0;
                Schedule(owner, () => Resume(owner, routine), seconds, true);
            }
        }
    }
}

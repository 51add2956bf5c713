// Stand-in for the part of the Unity player that hosts a scene: loading a scene as Unity loads it,
// the frame loop (Start, Update, coroutines, tweens, Time), pressed keys, and what the engine would
// show or play, recorded in Events. The host program (the start, or a test) drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Func<bool>> updaters = new List<Func<bool>>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool loading;
        internal static int frame;

        /// <summary>Sounds played, particles emitted, achievements, and what SDK stand-ins did, in order.</summary>
        public static readonly List<string> Events = new List<string>();
        public static bool HasQuit { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Destroys everything, rewinds time and opens the PlayerPrefs file.</summary>
        public static void Reset(string prefsFile)
        {
            foreach (GameObject go in objects.ToArray())
                go.MarkDestroyed();
            coroutines.Clear();
            updaters.Clear();
            keysDown.Clear();
            Events.Clear();
            SceneManager.Clear();
            HasQuit = false;
            Time.time = 0f;
            frame = 0;
            PlayerPrefs.Open(prefsFile);
        }

        /// <summary>Unloads the objects not kept by DontDestroyOnLoad, builds the new scene with
        /// no message sent, wakes its active objects, then raises sceneLoaded.</summary>
        public static void LoadScene(int buildIndex, Action build)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent is null && !o.persistent).ToArray())
                Object.Destroy(go);
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.Where(o => o.transform.parent is null).ToArray())
            {
                if (go.activeInHierarchy)
                    go.Activate();
            }
            SceneManager.Raise(new Scene { buildIndex = buildIndex });
        }

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            foreach (Component c in components.ToArray())
            {
                if (c.live && !c.started)
                {
                    c.started = true;
                    Messages.Send(c, "Start");
                }
            }
            foreach (Component c in components.ToArray())
            {
                if (c.live && c.started)
                    Messages.Send(c, "Update");
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(co);
                else if (co.frame < frame && (co.wait is not YieldInstruction y || y.Ready) && !Advance(co))
                    coroutines.Remove(co);
            }
            foreach (Func<bool> updater in updaters.ToArray())
            {
                if (!updater())
                    updaters.Remove(updater);
            }
        }

        /// <summary>Runs frames until the given game time has passed or the application quits.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 0.0001f && !HasQuit)
                Frame();
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
            Frame();
            keysDown.Clear();
        }

        internal static bool Advance(Coroutine co)
        {
            try
            {
                if (co.routine.MoveNext())
                {
                    co.wait = co.routine.Current;
                    co.frame = frame;
                    return true;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            co.done = true;
            return false;
        }
    }

    /// <summary>Finds messages by name, private ones and those of base classes too.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static void Send(Component target, string name, object arg = null)
        {
            Type type = target.GetType();
            if (!cache.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t is not null && method is null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                cache[(type, name)] = method;
            }
            if (method is null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class YieldInstruction
    {
        internal virtual bool Ready => true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal object wait;
        internal int frame;
        internal bool done;
        internal override bool Ready => done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        private readonly float until;
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
        internal override bool Ready => Time.time >= until - 0.0001f;
    }

    // Game time and real time run together on this host.
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float seconds) : base(seconds) { }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        internal override bool Ready => predicate();
    }
}

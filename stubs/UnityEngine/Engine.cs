// Stand-in for the Unity engine: the frame loop, scenes, input, time, logging and resources that the
// game's scripts use, written from those scripts. The host (example/, tests/) calls Engine.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int? sceneToLoad;
        static readonly List<Timer> timers = new List<Timer>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static int frame;

        class Timer
        {
            public MonoBehaviour owner;
            public int due, repeat;
            public string method;
            public IEnumerator routine;
        }

        /// <summary>A prefab: an object outside any scene, which doesn't run, isn't found and doesn't collide.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>Plays one frame of 1/60 s.</summary>
        public static void Frame()
        {
            frame++;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList()) Call(b, "Update");
            foreach (Timer t in timers.Where(t => t.due <= frame).ToList())
            {
                if (t.routine != null)
                {
                    timers.Remove(t);
                    Step(t.owner, t.routine);
                }
                else
                {
                    Call(t.owner, t.method);
                    if (t.repeat > 0) t.due += t.repeat;
                    else timers.Remove(t);
                }
            }
            Contacts();
            foreach (GameObject o in doomed.SelectMany(o => o.Tree()).ToList()) objects.Remove(o);
            doomed.Clear();
            timers.RemoveAll(t => !objects.Contains(t.owner.gameObject));
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                objects.Clear();
                timers.Clear();
                SceneManager.active = index;
                SceneManager.BuildOrder[index].build();
            }
            Input.down.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        static int Frames(float seconds) => Math.Max(1, (int)Math.Round(seconds * 60));

        internal static void Schedule(MonoBehaviour owner, string method, float time, float repeatRate) =>
            timers.Add(new Timer { owner = owner, method = method, due = frame + Frames(time), repeat = repeatRate > 0 ? Frames(repeatRate) : 0 });

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                timers.Add(new Timer { owner = owner, routine = routine, due = frame + Frames(routine.Current is WaitForSeconds w ? w.seconds : 0) });
        }

        /// <summary>
        /// Exceptions thrown by a script method propagate out of Frame here and stop the rest of
        /// the frame, whereas Unity logs them and goes on calling the other scripts.
        /// </summary>
        internal static void Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>Two boxes that begin to overlap each get OnTriggerEnter2D if either is a trigger, else OnCollisionEnter2D.</summary>
        static void Contacts()
        {
            BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Any two boxes can touch here with no Rigidbody2D, and boxes ignore rotation
                    // and scale, unlike Unity, which reports contacts only when one of the pair
                    // has a Rigidbody2D.
                    if (a.gameObject == b.gameObject || Math.Abs(d.x) * 2 >= a.size.x + b.size.x || Math.Abs(d.y) * 2 >= a.size.y + b.size.y) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Message("OnTriggerEnter2D", b);
                        b.gameObject.Message("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.Message("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        b.gameObject.Message("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            touching = now;
        }
    }

    /// <summary>
    /// Only these two keys exist here, unlike Unity's KeyCode, which has many more members with
    /// other numeric values.
    /// </summary>
    public enum KeyCode { R, Space }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3];

        /// <summary>
        /// Settable here so the host can move the pointer; in Unity it is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) => buttons[button];

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>True only on the frame of the press.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void SetMouseButton(int button, bool pressed) => buttons[button] = pressed;

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (!pressed) held.Remove(key);
            else if (held.Add(key)) down.Add(key);
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 s for every frame here, whereas Unity gives the measured time of each
        /// frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>Excludes the maximum.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Resources
    {
        /// <summary>One asset for each file in Resources/path beside the running program, in name order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            return !Directory.Exists(folder) ? new T[0] : Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Set by the host: the scenes in build order, each a name and the code that builds it.</summary>
        public static (string name, Action build)[] BuildOrder = { };
        internal static int active;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(Array.FindIndex(BuildOrder, s => s.name == sceneName));

        public static Scene GetActiveScene() => new Scene { name = BuildOrder[active].name, buildIndex = active };
    }
}

// Stand-in for the Unity player loop: the running scene, the lifecycle calls (Awake, OnEnable, Start, Update),
// coroutines, game time, Escape from the console and scene loading (SceneManager). The host registers the
// scene builders in Scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.05f;
        /// <summary>The builders of the scenes, by build index.</summary>
        public static readonly Action[] Scenes = new Action[4];
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        public static double time;
        public static int scene;
        public static bool quit;
        internal static int frame, downloads, pendingScene = -1;
        internal static bool escapeNow;
        static bool escapeNext, loading;
        static readonly List<Routine> routines = new List<Routine>();

        class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double wake;
        }

        /// <summary>A new run: an empty world at time 0, then the scene loaded.</summary>
        public static void Start(int index)
        {
            foreach (var o in roots.ToList()) Object.Destroy(o);
            kept.Clear();
            routines.Clear();
            time = frame = 0;
            quit = escapeNext = false;
            pendingScene = -1;
            Load(index);
        }

        static void Load(int index)
        {
            foreach (var o in roots.ToList())
                if (!kept.Contains(o)) Object.Destroy(o);
            scene = index;
            loading = true;
            Scenes[index]();
            loading = false;
            foreach (var o in roots.ToList()) Refresh(o);
        }

        /// <summary>Keeps a host-made object out of the scene, as a prefab.</summary>
        public static GameObject Prefab(GameObject o)
        {
            roots.Remove(o);
            return o;
        }

        public static void PressEscape() => escapeNext = true;

        public static void Frame()
        {
            frame++;
            time += FrameTime;
            escapeNow = escapeNext;
            escapeNext = false;
            if (downloads > 0) Thread.Sleep(50);
            var live = Visible().SelectMany(o => o.GetComponents<Component>()).ToList();
            foreach (var b in live.OfType<MonoBehaviour>())
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var b in live.OfType<MonoBehaviour>())
                if (b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var a in live.OfType<AudioSource>()) a.Advance(FrameTime);
            foreach (var r in routines.ToList())
            {
                if (r.owner.gameObject.destroyed) routines.Remove(r);
                else if (Ready(r)) Step(r);
            }
            escapeNow = false;
            if (pendingScene >= 0)
            {
                var index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
            return r;
        }

        internal static void StopCoroutine(Coroutine routine) => routines.Remove(routine as Routine);

        static bool Ready(Routine r) => r.steps.Current switch
        {
            WWW www => www.isDone,
            WaitForSeconds _ => time >= r.wake - 1e-6,
            _ => frame > r.frame,
        };

        static void Step(Routine r)
        {
            var more = false;
            Guard(() => more = r.steps.MoveNext());
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.wake = time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>Awake then OnEnable when a behaviour first becomes visible in the running scene,
        /// OnEnable again on each re-activation.</summary>
        internal static void Refresh(GameObject root)
        {
            if (loading) return;
            foreach (var o in Tree(root).ToList())
                foreach (var b in o.GetComponents<MonoBehaviour>())
                {
                    var visible = o.activeInHierarchy;
                    if (visible == b.enabledNow) continue;
                    b.enabledNow = visible;
                    if (!visible) continue;
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    Call(b, "OnEnable");
                }
        }

        /// <summary>Calls a script's method by name, public or private; nothing runs on a destroyed object.</summary>
        public static void Call(MonoBehaviour b, string method)
        {
            var m = Method(b, method);
            if (m != null && !b.gameObject.destroyed) Guard(() => m.Invoke(b, null));
        }

        public static bool Has(MonoBehaviour b, string method) => Method(b, method) != null;

        static MethodInfo Method(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);

        /// <summary>Prints what a script throws, and the game goes on.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException t) e = t.InnerException;
                Console.WriteLine($"{e.GetType().Name}: {e.Message}");
            }
        }

        public static IEnumerable<GameObject> Tree(GameObject o) =>
            o.transform.children.ToList().SelectMany(c => Tree(c.gameObject)).Prepend(o);

        /// <summary>The visible objects of the running scene, in scene order.</summary>
        public static IEnumerable<GameObject> Visible() => roots.ToList().SelectMany(Shown);

        static IEnumerable<GameObject> Shown(GameObject o) => o.activeSelf
            ? o.transform.children.ToList().SelectMany(c => Shown(c.gameObject)).Prepend(o)
            : Enumerable.Empty<GameObject>();
    }

    /// <summary>A running coroutine, as StartCoroutine hands it out.</summary>
    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>True in the one frame after the console pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && Engine.escapeNow;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
    }
}

// A stand-in for the Unity engine, not the engine itself: the scene, the frame loop and the static
// services the game's scripts call (Time, Application, Resources, Input, Debug), plus the host side
// that the console program and the tests use to build scenes, run frames and give input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        static List<GameObject> active = new List<GameObject>();
        static int activeVersion = -1;
        static double physicsTime;
        internal static int version, frame;
        internal static double time;
        internal static bool building;
        internal static string nextScene;
        internal static Vector2? touch;
        internal static KeyCode? key;

        /// <summary>The folder that Application.persistentDataPath names.</summary>
        public static string DataPath = Directory.GetCurrentDirectory();
        public static string Scene { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => Active();

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes the object out of the scene; Resources.Load hands it out by path.</summary>
        public static void AddPrefab(string path, GameObject prefab)
        {
            prefab.transform.Detach();
            prefabs[path] = prefab;
        }

        public static void Seed(int seed) => Random.source = new System.Random(seed);
        public static void Tap(float x, float y) => touch = new Vector2(x, y);
        public static void Key(KeyCode code) => key = code;

        /// <summary>Empties the scene and sets time, input and the prefabs back to their start.</summary>
        public static void Reset()
        {
            foreach (var r in roots.ToArray()) Kill(r.gameObject);
            doomed.Clear();
            prefabs.Clear();
            touching.Clear();
            Time.timeScale = 1;
            frame = 0;
            time = physicsTime = 0;
            nextScene = Scene = null;
            touch = null;
            key = null;
            QuitRequested = false;
        }

        /// <summary>Replaces the scene's objects, but those kept by DontDestroyOnLoad, with the named
        /// scene, whose objects then have Awake and Start. Colliders that overlap as the scene is
        /// built count as touching already: they send no OnTriggerEnter.</summary>
        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Console.Error.WriteLine("scene " + name + " isn't there");
                return;
            }
            foreach (var r in roots.ToArray())
                if (!r.gameObject.kept) Kill(r.gameObject);
            Scene = name;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var r in roots.ToArray()) Awake(r);
            Starts();
            EndOfFrame();
            touching = Overlaps();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !QuitRequested; n--) Frame();
        }

        /// <summary>One frame: Start, physics steps, Update, coroutines, agents and animators, then
        /// the end of the frame.</summary>
        public static void Frame()
        {
            frame++;
            float dt = Time.deltaTime;
            time += dt;
            Starts();
            for (physicsTime += dt; physicsTime >= FrameTime - 1e-6; physicsTime -= FrameTime) Step();
            foreach (var b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var b in Behaviours())
            {
                foreach (var r in b.routines.ToArray())
                    if (r.Ready && b.gameObject.activeInHierarchy) r.Step();
                b.routines.RemoveAll(r => r.done);
            }
            foreach (var c in Active().SelectMany(g => g.components).ToArray())
            {
                if (!c.gameObject.activeInHierarchy) continue;
                if (c is NavMeshAgent agent && agent.enabled) agent.Move(dt);
                if (c is Animator animator) animator.Tick(dt);
            }
            touch = null;
            key = null;
            EndOfFrame();
        }

        /// <summary>Start, once, for each behaviour that has not had it, before its first Update.</summary>
        static void Starts()
        {
            foreach (var b in Behaviours())
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        /// <summary>Removes what Destroy named, then loads the scene that LoadLevel asked for.</summary>
        static void EndOfFrame()
        {
            foreach (var g in doomed.ToArray()) Kill(g);
            doomed.Clear();
            if (nextScene == null) return;
            var s = nextScene;
            nextScene = null;
            Load(s);
        }

        /// <summary>A physics step: FixedUpdate, Rigidbody motion, then trigger enter and exit.</summary>
        static void Step()
        {
            foreach (var b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "FixedUpdate");
            foreach (var body in Active().SelectMany(g => g.components).OfType<Rigidbody>().ToArray())
                body.transform.position += body.velocity * FrameTime;
            var now = Overlaps();
            foreach (var (a, b) in now.Except(touching).ToArray())
            {
                Send(a.gameObject, "OnTriggerEnter", b);
                Send(b.gameObject, "OnTriggerEnter", a);
            }
            foreach (var (a, b) in touching.Except(now).ToArray())
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Send(a.gameObject, "OnTriggerExit", b);
                    Send(b.gameObject, "OnTriggerExit", a);
                }
            touching = now;
        }

        /// <summary>Pairs of active colliders, at least one a trigger, whose boxes overlap.</summary>
        static HashSet<(BoxCollider, BoxCollider)> Overlaps()
        {
            var all = Active().SelectMany(g => g.components).OfType<BoxCollider>().ToArray();
            var pairs = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].Overlaps(all[j])) pairs.Add((all[i], all[j]));
            return pairs;
        }

        /// <summary>Active scene objects in hierarchy order, parents before their children.</summary>
        internal static List<GameObject> Active()
        {
            if (activeVersion == version) return active;
            active = new List<GameObject>();
            void Walk(Transform t)
            {
                if (!t.gameObject.activeSelf) return;
                active.Add(t.gameObject);
                foreach (var c in t.children) Walk(c);
            }
            foreach (var r in roots) Walk(r);
            activeVersion = version;
            return active;
        }

        static MonoBehaviour[] Behaviours() => Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out var m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                methods[(type, name, parameters)] = m;
            }
            return m;
        }

        /// <summary>Calls the named method where the behaviour has it; an exception is reported, as
        /// the engine logs one, and the frame goes on.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = Method(b.GetType(), message, args.Length);
            try { m?.Invoke(b, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Send(GameObject g, string message, params object[] args)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) Send(b, message, args);
        }

        internal static void Report(Exception e) => Console.Error.WriteLine(e);

        /// <summary>Awake for the active objects below t that have not had it.</summary>
        internal static void Awake(Transform t)
        {
            var g = t.gameObject;
            if (!g.activeSelf || building) return;
            foreach (var c in g.components.ToArray())
                if (!c.awoken)
                {
                    c.awoken = true;
                    if (c is MonoBehaviour b) Send(b, "Awake");
                    if (c is AudioSource a && a.playOnAwake) a.Play();
                }
            foreach (var child in t.children.ToArray()) Awake(child);
        }

        internal static void StopCoroutines(Transform t)
        {
            foreach (var b in t.gameObject.components.OfType<MonoBehaviour>()) b.routines.Clear();
            foreach (var child in t.children) StopCoroutines(child);
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            g.transform.Detach();
            void Mark(Transform t)
            {
                t.gameObject.destroyed = t.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
                foreach (var child in t.children) Mark(child);
            }
            Mark(g.transform);
            StopCoroutines(g.transform);
        }

        /// <summary>Copies an object with its children and components; references inside the copied
        /// hierarchy point to the copies. The copy is named name(Clone) and sent Awake.</summary>
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(c);
                        if (value is Array array)
                        {
                            var fresh = (Array)array.Clone();
                            for (int i = 0; i < fresh.Length; i++)
                                if (fresh.GetValue(i) is Object o && map.TryGetValue(o, out var mapped)) fresh.SetValue(mapped, i);
                            f.SetValue(c, fresh);
                        }
                        else if (value is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    }
            Awake(copy.transform);
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name) { tag = g.tag, layer = g.layer, activeSelf = g.activeSelf };
            map[g] = c;
            map[g.transform] = c.transform;
            if (parent != null) c.transform.Attach(parent);
            c.transform.localPos = g.transform.localPos;
            c.transform.localRotation = g.transform.localRotation;
            foreach (var k in g.components) c.components.Add((Component)(map[k] = k.Copy(c)));
            foreach (var child in g.transform.children) Copy(child.gameObject, c.transform, map);
            return c;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>Frames are 0.02 s of real time, scaled by timeScale.</summary>
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public static class Application
    {
        public static string persistentDataPath => Engine.DataPath;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.nextScene = name;
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Resources
    {
        /// <summary>The prefab the host registered at the path, or null.</summary>
        public static Object Load(string path, Type systemTypeInstance) =>
            Engine.prefabs.TryGetValue(path, out var g) && systemTypeInstance.IsInstanceOfType(g) ? g : null;
    }

    public enum KeyCode { B, K, V, Escape }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount => Engine.touch == null ? 0 : 1;
        public static Touch GetTouch(int index) => new Touch { position = Engine.touch.Value, phase = TouchPhase.Began };
        public static bool GetKeyDown(KeyCode key) => Engine.key == key;
    }

    public static class Debug
    {
        /// <summary>One line on standard error.</summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}

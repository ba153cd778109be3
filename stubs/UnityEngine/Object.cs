// A stand-in for the Unity engine, not the engine itself: objects, components and coroutines, as
// far as the game's scripts and the console host use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = NextId();
        internal bool destroyed;

        public string name { get; set; }

        internal static int NextId() => ++lastId;

        /// <summary>A destroyed object compares equal to null, as the singletons expect.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;

        /// <summary>
        /// Casts to GameObject, so passing a component throws here, while Unity clones the
        /// component's whole object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Clone((GameObject)original, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Clone((GameObject)original, position, rotation);

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var g in Engine.Active())
                foreach (var c in g.components)
                    if (c is T found) return found;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        /// <summary>A new object goes to the scene's root.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
            Engine.roots.Add(transform);
            Engine.version++;
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.version++;
            if (was && !activeInHierarchy) Engine.StopCoroutines(transform);
            else if (!was && activeInHierarchy) Engine.Awake(transform);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T found) return found;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Awake is sent at once unless the host is building a scene or a prefab.</summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy) Engine.Awake(transform);
            return c;
        }

        /// <summary>Finds an active scene object by name.</summary>
        public static GameObject Find(string name) => Engine.Active().Find(g => g.name == name);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>A copy for Instantiate: every field copied, the engine's own state fresh.</summary>
        internal virtual Component Copy(GameObject owner)
        {
            // A shallow copy: reference fields, lists included, still point at what the original
            // held, while Unity's Instantiate gives serialized fields their own copies and
            // redirects references within the cloned object to the clone.
            var c = (Component)MemberwiseClone();
            c.id = NextId();
            c.gameObject = owner;
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Only stores the flag; Unity also sends OnEnable or OnDisable when a MonoBehaviour's flag
        /// changes.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> routines = new List<Coroutine>();

        internal override Component Copy(GameObject owner)
        {
            var c = (MonoBehaviour)base.Copy(owner);
            c.routines = new List<Coroutine>();
            return c;
        }

        /// <summary>Runs the body at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public Coroutine StartCoroutine(string methodName) =>
            Begin((IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null), methodName);

        public void StopCoroutine(string methodName)
        {
            foreach (var r in routines)
                if (r.name == methodName) r.done = true;
        }

        Coroutine Begin(IEnumerator body, string name)
        {
            var r = new Coroutine { body = body, name = name };
            routines.Add(r);
            r.Step();
            return r;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator body;
        internal string name;
        internal bool done;
        int wakeFrame;
        double wakeTime;

        internal bool Ready => !done && Engine.frame >= wakeFrame && Engine.time >= wakeTime - 1e-6;

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds waits scaled time.</summary>
        internal void Step()
        {
            try
            {
                done = !body.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                Engine.Report(e);
            }
            wakeFrame = Engine.frame + 1;
            // Any other yielded value also waits a single frame, so yielding a Coroutine here does
            // not wait for it to finish as Unity does.
            wakeTime = !done && body.Current is WaitForSeconds w ? Engine.time + w.seconds : 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

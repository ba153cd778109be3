// A stand-in for the Unity engine, not the engine itself: box colliders, rigidbodies, rays, a plain
// orthographic camera, straight-line agents and an animator that plays the clips the host gives it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box around the object's world position; rotation is ignored.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 Min => transform.position + center - size * 0.5f;
        internal Vector3 Max => transform.position + center + size * 0.5f;

        internal bool Overlaps(BoxCollider o)
        {
            Vector3 a = Min, b = Max, c = o.Min, d = o.Max;
            return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
        }

        /// <summary>The distance along the ray to the box, or infinity when the ray misses it.</summary>
        internal float Hit(Ray ray)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { Min.x, Min.y, Min.z }, hi = { Max.x, Max.y, Max.z };
            for (int i = 0; i < 3; i++)
            {
                if (MathF.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return float.PositiveInfinity;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public sealed class Rigidbody : Component
    {
        /// <summary>Units a second; each physics step moves the object by it.</summary>
        public Vector3 velocity;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, Mathf.Infinity, -1);

        /// <summary>Hits the nearest active collider whose object's layer is in the mask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (var c in Engine.Active().SelectMany(g => g.components).OfType<BoxCollider>())
            {
                float t = (layerMask & (1 << c.gameObject.layer)) != 0 ? c.Hit(ray) : float.PositiveInfinity;
                if (t <= best && t < float.PositiveInfinity)
                {
                    best = t;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>Orthographic: a screen unit is a world unit from the camera's centre.</summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ScreenPointToRay(Vector3 position)
        {
            var r = transform.rotation;
            return new Ray(transform.position + r * Vector3.right * position.x + r * Vector3.up * position.y, r * Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var r = transform.rotation;
            var d = position - transform.position;
            return new Vector3(Vector3.Dot(d, r * Vector3.right), Vector3.Dot(d, r * Vector3.up), Vector3.Dot(d, r * Vector3.forward));
        }
    }

    /// <summary>Walks straight toward its destination; there is no navmesh.</summary>
    public sealed class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool going;
        public float speed = 3.5f;

        public Vector3 destination
        {
            get => target;
            set { target = value; going = true; }
        }

        internal void Move(float deltaTime)
        {
            if (going) transform.position = Vector3.MoveTowards(transform.position, target, speed * deltaTime);
        }
    }

    /// <summary>Plays the clips the host gives it. A clip tied to a bool plays while the bool is
    /// true; one tied to none plays once each time the Animator is enabled. At a clip's end its
    /// event, a method name, is sent to the object, and a looping clip starts again.</summary>
    public sealed class Animator : Behaviour
    {
        sealed class Clip
        {
            public string flag, message;
            public float length, time;
            public bool loop, over;
        }

        List<Clip> clips = new List<Clip>();
        Dictionary<string, bool> flags = new Dictionary<string, bool>();
        bool wasEnabled;

        public void SetBool(string name, bool value) => flags[name] = value;

        public void AddClip(string flag, float length, string message, bool loop) =>
            clips.Add(new Clip { flag = flag, length = length, message = message, loop = loop });

        internal override Component Copy(GameObject owner)
        {
            var a = (Animator)base.Copy(owner);
            a.flags = new Dictionary<string, bool>(flags);
            a.clips = clips.Select(c => new Clip { flag = c.flag, length = c.length, message = c.message, loop = c.loop }).ToList();
            return a;
        }

        internal void Tick(float deltaTime)
        {
            if (!enabled)
            {
                wasEnabled = false;
                return;
            }
            foreach (var c in clips)
            {
                bool playing = c.flag == null || flags.GetValueOrDefault(c.flag);
                if (!playing || c.flag == null && !wasEnabled)
                {
                    c.time = 0;
                    c.over = false;
                }
                if (!playing || c.over) continue;
                c.time += deltaTime;
                if (c.time < c.length) continue;
                if (c.loop) c.time -= c.length;
                else c.over = true;
                Engine.Send(gameObject, c.message);
            }
            wasEnabled = true;
        }
    }
}

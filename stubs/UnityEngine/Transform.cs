// A stand-in for the Unity engine, not the engine itself: the transform hierarchy. A world pose is
// the parent's pose composed with the local one; there is no scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;

        internal Transform(GameObject owner) => gameObject = owner;

        /// <summary>Setting the parent keeps the world pose.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        internal void Attach(Transform newParent)
        {
            Detach();
            parentTransform = newParent;
            (newParent == null ? Engine.roots : newParent.children).Add(this);
        }

        /// <summary>Takes the object out of its parent, or out of the scene's root.</summary>
        internal void Detach()
        {
            (parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
            parentTransform = null;
            Engine.version++;
        }

        public Vector3 localPosition { get => localPos; set => localPos = value; }

        public Vector3 position
        {
            get => parent == null ? localPos : parent.position + parent.rotation * localPos;
            set => localPos = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);

        /// <summary>A direct child by name, active or not.</summary>
        public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
    }
}

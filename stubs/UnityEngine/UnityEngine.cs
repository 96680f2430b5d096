// Stand-in for the Unity engine: only the members that src/ and example/ call, doing their plain work.
// No physics, renderer or animation blending; the example host moves the bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude == 0 ? zero : this * (1 / magnitude);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public class GameObject
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag;
        public readonly Transform transform = new Transform();
        public GameObject() { scene.Add(this); }
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        // The newest object with that tag, or null.
        public static GameObject FindWithTag(string tag) => scene.FindLast(g => g.tag == tag);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => (Rigidbody)gameObject.components.Find(c => c is Rigidbody);
        public Animation animation => (Animation)gameObject.components.Find(c => c is Animation);
    }

    public class MonoBehaviour : Component { }

    public class Transform
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        // Turns forward toward the target; keeps it when the target stands here.
        public void LookAt(Vector3 target)
        {
            Vector3 to = target - position;
            if (to.magnitude > 0) forward = to.normalized;
        }
        public void LookAt(Transform target) { LookAt(target.position); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Animation : Component
    {
        public string playing;  // the clip that now plays
        public void CrossFade(string clip) { playing = clip; }
    }
}

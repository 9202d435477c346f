// Stand-in for the game engine, which cannot run here: the objects a scene is made of (objects,
// components, behaviours and transforms), with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Base of what can be destroyed. Like the engine's, a destroyed object equals null.</summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj) => Engine.DestroyLater(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.DestroyLater(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.Kill(obj);

        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Print(name + (value ? " shown" : " hidden"));
        }

        /// <summary>Like the engine's, takes any T, and throws for a type that is not a component.</summary>
        public T GetComponent<T>()
        {
            if (!typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsInterface)
                throw new ArgumentException("GetComponent requires that the requested component '" + typeof(T).Name + "' derives from MonoBehaviour or Component or is an interface.");
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>The component whose type has that name, or null.</summary>
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set { if (on != value) { on = value; Switched(); } }
        }

        internal bool isActiveAndEnabled => on && !destroyed && gameObject.activeInHierarchy;

        /// <summary>Cameras and lights tell the screen when they are switched.</summary>
        internal virtual void Switched() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the behaviour's IEnumerator method of that name up to its first yield.</summary>
        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName);
    }

    /// <summary>A parent chain without scale; Rotate and Translate work on the object's own axes.</summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }
}

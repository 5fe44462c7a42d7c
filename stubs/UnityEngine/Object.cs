// A plain stand-in for the Unity engine: objects, components, behaviours and the transform, written from
// the calls that the game's scripts make. Instantiate copies an object with its children.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object o) => o is null || o.destroyed;

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>();
            var copy = Copy(original, copies);
            // Public fields are copied; a reference to a part of the original points at its copy.
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value != null && copies.TryGetValue(value, out var inner) ? inner : value);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Wake();
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (var component in original.components.Skip(1))
            {
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (var child in original.transform.children)
            {
                var inner = Copy(child.gameObject, copies).transform;
                inner.up = copy.transform;
                inner.local = child.local;
                copy.transform.children.Add(inner);
            }
            return copy;
        }

        /// <summary>
        /// Only a GameObject can be destroyed here: passing a component makes the cast throw
        /// InvalidCastException, while Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Host.Destroy((GameObject)obj, t);

        /// <summary>
        /// A component passed here throws on the cast, while Unity keeps that component's
        /// GameObject across loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).transform.Root().gameObject.kept = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        // For the host's part: every live object of a type.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool dying, kept;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.objects.Add(this);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // This object and all below it.
        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => Tree().SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Attach(new T());
            Host.Wake();
            return component;
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        internal Transform up;
        internal Vector3 local;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // World position; children move with their parent.
        public Vector3 position
        {
            // A child's world position here is the parent's position plus the local offset, with
            // the parent's rotation and scale left out, unlike Unity, which applies both.
            get => up is null ? local : up.position + local;
            set => local = up is null ? value : value - up.position;
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => up;
            set
            {
                var world = position;
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                position = world;
            }
        }

        internal Transform Root() => up is null ? this : up.Root();
    }
}

// Stand-in for the Unity engine's object model: objects, game objects, components and transforms.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Anything in a scene; once destroyed it compares equal to null and tests false.
    /// </summary>
    public class Object
    {
        internal bool gone;

        public virtual string name { get; set; }

        public static Object Instantiate(Object original)
        {
            return ((GameObject)original).Copy(null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Removes the game object and its children at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.destroying.Add((GameObject)obj);
        }

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !a && !b;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => (object)o != null && !o.gone;

        public override bool Equals(object o) => base.Equals(o);

        public override int GetHashCode() => base.GetHashCode();
    }

    /// <summary>
    /// A named object in the scene that holds a transform and other components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.Scene.Add(this);
        }

        public GameObject gameObject => this;

        public Transform transform => (Transform)components[0];

        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Scene.Where(o => o.tag == tag).ToArray();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Copies this object with its components and children into the scene.
        /// </summary>
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag };
            copy.transform.offset = transform.offset;
            copy.transform.localScale = transform.localScale;
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            foreach (Component component in components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    /// <summary>
    /// A part of a game object; its name and tag are the object's.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public string tag => gameObject.tag;

        public Transform transform => gameObject.transform;

        public Renderer renderer => GetComponent<Renderer>();

        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

        public AudioSource audio => GetComponent<AudioSource>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

        internal new object MemberwiseClone() => base.MemberwiseClone();
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A script: the host calls its Start, Update and collider messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add((this, methodName, Time.time + time, repeatRate));
        }
    }

    /// <summary>
    /// Position and scale; a child keeps its offset from its parent.
    /// </summary>
    public sealed class Transform : Component
    {
        internal Vector3 offset;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => (object)parentTransform == null ? offset : parentTransform.position + offset;
            set => offset = (object)parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// Setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
    }
}

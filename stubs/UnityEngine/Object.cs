// Stand-in for Unity's engine: objects, components and the scene's tree of transforms, written from
// what the game's scripts call. It renders nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// There is no == overload, so a destroyed object does not compare equal to null here, unlike
    /// Unity.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>Clones the object, its children and its components with their field values.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = original.Clone();
            clone.transform.SetParent(parent);
            return clone;
        }

        /// <summary>Takes the object out of the scene at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        /// <summary>The object itself first, then its parents upward.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        internal Component CloneFor(GameObject owner)
        {
            // A shallow copy: fields that point into the original's hierarchy still point there,
            // while Unity points them at the clone's own objects.
            Component clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(routine);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A new object stands at the root of the scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(transform);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            activeSelf = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>The object itself first, then its children depth first; inactive objects are skipped.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
        }

        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name + "(Clone)") { activeSelf = activeSelf };
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.localScale = transform.localScale;
            clone.components.AddRange(components.Where(c => c != transform).Select(c => c.CloneFor(clone)));
            foreach (Transform child in transform.children)
                child.gameObject.Clone().transform.SetParent(clone.transform);
            return clone;
        }
    }

    /// <summary>Every GameObject has one. The world position is the parent's plus localPosition.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        /// <summary>
        /// The parents' rotation and scale are ignored here, unlike Unity.
        /// </summary>
        public Vector3 position => (parent == null ? default : parent.position) + localPosition;

        /// <summary>
        /// The local position is kept, so the world position moves; Unity's SetParent keeps the
        /// world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            (parent == null ? Engine.roots : parent.children).Remove(this);
            (newParent == null ? Engine.roots : newParent.children).Add(this);
            parent = newParent;
        }
    }
}

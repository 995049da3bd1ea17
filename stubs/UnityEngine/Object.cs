// Stand-in for the Unity engine (not the engine itself): objects, components and transforms, with
// only the members that the scripts in src/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object tests false and equals null, as in the engine.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a && !b) || (a && b && ReferenceEquals(a, b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, false, default);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, false, default);

        /// <summary>
        /// The rotation argument is ignored here, while Unity applies it to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Clone(original, null, true, position);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Engine.Clone(original, parent, true, position);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool self = true;
        internal bool prefab;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        /// <summary>RectTransform among the types makes it a UI object, as in the engine.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
            foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => self; set => SetActive(value); }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            // Only a change to active is passed to Engine here; going inactive tells the
            // components nothing, whereas Unity calls their OnDisable.
            self = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public bool CompareTag(string t) => tag == t;
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);

        internal Component Copy()
        {
            var c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only stores the flag here; in Unity it also calls OnEnable or OnDisable
        /// on the script.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    /// <summary>Made with new (as Actions.Action is), it is a plain object outside any scene.</summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    /// <summary>Rotation is always the identity here: positions follow parents and scales only.</summary>
    public class Transform : Component
    {
        Vector3 local;
        Vector3 scale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 lossyScale => parent == null ? scale : Vector3.Scale(parent.lossyScale, scale);
        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Vector3 right => Vector3.right;

        public Vector3 position
        {
            get => parent == null ? local : parent.position + Vector3.Scale(parent.lossyScale, local);
            set => local = parent == null ? value : Vector3.Unscale(value - parent.position, parent.lossyScale);
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position, worldScale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (!worldPositionStays) return;
            scale = p == null ? worldScale : Vector3.Unscale(worldScale, p.lossyScale);
            position = world;
        }

        public void Translate(Vector3 translation) => position += translation;
        public Transform GetChild(int index) => children[index];
        public Vector3 InverseTransformDirection(Vector3 direction) => direction;
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Here anchoredPosition is just the x and y of localPosition, and setting it resets z to 0
        /// through the Vector2 conversion; Unity measures it from the anchors and keeps z.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
    }
}

// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members the scripts and the example call. The frame
// loop that runs them is EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model: GameObjects not built as prefabs register with EngineHost,
    /// which also clones, destroys and wakes them, and each GameObject keeps its Transform as its
    /// first component.
    /// </summary>
    public class Object
    {
        private static int _lastId;

        internal readonly int _id = ++_lastId;

        internal bool _destroyed;

        public virtual string name { get; set; }

        public HideFlags hideFlags { get; set; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = (object)a == null || a._destroyed;
            bool bIsNull = (object)b == null || b._destroyed;
            if (aIsNull || bIsNull)
            {
                return aIsNull && bIsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public static GameObject Instantiate(GameObject original)
        {
            return EngineHost.Clone(original);
        }

        public static void Destroy(Object obj)
        {
            EngineHost.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject root = (target as GameObject) ?? ((Component)target).gameObject;
            while (root.transform.parent != null)
            {
                root = root.transform.parent.gameObject;
            }
            root._keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineHost._objects)
            {
                if (!go._destroyed && go.activeInHierarchy)
                {
                    T found = go.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();

        internal bool _activeSelf = true;

        internal bool _prefab;

        internal bool _keep;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            _prefab = prefab;
            Attach(new Transform());
            if (!prefab)
            {
                EngineHost.Register(this);
            }
        }

        public int layer { get; set; }

        public Transform transform
        {
            get { return (Transform)_components[0]; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            Attach(component);
            if (!_prefab)
            {
                EngineHost.Register(component);
                if (activeInHierarchy)
                {
                    EngineHost.Awake(component);
                }
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in _components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            foreach (GameObject go in transform.Tree())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go._components)
                    {
                        if (component is T match)
                        {
                            found.Add(match);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (!wasActive && activeInHierarchy && !_prefab)
            {
                EngineHost.Activate(this);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost._objects)
            {
                if (!go._destroyed && go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            // Setting enabled only stores the flag in this stub, whereas in Unity it also calls
            // OnEnable or OnDisable on the script.
            set { _enabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;

        internal bool _started;

        internal object _messages;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Positions are world positions; the parent gives the hierarchy only.
    /// </summary>
    public class Transform : Component
    {
        [SerializeField]
        private Vector3 _position;

        [SerializeField]
        private Quaternion _rotation = Quaternion.identity;

        [SerializeField]
        private Vector3 _localScale = Vector3.one;

        internal Transform _parent;

        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 position
        {
            get { return _position; }
            set { _position = value; }
        }

        public Quaternion rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// worldPositionStays is ignored because this stub keeps only world positions, so
        /// reparenting never moves the object, whereas in Unity passing false keeps the local
        /// position and can move the object in the world.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
        }

        /// <summary>
        /// This stub always moves along the world axes, whereas Unity's Translate with this
        /// overload moves relative to the object's own rotation.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            _position += new Vector3(x, y, z);
        }

        /// <summary>This object and every object under it, parents first.</summary>
        internal IEnumerable<GameObject> Tree()
        {
            yield return gameObject;
            foreach (Transform child in _children.ToArray())
            {
                foreach (GameObject go in child.Tree())
                {
                    yield return go;
                }
            }
        }
    }
}

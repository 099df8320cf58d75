// Stand-in for the Unity engine, and NOT part of Unity's API: EngineHost holds the calls only a host
// makes (register a scene builder, step frames, move the finger, mark prefabs, declare shaders, click
// a button, draw a graphic, list the live objects, take what was played, start over) and the frame
// loop that runs the scripts by Unity's rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>What the scripts treat as on screen, spawn points included.</summary>
        private const float ViewHalfWidth = 2f;
        private const float ViewHalfHeight = 3f;

        /// <summary>
        /// Only these six messages are ever sent. OnEnable, OnDisable, FixedUpdate, LateUpdate,
        /// OnBecameVisible, OnTriggerStay2D and OnTriggerExit2D, which Unity sends, are never
        /// called here.
        /// </summary>
        private sealed class Messages
        {
            public Action<MonoBehaviour> Awake;
            public Action<MonoBehaviour> Start;
            public Action<MonoBehaviour> Update;
            public Action<MonoBehaviour> OnDestroy;
            public Action<MonoBehaviour> OnBecameInvisible;
            public Action<MonoBehaviour, Collider2D> OnTriggerEnter2D;
        }

        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static readonly Dictionary<Type, Messages> _messages = new Dictionary<Type, Messages>();
        private static readonly Dictionary<Type, FieldInfo[]> _serializedFields = new Dictionary<Type, FieldInfo[]>();

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static List<MonoBehaviour> _unstarted = new List<MonoBehaviour>();
        private static readonly List<Rigidbody2D> _bodies = new List<Rigidbody2D>();
        private static readonly List<CircleCollider2D> _colliders = new List<CircleCollider2D>();
        private static readonly List<Renderer> _renderers = new List<Renderer>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<GameObject> _doomed = new List<GameObject>();
        private static HashSet<long> _contacts = new HashSet<long>();
        internal static readonly List<(Component source, object detail)> _played = new List<(Component, object)>();

        private static string _nextScene;
        internal static string _activeScene = "";

        /// <summary>Debug.isDebugBuild: true for a development build.</summary>
        public static bool DebugBuild { get; set; } = true;

        public static void AddScene(string name, Action build)
        {
            _builders[name] = build;
        }

        /// <summary>A GameObject that is an asset: never awoken, started, updated, found or unloaded.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, true);
        }

        public static void DeclareShader(string name)
        {
            Shader._declared[name] = new Shader { name = name };
        }

        public static void FingerDown()
        {
            Input._held = true;
            Input._down = true;
        }

        public static void FingerUp()
        {
            Input._held = false;
            Input._up = true;
        }

        /// <summary>The finger's move in the next frame, in pixels.</summary>
        public static void MoveFinger(float dx, float dy)
        {
            Input._delta = new Vector2(dx, dy);
        }

        /// <summary>A click happens only on an active, interactable button.</summary>
        public static bool Click(GameObject target)
        {
            var button = target.GetComponent<Button>();
            if (button == null || !target.activeInHierarchy || !button.enabled || !button.interactable)
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        /// <summary>The triggers set on the animator so far.</summary>
        public static IReadOnlyList<string> TriggersSet(Animator animator)
        {
            return animator._triggersSet;
        }

        /// <summary>
        /// What was played since the last call, first played first: an AudioSource with its pitch, an
        /// Animator with the trigger set, a ParticleSystem with null.
        /// </summary>
        public static List<(Component source, object detail)> TakePlayed()
        {
            var played = _played.ToList();
            _played.Clear();
            return played;
        }

        /// <summary>Draws the graphic and tells how many vertices it made.</summary>
        public static int Draw(Graphic graphic)
        {
            return graphic.Draw();
        }

        /// <summary>The live active objects, first made first.</summary>
        public static List<GameObject> Objects
        {
            get { return _objects.Where(go => !go._destroyed && go.activeInHierarchy).ToList(); }
        }

        /// <summary>Destroys every object, kept ones too, and forgets the scene, coroutines, contacts, finger and what was played.</summary>
        public static void Reset()
        {
            foreach (GameObject go in _objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            DestroyDoomed();
            Compact();
            _nextScene = null;
            _activeScene = "";
            _unstarted.Clear();
            _coroutines.Clear();
            _contacts.Clear();
            _played.Clear();
            Time.timeScale = 1;
            Input._held = Input._down = Input._up = false;
            Input._delta = Vector2.zero;
            DebugBuild = true;
        }

        public static void Wait(float seconds)
        {
            Step((int)Math.Round(seconds / FrameTime));
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>One frame of 1/60 s.</summary>
        public static void Step()
        {
            if (_nextScene != null)
            {
                LoadNextScene();
            }
            // Bodies move and contacts are found exactly once per frame, before the Updates,
            // rather than on Unity's fixed physics timestep, which can run zero or several times
            // in one frame.
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;

            RunStarts();
            MoveBodies();
            ReportContacts();
            int count = _behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour behaviour = _behaviours[i];
                if (behaviour._started && IsLive(behaviour))
                {
                    Call(behaviour, Of(behaviour).Update);
                }
            }
            RunCoroutines();
            UniRx.EngineClock.Advance(Time.time);
            ReportInvisible();
            DestroyDoomed();
            Compact();

            Input._down = Input._up = false;
            Input._delta = Vector2.zero;
        }

        internal static void RequestScene(string name)
        {
            if (_builders.ContainsKey(name))
            {
                _nextScene = name;
            }
            else
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            }
        }

        private static void LoadNextScene()
        {
            string name = _nextScene;
            _nextScene = null;
            foreach (GameObject go in _objects.ToArray())
            {
                if (!go._keep && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            Compact();
            _activeScene = name;
            _builders[name]();
            SceneManager.RaiseSceneLoaded(new Scene { name = name });
        }

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
        }

        internal static void Register(Component component)
        {
            switch (component)
            {
                case MonoBehaviour behaviour:
                    _behaviours.Add(behaviour);
                    break;
                case Rigidbody2D body:
                    _bodies.Add(body);
                    break;
                case CircleCollider2D collider:
                    _colliders.Add(collider);
                    break;
                case Renderer renderer:
                    _renderers.Add(renderer);
                    break;
            }
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour._awoken)
            {
                behaviour._awoken = true;
                _unstarted.Add(behaviour);
                Call(behaviour, Of(behaviour).Awake);
            }
        }

        /// <summary>Awakes what an activation brought into the hierarchy.</summary>
        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in root.transform.Tree())
            {
                foreach (Component component in go._components.ToArray())
                {
                    if (go.activeInHierarchy)
                    {
                        Awake(component);
                    }
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                // Destroying a prefab is silently ignored here, while Unity refuses to destroy an
                // asset and logs an error.
                if (!go._prefab && !_doomed.Contains(go))
                {
                    _doomed.Add(go);
                }
            }
            else if ((object)obj != null)
            {
                // A component passed to Destroy is marked destroyed at once and gets no OnDestroy,
                // while Unity removes it at the end of the frame and calls its OnDestroy.
                obj._destroyed = true;
            }
        }

        private static void DestroyDoomed()
        {
            while (_doomed.Count > 0)
            {
                GameObject go = _doomed[0];
                _doomed.RemoveAt(0);
                DestroyNow(go);
            }
        }

        private static void DestroyNow(GameObject root)
        {
            if (root._destroyed)
            {
                return;
            }
            root.transform._parent?._children.Remove(root.transform);
            foreach (GameObject go in root.transform.Tree())
            {
                foreach (Component component in go._components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && behaviour._awoken)
                    {
                        Call(behaviour, Of(behaviour).OnDestroy);
                    }
                }
                go._destroyed = true;
                foreach (Component component in go._components)
                {
                    component._destroyed = true;
                }
            }
        }

        private static void Compact()
        {
            _objects.RemoveAll(go => go._destroyed);
            _behaviours.RemoveAll(behaviour => behaviour._destroyed);
            _bodies.RemoveAll(body => body._destroyed);
            _colliders.RemoveAll(collider => collider._destroyed);
            _renderers.RemoveAll(renderer => renderer._destroyed);
            _coroutines.RemoveAll(coroutine => coroutine._done);
        }

        private static bool IsLive(Behaviour behaviour)
        {
            return !behaviour._destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>Every pending Start runs before any Update of the frame.</summary>
        private static void RunStarts()
        {
            bool started = true;
            while (started && _unstarted.Count > 0)
            {
                started = false;
                List<MonoBehaviour> batch = _unstarted;
                _unstarted = new List<MonoBehaviour>();
                foreach (MonoBehaviour behaviour in batch)
                {
                    if (behaviour._destroyed)
                    {
                        continue;
                    }
                    if (!IsLive(behaviour))
                    {
                        _unstarted.Add(behaviour);
                        continue;
                    }
                    behaviour._started = true;
                    started = true;
                    Call(behaviour, Of(behaviour).Start);
                }
            }
        }

        private static void MoveBodies()
        {
            foreach (Rigidbody2D body in _bodies)
            {
                if (!body._destroyed && body.gameObject.activeInHierarchy)
                {
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
            }
        }

        /// <summary>
        /// Colliders that start to overlap on layers that collide: every script of both objects gets
        /// OnTriggerEnter2D. Only the layer pairs that collide are checked.
        /// </summary>
        private static void ReportContacts()
        {
            // Only CircleCollider2D is checked, and a pair is reported with no need for a trigger
            // flag or a Rigidbody2D, while Unity sends OnTriggerEnter2D only when one collider is
            // a trigger and one of the objects has a body.
            var byLayer = new SortedDictionary<int, List<(CircleCollider2D collider, float x, float y, float reach)>>();
            foreach (CircleCollider2D collider in _colliders)
            {
                if (IsLive(collider))
                {
                    int layer = collider.gameObject.layer;
                    if (!byLayer.TryGetValue(layer, out var list))
                    {
                        byLayer[layer] = list = new List<(CircleCollider2D, float, float, float)>();
                    }
                    Transform transform = collider.transform;
                    float scale = Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
                    list.Add((collider, transform.position.x, transform.position.y, collider.radius * scale));
                }
            }
            var contacts = new HashSet<long>();
            var entered = new List<(CircleCollider2D, CircleCollider2D)>();
            int[] layers = byLayer.Keys.ToArray();
            for (int i = 0; i < layers.Length; i++)
            {
                for (int j = i; j < layers.Length; j++)
                {
                    if (Physics2D._ignored[layers[i], layers[j]])
                    {
                        continue;
                    }
                    var first = byLayer[layers[i]];
                    var second = byLayer[layers[j]];
                    for (int a = 0; a < first.Count; a++)
                    {
                        for (int b = i == j ? a + 1 : 0; b < second.Count; b++)
                        {
                            float dx = first[a].x - second[b].x;
                            float dy = first[a].y - second[b].y;
                            float reach = first[a].reach + second[b].reach;
                            if (dx * dx + dy * dy <= reach * reach && first[a].collider.gameObject != second[b].collider.gameObject)
                            {
                                long key = Math.Min(first[a].collider._id, second[b].collider._id) * (1L << 32) + Math.Max(first[a].collider._id, second[b].collider._id);
                                contacts.Add(key);
                                if (!_contacts.Contains(key))
                                {
                                    entered.Add((first[a].collider, second[b].collider));
                                }
                            }
                        }
                    }
                }
            }
            _contacts = contacts;
            foreach ((CircleCollider2D a, CircleCollider2D b) in entered)
            {
                SendTrigger(a.gameObject, b);
                SendTrigger(b.gameObject, a);
            }
        }

        private static void SendTrigger(GameObject go, Collider2D other)
        {
            foreach (Component component in go._components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour._awoken && !behaviour._destroyed)
                {
                    Action<MonoBehaviour, Collider2D> message = Of(behaviour).OnTriggerEnter2D;
                    if (message != null)
                    {
                        try
                        {
                            message(behaviour, other);
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }
            }
        }

        /// <summary>A renderer that leaves the view after having been inside it, once per leaving.</summary>
        private static void ReportInvisible()
        {
            for (int i = 0; i < _renderers.Count; i++)
            {
                Renderer renderer = _renderers[i];
                if (renderer._destroyed || !renderer.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Vector3 p = renderer.transform.position;
                // Being in view means the position lies in a fixed box of ±2 by ±3 around the
                // origin, whatever any camera sees, while Unity tests the renderer's bounds
                // against each camera.
                bool inside = Math.Abs(p.x) <= ViewHalfWidth && Math.Abs(p.y) <= ViewHalfHeight;
                if (inside)
                {
                    renderer._visible = true;
                }
                else if (renderer._visible)
                {
                    renderer._visible = false;
                    foreach (Component component in renderer.gameObject._components.ToArray())
                    {
                        if (component is MonoBehaviour behaviour && behaviour._awoken)
                        {
                            Call(behaviour, Of(behaviour).OnBecameInvisible);
                        }
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { _owner = owner, _routine = routine };
            _coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        private static void Resume(Coroutine coroutine)
        {
            coroutine._frame = Time.frameCount;
            try
            {
                if (!coroutine._routine.MoveNext())
                {
                    coroutine._done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                coroutine._done = true;
                return;
            }
            object current = coroutine._routine.Current;
            // A yielded IEnumerator, or any instruction other than Coroutine and WaitForSeconds,
            // only waits one frame here, while Unity runs a yielded IEnumerator as a nested
            // coroutine and honours its other instructions.
            coroutine._waitFor = current as Coroutine;
            coroutine._resumeAt = current is WaitForSeconds wait ? Time.time + wait._seconds : 0;
        }

        /// <summary>After the Updates; a coroutine stops when its owner is destroyed, inactive or disabled.</summary>
        private static void RunCoroutines()
        {
            int count = _coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine coroutine = _coroutines[i];
                if (coroutine._done || coroutine._frame == Time.frameCount)
                {
                    continue;
                }
                // Disabling the owner ends its coroutines here, while Unity keeps a coroutine
                // running after enabled is set false and stops it only when the object is
                // deactivated or destroyed.
                if (!IsLive(coroutine._owner))
                {
                    coroutine._done = true;
                }
                else if (coroutine._waitFor != null ? coroutine._waitFor._done : Time.time >= coroutine._resumeAt)
                {
                    Resume(coroutine);
                }
            }
        }

        /// <summary>
        /// Instantiate: a new instance of each component, its serialized fields copied, references to
        /// objects inside the original's hierarchy (listener targets too) pointed at their copies.
        /// </summary>
        internal static GameObject Clone(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject root = CopyTree(original, null, copies);
            // Unity names a copy "Name(Clone)" with no space, but here a space is added.
            root.name = original.name + " (Clone)";

            Func<object, object> remap = null;
            remap = value =>
            {
                switch (value)
                {
                    case Object obj:
                        return copies.TryGetValue(obj, out Object copy) ? copy : obj;
                    case Events.UnityEventBase unityEvent:
                        return unityEvent.Copy(remap);
                    case Array array when typeof(Object).IsAssignableFrom(array.GetType().GetElementType()):
                        var copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                        {
                            copied.SetValue(remap(array.GetValue(i)), i);
                        }
                        return copied;
                    // Fields of other reference types, such as lists, serializable class instances
                    // and arrays of non-Object elements, are shared between the original and the
                    // copy, while Unity's Instantiate gives the copy its own deep copy.
                    default:
                        return value;
                }
            };
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component component)
                {
                    foreach (FieldInfo field in SerializedFields(component.GetType()))
                    {
                        field.SetValue(pair.Value, remap(field.GetValue(component)));
                    }
                }
            }

            foreach (GameObject go in root.transform.Tree())
            {
                go._prefab = false;
                Register(go);
                foreach (Component component in go._components)
                {
                    Register(component);
                }
            }
            Activate(root);
            return root;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var go = new GameObject(original.name, true) { layer = original.layer, _activeSelf = original._activeSelf };
            copies[original] = go;
            copies[original.transform] = go.transform;
            foreach (Component component in original._components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType());
                go.Attach(copy);
                copies[component] = copy;
            }
            if (parent != null)
            {
                go.transform._parent = parent;
                parent._children.Add(go.transform);
            }
            foreach (Transform child in original.transform._children)
            {
                CopyTree(child.gameObject, go.transform, copies);
            }
            return go;
        }

        /// <summary>Public or [SerializeField] fields, not readonly, not [NonSerialized].</summary>
        private static FieldInfo[] SerializedFields(Type type)
        {
            if (!_serializedFields.TryGetValue(type, out FieldInfo[] fields))
            {
                var found = new List<FieldInfo>();
                for (Type t = type; t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        {
                            found.Add(field);
                        }
                    }
                }
                _serializedFields[type] = fields = found.ToArray();
            }
            return fields;
        }

        private static void Call(MonoBehaviour behaviour, Action<MonoBehaviour> message)
        {
            if (message == null)
            {
                return;
            }
            try
            {
                message(behaviour);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>The messages a script type has, private ones too, found by name once per type.</summary>
        private static Messages Of(MonoBehaviour behaviour)
        {
            if (behaviour._messages != null)
            {
                return (Messages)behaviour._messages;
            }
            Type type = behaviour.GetType();
            if (!_messages.TryGetValue(type, out Messages messages))
            {
                messages = new Messages
                {
                    Awake = Message(type, "Awake"),
                    Start = Message(type, "Start"),
                    Update = Message(type, "Update"),
                    OnDestroy = Message(type, "OnDestroy"),
                    OnBecameInvisible = Message(type, "OnBecameInvisible")
                };
                MethodInfo trigger = Method(type, "OnTriggerEnter2D", 1);
                if (trigger != null)
                {
                    ParameterExpression target = Expression.Parameter(typeof(MonoBehaviour));
                    ParameterExpression other = Expression.Parameter(typeof(Collider2D));
                    Expression instance = Expression.Convert(target, trigger.DeclaringType);
                    Expression call = trigger.GetParameters().Length == 1 ? Expression.Call(instance, trigger, other) : Expression.Call(instance, trigger);
                    messages.OnTriggerEnter2D = Expression.Lambda<Action<MonoBehaviour, Collider2D>>(call, target, other).Compile();
                }
                _messages[type] = messages;
            }
            behaviour._messages = messages;
            return messages;
        }

        private static Action<MonoBehaviour> Message(Type type, string name)
        {
            MethodInfo method = Method(type, name, 0);
            if (method == null)
            {
                return null;
            }
            ParameterExpression target = Expression.Parameter(typeof(MonoBehaviour));
            return Expression.Lambda<Action<MonoBehaviour>>(Expression.Call(Expression.Convert(target, method.DeclaringType), method), target).Compile();
        }

        private static MethodInfo Method(Type type, string name, int maxParameters)
        {
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && method.ReturnType == typeof(void) && method.GetParameters().Length <= maxParameters)
                    {
                        return method;
                    }
                }
            }
            return null;
        }
    }
}

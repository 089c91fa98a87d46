// Stand-in for the Unity engine's objects: GameObject, its Transform hierarchy, components,
// Instantiate and Destroy. Destroy takes effect at once, not at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every live GameObject in a static list that the find methods scan. A behaviour gets
    /// Awake once, and OnEnable each time it wakes: when it is added to, activated in, or parented
    /// into an active hierarchy. It gets OnDestroy when its object is removed. Instantiate copies
    /// the fields, maps references inside the copied hierarchy onto the copies, and only then
    /// activates the copy, so Awake sees finished fields.
    /// </summary>
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies the original's hierarchy. Public and [SerializeField] fields are copied, and those
        /// that point inside the hierarchy point at the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, copies);
            foreach (var pair in copies)
            {
                for (Type type = pair.Key.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
                        object value = field.GetValue(pair.Key);
                        Object inside;
                        field.SetValue(pair.Value, value is Object && copies.TryGetValue((Object)value, out inside) ? inside : value);
                    }
                }
            }
            copy.SetActive(source.activeSelf);
            return (T)copies[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = false };
            copy.transform.parent = parent;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
            {
                copies[component] = copy.Add(component.GetType());
            }
            foreach (Transform child in source.transform)
            {
                Copy(child.gameObject, copy.transform, copies).activeSelf = child.gameObject.activeSelf;
            }
            return copy;
        }

        /// <summary>
        /// A texture or sprite holds no memory here beyond what the garbage collector frees.
        /// </summary>
        public static void Destroy(Object target)
        {
            GameObject gameObject = target as GameObject;
            if (gameObject == null) return;
            gameObject.transform.parent = null;
            gameObject.Remove();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // There is one scene here, and it is never unloaded.
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public string tag { get; set; }
        public bool activeSelf { get; internal set; }
        public Transform transform { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var required = (RequireComponent)Attribute.GetCustomAttribute(type, typeof(RequireComponent));
            if (required != null && !components.Any(required.type.IsInstanceOfType)) Add(required.type);
            return Add(type);
        }

        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy) (component as MonoBehaviour)?.Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Turning an object off calls no OnDisable here, unlike Unity; only turning it on calls
        /// anything.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy) Wake();
        }

        internal void Wake()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Wake();
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf) child.gameObject.Wake();
            }
        }

        /// <summary>
        /// Only OnDestroy is called, and only on behaviours that have woken; Unity calls OnDisable
        /// first on active ones.
        /// </summary>
        internal void Remove()
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                if (behaviour.awake) behaviour.Call("OnDestroy");
            }
            activeSelf = false;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                bool wasActive = gameObject.activeInHierarchy;
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
                if (!wasActive && gameObject.activeInHierarchy) gameObject.Wake();
            }
        }

        /// <summary>
        /// Parents move their children but do not turn or scale them here.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awake;
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            EngineStandIn.Run(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            EngineStandIn.Stop(routine);
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        /// <summary>
        /// Calls a message such as Update, private or inherited, as the engine does.
        /// </summary>
        internal void Call(string message)
        {
            MethodInfo method;
            if (!methods.TryGetValue((GetType(), message), out method))
            {
                for (Type type = GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(GetType(), message)] = method;
            }
            if (method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

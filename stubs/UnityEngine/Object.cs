// Stand-in for the Unity engine (not Unity's code): objects, components and their lifecycle,
// written from the scripts' calls and the engine's public documentation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object o)
        {
            return o is Object other ? this == other : o == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// Destruction here happens at once, with OnDisable and OnDestroy sent before the call
        /// returns; Unity's Destroy waits until after the current Update loop, so the object still
        /// answers as alive for the rest of that frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.Kill();
            }
            else if (obj is Component c)
            {
                c.Kill();
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is Component c)
            {
                var clone = GameObject.Clone(c.gameObject, null);
                return (T)(Object)clone.components[c.gameObject.components.IndexOf(c)];
            }
            return (T)(Object)GameObject.Clone((GameObject)(Object)original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = Instantiate(original);
            var t = clone is Component c ? c.transform : ((GameObject)(Object)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static Object FindObjectOfType(Type type)
        {
            return Host.ActiveComponents().FirstOrDefault(type.IsInstanceOfType);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.ActiveComponents().OfType<T>().ToArray();
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool asset;
        public string tag = "Untagged";

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = new Transform();
            Attach(transform);
            if (!asset)
            {
                Host.objects.Add(this);
            }
        }

        public bool activeInHierarchy
        {
            get { return !asset && !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            bool was = activeInHierarchy;
            activeSelf = value;
            if (Host.building || was == activeInHierarchy)
            {
                return;
            }
            if (value)
            {
                Activate();
            }
            else
            {
                Deactivate();
            }
        }

        internal void Activate()
        {
            foreach (var c in components.ToArray())
            {
                c.Wake();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Activate();
                }
            }
        }

        internal void Deactivate()
        {
            foreach (var c in components.ToArray())
            {
                if (c.awoken && c is Behaviour b && b.enabled)
                {
                    Host.Send(c, "OnDisable");
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Deactivate();
                }
            }
        }

        internal void Kill()
        {
            if (activeInHierarchy)
            {
                Deactivate();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Kill();
            }
            foreach (var c in components.ToArray())
            {
                c.Kill();
            }
            transform.SetParent(null);
            Host.objects.Remove(this);
            destroyed = true;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (!Host.building && activeInHierarchy)
            {
                c.Wake();
            }
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
            var own = GetComponent<T>();
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public bool CompareTag(string t)
        {
            return tag == t;
        }

        /// <summary>
        /// The options argument is ignored. With RequireReceiver, Unity logs an error when no
        /// component has the method, while this stub stays silent.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Host.Send(c, methodName, value);
                }
            }
        }

        /// <summary>
        /// Only a whole-name match is tried; Unity's Find also takes a slash-separated path down
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// A tag no object carries gives an empty array here, whereas Unity throws for a tag that
        /// is not defined in the project's tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        // Clones a GameObject with its components and children, as Unity's Instantiate does:
        // public fields are copied (arrays and lists as copies) and references into the cloned
        // hierarchy point at the clone's own parts.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy(original, parent, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            if (!Host.building && clone.activeInHierarchy)
            {
                clone.Activate();
            }
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            bool building = Host.building;
            Host.building = true;
            var go = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            Host.building = building;
            go.tag = original.tag;
            go.activeSelf = original.activeSelf;
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.SetParent(parent);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, go.transform, map);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked SerializeField, which Unity copies into the clone,
                    // keep their defaults here; only public fields and _enabled are carried over.
                    if (f.IsPublic || f.Name == "_enabled")
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return o != null && map.ContainsKey(o) ? map[o] : value;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // Any other reference value, such as an instance of a serializable class, is shared
            // with the original, while Unity gives the clone its own copy.
            return value;
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public bool CompareTag(string t)
        {
            return gameObject.CompareTag(t);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal void Wake()
        {
            if (destroyed)
            {
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Host.Send(this, "Awake");
            }
            if (!destroyed && this is Behaviour b && b.enabled)
            {
                Host.Send(this, "OnEnable");
            }
        }

        internal void Kill()
        {
            if (awoken && this is Behaviour b && b.enabled && gameObject.activeInHierarchy)
            {
                Host.Send(this, "OnDisable");
            }
            if (awoken)
            {
                Host.Send(this, "OnDestroy");
            }
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (awoken && !Host.building && gameObject.activeInHierarchy)
                {
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Call { target = this, method = methodName, time = Host.now + time, repeat = repeatRate });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity sends Awake and OnEnable to a new ScriptableObject; this stub only constructs it.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The seconds are discarded, so the object carries no wait length; in Unity a coroutine
        /// yielding it resumes after that many seconds of scaled time.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
        }
    }
}

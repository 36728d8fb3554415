// Stand-in for the Unity engine (not Unity's code): the part of the player that loads scenes and
// runs frames. The host program (example/) registers each scene's builder by name and drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public float repeat;
        }

        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static bool building;
        internal static double now;
        static string pending;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public const float FrameTime = 0.02f;

        // Every object of the loaded scene, inactive ones too, in creation order.
        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToArray();
        }

        internal static void Request(string scene)
        {
            pending = scene;
        }

        // Replaces the scene by the named one: the old scene's objects are destroyed, the builder
        // makes the new ones, Awake and OnEnable run for the active ones in creation order, and then
        // the scene's first frame runs, so that its Start has run before any tap or click reaches it.
        public static void Load(string scene)
        {
            pending = null;
            foreach (var go in objects.Where(o => o.transform.parent == null).ToArray())
            {
                Object.Destroy(go);
            }
            invokes.Clear();
            Scene = scene;
            building = true;
            try
            {
                Scenes[scene]();
            }
            finally
            {
                building = false;
            }
            foreach (var go in objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    foreach (var c in go.components.ToArray())
                    {
                        if (!c.awoken)
                        {
                            c.Wake();
                        }
                    }
                }
            }
            Frame();
        }

        // Loads the scene that Application.LoadLevel asked for, if any.
        public static void LoadPending()
        {
            if (pending != null)
            {
                Load(pending);
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            var behaviours = ActiveComponents().OfType<MonoBehaviour>().ToArray();
            foreach (var b in behaviours)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (var b in behaviours)
            {
                if (b.started && Runs(b))
                {
                    Send(b, "Update");
                }
            }
            if (Time.timeScale > 0)
            {
                foreach (var b in behaviours)
                {
                    if (b.started && Runs(b))
                    {
                        Send(b, "FixedUpdate");
                    }
                }
            }
            foreach (var call in invokes.ToArray())
            {
                if (call.target.destroyed)
                {
                    invokes.Remove(call);
                }
                else if (call.time <= now + 1e-6)
                {
                    call.time += call.repeat;
                    if (Runs(call.target))
                    {
                        Send(call.target, call.method);
                    }
                }
            }
            Input.touches = new Touch[0];
            Input.tapped = false;
            LoadPending();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        // One frame with the screen tapped.
        public static void Tap()
        {
            Input.tapped = true;
            Frame();
        }

        // One frame with one touch at a screen point.
        public static void Touch(TouchPhase phase, Vector2 position)
        {
            Input.touches = new[] { new Touch { phase = phase, position = position } };
            Frame();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        // Calls a message method by name (private ones too); what it throws is logged, as in Unity.
        internal static void Send(Component target, string name, params object[] args)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = target.GetType(); method == null && t != typeof(Component); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= args.Length);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}

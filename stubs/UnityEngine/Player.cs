// Stand-in for the Unity engine (stubs/UnityEngine): the host's side of the engine. It holds the
// scene and the host settings, and steps frames, calling each MonoBehaviour's messages by name in
// Unity's order. It is not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static bool started;
        internal static Camera rendering;
        internal static (float x, float y)? tap;

        /// <summary>Seconds per frame: deltaTime, and how far realtimeSinceStartup moves each frame.</summary>
        public static float frameStep = 1f / 60;
        public static TextWriter log = Console.Out;
        public static string dataPath = "";
        public static string[] layerNames = new string[32];
        public static string[] webcams = new string[0];

        /// <summary>Every object of the scene, inactive ones and prefabs included, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> scene => objects;

        /// <summary>An empty scene with the clock at 0, for a new scene to be built.</summary>
        public static void Reset()
        {
            objects.Clear();
            components.Clear();
            started = false;
            rendering = null;
            tap = null;
            Time.deltaTime = 0;
            Time.realtimeSinceStartup = 0;
            RenderTexture.active = null;
            RenderSettings.fog = false;
            RenderSettings.ambientIntensity = 1;
        }

        /// <summary>A touch at screen pixel x, y (from the top left) in the next frame.</summary>
        public static void Tap(float x, float y) => tap = (x, y);

        /// <summary>
        /// One frame: at the first, Awake for the active scene; then Start where it is due, Update,
        /// LateUpdate, every enabled camera by depth, and OnGUI.
        /// </summary>
        public static void Step()
        {
            Time.deltaTime = frameStep;
            Time.realtimeSinceStartup += frameStep;
            if (!started)
            {
                started = true;
                foreach (Component c in components.ToList()) if (c.gameObject.activeInHierarchy) Awake(c);
            }
            foreach (MonoBehaviour b in Live().Where(b => !b.started && Running(b)))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Live()) if (b.started) Send(b, "Update");
            foreach (MonoBehaviour b in Live()) if (b.started) Send(b, "LateUpdate");
            foreach (Camera cam in components.OfType<Camera>().Where(c => c.enabled && c.gameObject.activeInHierarchy).OrderBy(c => c.depth).ToList()) cam.Render();
            foreach (MonoBehaviour b in Live()) if (b.started) Send(b, "OnGUI");
            tap = null;
        }

        static List<MonoBehaviour> Live() => components.OfType<MonoBehaviour>().ToList();
        static bool Running(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        internal static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            if (c is MonoBehaviour b) Send(b, "Awake");
        }

        /// <summary>Awake, once the scene has started, for what has just become active under root.</summary>
        internal static void AwakeTree(GameObject root)
        {
            if (!started) return;
            foreach (Component c in root.GetComponentsInChildren<Component>()) Awake(c);
        }

        internal static void SendAll(GameObject target, string message)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Send(b, message);
        }

        internal static bool Has(MonoBehaviour b, string message) => Method(b.GetType(), message) != null;

        /// <summary>Calls the message if the script has it. An exception is printed and the frame goes on.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = Method(b.GetType(), message);
            if (method == null || (message != "Awake" && !Running(b))) return;
            try
            {
                method.Invoke(b, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                log.WriteLine(inner.GetType().Name + ": " + inner.Message + Environment.NewLine + "  " + inner.StackTrace?.Split('\n')[0].Trim());
            }
        }

        static MethodInfo Method(Type type, string message)
        {
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == message);
                messages[(type, message)] = method;
            }
            return method;
        }
    }
}

// Stand-in for the Unity engine: the host's side. It runs frames in Unity's order, loads scenes from
// builders that the host registers, and keeps the objects, coroutines and Invokes of the run.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string activeScene = "";
        internal static string sceneToLoad;
        internal static int frame;
        static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class PendingInvoke
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public float time;
            public readonly float repeat;

            public PendingInvoke(MonoBehaviour owner, string method, float time, float repeat)
            {
                this.owner = owner;
                this.method = method;
                this.time = time;
                this.repeat = repeat;
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects = new List<GameObject>();
            toDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            scenes.Clear();
            activeScene = "";
            sceneToLoad = null;
            frame = 0;
            building = false;
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Physics.contacts.Clear();
        }

        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        // A root kept out of the scene until instantiated; a UI prefab has a RectTransform.
        public static GameObject Prefab(string name, bool ui = false)
        {
            GameObject go = new GameObject(name, ui ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.prefab = true;
            return go;
        }

        public static void PressKey(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Time.fixedDeltaTime - 1e-3));
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            frame++;
            Input.BeginFrame();
            // Every Step runs exactly one FixedUpdate and one Update, and deltaTime is always the
            // fixed 0.02 s scaled by timeScale, whereas Unity's frame time varies and a Unity
            // frame can run zero or several FixedUpdates.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            CallStarts();
            Broadcast("FixedUpdate");
            Physics.Step();
            CallStarts();
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.Dead || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (c.Ready)
                {
                    c.Advance();
                }
            }
            foreach (PendingInvoke inv in invokes.ToArray())
            {
                if (inv.owner.Dead)
                {
                    invokes.Remove(inv);
                }
                else if (inv.owner.gameObject.activeInHierarchy && Time.time >= inv.time - 1e-4f)
                {
                    if (inv.repeat > 0f)
                    {
                        inv.time += inv.repeat;
                    }
                    else
                    {
                        invokes.Remove(inv);
                    }
                    Call(inv.owner, inv.method);
                }
            }
            Broadcast("LateUpdate");
            Input.EndFrame();
            foreach (Object o in toDestroy.ToArray())
            {
                DestroyNow(o);
            }
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                LoadNow();
            }
        }

        static void LoadNow()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.InScene && !go.transform.root.gameObject.dontDestroy)
                {
                    DestroyNow(go);
                }
            }
            activeScene = name;
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                AwakeAll(go);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.InScene)
                {
                    yield return go;
                }
            }
        }

        // Awake for each behaviour of this object and its children that is active in the scene and has not had it yet.
        internal static void AwakeAll(GameObject go)
        {
            if (building || !go.InScene || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.awoken && !mb.Dead)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                AwakeAll(child.gameObject);
            }
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours(GameObject go)
        {
            if (go.InScene && go.activeInHierarchy)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.Dead)
                    {
                        yield return mb;
                    }
                }
            }
        }

        static void CallStarts()
        {
            foreach (GameObject go in SceneObjects())
            {
                foreach (MonoBehaviour mb in LiveBehaviours(go))
                {
                    if (!mb.started)
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in SceneObjects())
            {
                foreach (MonoBehaviour mb in LiveBehaviours(go))
                {
                    if (mb.started)
                    {
                        Call(mb, message);
                    }
                }
            }
        }

        // Sends a message with one argument to the enabled behaviours of an object, as the physics step does.
        internal static void Send(GameObject go, string message, object argument)
        {
            // Disabled behaviours get no message here, whereas Unity also sends collision and
            // trigger messages to disabled behaviours.
            foreach (MonoBehaviour mb in LiveBehaviours(go))
            {
                Call(mb, message, argument);
            }
        }

        static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), name, args.Length);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(mb, args);
                if (result is System.Collections.IEnumerator routine)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[(type, name)] = found;
            return found;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
        /// <summary>
        /// Read-only here, while Unity's Time.fixedDeltaTime can be set; the 0.02 s value is
        /// Unity's default.
        /// </summary>
        public static readonly float fixedDeltaTime = 0.02f;
    }

    /// <summary>
    /// Only None, Space and A to Z exist, with the same numbers Unity gives them; Unity's KeyCode
    /// has many more keys.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// Keys come only from EngineHost.PressKey, not from a device, and read as down only during
        /// the Step after the press, since BeginFrame moves them into the down set and EndFrame
        /// clears it.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            down = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
        }
    }

    /// <summary>
    /// Holds only ints, in memory, so values last until EngineHost.Reset and never reach disk,
    /// unlike Unity's PlayerPrefs, which also stores floats and strings and keeps them between
    /// runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
        /// <summary>
        /// Both draw methods are empty here, while Unity draws the line or ray in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    /// <summary>
    /// No isDone, progress or allowSceneActivation here, unlike Unity's AsyncOperation.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = EngineHost.activeScene };

        public static void LoadScene(string sceneName)
        {
            if (EngineHost.scenes.ContainsKey(sceneName))
            {
                EngineHost.sceneToLoad = sceneName;
            }
            else
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // The async load is the same deferred load as LoadScene, done at the end of the Step
            // in progress or of the next one, so the returned operation never shows a load in
            // progress.
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.AI
{
}

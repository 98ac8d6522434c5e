// Stand-in for the Unity engine: the player loop and scene loading, driven by the host. Not Unity API.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static bool building;
        internal static int frame;
        static string pendingScene;
        internal static AsyncOperation pendingAsync;

        /// <summary>Scene builders by name, supplied by the host.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName { get; private set; }
        /// <summary>Exceptions thrown by the game's messages and coroutines, logged and passed over as Unity does.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed).ToList(); } }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static void QueueDestroy(Object obj) { toDestroy.Add(obj); }

        internal static void LogException(string where, Exception e)
        {
            string message = e.GetType().Name + " in " + where + ": " + e.Message;
            Errors.Add(message + "\n" + e.StackTrace);
            Debug.LogError(message);
        }

        /// <summary>Input for the next frame: a tap at world point (x, z), screen x, y of the top-down view.</summary>
        public static void Tap(float x, float z)
        {
            Input.mouseUp = true;
            Input.mousePosition = new Vector3(x, z, 0);
        }

        public static void Key(string buttonName) { Input.buttonsDown.Add(buttonName); }

        /// <summary>Replaces every object not kept by DontDestroyOnLoad with the named scene.</summary>
        public static void Load(string name)
        {
            if (!Scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
            {
                DestroyNow(go);
            }
            SceneName = name;
            int first = objects.Count;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            // Awake and OnEnable for the scene's active objects, in the order they were made.
            foreach (GameObject go in objects.Skip(first).ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                {
                    if (!b.awoken && !b.destroyed && go.activeInHierarchy) b.Wake();
                }
            }
            ProcessDestroys();
        }

        /// <summary>One frame of dt unscaled seconds.</summary>
        public static void Frame(float dt = 0.02f)
        {
            frame++;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            List<Behaviour> live = LiveBehaviours();
            foreach (Behaviour b in live)
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    b.SendMessageOnce("Start");
                }
            }
            live = LiveBehaviours();
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame while timeScale is positive, whatever dt
                // is; Unity runs it zero or more times a frame on a fixed timestep.
                foreach (Behaviour b in live) if (b.started && Runs(b)) b.SendMessageOnce("FixedUpdate");
            }
            // No LateUpdate is ever sent in this loop, unlike Unity, which calls it after every
            // Update.
            foreach (Behaviour b in live) if (b.started && Runs(b)) b.SendMessageOnce("Update");
            foreach (NavMeshAgent agent in live.OfType<NavMeshAgent>()) if (Runs(agent)) agent.Move();

            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.Ready()) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.Where(i => Time.time >= i.at).ToList())
            {
                invokes.Remove(i);
                if (i.owner) i.owner.SendMessageOnce(i.method);
            }

            Input.mouseUp = false;
            Input.buttonsDown.Clear();
            ProcessDestroys();
            if (pendingAsync != null)
            {
                pendingAsync.progress = Mathf.Min(1f, pendingAsync.progress + 0.25f);
                if (pendingAsync.progress >= 1f)
                {
                    AsyncOperation op = pendingAsync;
                    pendingAsync = null;
                    Load(op.sceneName);
                    op.isDone = true;
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        /// <summary>Destroys every object, kept ones too, and resets time and input: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingScene = null;
            pendingAsync = null;
            Errors.Clear();
            Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1;
            Input.mouseUp = false;
            Input.buttonsDown.Clear();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        internal static void LoadAtEndOfFrame(string name) { pendingScene = name; }

        static bool Runs(Behaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

        static List<Behaviour> LiveBehaviours()
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
        }

        /// <summary>Runs the messages of an object whose active state in the hierarchy changed, and of its children.</summary>
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (nowActive)
                {
                    if (!building) b.Wake();
                }
                else
                {
                    if (b.awoken && b.enabled) b.SendMessageOnce("OnDisable");
                    // Deactivating an object stops its coroutines.
                    if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, nowActive);
            }
        }

        static void ProcessDestroys()
        {
            List<Object> list = toDestroy.ToList();
            toDestroy.Clear();
            foreach (Object obj in list)
            {
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c && !c.destroyed)
                {
                    if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) b.SendMessageOnce("OnDisable");
                    // As in DestroyNow, no OnDestroy is sent for a destroyed component here.
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
                else obj.destroyed = true;
            }
        }

        /// <summary>
        /// No OnDestroy message is sent when an object or its components are destroyed here, though
        /// Unity sends it to behaviours that have awoken.
        /// </summary>
        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy)
            {
                foreach (Behaviour b in go.components.OfType<Behaviour>()) if (b.awoken && b.enabled) b.SendMessageOnce("OnDisable");
            }
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
        }
    }
}

// Stand-in for the engine's player loop and scene files. Not part of the engine's API: the host
// program and the tests drive the stand-in through this class.
//
// One Step(dt) is one frame, in this order: the clock advances by dt; the objects given to Destroy
// between frames (by the host's commands, as a tap in the last frame would) are destroyed; a scene
// load asked for in an earlier frame takes effect (the old scene's live objects are destroyed
// except DontDestroyOnLoad roots, the scene registered under that name is built, then
// SceneManager.sceneLoaded is raised); Start runs on enabled scripts that have not started; actions
// given to Post run; Update; coroutines waiting for a frame, for seconds of game time or for a
// download; LateUpdate; coroutines waiting for the end of the frame; then the objects given to
// Destroy are destroyed.
//
// Lifecycle methods (Awake, Start, Update, LateUpdate, OnDestroy) are found by name, without
// parameters and at any access level, on the script's most-derived class that declares them. A
// method named Reset is never called. Exceptions a script throws in any of them, in a coroutine,
// a posted action or a scene build are logged like Debug.LogException and the loop goes on.
//
// Prefab templates (CreatePrefab, and every object parented under one) are not live: no Awake,
// Start or Update, not destroyed by a scene load, not listed in LiveObjects. Instantiate of a
// template gives a live copy. Parent objects under a template before adding their components.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static readonly List<MethodInfo> s_AfterSceneLoad = new List<MethodInfo>();
        private static readonly Dictionary<Type, MethodInfo[]> s_Messages = new Dictionary<Type, MethodInfo[]>();

        private static string s_PendingScene;
        private static int s_PendingSceneFrame;
        private static AsyncOperation s_PendingSceneOp;
        private static string s_ActiveScene = string.Empty;
        private static bool s_InStep;

        private static string s_ResourcesPath;
        private static string s_DeviceId;
        private static string s_DefaultDeviceId;

        /// <summary>True from the start of a Step until its end-of-frame coroutines begin.</summary>
        internal static bool s_BeforeEndOfFrame;

        // ---- host API ----------------------------------------------------------------------

        /// <summary>Registers the code that builds the scene called <paramref name="name"/> (what
        /// the engine reads from a scene file).</summary>
        public static void RegisterScene(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        /// <summary>Runs the static methods marked [RuntimeInitializeOnLoadMethod(BeforeSceneLoad)]
        /// in these assemblies now; those marked AfterSceneLoad run after the next scene load.</summary>
        public static void RunInitializeOnLoadMethods(params Assembly[] assemblies)
        {
            foreach (var asm in assemblies)
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }

                foreach (var t in types)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var attr = (RuntimeInitializeOnLoadMethodAttribute)m.GetCustomAttribute(typeof(RuntimeInitializeOnLoadMethodAttribute));
                        if (attr == null || m.GetParameters().Length != 0 || m.ContainsGenericParameters) continue;
                        if (attr.loadType == RuntimeInitializeLoadType.BeforeSceneLoad) Invoke(null, m, null);
                        else s_AfterSceneLoad.Add(m);
                    }
                }
            }
        }

        /// <summary>Same as SceneManager.LoadSceneAsync: the load takes effect on the next Step.</summary>
        public static void LoadScene(string name)
        {
            RequestSceneLoad(name);
        }

        /// <summary>Runs one frame and advances the game clock by <paramref name="deltaSeconds"/>.</summary>
        public static void Step(float deltaSeconds)
        {
            if (s_InStep) throw new InvalidOperationException("Engine.Step called from inside a frame.");
            s_InStep = true;
            s_BeforeEndOfFrame = true;
            try
            {
                Time.s_FrameCount++;
                Time.s_DeltaTime = deltaSeconds;
                Time.s_Clock += deltaSeconds;

                ProcessDestroys();
                if (s_PendingScene != null && s_PendingSceneFrame < Time.s_FrameCount) DoSceneLoad();

                for (int pass = 0; pass < 8; pass++)
                {
                    bool any = false;
                    foreach (var mb in s_Behaviours.ToArray())
                    {
                        if (mb.m_Started || !Runnable(mb)) continue;
                        mb.m_Started = true;
                        any = true;
                        var result = Invoke(mb, MessagesOf(mb)[1], null);
                        var routine = result as IEnumerator;
                        if (routine != null) mb.StartCoroutine(routine);
                    }

                    if (!any) break;
                }

                int n = s_Posted.Count;
                for (int i = 0; i < n; i++)
                {
                    Action a;
                    if (!s_Posted.TryDequeue(out a)) break;
                    try
                    {
                        a();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }

                foreach (var mb in s_Behaviours.ToArray())
                    if (mb.m_Started && Runnable(mb)) Invoke(mb, MessagesOf(mb)[2], null);

                Coroutines.RunFrame();

                foreach (var mb in s_Behaviours.ToArray())
                    if (mb.m_Started && Runnable(mb)) Invoke(mb, MessagesOf(mb)[3], null);

                s_BeforeEndOfFrame = false;
                Coroutines.RunEndOfFrame();

                ProcessDestroys();
            }
            finally
            {
                s_BeforeEndOfFrame = false;
                s_InStep = false;
            }
        }

        /// <summary>Queues an action to run on the main loop at the next Step. Thread-safe.</summary>
        public static void Post(Action action)
        {
            if (action != null) s_Posted.Enqueue(action);
        }

        /// <summary>Makes a prefab template: a GameObject that is not live (no Awake/Start/Update, not
        /// destroyed by scene loads, not listed as a scene object). Objects parented under it are part
        /// of it. Instantiate of it gives a live copy.</summary>
        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name);
            go.m_IsPrefabTemplate = true;
            return go;
        }

        /// <summary>Every live GameObject (roots and children), in creation order.</summary>
        public static IEnumerable<GameObject> LiveObjects
        {
            get { return s_Objects.Where(go => go.IsLive).ToArray(); }
        }

        /// <summary>The name of the last scene loaded ("" before the first).</summary>
        public static string ActiveSceneName
        {
            get { return s_ActiveScene; }
        }

        /// <summary>The folder Resources.Load reads. Default AppContext.BaseDirectory/Resources; set
        /// null to restore the default.</summary>
        public static string ResourcesPath
        {
            get { return s_ResourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set { s_ResourcesPath = value; }
        }

        /// <summary>Application.persistentDataPath: AppContext.BaseDirectory/PersistentData.</summary>
        public static string PersistentDataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "PersistentData"); }
        }

        /// <summary>SystemInfo.deviceUniqueIdentifier. Default: a hash of /etc/machine-id (or of the
        /// machine and user name), stable on one machine; set null to restore the default.</summary>
        public static string DeviceUniqueIdentifier
        {
            get { return s_DeviceId ?? (s_DefaultDeviceId ?? (s_DefaultDeviceId = MakeDeviceId())); }
            set { s_DeviceId = value; }
        }

        /// <summary>True once the game has called Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Destroys every object (OnDestroy runs on awoken scripts), forgets registered
        /// scenes, sceneLoaded handlers, pending loads, posted actions, coroutines and deferred
        /// destroys, and sets the clock back to zero. Path and device overrides and PlayerPrefs are
        /// kept.</summary>
        public static void Reset()
        {
            Action ignored;
            while (s_Posted.TryDequeue(out ignored))
            {
            }

            s_PendingScene = null;
            s_PendingSceneOp = null;
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.transform.parent == null) DestroyGameObjectNow(go);
            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed) DestroyGameObjectNow(go);

            s_Objects.Clear();
            s_Behaviours.Clear();
            s_PendingDestroy.Clear();
            s_Scenes.Clear();
            s_AfterSceneLoad.Clear();
            Coroutines.Clear();
            SceneManager.ClearHandlers();
            while (s_Posted.TryDequeue(out ignored))
            {
            }

            s_ActiveScene = string.Empty;
            Time.s_Clock = 0;
            Time.s_DeltaTime = 0f;
            Time.s_FrameCount = 0;
            QuitRequested = false;
        }

        // ---- used by the rest of the stand-in ---------------------------------------------------

        internal static AsyncOperation RequestSceneLoad(string name)
        {
            if (name == null || !s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }

            s_PendingScene = name;
            s_PendingSceneFrame = Time.s_FrameCount;
            s_PendingSceneOp = new AsyncOperation();
            return s_PendingSceneOp;
        }

        internal static void RegisterGameObject(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void RegisterComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null) s_Behaviours.Add(mb);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (s_PendingDestroy.FindIndex(o => ReferenceEquals(o, obj)) < 0) s_PendingDestroy.Add(obj);
        }

        /// <summary>Runs Awake on a component that has not been awoken.</summary>
        internal static void AwakeComponent(Component c)
        {
            if (c.m_Awoken || c.m_Destroyed) return;
            c.m_Awoken = true;
            var mb = c as MonoBehaviour;
            if (mb != null) Invoke(mb, MessagesOf(mb)[0], null);
        }

        /// <summary>Called after an object's active flag or parent changed: wakes the components of
        /// the objects that are now live and active, stops the coroutines of those that are not.</summary>
        internal static void OnHierarchyActiveChanged(GameObject go)
        {
            if (go.IsLive && go.activeInHierarchy) AwakeTree(go);
            else Coroutines.StopInactive();
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.IsLive || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!go.IsLive || !go.activeInHierarchy) return;
                if (!c.m_Awoken && !c.m_Destroyed) AwakeComponent(c);
            }

            foreach (var child in go.transform.m_Children.ToArray())
                AwakeTree(child.m_GameObject);
        }

        /// <summary>Calls a method, logging what it throws; returns its result.</summary>
        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            return null;
        }

        // ---- internals -----------------------------------------------------------------------------

        private static bool Runnable(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Awoken && mb.enabled && mb.m_GameObject.IsLive && mb.m_GameObject.activeInHierarchy;
        }

        /// <summary>Awake, Start, Update, LateUpdate, OnDestroy of a script class (null when absent).</summary>
        private static MethodInfo[] MessagesOf(MonoBehaviour mb)
        {
            var type = mb.GetType();
            MethodInfo[] found;
            if (!s_Messages.TryGetValue(type, out found))
            {
                var names = new[] { "Awake", "Start", "Update", "LateUpdate", "OnDestroy" };
                found = new MethodInfo[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        var m = t.GetMethod(names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                            null, Type.EmptyTypes, null);
                        if (m != null && !m.ContainsGenericParameters)
                        {
                            found[i] = m;
                            break;
                        }
                    }
                }

                s_Messages[type] = found;
            }

            return found;
        }

        private static void DoSceneLoad()
        {
            string name = s_PendingScene;
            var op = s_PendingSceneOp;
            s_PendingScene = null;
            s_PendingSceneOp = null;
            Action build;
            if (!s_Scenes.TryGetValue(name, out build)) return;

            foreach (var go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.IsLive && go.transform.parent == null && !go.m_DontDestroyOnLoad)
                    DestroyGameObjectNow(go);

            s_ActiveScene = name;
            try
            {
                if (build != null) build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            if (s_AfterSceneLoad.Count > 0)
            {
                var after = s_AfterSceneLoad.ToArray();
                s_AfterSceneLoad.Clear();
                foreach (var m in after) Invoke(null, m, null);
            }

            if (op != null) op.m_IsDone = true;
            SceneManager.RaiseSceneLoaded(new Scene(name), LoadSceneMode.Single);
        }

        private static void ProcessDestroys()
        {
            for (int guard = 0; guard < 100 && s_PendingDestroy.Count > 0; guard++)
            {
                var batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        private static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            if (o is GameObject) DestroyGameObjectNow((GameObject)o);
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component) DestroyComponentNow((Component)o);
            else o.m_Destroyed = true;
        }

        private static void DestroyGameObjectNow(GameObject root)
        {
            var tree = new List<GameObject>();
            Collect(root, tree);
            foreach (var go in tree)
                foreach (var c in go.m_Components.ToArray())
                    CallOnDestroy(c);

            foreach (var go in tree)
            {
                foreach (var c in go.m_Components)
                {
                    c.m_Destroyed = true;
                    var mb = c as MonoBehaviour;
                    if (mb != null) RemoveRef(s_Behaviours, mb);
                }

                go.m_Destroyed = true;
                RemoveRef(s_Objects, go);
            }

            var p = root.transform.m_Parent;
            if (p != null)
            {
                RemoveRef(p.m_Children, root.transform);
                root.transform.m_Parent = null;
            }

            Coroutines.StopInactive();
        }

        private static void DestroyComponentNow(Component c)
        {
            CallOnDestroy(c);
            c.m_Destroyed = true;
            if (!ReferenceEquals(c.m_GameObject, null)) RemoveRef(c.m_GameObject.m_Components, c);
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                RemoveRef(s_Behaviours, mb);
                Coroutines.StopAll(mb);
            }
        }

        private static void CallOnDestroy(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.m_Destroyed || !mb.m_Awoken) return;
            Invoke(mb, MessagesOf(mb)[4], null);
        }

        /// <summary>Removes by reference (Object.Equals treats all destroyed objects as equal).</summary>
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        private static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var child in go.transform.m_Children.ToArray()) Collect(child.m_GameObject, into);
        }

        private static string MakeDeviceId()
        {
            string seed = null;
            try
            {
                if (File.Exists("/etc/machine-id")) seed = File.ReadAllText("/etc/machine-id").Trim();
            }
            catch (Exception)
            {
            }

            if (string.IsNullOrEmpty(seed)) seed = Environment.MachineName + "/" + Environment.UserName;
            using (var sha = SHA1.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(seed));
                var sb = new StringBuilder();
                foreach (var b in hash) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}

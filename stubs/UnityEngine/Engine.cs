// Unity engine stand-in: the player loop. Scenes registered by the host, object lifecycle in
// Unity's order (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, Invoke,
// deferred Destroy and Instantiate cloning. The host drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class InvokeCall { public MonoBehaviour owner; public string method; public double at; }
        sealed class PendingDestroy { public Object obj; public double at; }

        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static bool building, prefabMode;
        static string pendingScene;

        /// <summary>The scene that is loaded now.</summary>
        public static string ActiveScene { get; private set; } = "";
        public static int ActiveSceneIndex { get { return sceneOrder.IndexOf(ActiveScene); } }
        /// <summary>Exceptions thrown by the game's scripts; each is also printed, as Unity's console would.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Called once a frame after Start and the physics step, before Update (the network stand-in reads its events here).</summary>
        public static event Action BeforeUpdate;
        public static bool QuitRequested { get; set; }
        /// <summary>How many scenes were loaded so far.</summary>
        public static int LoadCount { get; private set; }

        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
            scenes[name] = build;
        }

        internal static string SceneName(int index) { return sceneOrder[index]; }

        /// <summary>Makes a prefab: every object created inside build is outside the scene and never wakes.</summary>
        public static GameObject MakePrefab(Func<GameObject> build)
        {
            bool old = prefabMode;
            prefabMode = true;
            try { return build(); }
            finally { prefabMode = old; }
        }

        public static void RegisterResource(string name, GameObject prefab) { resources[name] = prefab; }
        internal static GameObject Resource(string name) { return resources.TryGetValue(name, out var g) ? g : null; }

        internal static void Register(GameObject go)
        {
            if (prefabMode) { go.prefab = true; return; }
            go.inScene = true;
            sceneObjects.Add(go);
        }

        /// <summary>Loads a scene at once: the old scene's objects are destroyed, the new one is built, then it wakes.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene not registered: " + name);
            pendingScene = null;
            foreach (var go in sceneObjects.ToList()) if (go.transform.parent is null) DestroyNow(go);
            sceneObjects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            ActiveScene = name;
            LoadCount++;
            Time.levelLoadTime = Time.timeValue;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var go in sceneObjects.ToList()) if (go.transform.parent is null) Wake(go);
        }

        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene not registered: " + name);
            pendingScene = name;
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            // Game time moves by Time.deltaTime on every Step, whatever the wall clock does; in
            // Unity each frame's deltaTime is the measured duration of the previous frame.
            Time.timeValue += Time.deltaTime;
            Time.frameCount++;
            foreach (var b in Behaviours().ToList())
            {
                if (!b.started && Live(b) && b.enabledValue && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Physics.Step();
            BeforeUpdate?.Invoke();
            // Step sends Update but no LateUpdate; Unity calls LateUpdate on every enabled
            // behaviour after the frame's Updates and coroutines.
            foreach (var b in Behaviours().ToList())
                if (b.started && Live(b) && b.enabledValue && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.done && c.resumeAt <= Time.timeValue + 1e-9) Advance(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.Where(i => i.at <= Time.timeValue + 1e-9).ToList())
            {
                invokes.Remove(i);
                if (Live(i.owner)) Call(i.owner, i.method);
            }
            foreach (var go in sceneObjects.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToList()) c.EngineUpdate();
            foreach (var d in destroys.Where(d => d.at <= Time.timeValue + 1e-9).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingScene != null) LoadScene(pendingScene);
        }

        public static void Step(int frames) { for (int i = 0; i < frames; i++) Step(); }

        static bool Live(Object o) { return !(o is null) && !o.destroyed; }

        internal static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var go in sceneObjects)
                foreach (var c in go.components)
                    if (c is MonoBehaviour m) yield return m;
        }

        internal static void Wake(GameObject go)
        {
            if (!go.inScene || go.destroyed || building) return;
            foreach (var c in go.components.ToList())
            {
                if (!go.activeInHierarchy) return;
                if (!(c is MonoBehaviour m) || m.destroyed) continue;
                if (!m.awoken)
                {
                    m.awoken = true;
                    Call(m, "Awake");
                }
                if (m.enabledValue && go.activeInHierarchy && !m.destroyed) Enable(m);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (go.activeInHierarchy && child.gameObject.activeSelf) Wake(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var m in go.components.OfType<MonoBehaviour>().ToList())
            {
                StopEverything(m);
                Disable(m);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        /// <summary>OnEnable, once; OnDisable is sent only to a behaviour that had its OnEnable.</summary>
        internal static void Enable(MonoBehaviour m)
        {
            if (m.onEnabled) return;
            m.onEnabled = true;
            Call(m, "OnEnable");
        }

        internal static void Disable(MonoBehaviour m)
        {
            if (!m.onEnabled) return;
            m.onEnabled = false;
            Call(m, "OnDisable");
        }

        static void StopEverything(MonoBehaviour m)
        {
            foreach (var c in coroutines) if (c.owner == (object)m) c.done = true;
            invokes.RemoveAll(i => i.owner == (object)m);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new PendingDestroy { obj = obj, at = Time.timeValue + t });
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in go.Hierarchy().ToList())
                {
                    foreach (var c in g.components.ToList()) Teardown(c);
                    g.destroyed = true;
                    sceneObjects.Remove(g);
                }
                if (go.transform.parentValue is object) go.transform.parentValue.children.Remove(go.transform);
            }
            else if (obj is Component comp)
            {
                Teardown(comp);
                comp.gameObject.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        /// <summary>A component's end: a behaviour stops, gets OnDisable and (if it woke) OnDestroy.</summary>
        static void Teardown(Component c)
        {
            if (c is MonoBehaviour m)
            {
                StopEverything(m);
                Disable(m);
                if (m.awoken) Call(m, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (methodCache.TryGetValue(key, out var found)) return found;
            MethodInfo result = null;
            for (Type t = type; t != null && result == null; t = t.BaseType)
                result = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (argCount < 0 ? m.GetParameters().Length == 0 : m.GetParameters().Length >= argCount
                        && m.GetParameters().Skip(argCount).All(p => p.HasDefaultValue)));
            methodCache[key] = result;
            return result;
        }

        /// <summary>Sends a message: calls the named method of the behaviour if it has one, whatever its access.</summary>
        public static bool Call(MonoBehaviour b, string method, params object[] args)
        {
            args = args ?? new object[0];
            var m = FindMethod(b.GetType(), method, args.Length) ?? FindMethod(b.GetType(), method, -1);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] full = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) full[i] = i < args.Length ? args[i] : ps[i].DefaultValue;
            if (ps.Length == 0) full = null;
            try
            {
                // Only Start's returned enumerator is run as a coroutine; for any other message an
                // IEnumerator method's enumerator is dropped, so its body never runs, while Unity
                // also runs collision and trigger messages written as IEnumerator as coroutines.
                if (m.Invoke(b, full) is IEnumerator e && method == "Start") StartCoroutine(b, e, null);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
            return true;
        }

        public static bool HasMethod(MonoBehaviour b, string method, int argCount) { return FindMethod(b.GetType(), method, argCount) != null; }

        internal static void Report(Exception ex)
        {
            Errors.Add(ex);
            Console.Error.WriteLine(ex);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (!Live(c.owner) || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception ex) { Report(ex); more = false; }
            if (!more) { c.done = true; return; }
            // Anything yielded other than WaitForSeconds, including a Coroutine, WaitForEndOfFrame
            // or WaitForFixedUpdate, resumes on the next frame; Unity waits for a yielded
            // Coroutine to finish, and for the end of the frame or the next physics step.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.timeValue + w.seconds : Time.timeValue + Time.deltaTime / 2;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, at = Time.timeValue + time });
        }
    }
}

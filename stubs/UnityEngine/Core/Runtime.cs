// Stand-in for the Unity player loop: life-cycle messages by reflection, coroutines, Invoke, destroys and scene switches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Scheduled> Timers = new List<Scheduled>();
        internal static readonly List<AsyncOperation> AsyncOps = new List<AsyncOperation>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static List<GameObject> s_Built;
        internal static int s_Building;
        internal static bool s_BuildingPrefab;
        internal static string s_PendingScene;
        internal static AsyncOperation s_PendingOp;

        internal class Scheduled
        {
            internal float m_Time;
            internal Action m_Action;
            internal Object m_Owner;
        }

        internal static void Register(GameObject go)
        {
            if (s_BuildingPrefab) { go.m_IsPrefab = true; return; }
            Objects.Add(go);
            s_Built?.Add(go);
        }

        internal static bool Asleep(GameObject go) { return go.m_IsPrefab || s_Building > 0; }

        internal static void Created(Component c)
        {
            if (!Asleep(c.gameObject)) Wake(c);
        }

        internal static void Wake(Component c)
        {
            var b = c as Behaviour;
            if (b == null || b.m_Destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.m_Awoken) { b.m_Awoken = true; Call(b, "Awake", null); }
            if (b.m_Enabled && !b.m_EnabledCalled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
            {
                b.m_EnabledCalled = true;
                Call(b, "OnEnable", null);
            }
        }

        static void Disable(Behaviour b)
        {
            if (!b.m_EnabledCalled) return;
            b.m_EnabledCalled = false;
            Call(b, "OnDisable", null);
        }

        internal static void ActivationChanged(GameObject go)
        {
            if (Asleep(go)) return;
            bool active = go.activeInHierarchy;
            foreach (GameObject g in Subtree(go))
            {
                if (g.activeInHierarchy != active) continue;
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (active) Wake(c);
                    else if (c is Behaviour b)
                    {
                        Disable(b);
                        if (b is MonoBehaviour m) StopCoroutines(m, x => true);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (Asleep(b.gameObject) || !b.m_Awoken) return;
            if (b.m_Enabled) Wake(b);
            else Disable(b);
        }

        internal static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform c in list[i].transform.m_Children) list.Add(c.gameObject);
            return list;
        }

        // The builder runs with every wake deferred; then the new objects wake in creation order.
        internal static T Build<T>(Func<T> build)
        {
            List<GameObject> outer = s_Built;
            var built = new List<GameObject>();
            s_Built = built;
            s_Building++;
            T result;
            try { result = build(); }
            finally { s_Building--; s_Built = outer; outer?.AddRange(built); }
            if (s_Building == 0) WakeAll(built);
            return result;
        }

        internal static void WakeAll(IEnumerable<GameObject> objects)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.m_Destroyed && g.activeInHierarchy)
                    foreach (Component c in g.m_Components.ToArray()) Wake(c);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && !x.IsGenericMethodDefinition).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            s_Methods[(type, name)] = m;
            return m;
        }

        internal static bool Has(Component c, string name) { return Find(c.GetType(), name) != null; }

        // Calls a message method by name with the given arguments, as Unity's messages do: a method without
        // parameters is called without them; missing arguments take their defaults. Exceptions are logged.
        internal static object Call(Component target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            var call = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                object a = args != null && i < args.Length ? args[i] : null;
                if (a == null && ps[i].HasDefaultValue) a = ps[i].DefaultValue;
                if (a == null && ps[i].ParameterType.IsValueType) a = Activator.CreateInstance(ps[i].ParameterType);
                call[i] = a;
            }
            try { return m.Invoke(m.IsStatic ? null : target, call); }
            catch (TargetInvocationException e) { Host.Exception(e.InnerException ?? e); return null; }
            catch (ArgumentException e) { Host.Exception(e); return null; }
        }

        internal static bool Send(GameObject go, string name, object arg)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToArray())
                if (!b.m_Destroyed && Has(b, name)) { any = true; Call(b, name, arg); }
            return any;
        }

        internal static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return Objects.ToArray().Where(g => !g.m_Destroyed && g.activeInHierarchy)
                          .SelectMany(g => g.m_Components.OfType<MonoBehaviour>().ToArray());
        }

        static void CallAll(string name)
        {
            foreach (MonoBehaviour b in LiveBehaviours().ToArray())
                if (b.m_Started && b.m_Enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy && Has(b, name))
                    Call(b, name, null);
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in LiveBehaviours().ToArray())
                {
                    if (b.m_Started || !b.m_Awoken || !b.m_Enabled || b.m_Destroyed || !b.gameObject.activeInHierarchy) continue;
                    b.m_Started = true;
                    any = true;
                    if (Call(b, "Start", null) is IEnumerator e) StartCoroutine(b, e, "Start");
                }
            }
        }

        internal static void Frame()
        {
            Input.BeginFrame();
            float dt = Host.FrameTime * Time.timeScale;
            Time.unscaledTime += Host.FrameTime;
            Time.time += dt;
            Time.frameCount++;
            Time.renderedFrameCount++;
            Time.s_FixedAccumulator += dt;
            // This runs as many fixed steps as the accumulator allows, with no cap like Unity's
            // Time.maximumDeltaTime. The 1e-5 slack lets a 0.02 step fire when float sums land
            // just below 0.02.
            while (Time.s_FixedAccumulator >= Time.fixedDeltaTime - 1e-5f && Time.fixedDeltaTime > 0f)
            {
                Time.s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            // Starts run only after the FixedUpdate pass, and CallAll skips behaviours that have
            // not started, so a new behaviour misses FixedUpdate in its first frame. Unity calls
            // Start before the first FixedUpdate.
            RunStarts();
            CallAll("Update");
            Resume(false);
            RunTimers();
            foreach (Animator a in Host.Live<Animator>().ToArray()) a.IKPass();
            CallAll("LateUpdate");
            Resume(true);
            StepAsyncOps();
            ProcessDestroys();
            LoadPendingScene();
        }

        // --- coroutines ---
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = method };
            Coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Owner.m_Destroyed || !c.m_Owner.gameObject.activeInHierarchy) { c.m_Done = true; break; }
                bool more;
                try { more = c.m_Routine.MoveNext(); }
                catch (Exception e) { Host.Exception(e); more = false; }
                if (!more) { c.m_Done = true; break; }
                object y = c.m_Routine.Current;
                c.m_Wait = y;
                c.m_EndOfFrame = y is WaitForEndOfFrame;
                c.m_ResumeFrame = Time.frameCount + 1;
                c.m_ResumeTime = y is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
                if (y is IEnumerator nested)
                {
                    Coroutine n = StartCoroutine(c.m_Owner, nested, null);
                    if (n == null || n.m_Done) continue;
                    c.m_Wait = n;
                }
                break;
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.m_Wait)
            {
                case Coroutine other: return other.m_Done;
                case AsyncOperation op: return op.isDone;
                case WaitForSeconds _: return Time.time >= c.m_ResumeTime - 1e-5f;
                default: return Time.frameCount >= c.m_ResumeFrame;
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in Coroutines.ToArray())
                if (!c.m_Done && c.m_EndOfFrame == endOfFrame && Ready(c)) Step(c);
            Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in Coroutines.Where(c => c.m_Owner == (object)owner && which(c)).ToArray()) c.m_Done = true;
        }

        // --- Invoke and scheduled actions ---
        internal static void Schedule(float delay, Action action, Object owner)
        {
            Timers.Add(new Scheduled { m_Time = Time.time + delay, m_Action = action, m_Owner = owner });
        }

        internal static void Invoke(MonoBehaviour b, string method, float time)
        {
            Schedule(time, () => Call(b, method, null), b);
        }

        static void RunTimers()
        {
            foreach (Scheduled t in Timers.Where(t => t.m_Time <= Time.time + 1e-5f).OrderBy(t => t.m_Time).ToArray())
            {
                if (!Timers.Contains(t)) continue;
                Timers.Remove(t);
                if (!ReferenceEquals(t.m_Owner, null) && t.m_Owner.m_Destroyed) continue;
                try { t.m_Action(); }
                catch (Exception e) { Host.Exception(e); }
            }
        }

        // --- destroy ---
        internal static void MarkDestroy(Object obj)
        {
            if (!obj.m_Destroyed && !s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        /// <summary>
        /// A Transform passed here is left as it is, with no message, whereas Unity refuses to
        /// destroy a Transform and logs an error.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = Subtree(go);
                foreach (GameObject g in all)
                    foreach (Behaviour b in g.m_Components.OfType<Behaviour>().ToArray()) Disable(b);
                foreach (GameObject g in all)
                    foreach (Behaviour b in g.m_Components.OfType<Behaviour>().ToArray())
                        if (b.m_Awoken && !g.m_IsPrefab) Call(b, "OnDestroy", null);
                foreach (GameObject g in all)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components) c.m_Destroyed = true;
                    Objects.Remove(g);
                }
                if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
                Coroutines.RemoveAll(c => c.m_Owner.m_Destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b)
                {
                    Disable(b);
                    if (b.m_Awoken) Call(b, "OnDestroy", null);
                }
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
            }
            else if (!(obj is Component)) obj.m_Destroyed = true;
        }

        // --- scenes ---
        internal static void RequestScene(string name) { s_PendingScene = name; }

        static void StepAsyncOps()
        {
            foreach (AsyncOperation op in AsyncOps.ToArray())
            {
                if (op.progress < 0.9f)
                {
                    // Progress is a fixed 0.225 per frame, not real loading: 0.225, 0.45, 0.675,
                    // 0.9 takes four frames. The fifth frame hands the scene to LoadPendingScene,
                    // unless another scene is already pending, in which case the operation waits.
                    // Unity's progress follows the actual load.
                    op.progress = Math.Min(0.9f, op.progress + 0.225f);
                    Host.Log("Loading " + op.m_Scene + ": " + Math.Round(op.progress * 100f) + "%");
                }
                else if (s_PendingScene == null) { s_PendingScene = op.m_Scene; s_PendingOp = op; AsyncOps.Remove(op); }
            }
        }

        static void LoadPendingScene()
        {
            if (s_PendingScene == null) return;
            string name = s_PendingScene;
            AsyncOperation op = s_PendingOp;
            s_PendingScene = null;
            s_PendingOp = null;
            LoadScene(name);
            if (op != null) { op.progress = 1f; op.isDone = true; }
        }

        internal static void LoadScene(string name)
        {
            int index = Host.s_Scenes.FindIndex(s => s.Key == name);
            if (index < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            foreach (GameObject g in Objects.Where(g => g.transform.parent == null && !g.m_KeepOnLoad).ToArray()) DestroyNow(g);
            SceneManagement.SceneManager.s_Active = new SceneManagement.Scene(name);
            Host.Log("Scene " + index + " \"" + name + "\" loaded");
            Build<object>(() => { Host.s_Scenes[index].Value(); return null; });
        }

        internal static void Reset()
        {
            foreach (GameObject g in Objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(g);
            Objects.Clear();
            Coroutines.Clear();
            Timers.Clear();
            AsyncOps.Clear();
            s_PendingDestroy.Clear();
            s_PendingScene = null;
            s_PendingOp = null;
            SceneManagement.SceneManager.s_Active = default(SceneManagement.Scene);
        }
    }
}

// The host API of the engine stand-in: plays the Unity player for the example and the tests (scenes, prefabs, frames, input).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static string s_PrefsFolder = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs");

        public static Action<string> Log = Console.WriteLine;
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static float FrameTime = 0.02f;
        public static bool QuitRequested;
        public static SystemLanguage Language = SystemLanguage.English;

        public static string PrefsFolder
        {
            get { return s_PrefsFolder; }
            set { s_PrefsFolder = value; PlayerPrefs.Reload(); }
        }

        internal static void Exception(Exception e)
        {
            Exceptions.Add(e);
            Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        // --- scenes and prefabs ---
        public static void RegisterScene(string name, Action build) { s_Scenes.RemoveAll(s => s.Key == name); s_Scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        // The builder runs once now; what it creates is a prefab: it never wakes and is part of no scene.
        public static GameObject RegisterPrefab(string path, Func<GameObject> build)
        {
            Runtime.s_BuildingPrefab = true;
            Runtime.s_Building++;
            try { return s_Prefabs[path] = build(); }
            finally { Runtime.s_Building--; Runtime.s_BuildingPrefab = false; }
        }

        public static GameObject Prefab(string path) { return s_Prefabs.TryGetValue(path, out GameObject p) ? p : null; }

        // Objects made by the builder wake together after it returns, as a loaded scene does.
        public static T Build<T>(Func<T> build) { return Runtime.Build(build); }

        public static void LoadScene(string name) { Runtime.LoadScene(name); }
        public static string ActiveScene { get { return SceneManagement.SceneManager.s_Active.name; } }

        // --- frames ---
        public static void Frame() { Runtime.Frame(); }
        public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Runtime.Frame(); }

        public static void Seconds(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameTime / 2f;
            while (Time.unscaledTime < end && !QuitRequested) Runtime.Frame();
        }

        // --- input, for the next frame ---
        public static void Key(KeyCode key) { Input.Press("key:" + key); }
        public static void Hold(KeyCode key) { Input.Hold("key:" + key); }
        public static void Release(KeyCode key) { Input.Release("key:" + key); }
        public static void Button(string name) { Input.Press("button:" + name); }
        // "Mouse X"/"Mouse Y" last one frame; other axes stay until set again.
        public static void Axis(string name, float value) { Input.SetAxis(name, value); }
        public static void MousePosition(Vector3 position) { Input.SetMouse(position); }
        public static void Scroll(float y) { Input.SetScroll(y); }

        // --- the world ---
        public static IEnumerable<T> Live<T>()
        {
            return Runtime.Objects.ToArray().Where(g => !g.m_Destroyed && g.activeInHierarchy)
                          .SelectMany(g => g.m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray());
        }

        public static IEnumerable<GameObject> Roots { get { return Runtime.Objects.Where(g => g.transform.parent == null).ToArray(); } }

        public static void Schedule(float delaySeconds, Action action, Object owner = null) { Runtime.Schedule(delaySeconds, action, owner); }

        public static void Broadcast(string method, params object[] args)
        {
            foreach (MonoBehaviour b in Runtime.LiveBehaviours().ToArray())
                if (!b.m_Destroyed && Runtime.Has(b, method)) Runtime.Call(b, method, args);
        }

        public static void Send(GameObject target, string method, object arg) { Runtime.Send(target, method, arg); }

        public static GameObject Instantiate(Object original, Vector3 position, Quaternion rotation, Action<GameObject> beforeAwake)
        {
            Object clone = Clone.Instantiate(original, null, true, position, rotation, beforeAwake);
            return clone as GameObject ?? ((Component)clone).gameObject;
        }

        // Destroys every object (kept ones too), stops all coroutines and timers, and resets time and input.
        public static void Reset()
        {
            Runtime.Reset();
            Physics.Reset();
            Time.Reset();
            Input.Reset();
            RenderingStatics.Reset();
            Exceptions.Clear();
            QuitRequested = false;
            PlayerPrefs.Reload();
        }
    }
}

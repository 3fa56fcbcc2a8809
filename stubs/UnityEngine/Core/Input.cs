// Stand-in for UnityEngine.Input: keys, mouse buttons, named buttons, axes and the mouse, as the host sets them for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Tab = 9, Escape = 27, Space = 32, Minus = 45, Equals = 61, C = 99, E = 101, F, J = 106, L = 108, P = 112, Q, R, T = 116,
        X = 120, Y, Z, Delete = 127, LeftShift = 304, LeftControl = 306, Mouse0 = 323, Mouse1
    }

    public static class Input
    {
        // Pressed once: down on the next frame and up on the one after; held: down, then held until released.
        class Switches
        {
            internal readonly HashSet<string> Held = new HashSet<string>(), Down = new HashSet<string>(), Up = new HashSet<string>();
            readonly HashSet<string> m_NextDown = new HashSet<string>(), m_NextUp = new HashSet<string>(), m_Once = new HashSet<string>();

            internal void Press(string k) { m_NextDown.Add(k); m_Once.Add(k); }
            internal void Hold(string k) { m_NextDown.Add(k); }
            internal void Release(string k) { m_NextUp.Add(k); }

            internal void Begin()
            {
                Down.Clear(); Up.Clear();
                foreach (string k in m_NextUp) { if (Held.Remove(k)) Up.Add(k); }
                m_NextUp.Clear();
                foreach (string k in m_NextDown) { if (Held.Add(k)) Down.Add(k); }
                m_NextDown.Clear();
                foreach (string k in m_Once) if (Down.Contains(k)) m_NextUp.Add(k);
                m_Once.Clear();
            }

            internal void Clear() { Held.Clear(); Down.Clear(); Up.Clear(); m_NextDown.Clear(); m_NextUp.Clear(); m_Once.Clear(); }
        }

        static readonly Switches s_Switches = new Switches();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>(), s_NextFrameAxes = new Dictionary<string, float>();
        static readonly Dictionary<string, string[]> s_ButtonKeys = new Dictionary<string, string[]>
        {
            { "Fire1", new[] { "key:Mouse0", "key:LeftControl" } }, { "Jump", new[] { "key:Space" } }
        };
        static Vector3 s_NextMouse;
        static Vector2 s_NextScroll;

        internal static void Press(string id) { s_Switches.Press(id); }
        internal static void Hold(string id) { s_Switches.Hold(id); }
        internal static void Release(string id) { s_Switches.Release(id); }
        internal static void SetAxis(string name, float value) { if (name.StartsWith("Mouse")) s_NextFrameAxes[name] = value; else s_Axes[name] = value; }
        internal static void SetMouse(Vector3 position) { s_NextMouse = position; }
        internal static void SetScroll(float y) { s_NextScroll = new Vector2(0f, y); }

        internal static void BeginFrame()
        {
            s_Switches.Begin();
            foreach (string k in new List<string>(s_Axes.Keys)) if (k.StartsWith("Mouse")) s_Axes.Remove(k);
            foreach (KeyValuePair<string, float> kv in s_NextFrameAxes) s_Axes[kv.Key] = kv.Value;
            s_NextFrameAxes.Clear();
            mousePosition = s_NextMouse;
            mouseScrollDelta = s_NextScroll;
            s_NextScroll = Vector2.zero;
        }

        internal static void Reset() { s_Switches.Clear(); s_Axes.Clear(); s_NextFrameAxes.Clear(); s_NextMouse = mousePosition = Vector3.zero; s_NextScroll = mouseScrollDelta = Vector2.zero; }

        static bool Any(HashSet<string> set, string button)
        {
            if (set.Contains("button:" + button)) return true;
            if (s_ButtonKeys.TryGetValue(button, out string[] keys)) foreach (string k in keys) if (set.Contains(k)) return true;
            return false;
        }

        public static bool GetKey(KeyCode key) { return s_Switches.Held.Contains("key:" + key); }
        public static bool GetKeyDown(KeyCode key) { return s_Switches.Down.Contains("key:" + key); }
        public static bool GetKeyUp(KeyCode key) { return s_Switches.Up.Contains("key:" + key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        /// <summary>
        /// A name with no key mapping and no host press gives false here, unlike Unity, which
        /// throws ArgumentException for a button that is not set up.
        /// </summary>
        public static bool GetButton(string buttonName) { return Any(s_Switches.Held, buttonName); }
        public static bool GetButtonDown(string buttonName) { return Any(s_Switches.Down, buttonName); }
        /// <summary>
        /// Returns the set value at once, and 0 for an axis never set; Unity smooths keyboard and
        /// joystick axes and throws ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return s_Axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta { get; private set; }
    }
}

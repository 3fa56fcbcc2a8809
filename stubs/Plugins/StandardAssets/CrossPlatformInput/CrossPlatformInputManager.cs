// Stand-in for UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager: registered virtual axes, else UnityEngine.Input.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, VirtualAxis> s_VirtualAxes = new Dictionary<string, VirtualAxis>();

        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            if (s_VirtualAxes.ContainsKey(axis.name))
            {
                Debug.LogError("There is already a virtual axis named " + axis.name + " registered.");
                return;
            }
            s_VirtualAxes.Add(axis.name, axis);
        }

        public static float GetAxis(string name)
        {
            VirtualAxis axis;
            // A registered axis that reads 0 falls back to Input here; the Standard Assets manager
            // reads either only virtual axes or only Input, depending on its active input mode.
            return s_VirtualAxes.TryGetValue(name, out axis) && axis.GetValue != 0f ? axis.GetValue : Input.GetAxis(name);
        }

        public static float GetAxisRaw(string name)
        {
            VirtualAxis axis;
            return s_VirtualAxes.TryGetValue(name, out axis) && axis.GetValueRaw != 0f ? axis.GetValueRaw : Input.GetAxisRaw(name);
        }

        public static bool GetButton(string name)
        {
            return Input.GetButton(name);
        }

        public static bool GetButtonDown(string name)
        {
            return Input.GetButtonDown(name);
        }

        public class VirtualAxis
        {
            private float m_Value;

            public string name { get; private set; }

            public VirtualAxis(string name)
            {
                this.name = name;
            }

            public void Update(float value)
            {
                m_Value = value;
            }

            // Unregisters the axis of this name, so GetAxis reads Input again and the name can be registered anew.
            public void Remove()
            {
                s_VirtualAxes.Remove(name);
            }

            public float GetValue { get { return m_Value; } }

            public float GetValueRaw { get { return m_Value; } }
        }
    }
}

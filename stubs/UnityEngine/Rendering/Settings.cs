// Stand-in for UnityEngine.QualitySettings, Cursor and SystemInfo: plain static values.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class QualitySettings
    {
        static int s_Level = 3;

        public static string[] names { get { return new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" }; } }

        public static int GetQualityLevel() { return s_Level; }

        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            s_Level = Mathf.Clamp(index, 0, names.Length - 1);
        }
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; } = CursorLockMode.None;
    }

    public static class SystemInfo
    {
        // A fixed id for this machine: the hex SHA-1 of its name.
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }
}

namespace UnityEngine
{
    // For Host.Reset: puts the plain static values of this part back to their start.
    internal static class RenderingStatics
    {
        internal static void Reset()
        {
            QualitySettings.SetQualityLevel(3);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            AudioListener.volume = 1f;
        }
    }
}

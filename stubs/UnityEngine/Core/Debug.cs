// Stand-in for UnityEngine.Debug: log lines go to the host's log (standard output).
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Host.Log("Warning: " + message); }
        public static void LogError(object message) { Host.Log("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}

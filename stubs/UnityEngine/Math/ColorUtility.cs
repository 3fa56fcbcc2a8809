// Stand-in for UnityEngine.ColorUtility: a colour as an HTML hex string.
namespace UnityEngine
{
    public static class ColorUtility
    {
        static int Byte(float v) { return Mathf.RoundToInt(Mathf.Clamp01(v) * 255f); }
        public static string ToHtmlStringRGB(Color color) { return Byte(color.r).ToString("X2") + Byte(color.g).ToString("X2") + Byte(color.b).ToString("X2"); }
    }
}

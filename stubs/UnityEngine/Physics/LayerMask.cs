// Stand-in for UnityEngine.LayerMask: a bit mask over the project's layer table.

namespace UnityEngine
{
    /// <summary>
    /// Layer names come from the fixed table below rather than from project settings, and Unity's
    /// value property and LayerToName are absent.
    /// </summary>
    public struct LayerMask
    {
        // The project's layers: Unity's built-in ones, then the names the scripts use, from 8 upward.
        internal static readonly string[] Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Item", "Vechiles", "Players", "", "", "", "", "",
            "", "", "", "", "", "", "", "",
            "", "", "", "", "", "", "", "",
        };

        [SerializeField] internal int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int value) { return new LayerMask { m_Mask = value }; }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            for (int i = 0; i < Names.Length; i++)
                if (Names[i] == layerName) return i;
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            if (layerNames == null) return 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}

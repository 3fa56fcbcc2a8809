using UnityEngine;

namespace Example
{
    // The map scenes that LoadingScene names: one builder serves them all.
    public static class MapScene
    {
        public static void Build()
        {
            WorldObjects.Build();
        }
    }
}

using UnityEngine;

namespace Example
{
    // The props, vehicles, chairs, doors and mobs that the map spawns by name.
    public static class WorldPrefabs
    {
        public static void Register()
        {
        }
    }
}

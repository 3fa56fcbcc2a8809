using UnityEngine;

namespace Example
{
    // The world objects that a map scene holds from the start (placed vehicles, chairs, doors, the mob spawner).
    public static class WorldObjects
    {
        public static void Build()
        {
        }
    }
}

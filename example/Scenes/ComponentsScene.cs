using UnityEngine;

namespace Example
{
    public static class ComponentsScene
    {
        public static void Build()
        {
        }
    }
}

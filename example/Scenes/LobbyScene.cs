using UnityEngine;

namespace Example
{
    public static class LobbyScene
    {
        public static void Build()
        {
        }
    }
}

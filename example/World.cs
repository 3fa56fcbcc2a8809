using System;
using PlayFab;
using UnityEngine;

namespace Example
{
    // The build: scenes in build order and the Resources prefabs, registered with the host.
    public static class World
    {
        static bool s_Registered;

        public static readonly string[] MapScenes = Enum.GetNames(typeof(LoadingScene))[1..];

        public static void Register()
        {
            if (s_Registered) return;
            s_Registered = true;
            Host.RegisterScene("Splash", SplashScene.Build);
            Host.RegisterScene("Lobby", LobbyScene.Build);
            Host.RegisterScene("LoadingScene", LoadingSceneBuilder.Build);
            foreach (string map in MapScenes) Host.RegisterScene(map, MapScene.Build);
            Host.RegisterScene("Components", ComponentsScene.Build);
            Prefabs.Register();
        }

        // A fresh world: every object gone, the stand-in servers emptied, the prefs in the given folder.
        public static void Reset(string prefsFolder)
        {
            Register();
            Host.Reset();
            PhotonServer.Reset();
            PlayFabServer.Reset();
            if (prefsFolder != null) Host.PrefsFolder = prefsFolder;
        }
    }
}

// Stand-in for UnityEngine.SceneManagement and the scene part of UnityEngine.Application: the host's build list.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        internal static Scene s_Active;
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(NameOf(sceneBuildIndex)); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Runtime.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(NameOf(sceneBuildIndex)); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (Host.s_Scenes.FindIndex(s => s.Key == sceneName) < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation { m_Scene = sceneName };
            Runtime.AsyncOps.Add(op);
            return op;
        }

        internal static string NameOf(int index)
        {
            return index >= 0 && index < Host.s_Scenes.Count ? Host.s_Scenes[index].Key : "#" + index;
        }
    }
}

namespace UnityEngine
{
    public enum RuntimePlatform { Android, LinuxPlayer }

    public enum SystemLanguage { English, Russian }

    public static class Application
    {
        /// <summary>
        /// This is always LinuxPlayer, whatever machine the code runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static SystemLanguage systemLanguage { get { return Host.Language; } }
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.s_Active.name; } }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
        public static void Quit() { Host.QuitRequested = true; Debug.Log("Application.Quit"); }
        /// <summary>
        /// This only logs the URL, whereas Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }
}

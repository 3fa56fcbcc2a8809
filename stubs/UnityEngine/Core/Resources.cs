// Stand-in for UnityEngine.Resources and TextAsset: the host's registered prefabs and the data files under the output's Resources/.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Resources
    {
        static readonly string[] s_Extensions = { ".xml", ".txt", ".json", ".bytes", ".csv" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (Host.s_Prefabs.TryGetValue(path, out GameObject prefab) && type.IsAssignableFrom(typeof(GameObject))) return prefab;
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in s_Extensions)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    // Each call reads the file again and returns a new TextAsset, whereas Unity
                    // returns the same loaded asset on repeated loads.
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            return null;
        }
    }
}

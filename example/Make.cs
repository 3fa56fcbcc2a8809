using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    // Builds scene objects in code, the way the editor would have laid them out.
    public static class Make
    {
        public static GameObject Go(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
        {
            return Go(name, parent, active).AddComponent<T>();
        }

        public static Text Text(string name, Transform parent, string text = "")
        {
            Text t = Add<Text>(name, parent);
            t.text = text;
            return t;
        }

        // Fills every null serialized reference of the component with a new child object named after the field
        // (GameObject, Transform, engine components), a scene instance of the project's own component type when
        // the scene holds one, or a blank asset (sprites, textures, materials, clips). Arrays and lists are left
        // to the scene's code, and so are [HideInInspector] fields, which the scripts set themselves.
        public static T Wire<T>(T component, params string[] skip) where T : Component
        {
            for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(HideInInspector), false)) continue;
                    if (skip.Contains(f.Name) || !typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    if (f.GetValue(component) is Object o && o != null) continue;
                    object value = Create(f.FieldType, f.Name, component.transform);
                    if (value != null) f.SetValue(component, value);
                }
            return component;
        }

        public static Object Create(Type type, string name, Transform parent)
        {
            if (type == typeof(GameObject)) return Go(name, parent);
            if (type == typeof(Transform)) return Go(name, parent).transform;
            if (type == typeof(Sprite)) return new Sprite(name);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
            if (type == typeof(Material)) return new Material(name);
            if (type == typeof(AudioClip)) return new AudioClip(name);
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            if (type.Assembly != typeof(Object).Assembly)
                return Object.FindObjectsOfType(type).FirstOrDefault() as Component;
            return Go(name, parent).AddComponent(type);
        }

        public static T[] Many<T>(string name, Transform parent, int count) where T : Object
        {
            return Enumerable.Range(0, count).Select(i => (T)Create(typeof(T), name + i, parent)).ToArray();
        }
    }
}

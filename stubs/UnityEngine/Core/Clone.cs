// Stand-in for Unity's Instantiate: clones a hierarchy, copies serialized fields and remaps references inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Clone
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        /// <summary>
        /// The beforeAwake hook has no counterpart in Unity's Instantiate: it gets the placed clone
        /// root before any Awake runs.
        /// </summary>
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot, Action<GameObject> beforeAwake)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src.transform, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform && c.GetType() == typeof(Transform)))
                    CopyFields(c, pair.Value, c.GetType(), map, 0);
            Vector3 worldPos = src.transform.position;
            Quaternion worldRot = src.transform.rotation;
            if (parent != null) root.transform.SetParentRaw(parent);
            if (parent == null || (worldStays && pos == null)) { root.transform.position = worldPos; root.transform.rotation = worldRot; }
            if (pos != null) { root.transform.position = pos.Value; root.transform.rotation = rot.Value; }
            beforeAwake?.Invoke(root);
            if (!Runtime.Asleep(root)) Runtime.WakeAll(Runtime.Subtree(root));
            return original is Component oc ? (Object)map[oc] : root;
        }

        static GameObject CloneTree(Transform src, Dictionary<object, object> map)
        {
            GameObject s = src.gameObject;
            var go = new GameObject(s.name, src is RectTransform, false) { tag = s.tag, layer = s.layer };
            go.m_ActiveSelf = s.m_ActiveSelf;
            map[s] = go;
            map[src] = go.transform;
            go.transform.localPosition = src.localPosition;
            go.transform.localRotation = src.localRotation;
            go.transform.localScale = src.localScale;
            foreach (Component c in s.m_Components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
                map[c] = n;
            }
            foreach (Transform child in src.m_Children.ToArray()) CloneTree(child, map).transform.SetParentRaw(go.transform);
            return go;
        }

        static bool Stop(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                   || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; !Stop(t); t = t.BaseType)
            {
                bool engine = t.Assembly == s_Engine;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
                    f.SetValue(dst, Convert(f.GetValue(src), map, engine, depth));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Convert(object v, Dictionary<object, object> map, bool engine, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v is Delegate) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (depth > 10) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Convert(a.GetValue(i), map, engine, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) list.Add(Convert(item, map, engine, depth + 1));
                return list;
            }
            if (v is IDictionary d && engine)
            {
                var dict = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) dict[e.Key] = Convert(e.Value, map, engine, depth + 1);
                return dict;
            }
            if (t.IsValueType)
            {
                if (t.Assembly == s_Engine && t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).All(f => f.FieldType.IsValueType)) return v;
                object boxed = v;
                CopyFields(v, boxed, t, map, depth + 1);
                return boxed;
            }
            // A [Serializable] object is rebuilt here as its runtime type, while Unity serializes
            // such a field as its declared type.
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(v, copy, t, map, depth + 1);
                return copy;
            }
            return v;
        }
    }

    public partial class Transform
    {
        internal void SetParentRaw(Transform p)
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            p.m_Children.Add(this);
        }
    }
}

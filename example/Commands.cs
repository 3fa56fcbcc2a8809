using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    // The example's commands (see README): each changes the input or calls a UI handler, then one frame runs.
    public class Commands
    {
        readonly TextWriter m_Out;

        // Extra lines for `show`, added by the scenes (the local player's state and so on).
        public static readonly List<Func<string>> ShowSections = new List<Func<string>>();

        public Commands(TextWriter output) { m_Out = output; }

        public bool Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return true;
            string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
            switch (words[0])
            {
                case "quit": return false;
                case "show": m_Out.Write(Show()); return true;
                case "wait": Host.Seconds(Float(words[1])); return true;
                case "call": Call(words[1], words.Skip(2).ToArray()); break;
                case "key": Host.Key(Key(words[1])); break;
                case "hold": Host.Hold(Key(words[1])); break;
                case "release": Host.Release(Key(words[1])); break;
                case "button": Host.Button(rest); break;
                case "scroll": Host.Scroll(Float(words[1])); break;
                case "axis": Host.Axis(string.Join(" ", words.Skip(1).Take(words.Length - 2)), Float(words[words.Length - 1])); break;
                case "type": Type(words[1], string.Join(" ", words.Skip(2))); break;
                case "room":
                    PhotonServer.AddRoom(words[1], Int(words[4]), Int(words[5]),
                        PhotonServer.RoomProperties(Int(words[2]), Int(words[3]), words.Length > 6 ? words[6] : ""));
                    return true;
                case "player":
                    if (words[2] == "join") PhotonServer.PlayerJoin(words[1]); else PhotonServer.PlayerLeave(words[1]);
                    break;
                default: m_Out.WriteLine("unknown command: " + words[0]); return true;
            }
            Host.Frame();
            return true;
        }

        static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
        static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
        static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

        void Type(string objectName, string text)
        {
            Selectable control = Host.Live<Selectable>().FirstOrDefault(f => f.name == objectName && (f is InputField || f is Slider || f is Dropdown));
            if (control is InputField field) field.text = text;
            else if (control is Slider slider) slider.value = Float(text);
            else if (control is Dropdown dropdown) dropdown.value = Int(text);
            else m_Out.WriteLine("no input field " + objectName);
        }

        // A UI event: a public handler of the first active component of that type, with the words as its arguments.
        public void Call(string target, string[] args)
        {
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
            MonoBehaviour component = Host.Live<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == typeName && b.enabled);
            // A button's SetActive listener: shows or hides the named object.
            GameObject named = component == null && methodName == "SetActive" ? (GameObject)Convert(typeName, typeof(GameObject)) : null;
            if (named != null) { named.SetActive(bool.Parse(args[0])); return; }
            if (component == null) { m_Out.WriteLine("no active " + typeName); return; }
            MethodInfo[] methods = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
                                            .Where(m => m.Name == methodName).ToArray();
            MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == args.Length)
                                ?? methods.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string));
            if (method == null) { m_Out.WriteLine("no method " + target + " with " + args.Length + " arguments"); return; }
            ParameterInfo[] ps = method.GetParameters();
            if (ps.Length == 1 && args.Length != 1) args = new[] { string.Join(" ", args) };
            object[] values = ps.Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            try { method.Invoke(component, values); }
            catch (TargetInvocationException e) { m_Out.WriteLine("Exception: " + e.InnerException); }
        }

        static object Convert(string word, System.Type type)
        {
            if (type == typeof(string)) return word;
            if (type == typeof(int)) return Int(word);
            if (type == typeof(float)) return Float(word);
            if (type == typeof(bool)) return bool.Parse(word);
            // A touch: "x,y" is the pointer's position and its drag delta.
            if (type == typeof(UnityEngine.EventSystems.PointerEventData) && word.Contains(","))
            {
                Vector2 xy = new Vector2(Float(word.Split(',')[0]), Float(word.Split(',')[1]));
                return new UnityEngine.EventSystems.PointerEventData(null) { position = xy, delta = xy };
            }
            if (type.IsEnum) return Enum.Parse(type, word, true);
            GameObject go = Host.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).FirstOrDefault(g => g.name == word);
            if (type == typeof(GameObject)) return go;
            if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene: " + Host.ActiveScene + "  time: " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s");
            foreach (GameObject root in Host.Roots)
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                {
                    var parts = new List<string>();
                    foreach (Component c in t.GetComponents<Component>())
                    {
                        MethodInfo describe = c.GetType().GetMethod("Describe", System.Type.EmptyTypes);
                        if (describe != null && (!(c is Behaviour b) || b.enabled)) parts.Add(c.GetType().Name + " " + describe.Invoke(c, null));
                    }
                    if (parts.Count > 0) sb.AppendLine("  " + Path(t) + ": " + string.Join("; ", parts));
                }
            foreach (Func<string> section in ShowSections)
            {
                string text = section();
                if (!string.IsNullOrEmpty(text)) sb.AppendLine(text);
            }
            return sb.ToString();
        }

        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
    }
}

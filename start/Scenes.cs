// The host's part: what each scene holds, and the loader that builds a scene as Unity would load it.
// Each game component sits on its own GameObject; the loader wires every null public or
// [SerializeField] field as the scene would, with blank placeholders for content that is not written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

public static class Scenes
{
    /// <summary>One game component of a scene, with the Inspector values that the scene sets and jobs need.</summary>
    public class Part
    {
        public Type Type;
        /// <summary>Fields whose placeholder object starts inactive.</summary>
        public string[] Inactive = new string[0];
        /// <summary>Array and list lengths (else 10).</summary>
        public Dictionary<string, int> Lengths = new Dictionary<string, int>();
        /// <summary>Values set on fields; Sheet(...) and Lang(...) load a data file.</summary>
        public Dictionary<string, object> Values = new Dictionary<string, object>();
        public Part(Type type) { Type = type; }
    }

    public static readonly Dictionary<string, Part[]> Table = new Dictionary<string, Part[]>
    {
        ["Login Scene"] = new[]
        {
            new Part(typeof(ClientScript)) { Inactive = new[] { "SecondPage", "ErrorPage", "InternetErrorPage", "ForgotMailSucess" } },
        },
        ["Loading Scene"] = new Part[0],
        ["Main Scene"] = new[]
        {
            new Part(typeof(LogoutScript)),
        },
    };

    /// <summary>The folder of the files the game ships (data/), beside the executable.</summary>
    public static string DataFolder { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"); } }

    public static void Load(string name)
    {
        Engine.SceneName = name;
        var built = new List<GameObject>();
        var parts = new List<KeyValuePair<Component, Part>>();
        Engine.Suspend();
        var content = Engine.Placeholder("(scene content)", null);
        Engine.SetPlaceholder(content, false);
        foreach (var part in Table[name])
        {
            var go = new GameObject(part.Type.Name);
            Engine.SetPlaceholder(go, true);
            parts.Add(new KeyValuePair<Component, Part>(go.AddComponent(part.Type), part));
            built.Add(go);
        }
        foreach (var p in parts) Wire(p.Key, p.Value, parts.Select(x => x.Key).ToList(), content.transform);
        built.Add(content);
        built.AddRange(content.GetComponentsInChildren<Transform>().Select(t => t.gameObject));
        Engine.Resume(built.Distinct());
    }

    static bool IsGameComponent(Type t) { return typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Scenes).Assembly; }

    static void Wire(Component component, Part part, List<Component> scene, Transform content)
    {
        foreach (var f in Engine.SerializedFields(component.GetType()).Where(f => f.DeclaringType.Assembly == typeof(Scenes).Assembly))
        {
            string label = component.GetType().Name + "." + f.Name;
            if (part.Values.TryGetValue(f.Name, out var given)) { f.SetValue(component, Resolve(given, f.FieldType)); continue; }
            if (f.GetValue(component) != null && !(f.GetValue(component) is ICollection c && c.Count == 0)) continue;
            var t = f.FieldType;
            int length = part.Lengths.TryGetValue(f.Name, out var n) ? n : 10;
            object value;
            if (t == typeof(string)) value = "";
            else if (t.IsArray)
            {
                var a = Array.CreateInstance(t.GetElementType(), length);
                for (int i = 0; i < length; i++) a.SetValue(Blank(t.GetElementType(), label + "[" + i + "]", scene, content, part), i);
                value = a;
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < length; i++) list.Add(Blank(t.GetGenericArguments()[0], label + "[" + i + "]", scene, content, part));
                value = list;
            }
            else value = Blank(t, label, scene, content, part);
            if (value != null) f.SetValue(component, value);
        }
    }

    /// <summary>What the scene puts in a field of type t: the scene's component, a placeholder, or a blank value.</summary>
    static object Blank(Type t, string label, List<Component> scene, Transform content, Part part)
    {
        if (IsGameComponent(t)) return scene.FirstOrDefault(t.IsInstanceOfType);
        if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
        {
            var go = Engine.Placeholder(label, content);
            if (part.Inactive.Contains(label.Substring(label.IndexOf('.') + 1))) go.SetActive(false);
            if (t == typeof(GameObject)) return go;
            if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
            return go.AddComponent(t);
        }
        if (typeof(ScriptableObject).IsAssignableFrom(t)) return Sheet(t.Name, t);
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            var o = (UnityEngine.Object)Activator.CreateInstance(t, true);
            o.name = label;
            return o;
        }
        if (t.IsValueType) return Activator.CreateInstance(t);
        if (t == typeof(string)) return "";
        if (t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(t);
        return null;
    }

    /// <summary>A sheet asset: data/sheets/&lt;container&gt;.json read with Unity's rules, else a blank one.</summary>
    public static object Sheet(string container, Type t)
    {
        var asset = (UnityEngine.Object)Activator.CreateInstance(t, true);
        asset.name = container;
        string file = Path.Combine(DataFolder, "sheets", container + ".json");
        if (File.Exists(file)) JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
        return asset;
    }

    /// <summary>A language file data/lang/&lt;language&gt;.xml as the TextAsset the scene holds.</summary>
    public static TextAsset Lang(string language)
    {
        return new TextAsset(File.ReadAllText(Path.Combine(DataFolder, "lang", language + ".xml"))) { name = language };
    }

    static object Resolve(object given, Type t)
    {
        if (given is Func<object> make) return make();
        return given;
    }
}

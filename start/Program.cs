// The host's part: loads "Login Scene", runs frames, and reads typed commands from standard input,
// one a line; after each command it runs 1 simulated second of frames. See README.md.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Used by Resolve so that a path can reach private and static fields and properties, not only
    /// public instance ones.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    public static int Main(string[] args)
    {
        // The scene loader is hooked up before the first scene is loaded, so scene changes the
        // game makes later go through Scenes.Load too.
        Start();
        string line;
        // Input stops at a quit request, at end of input or at a "quit" command; Engine.Quit runs
        // in all three cases.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            if (!Execute(line)) break;
        Engine.Quit();
        return 0;
    }

    /// <summary>Loads the first scene and runs its first second.</summary>
    public static void Start()
    {
        Engine.SceneLoader = Scenes.Load;
        Scenes.Load("Login Scene");
        Run(1f);
    }

    public static void Run(float seconds)
    {
        // The frame count is seconds divided by the frame time, rounded; with a 0.02 s frame that
        // is 50 frames for Run(1f). A quit request ends the loop early.
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime) && !Engine.QuitRequested; i++) Engine.Frame();
    }

    /// <summary>Runs one typed command, then 1 simulated second; false on quit.</summary>
    public static bool Execute(string line)
    {
        line = line.Trim();
        // Blank lines and "#" lines are skipped without echo and without running a second.
        if (line.Length == 0 || line.StartsWith("#")) return true;
        Console.WriteLine("> " + line);
        // The limit of three pieces keeps the spaces inside the last argument, so "type X hello
        // world" gives rest "hello world". Extra spaces between the first words are dropped.
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // rest is null when the command has only one argument; click and type rely on that null to
        // mean no argument.
        string rest = words.Length > 2 ? words[2] : null;
        try
        {
            switch (words[0])
            {
                // Returning here skips the usual second of frames after the command.
                case "quit": return false;
                case "wait": Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return true;
                case "scene":
                    Console.WriteLine("scene: " + Engine.SceneName);
                    foreach (var go in Engine.Roots()) Console.WriteLine("  " + go.name + (go.activeSelf ? "" : " (inactive)"));
                    break;
                case "add": Scenes.Add(words[1]); break;
                case "click": Click(words[1], rest); break;
                case "type": Type(words[1], rest ?? ""); break;
                // Only the exact word "on" turns the toggle on; any other word, or none, turns it
                // off.
                case "toggle": Target<Toggle>(Resolve(words[1])).isOn = rest == "on"; break;
                case "press": if (Target<Button>(Resolve(words[1])).interactable) Target<Button>(Resolve(words[1])).onClick.Invoke(); else Console.WriteLine(words[1] + " is not interactable"); break;
                // "bottom" stands for the fixed point (540, 100) rather than an object's position.
                case "drag": Drag(Position(Resolve(words[1])), rest == "bottom" ? new Vector3(540, 100, 0) : Position(Resolve(rest))); break;
                case "show": Console.WriteLine(words[1] + ": " + Describe(Resolve(words[1]))); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            // Errors thrown inside a reflected handler come wrapped, so the inner exception is
            // reported through the engine. Any other failure prints only its message. In both
            // cases the second of frames still runs.
            if (e is TargetInvocationException && e.InnerException != null) Engine.Report(e.InnerException);
            else Console.WriteLine("error: " + e.Message);
        }
        Run(1f);
        return true;
    }

    /// <summary>What a Button wired to that public handler does: Type.Method, or a method of a member's object
    /// (e.g. CreditsScrolling.gameObject.SetActive on); a method of several parameters takes one word each.</summary>
    static void Click(string target, string arg)
    {
        // The split is at the last dot, so "A.B.Method" resolves "A.B" as a path, while
        // "Type.Method" looks up a scene component.
        int dot = target.LastIndexOf('.');
        string owner = target.Substring(0, dot);
        System.Type type;
        object instance;
        if (owner.Contains(".")) { instance = Resolve(owner); type = instance.GetType(); }
        else instance = Instance(owner, out type);
        string[] args = arg == null ? new string[0] : arg.Split(' ');
        // A method is a candidate if it has at most one parameter or exactly one per word. Without
        // an argument the fewest parameters win; with one, the most win. For "1 2" against
        // overloads (int) and (int,int), the two-parameter one is chosen.
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .Where(m => m.Name == target.Substring(dot + 1) && (m.GetParameters().Length <= 1 || m.GetParameters().Length == args.Length))
            .OrderBy(m => arg == null ? m.GetParameters().Length : -m.GetParameters().Length).FirstOrDefault();
        if (method == null) throw new Exception("no public handler " + target);
        var ps = method.GetParameters();
        // A single parameter gets the whole argument, spaces included. With no argument it gets
        // its declared default, or else the type's zero value.
        object[] values = ps.Length == 0 ? null : ps.Length > 1 ? ps.Select((p, i) => Convert(args[i], p.ParameterType)).ToArray()
            : new[] { arg == null ? (ps[0].HasDefaultValue ? ps[0].DefaultValue : Default(ps[0].ParameterType)) : Convert(arg, ps[0].ParameterType) };
        // Instance returns null for types that are not components, so for those only static
        // methods can be called.
        method.Invoke(method.IsStatic ? null : instance, values);
    }

    static Vector3 Position(object o)
    {
        // This accepts a GameObject or any component on it and throws for anything else.
        return (o as GameObject ?? (o as Component)?.gameObject ?? throw new Exception("not an object")).transform.position;
    }

    /// <summary>Presses the mouse at one point, holds it 0.6 s, moves it over 10 frames and releases it at another.</summary>
    static void Drag(Vector3 from, Vector3 to)
    {
        InputState.MousePosition = from;
        // MouseDown holds for the first frame only and MouseUp for the release frame only, while
        // MouseHeld spans the whole gesture.
        InputState.MouseDown = InputState.MouseHeld = true;
        Engine.Frame();
        InputState.MouseDown = false;
        for (int i = 0; i < 30; i++) Engine.Frame(); // held 0.6 s: a drag starts after 0.5 s
        for (int i = 1; i <= 10; i++)
        {
            // i runs from 1 to 10, so the pointer reaches exactly "to" on the last moving frame.
            InputState.MousePosition = from + (to - from) * (i / 10f);
            Engine.Frame();
        }
        InputState.MouseHeld = false;
        InputState.MouseUp = true;
        Engine.Frame();
        InputState.MouseUp = false;
    }

    static void Type(string target, string text)
    {
        object o = Resolve(target);
        var go = o as GameObject ?? (o as Component)?.gameObject;
        // The checks run in order: a Text, then an InputField, then a slider on the object or its
        // GameObject. After that, a GameObject's InputField and Text both receive the text.
        if (o is Text t) { t.text = text; return; }
        if (o is InputField i) { i.text = text; return; }
        if ((o as Slider ?? go?.GetComponents<Slider>().FirstOrDefault()) is Slider slider) { slider.value = float.Parse(text, CultureInfo.InvariantCulture); return; }
        if (go == null) throw new Exception(target + " is no text");
        var input = go.GetComponent<InputField>();
        var label = go.GetComponent<Text>();
        if (input == null && label == null) throw new Exception(target + " has no Text or InputField");
        if (input != null) input.text = text;
        if (label != null) label.text = text;
    }

    /// <summary>The scene's component of that type (the first active one), or with Type[i] the i-th.</summary>
    static object Instance(string typeName, out System.Type type)
    {
        int nth = -1;
        // "Studio[2]" gives nth 2 and typeName "Studio".
        if (typeName.EndsWith("]")) { nth = int.Parse(typeName.Substring(typeName.IndexOf('[') + 1).TrimEnd(']')); typeName = typeName.Substring(0, typeName.IndexOf('[')); }
        // The game's assembly is searched before the engine's, and the first type with that short
        // name wins.
        type = typeof(Program).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes()).FirstOrDefault(x => x.Name == typeName);
        if (type == null) throw new Exception("no type " + typeName);
        if (!typeof(Component).IsAssignableFrom(type)) return null;
        // This list includes inactive components, so an index can pick an inactive one. An index
        // past the end throws.
        var all = Resources.FindObjectsOfTypeAll<Component>().Where(type.IsInstanceOfType).ToList();
        var found = nth >= 0 ? all[nth] : all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
        // A missing component is allowed when the type has a static method, so a static call can
        // still run with a null instance.
        if (found == null && type.GetMethods().All(m => !m.IsStatic)) throw new Exception("no " + typeName + " in the scene");
        return found;
    }

    /// <summary>Type.member[.member][i]...: a component's (or a static) field or property; after an object, a component type's name names its component.</summary>
    public static object Resolve(string path)
    {
        string[] parts = path.Split('.');
        object current = Instance(parts[0], out var type);
        for (int p = 1; p < parts.Length; p++)
        {
            string name = parts[p];
            int index = -1;
            if (name.EndsWith("]")) { index = int.Parse(name.Substring(name.IndexOf('[') + 1).TrimEnd(']')); name = name.Substring(0, name.IndexOf('[')); }
            // While current is null, after a non-component type, members are looked up as statics
            // on that type.
            var t = current?.GetType() ?? type;
            var f = t.GetField(name, Members);
            var pr = f == null ? t.GetProperty(name, Members) : null;
            // A name that is neither a field nor a property is tried first as a component type
            // name on the current object.
            var holder = f == null && pr == null ? current as GameObject ?? (current as Component)?.gameObject : null;
            var part = holder?.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == name);
            if (part != null) { current = part; continue; }
            var tr = (current as GameObject)?.transform ?? current as Transform;
            // Then it is tried as a child: a number picks that child by index, and any other name
            // uses Find, so "X.list.3" gives the fourth child.
            if (f == null && pr == null && tr != null) { current = int.TryParse(name, out int child) ? tr.GetChild(child) : tr.Find(name); continue; }
            if (f == null && pr == null) throw new Exception("no member " + name + " on " + t.Name);
            current = f != null ? f.GetValue(current) : pr.GetValue(current, null);
            // The index applies to the value of a field or property, read through IList.
            if (index >= 0) current = ((IList)current)[index];
        }
        return current;
    }

    static T Target<T>(object o) where T : Component
    {
        // The object itself is tried first, then the component of type T on its GameObject.
        return o as T ?? (o as GameObject)?.GetComponent<T>() ?? (o as Component)?.GetComponent<T>() ?? throw new Exception("not a " + typeof(T).Name);
    }

    /// <summary>The stand-in for the screen: a text, a value or an active state.</summary>
    public static string Describe(object o)
    {
        // Unity objects that have been destroyed compare equal to null, so they print "null"
        // instead of failing below.
        if (o is UnityEngine.Object u && u == null) return "null";
        switch (o)
        {
            case null: return "null";
            case GameObject go:
                string s = go.activeInHierarchy ? "active" : "inactive";
                var text = go.GetComponents<Text>().FirstOrDefault();
                var input = go.GetComponents<InputField>().FirstOrDefault();
                if (text != null) s += " text=\"" + text.text + "\"";
                if (input != null) s += " input=\"" + input.text + "\"";
                var image = go.GetComponents<Image>().FirstOrDefault();
                // The colour is shown only when it differs from plain white.
                if (image != null && !image.color.Equals(Color.white)) s += " color=" + image.color;
                return s;
            case Text t: return "\"" + t.text + "\"" + (t.gameObject.activeInHierarchy ? "" : " (inactive)");
            case InputField i: return "\"" + i.text + "\"";
            case Toggle tg: return tg.isOn ? "on" : "off";
            case Slider sl: return sl.value.ToString(CultureInfo.InvariantCulture);
            case Image im: return "image " + (im.sprite == null ? "none" : im.sprite.name) + " fill=" + im.fillAmount.ToString(CultureInfo.InvariantCulture);
            case Component c: return c.GetType().Name + " on " + c.gameObject.name + (c.gameObject.activeInHierarchy ? " (active)" : " (inactive)");
            case UnityEngine.Object obj: return obj.name;
            // string must come before IEnumerable, because a string would otherwise print as a
            // list of characters.
            case string str: return "\"" + str + "\"";
            // The invariant culture keeps decimals printed with a dot.
            case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
            case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Describe)) + "]";
            default:
                // Reference loops are skipped; if serialization still throws, ToString is used
                // instead.
                try { return JsonConvert.SerializeObject(o, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }); }
                catch (Exception) { return o.ToString(); }
        }
    }

    static object Default(System.Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
    static object Convert(string s, System.Type t)
    {
        if (t == typeof(string)) return s;
        if (t.IsEnum) return Enum.Parse(t, s);
        // Any word other than "on", "true" or "1" gives false.
        if (t == typeof(bool)) return s == "on" || s == "true" || s == "1";
        // A Unity object argument is taken as a Resolve path, such as a component field.
        if (typeof(UnityEngine.Object).IsAssignableFrom(t)) return Resolve(s);
        if (t == typeof(Vector3))
        {
            // A vector is written "x,y,z" with no spaces, because spaces separate arguments.
            float[] v = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }
}

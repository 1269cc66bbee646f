// Stand-in for the Unity engine's player loop: simulated time, the MonoBehaviour messages, Invoke,
// coroutines, Destroy at the end of the frame, scene changes, Instantiate and application quit.
// The start (the host's part) drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        /// <summary>
        /// Each frame advances simulated time by this fixed step and runs FixedUpdate exactly once,
        /// unlike Unity, where frame time varies and FixedUpdate runs zero or more times a frame at
        /// its own fixed timestep.
        /// </summary>
        public const float FrameTime = 0.02f;
        public static float Now { get; private set; }
        public static string DataDir { get; private set; }
        /// <summary>The scene asked for by SceneManager.LoadScene, built at the end of the frame.</summary>
        public static string PendingScene;
        public static string SceneName;
        public static bool QuitRequested;
        /// <summary>Set by the start: builds the named scene's objects.</summary>
        public static Action<string> SceneLoader;

        static readonly List<GameObject> objects = new List<GameObject>();
        static List<Action> posted = new List<Action>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static int suspended;

        class InvokeEntry { public MonoBehaviour target; public string method; public float at, repeat; }
        class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public Coroutine handle; public float resumeAt; public Coroutine waitFor; }

        static Engine() { SetDataDir(null); }

        public static void SetDataDir(string dir)
        {
            DataDir = dir ?? Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (string.IsNullOrEmpty(DataDir))
                DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game");
            Directory.CreateDirectory(DataDir);
            PlayerPrefs.Reload();
        }

        public static void Log(string message) { Console.WriteLine(message); }
        public static void Post(Action action) { posted.Add(action); }
        /// <summary>Set by the start: wires a game component that a placeholder creates on demand, as the scene would.</summary>
        public static Action<Component> Wiring;

        public static IEnumerable<GameObject> Objects() { return objects.Where(o => !o.destroyed && !o.transform.root.gameObject.asset).ToList(); }
        public static IEnumerable<GameObject> Roots() { return Objects().Where(o => o.transform.parent == null); }
        public static T Find<T>() where T : Component
        {
            return Objects().SelectMany(o => o.components).OfType<T>().FirstOrDefault(c => !c.destroyed);
        }
        public static Component Find(Type type)
        {
            return Objects().SelectMany(o => o.components).FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        internal static void Register(GameObject go) { objects.Add(go); Changed(); }
        internal static void Reparented(GameObject go) { Changed(); }
        /// <summary>Something that decides which behaviours are live changed (objects, activity, components, enabled).</summary>
        internal static void Changed() { liveDirty = true; }
        internal static int RootIndex(Transform t) { return Roots().ToList().IndexOf(t.gameObject); }

        /// <summary>While suspended (a scene or a clone being built), no message is sent.</summary>
        public static void Suspend() { suspended++; }
        public static void Resume(IEnumerable<GameObject> built)
        {
            suspended--;
            if (suspended == 0)
                foreach (var go in built.ToList())
                    if (go.transform.parent == null || !built.Contains(go.transform.parent.gameObject)) Activated(go.transform);
        }

        /// <summary>A blank object standing for scene content that is not written.</summary>
        public static GameObject Placeholder(string name, Transform parent)
        {
            var go = new GameObject(name) { placeholder = true };
            if (parent != null) { go.transform.parentValue = parent; parent.children.Add(go.transform); }
            return go;
        }
        public static bool IsPlaceholder(GameObject go) { return go.placeholder; }
        public static void MakeAsset(GameObject go) { go.asset = true; Changed(); }
        internal static Component CreateOnDemand(GameObject go, Type type)
        {
            Suspend();
            var c = go.AddComponent(type);
            if (type.Namespace == null || !type.Namespace.StartsWith("UnityEngine")) Wiring?.Invoke(c);
            suspended--;
            Added(c);
            return c;
        }
        public static void SetPlaceholder(GameObject go, bool value) { go.placeholder = value; }

        // ---- lifecycle ----
        internal static void Activated(Transform root)
        {
            Changed();
            if (suspended > 0) return;
            foreach (var t in root.Subtree())
            {
                var go = t.gameObject;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!go.activeInHierarchy || mb.destroyed) break;
                    if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                    if (mb.enabledValue && go.activeInHierarchy && !mb.destroyed) Send(mb, "OnEnable");
                }
            }
        }
        internal static void Deactivated(GameObject go)
        {
            Changed();
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.awoken && mb.enabledValue) Send(mb, "OnDisable");
                routines.RemoveAll(r => r.owner == mb);
            }
        }
        internal static void Added(Component c)
        {
            Changed();
            if (suspended == 0 && c is MonoBehaviour mb && c.gameObject.activeInHierarchy)
            {
                mb.awoken = true;
                Send(mb, "Awake");
                if (mb.enabledValue && !mb.destroyed) Send(mb, "OnEnable");
            }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static MethodInfo Method(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[key] = m;
        }

        /// <summary>Sends a message by name (private too), as Unity does; an exception is logged.</summary>
        public static bool Send(MonoBehaviour target, string message, params object[] args)
        {
            var m = Method(target.GetType(), message, args.Length) ?? (args.Length > 0 ? Method(target.GetType(), message, 0) : null);
            if (m == null) return false;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
            return true;
        }
        public static void Report(Exception e) { Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, at = Now + Math.Max(0, time), repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Any(i => i.target == (object)target && i.method == method);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, handle = new Coroutine { routine = routine } };
            if (routine == null) return r.handle;
            if (!owner.gameObject.activeInHierarchy)
            {
                Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                r.handle.done = true;
                return r.handle;
            }
            r.stack.Push(routine);
            routines.Add(r);
            Step(r);
            return r.handle;
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var r in routines.Where(r => r.owner == (object)owner && (routine == null || r.handle.routine == routine)).ToList())
            {
                r.handle.done = true;
                routines.Remove(r);
            }
        }
        static void Step(Routine r)
        {
            while (true)
            {
                if (r.stack.Count == 0) { r.handle.done = true; routines.Remove(r); return; }
                var top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); r.handle.done = true; routines.Remove(r); return; }
                if (!more) { r.stack.Pop(); continue; }
                var current = top.Current;
                if (current is IEnumerator nested) { r.stack.Push(nested); continue; }
                // Any yielded value other than a nested IEnumerator, a WaitForSeconds or a
                // Coroutine resumes on the next frame's coroutine pass, after Update, whereas in
                // Unity some yield instructions, such as WaitForEndOfFrame or WaitForFixedUpdate,
                // resume at other points of the frame.
                r.resumeAt = current is WaitForSeconds w ? Now + w.seconds : 0f;
                r.waitFor = current as Coroutine;
                return;
            }
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            doomed.Add(new KeyValuePair<Object, float>(obj, Now + delay));
        }
        static void DestroyNow(Object obj)
        {
            Changed();
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (var t in go.transform.Subtree().Reverse().ToList())
                {
                    foreach (var c in t.gameObject.components.ToList()) DestroyComponent(c, active && t.gameObject.activeInHierarchy);
                    t.gameObject.destroyed = true;
                }
                go.transform.parentValue?.children.Remove(go.transform);
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (active && mb.enabledValue) Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
            }
            invokes.RemoveAll(i => i.target == (object)c);
            routines.RemoveAll(r => r.owner == (object)c);
            c.destroyed = true;
        }

        // ---- the frame ----
        static int mark;
        /// <summary>Marks the objects active in the hierarchy, walking down from a root.</summary>
        static void MarkActive(Transform t)
        {
            var go = t.gameObject;
            if (!go.activeSelfValue || go.destroyed || go.asset) return;
            go.activeMark = mark;
            foreach (var c in t.children) MarkActive(c);
        }
        static readonly Dictionary<Type, bool> ticks = new Dictionary<Type, bool>();
        /// <summary>Whether the frame loop has a message for this type (Start, FixedUpdate, Update or LateUpdate).</summary>
        static bool Ticks(Type type)
        {
            if (!ticks.TryGetValue(type, out var t))
                ticks[type] = t = new[] { "Start", "FixedUpdate", "Update", "LateUpdate" }.Any(m => Method(type, m, 0) != null);
            return t;
        }
        static bool liveDirty = true;
        static List<MonoBehaviour> ticking = new List<MonoBehaviour>();
        /// <summary>The live behaviours that the frame loop sends messages to, kept until something changes.</summary>
        static List<MonoBehaviour> Ticking()
        {
            if (liveDirty) { ticking = Live(false, true); liveDirty = false; }
            return ticking;
        }
        static List<MonoBehaviour> Live(bool startedOnly, bool ticking = false)
        {
            mark++;
            foreach (var o in objects) if (o.transform.parentValue == null) MarkActive(o.transform);
            var live = new List<MonoBehaviour>();
            foreach (var o in objects)
                if (o.activeMark == mark)
                    foreach (var c in o.components)
                        if (c is MonoBehaviour m && !m.destroyed && m.enabledValue && m.awoken && (!startedOnly || m.started) && (!ticking || Ticks(m.GetType()))) live.Add(m);
            return live;
        }
        static void Each(List<MonoBehaviour> live, string message)
        {
            foreach (var mb in live)
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, message);
        }

        /// <summary>Runs one frame of FrameTime simulated seconds.</summary>
        public static void Frame()
        {
            Now += FrameTime;
            var live = Ticking();
            foreach (var mb in live)
                if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
            // Answers of outside services come in after the frame's Starts, as from an SDK's own Update.
            var callbacks = posted;
            posted = new List<Action>();
            foreach (var a in callbacks)
            {
                try { a(); } catch (Exception e) { Report(e); }
            }
            Each(live, "FixedUpdate");
            Each(live, "Update");
            foreach (var i in invokes.Where(i => i.at <= Now + 1e-4f).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                if (!Send(i.target, i.method)) Log("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
            }
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && (r.waitFor == null ? r.resumeAt <= Now + 1e-4f : r.waitFor.done)) Step(r);
            Each(live, "LateUpdate");
            foreach (var d in doomed.Where(d => d.Value <= Now + 1e-4f).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            if (PendingScene != null)
            {
                string name = PendingScene;
                PendingScene = null;
                foreach (var go in Roots().Where(go => !go.keep).ToList()) DestroyNow(go);
                SceneName = name;
                Log("scene loaded: " + name);
                SceneLoader?.Invoke(name);
            }
        }

        /// <summary>Quits as the player closes the app: focus lost, pause, quit, then PlayerPrefs saved.</summary>
        public static void Quit()
        {
            foreach (var mb in Live(false).ToList()) Send(mb, "OnApplicationFocus", false);
            foreach (var mb in Live(false).ToList()) Send(mb, "OnApplicationPause", true);
            foreach (var mb in Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.awoken).ToList())
                Send(mb, "OnApplicationQuit");
            foreach (var go in Roots().ToList()) DestroyNow(go);
            PlayerPrefs.Save();
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original)
        {
            if (original is GameObject go) return CloneTree(go);
            if (original is Component c)
            {
                var copy = CloneTree(c.gameObject);
                return copy.components[c.gameObject.components.IndexOf(c)];
            }
            var o = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, o, new Dictionary<object, object>(), 0);
            o.name = original.name + "(Clone)";
            return o;
        }
        static GameObject CloneTree(GameObject original)
        {
            var map = new Dictionary<object, object>();
            Suspend();
            var copy = CopyObject(original, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(pair.Key is Transform)) CopyFields(from, pair.Value, map, 0);
            copy.name = original.name + "(Clone)";
            suspended--;
            if (suspended == 0) Activated(copy.transform);
            return copy;
        }
        static GameObject CopyObject(GameObject go, Transform parent, Dictionary<object, object> map)
        {
            var n = new GameObject(go.name) { tag = go.tag, activeSelfValue = go.activeSelfValue, placeholder = go.placeholder };
            n.asset = false;
            map[go] = n;
            map[go.transform] = n.transform;
            var from = (RectTransform)go.transform;
            var to = (RectTransform)n.transform;
            to.localPosition = from.localPosition; to.localScale = from.localScale; to.rotation = from.rotation; to.sizeDelta = from.sizeDelta;
            if (parent != null) { to.parentValue = parent; parent.children.Add(to); }
            foreach (var c in go.components.Skip(1))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObjectValue = n;
                if (c is Behaviour b) ((Behaviour)cc).enabledValue = b.enabledValue;
                n.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in go.transform.children) CopyObject(child.gameObject, to, map);
            return n;
        }

        static readonly Type[] coreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };
        /// <summary>The fields Unity serializes: public or [SerializeField], not [NonSerialized], not static.</summary>
        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && !coreTypes.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool stub = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                    if ((stub && !f.IsNotSerialized && !f.IsInitOnly) || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly))
                        yield return f;
                }
        }
        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (var f in SerializedFields(from.GetType()))
                if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }
        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum || v is string || type.IsValueType) return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in (IList)v) list.Add(CopyValue(x, map, depth));
                return list;
            }
            // Past seven levels of nested serializable objects, and for any dictionary, the clone
            // gets the original's reference instead of a copy, whereas Unity's serializer does not
            // serialize dictionaries at all and stops nested objects at its own depth limit.
            if (type.IsSerializable && depth < 7 && type.GetConstructor(Type.EmptyTypes) != null && !(v is IDictionary))
            {
                var copy = Activator.CreateInstance(type);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            // A field holding an instance of a class that is not [Serializable] ends up sharing
            // the original's object, whereas Unity does not serialize such a field, so a Unity
            // clone keeps the value its own construction gave it.
            return v;
        }
    }
}

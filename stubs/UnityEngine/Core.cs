// Stand-in for the Unity engine's core (the host that loads the game's scripts): objects, the
// GameObject/Transform hierarchy, components and the MonoBehaviour lifecycle, run by the frame loop
// in Engine.cs. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool destroyed;

        public string name { get { return _name; } set { _name = value ?? ""; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keep;
        /// <summary>Stands for scene content that is not written: GetChild, Find and GetComponent create what is asked.</summary>
        internal bool placeholder;
        /// <summary>A prefab: an asset, not in the scene; Instantiate makes live copies of it.</summary>
        internal bool asset;
        /// <summary>The frame loop's mark of objects found active in the hierarchy.</summary>
        internal int activeMark;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject here starts with a RectTransform, whereas in Unity a plain
            // GameObject gets a Transform and only UI objects carry a RectTransform.
            components.Add(new RectTransform { gameObjectValue = this });
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public SceneManagement.Scene scene { get { return new SceneManagement.Scene(!transform.root.gameObject.asset); } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            Engine.Changed();
            var before = transform.Subtree().Where(t => t.gameObject.activeInHierarchy).ToList();
            activeSelfValue = value;
            if (value) Engine.Activated(transform);
            else foreach (var t in before) Engine.Deactivated(t.gameObject);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            if (placeholder && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
                return (T)(object)Engine.CreateOnDemand(this, typeof(T));
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>()
        {
            foreach (var t in transform.Subtree())
                if (t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components) if (c is T r && !c.destroyed) return r;
            if (placeholder) return GetComponent<T>();
            return default(T);
        }
        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children are included here, unlike Unity, where
            // GetComponentsInChildren<T>() without an argument skips components on inactive
            // objects.
            return transform.Subtree().SelectMany(t => t.gameObject.components.Where(c => !c.destroyed).OfType<T>()).ToArray();
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectValue = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectValue;
        public GameObject gameObject { get { return gameObjectValue; } }
        public Transform transform { get { return gameObjectValue.transform; } }
        public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }
        public new string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
        public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                Engine.Changed();
                if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy && mb.awoken)
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return enabledValue && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) { Debug.Log(message); }
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(this, routine?.routine); }
        public void StopAllCoroutines() { Engine.StopCoroutine(this, null); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPositionValue;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// Local and world rotation are one value here, unlike Unity, where rotation combines the
        /// parent's rotations with localRotation.
        /// </summary>
        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

        public Transform parent { get { return parentValue; } set { SetParent(value); } }
        public Transform root { get { return parentValue == null ? this : parentValue.root; } }
        public int childCount { get { return children.Count; } }

        public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
        public Vector3 position
        {
            // World position is the sum of the ancestors' local positions, with no parent rotation
            // or scale applied, unlike Unity. For example, a child at (1,0,0) under a parent at
            // (2,0,0) is at (3,0,0) even if the parent is scaled or rotated.
            get { return parentValue == null ? localPositionValue : parentValue.position + localPositionValue; }
            set { localPositionValue = parentValue == null ? value : value - parentValue.position; }
        }
        public void Translate(Vector3 translation) { position += translation; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            Engine.Reparented(gameObject);
            if (worldPositionStays) position = world;
            bool nowActive = gameObject.activeInHierarchy;
            if (nowActive && !wasActive) Engine.Activated(this);
            else if (wasActive && !nowActive)
                foreach (var t in Subtree()) if (t.gameObject.activeSelfValue) Engine.Deactivated(t.gameObject);
        }

        public Transform GetChild(int index)
        {
            if (gameObject.placeholder)
                while (children.Count <= index) Engine.Placeholder("Child" + children.Count, this);
            return children[index];
        }
        public Transform Find(string n)
        {
            foreach (var c in children) if (c.name == n) return c;
            return gameObject.placeholder ? Engine.Placeholder(n, this).transform : null;
        }
        public Transform FindChild(string n) { return Find(n); }
        public int GetSiblingIndex() { return parentValue == null ? Engine.RootIndex(this) : parentValue.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            // A root object's call does nothing here, unlike Unity, where it reorders the root
            // objects of the scene.
            if (parentValue == null) return;
            parentValue.children.Remove(this);
            parentValue.children.Insert(Math.Max(0, Math.Min(index, parentValue.children.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentValue) if (t == p) return true; return false; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal IEnumerable<Transform> Subtree()
        {
            yield return this;
            foreach (var c in children.ToList())
                foreach (var t in c.Subtree()) yield return t;
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// This is simply localPosition's x and y, with anchors and pivot ignored, unlike Unity,
        /// where it is measured from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// Only pivot starts at (0.5, 0.5); the anchors and offsets start at zero, unlike Unity,
        /// where new anchors default to the centre. Here the offsets are plain fields, not derived
        /// from sizeDelta.
        /// </summary>
        public Vector2 anchorMin, anchorMax, offsetMin, offsetMax, pivot = new Vector2(0.5f, 0.5f);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get { return Engine.Now; } }
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message?.ToString() ?? "Null"); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
        public static void LogException(Exception e) { Engine.Log("Exception: " + e); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class Application
    {
        public static NetworkReachability internetReachability
        {
            // Reachability comes from the GAME_OFFLINE environment variable, not from the device's
            // connection as in Unity.
            get { return Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }
        public static string persistentDataPath { get { return Engine.DataDir; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// A fixed string here, unlike Unity, which returns the project's version setting.
        /// </summary>
        public static string version { get { return "1.0.0"; } }
        public static void OpenURL(string url) { Engine.Log("Application.OpenURL: " + url); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = System.IO.Path.Combine(Engine.DataDir, "device-id");
                if (!System.IO.File.Exists(file)) System.IO.File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                return System.IO.File.ReadAllText(file).Trim();
            }
        }
        public static string deviceModel { get { return "Stand-in device"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string processorType { get { return "x86_64"; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// Fixed zeros here, where Unity reports the device's actual figures.
        /// </summary>
        public static int processorFrequency { get { return 0; } }
        public static int systemMemorySize { get { return 0; } }
        public static int graphicsMemorySize { get { return 0; } }
    }

    public static class Resources
    {
        /// <summary>Every live object of type T, active or not.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            // Only components are gathered here, so GameObjects, ScriptableObjects and other
            // assets are never returned, unlike Unity.
            return Engine.Objects().SelectMany(go => go.components).Where(c => !c.destroyed).OfType<T>().ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    public abstract class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly bool loaded;
        internal Scene(bool loaded) { this.loaded = loaded; }
        public bool IsValid() { return loaded; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.PendingScene = sceneName; }
    }
}

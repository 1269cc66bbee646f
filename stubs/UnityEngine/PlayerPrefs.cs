// Stand-in for Unity's PlayerPrefs and JsonUtility. PlayerPrefs live in one file in the data folder,
// written on Save and on quit; JsonUtility follows Unity's rules (public and [SerializeField] fields,
// no dictionaries or properties), handed on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        /// <summary>
        /// Prefs live in playerprefs.json in the data folder, each key stored with its type and
        /// value, unlike Unity, which keeps them in a platform store such as the Windows registry
        /// or a macOS plist.
        /// </summary>
        static string File { get { return Path.Combine(Engine.DataDir, "playerprefs.json"); } }

        internal static void Reload()
        {
            prefs = new Dictionary<string, object>();
            if (!System.IO.File.Exists(File)) return;
            foreach (var p in JObject.Parse(System.IO.File.ReadAllText(File)).Properties())
            {
                var v = (JObject)p.Value;
                string type = (string)v["type"];
                prefs[p.Name] = type == "int" ? (object)(int)v["value"] : type == "float" ? (object)(float)v["value"] : (string)v["value"];
            }
        }
        public static void Save()
        {
            var o = new JObject();
            foreach (var p in prefs)
                o[p.Key] = new JObject { ["type"] = p.Value is int ? "int" : p.Value is float ? "float" : "string", ["value"] = JToken.FromObject(p.Value) };
            System.IO.File.WriteAllText(File, o.ToString());
        }

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
    }

    public static class JsonUtility
    {
        class UnityRules : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Engine.SerializedFields(objectType).Where(f => !typeof(System.Collections.IDictionary).IsAssignableFrom(f.FieldType)).Cast<MemberInfo>().ToList();
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityRules(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, settings); }
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
        public static object FromJson(string json, Type type) { return JsonConvert.DeserializeObject(json, type, settings); }
        public static void FromJsonOverwrite(string json, object target) { JsonConvert.PopulateObject(json, target, settings); }
    }
}

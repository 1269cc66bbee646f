// Stand-in for Unity's asset types (Sprite, Font, TextAsset) and the Android Java bridge
// (AndroidJavaObject/AndroidJavaClass), which only logs what it would do on a device.
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }

    public sealed class Font : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class AndroidJavaObject
    {
        readonly string className;
        string value;                 // a Uri's text
        string action, data, package; // an Intent's fields

        /// <summary>
        /// The arguments are ignored and no Java object is made, unlike Unity, which constructs the
        /// named Java class with them.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Result<T>(className, null);
        }

        /// <summary>
        /// No Java code runs: setAction, setData and setPackage store their first argument and
        /// everything else is logged, unlike Unity, which invokes the Java method.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            object arg = args.Length > 0 ? args[0] : null;
            switch (methodName)
            {
                case "setAction": action = arg as string; break;
                case "setData": data = (arg as AndroidJavaObject)?.value; break;
                case "setPackage": package = arg as string; break;
                case "startActivity":
                    var intent = arg as AndroidJavaObject;
                    Engine.Log($"Android: startActivity action={intent?.action} data={intent?.data} package={intent?.package}");
                    Engine.Log("open " + intent?.data);
                    return;
            }
            Engine.Log($"Android: {className}.{methodName}({string.Join(", ", args.Select(Describe))})");
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Engine.Log($"Android: {className}.{methodName}({string.Join(", ", args.Select(Describe))})");
            return Result<T>(methodName == "parse" ? "android.net.Uri" : className, args.Length > 0 ? args[0] as string : null);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(string))
                return (T)(object)(fieldName.StartsWith("ACTION_") ? "android.intent.action." + fieldName.Substring(7) : fieldName);
            return Result<T>(className + "." + fieldName, null);
        }

        static T Result<T>(string className, string value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(className) { value = value };
            if (typeof(T) == typeof(string))
                return (T)(object)value;
            return default(T);
        }

        static string Describe(object o) => o is AndroidJavaObject j ? (j.value ?? j.className) : o?.ToString();
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

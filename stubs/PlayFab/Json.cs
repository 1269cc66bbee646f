// Stand-in for the PlayFab SDK's JSON helpers (PlayFab.Json): JsonWrapper, backed by Newtonsoft.Json,
// and JsonObject, the dictionary CloudScript results arrive as.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PlayFab.Json
{
    public static class JsonWrapper
    {
        public static string SerializeObject(object obj) { return JsonConvert.SerializeObject(obj); }
    }

    /// <summary>A JSON object: nested objects are JsonObject, arrays List&lt;object&gt;, numbers long or double.</summary>
    public class JsonObject : Dictionary<string, object> { }
}

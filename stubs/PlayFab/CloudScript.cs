// Stand-in for the title's CloudScript (server-side functions run by ExecuteCloudScript):
// CheckTables and the table functions serve their objects from TitleData.json; AddLikes and
// AddDisLikes count votes on a player's shared animation.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;
using PlayFab.Json;

namespace PlayFab.StandIn
{
    public static class CloudScript
    {
        /// <summary>Functions that answer the TitleData.json object of the same name.</summary>
        static readonly string[] Tables =
        {
            "CheckTables", "NewsTable", "CookingTable", "CartoonTable", "SportTable", "MusicTable", "GameShowTable",
            "FirstTimeParameters", "LevelUpVariables", "CommentsParameters", "GeneralParameters", "StudioParameters",
            "SpecialQuestsParameters", "ShopParameters", "RankingRewardsParameters", "EnglishNewsPopup", "PersianNewsPopup"
        };

        public static ExecuteCloudScriptResult Execute(ExecuteCloudScriptRequest r)
        {
            object result;
            if (Tables.Contains(r.FunctionName) && Server.TitleData[r.FunctionName] is JObject table)
                result = ToPlain(table);
            else if (r.FunctionName == "AddLikes")
                result = AddVote(r.FunctionParameter, "SharedVideoLikes", "AnimationLikes");
            else if (r.FunctionName == "AddDisLikes")
                result = AddVote(r.FunctionParameter, "SharedVideoDisLikes", null);
            else
                throw new PlayFabFailure(PlayFabErrorCode.CloudScriptNotFound, "CloudScript function not found");
            return new ExecuteCloudScriptResult { FunctionName = r.FunctionName, FunctionResult = result };
        }

        /// <summary>Adds 1 to the player's user data counter and, when given, to a statistic.</summary>
        static JsonObject AddVote(object parameter, string dataKey, string statistic)
        {
            var p = parameter == null ? new JObject() : JObject.FromObject(parameter);
            var s = Store.Load();
            var a = s.ById((string)p["string_player_id"]);
            if (a == null) throw new PlayFabFailure(PlayFabErrorCode.AccountNotFound, "User not found");
            int n = Server.AddToDataValue(a, dataKey);
            if (statistic != null)
            {
                int v;
                a.Statistics.TryGetValue(statistic, out v);
                a.Statistics[statistic] = v + 1;
            }
            s.Save();
            return new JsonObject { { dataKey, (long)n } };
        }

        /// <summary>JSON as the SDK hands it over: JsonObject, List&lt;object&gt;, long, double, string, bool.</summary>
        public static object ToPlain(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Object:
                    var o = new JsonObject();
                    foreach (var prop in ((JObject)t).Properties()) o[prop.Name] = ToPlain(prop.Value);
                    return o;
                case JTokenType.Array: return t.Select(ToPlain).ToList();
                case JTokenType.Integer: return t.Value<long>();
                case JTokenType.Float: return t.Value<double>();
                case JTokenType.String: return (string)t;
                case JTokenType.Boolean: return t.Value<bool>();
                case JTokenType.Null: return null;
                default: return t.ToString();
            }
        }
    }
}

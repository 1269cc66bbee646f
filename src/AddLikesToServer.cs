/*
 * Sends like and dislike requests for a player ID to PlayFab CloudScript functions and logs what
 * comes back. Each Execute method builds a request that carries the ID and passes it to the
 * PlayFab client. A success goes to the matching result handler, and a failure logs its message.
 * Other scripts reach these methods through the static reference set in Awake.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

using PlayFab.Json;

public class AddLikesToServer : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so callers must run after this component has awakened.
    /// </summary>
    public static AddLikesToServer AddLikesToServerScript;

    void Awake()
    {
        AddLikesToServerScript = this;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ExecuteAddLikesInServer(string playerID)
    {
        ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "AddLikes",
            FunctionParameter = new { string_player_id = playerID }
        
        };
      
        // Both outcomes arrive later through callbacks, and this method returns at once.
        PlayFabClientAPI.ExecuteCloudScript(request, GetAddLikesInServerResult, error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }

    void GetAddLikesInServerResult(ExecuteCloudScriptResult result)
    {
        
        // Logs the whole result first and then only the function's return value.
        Debug.Log(PlayFab.Json.JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        Debug.Log("!!Like Script RUN!!");
    }
    public void ExecuteAddDisLikesInServer(string playerID)
    {
        ExecuteCloudScriptRequest request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "AddDisLikes",
            FunctionParameter = new { string_player_id = playerID }

        };

        PlayFabClientAPI.ExecuteCloudScript(request, GetAddDisLikesInServerResult, error =>
        {
            Debug.Log(error.ErrorMessage);
        });
    }

    void GetAddDisLikesInServerResult(ExecuteCloudScriptResult result)
    {

        Debug.Log(PlayFab.Json.JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        Debug.Log("!!DISLike Script RUN!!");
    }

}

using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Puts the player's shared animation in the player's public user data, where other players
/// read it to vote on it.
/// </summary>
public class ShareAnimationToServer : MonoBehaviour
{
    public static ShareAnimationToServer ShareAnimationServerScript;

    void Awake()
    {
        ShareAnimationServerScript = this;
    }

    /// <summary>
    /// Stores the animation JSON with its likes and dislikes back at zero. A voter may vote again
    /// only on a new AnimationVersion, so each new animation gets the stored version plus one (a
    /// missing version counts as "1", as the readers take it). An empty string clears the shared
    /// animation and keeps the version.
    /// </summary>
    public void ShareAnimation(string animationJson)
    {
        var getRequest = new GetUserDataRequest()
        {
            PlayFabId = PlayerPrefs.GetString("PlayFabID"),
            Keys = null
        };
        PlayFabClientAPI.GetUserData(getRequest, result =>
        {
            int version = 1;
            UserDataRecord versionRecord = null;
            if (result.Data != null && result.Data.TryGetValue("AnimationVersion", out versionRecord))
            {
                int.TryParse(versionRecord.Value, out version);
            }
            if (!string.IsNullOrEmpty(animationJson))
            {
                version++;
            }

            var request = new UpdateUserDataRequest
            {
                Data = new Dictionary<string, string>
                {
                    { "SharedAnimation", animationJson },
                    { "SharedVideoLikes", "0" },
                    { "SharedVideoDisLikes", "0" },
                    { "AnimationVersion", version.ToString() },
                },
                Permission = UserDataPermission.Public
            };
            PlayFabClientAPI.UpdateUserData(request,
            updateResult =>
            {
                Debug.Log("Shared animation version " + version + " is on the server");
            },
            error =>
            {
                Debug.Log("Got error sharing the animation:");
                Debug.Log(error.ErrorMessage);
            });
        },
        error =>
        {
            Debug.Log("Got error reading the animation version:");
            Debug.Log(error.ErrorMessage);
        });
    }
}

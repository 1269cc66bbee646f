/*
 * Keeps a list of other players taken from a PlayFab server segment, along with a saved map of
 * animation votes. On Awake the vote map is loaded from PlayerPrefs through DataAccessManager. On
 * Start one segment request fills an id-to-display-name dictionary and a plain id list, skipping
 * the local player. The vote map is written back under the same key whenever the application quits
 * or pauses.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.ServerModels;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class GetPlayersIDList : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if several instances exist, the one that woke last is the one exposed here.
    /// </summary>
    public static GetPlayersIDList GetPlayersIDListScript;
    private static System.Action<PlayFabError> OnError;
    public Dictionary<string, string> PlayerProfilesNamesList = new Dictionary<string, string>();
    public List<string> PlayerProfilesList = new List<string>();
    public Dictionary<string, string> VotedAnimationProfileList= new Dictionary<string, string>();

    private void Awake() {
        GetPlayersIDListScript = this;
        // This key is the one used for saving in OnApplicationQuit and OnApplicationPause, so a
        // map saved in one session is loaded here in the next.
        if (PlayerPrefs.HasKey("VotedAnimationDictionary"))
        {
            VotedAnimationProfileList = DataAccessManager.Deserialize<Dictionary<string, string>>("VotedAnimationDictionary");
        }
        else
        {
            VotedAnimationProfileList = new Dictionary<string, string>();
        }
        
    }

    void Start()
    {
        GetPlayersIDFromSegment();
    }
    
    public void GetPlayersIDFromSegment()
    {
        var request = new GetPlayersInSegmentRequest
        {
            SegmentId = "8A7E9C7953557FE4",
            MaxBatchSize = 175
        };
        // The call is asynchronous, so both collections stay empty until the success callback
        // runs. At most 175 profiles come back from this single request.
        PlayFabServerAPI.GetPlayersInSegment(request, result =>
        {
            for (var i = 0; i < result.PlayerProfiles.Count; i++)
            {
                // Profiles that match the local player's id are left out of both collections.
                if (result.PlayerProfiles[i].PlayerId != GetInfoFromServer.PlayFabId)
                {
                    // Add is used rather than the indexer, so an id already in the dictionary
                    // raises an exception here.
                    PlayerProfilesNamesList.Add(result.PlayerProfiles[i].PlayerId,result.PlayerProfiles[i].DisplayName);
                    PlayerProfilesList.Add(result.PlayerProfiles[i].PlayerId);  
                }
                   
            }
            Debug.Log("Successfully Got Players in Segment");
        }, error =>
        {
            Debug.Log("Got error Getting Players in Segment");
            Debug.Log(error.ErrorDetails); 
        });
    }

    private void OnApplicationQuit() {
        DataAccessManager.Serialize("VotedAnimationDictionary",VotedAnimationProfileList);
    }

    private void OnApplicationPause() {
        DataAccessManager.Serialize("VotedAnimationDictionary",VotedAnimationProfileList);
    }
}

using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Marks on the server whether the player has a shared animation on air, through the player
/// statistic "AnimationState": 1 after sharing, 0 after the likes are claimed. The players whose
/// animations are offered for voting are read from a segment of the players with the mark set.
/// </summary>
public class SetStatistictsToServer : MonoBehaviour
{
    public static SetStatistictsToServer SetStatistictsToServerScript;

    void Awake()
    {
        SetStatistictsToServerScript = this;
    }

    public void SetAniamtionStateToTrue(int state)
    {
        var request = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> {new StatisticUpdate {
                StatisticName = "AnimationState",
                Value = state
            } }
        };
        PlayFabClientAPI.UpdatePlayerStatistics(request, result =>
        {
            Debug.Log("AnimationState updated with this value = " + state);
        },
        error =>
        {
            Debug.Log("Got error update statistics:");
            Debug.Log(error.ErrorMessage);
        });
    }
}

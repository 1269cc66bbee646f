/*
 * Logs the player into PlayFab on Start, using the device's unique identifier as a custom id and
 * creating an account if none exists. It stores the returned PlayFabId in a public field and logs
 * whether the account is new.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;

public class PlayFabManagerServer : MonoBehaviour
{

    #region [Variables]    
    [SerializeField]
    public string PlayFabId;
    private static System.Action<PlayFabError> OnError;
    #endregion

    #region [Methods]
    void Start()
    {
        PlayFabSettings.TitleId = "YOUR_TITLE_ID"; // Please change this value to your own titleId from PlayFab Game Manager
        Login(PlayFabSettings.TitleId);
    }


    #region [Login With PlayFabID]
    void Login(string titleId)
    {
        // With CreateAccount set, the first login from a device creates an account. Later logins
        // with the same device identifier get the same account.
        var request = new LoginWithCustomIDRequest { TitleId = titleId, CreateAccount = true, CustomId = SystemInfo.deviceUniqueIdentifier };
        PlayFabClientAPI.LoginWithCustomID(request, result => {

            // This field is set only on success; after a failed login it keeps its previous value.
            PlayFabId = result.PlayFabId;
            Debug.Log("Got PlayFabID: " + PlayFabId);

            if (result.NewlyCreated)
            {
                Debug.Log("(new account)");
            }
            else
            {
                Debug.Log("(existing account)");
            }
           
        }, error => {
            Debug.Log("Error logging in player with custom ID:");
            Debug.Log(error.ErrorMessage);
        });

    }
    #endregion

    #endregion
}

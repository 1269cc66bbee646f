/*
 * Lets a player enter a friend's PlayFab id once to earn a gem reward. OpenInvitePopUp shows the
 * entry panel only when the device is online and the client is logged in. IsFriendIdCorrect then
 * checks the id on the device and asks PlayFab for that account. It picks one of three outcomes
 * (correct, duplicate or not correct) by setting DialoguePopup.action before it activates the
 * dialog object. Ids that earned a reward are kept in a list stored through DataAccessManager
 * under "InvitedPlayers". That list is loaded in Start, so IsFriendIdCorrect relies on Start
 * having run first.
 */
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InviteFriendManager : MonoBehaviour
{

    #region [Variables]    
    public static InviteFriendManager Instance;
    [SerializeField]
    public Text PlayFabIDText;
    [SerializeField]
    public InputField FirendIDInputField;
    [SerializeField]
    public GameObject DialogPopUpGameObject, FriendInviteGameObject;
    [SerializeField]
    public GameObject CheckInternetPopUp;
    [SerializeField]
    public int GemReward;
     [SerializeField]
    public InputField FriendCodeTextInputField;

    /// <summary>
    /// Holds the ids that have already earned the reward; it stays null until Start assigns it.
    /// </summary>
    List<string> InvitedPlayers;
    #endregion

    private void Awake() {
        Instance = this;
    }

    #region [Methods]
    void Start()
    {
        if (UnityEngine.PlayerPrefs.HasKey("PlayFabID"))
        {
            PlayFabIDText.text = PlayerPrefs.GetString("PlayFabID");
            Debug.Log(PlayerPrefs.GetString("PlayFabID"));
        }
        
        if (PlayerPrefs.HasKey("InvitedPlayers"))
        {
            InvitedPlayers = DataAccessManager.Deserialize<List<string>>("InvitedPlayers");
        }
        else
        {
            InvitedPlayers = new List<string>();
        }
        
    }

    public void IsFriendIdCorrect()
    {
        var friendPlayFabID = FirendIDInputField.text;

        // The player's own stored id, null and empty input are all rejected here without a network
        // call and shown as not correct.
        if (friendPlayFabID != PlayerPrefs.GetString("PlayFabID") && friendPlayFabID != null  && friendPlayFabID != string.Empty)
        {
            var request = new GetAccountInfoRequest { PlayFabId = friendPlayFabID };
            // A successful lookup is taken to mean the account exists. Any error from the lookup,
            // including a network failure, leads to the same not-correct dialog.
            PlayFabClientAPI.GetAccountInfo(request, result =>
            {

                // Checking this list means each friend id pays out at most once, as long as the
                // saved list is kept.
                if (!InvitedPlayers.Contains(friendPlayFabID))
                {
                    Debug.Log("********* Player is avaiable ***********");
                    FriendInviteGameObject.SetActive(false);
                    ResetInviteFriendsInputField();

                    InvitedPlayers.Add(friendPlayFabID);
                    // Saving right away means the id stays recorded even if the game is closed
                    // before the next save.
                    DataAccessManager.Serialize("InvitedPlayers", InvitedPlayers);

                    // The outcome is set before the dialog is activated, so it is already in place
                    // when the dialog becomes active.
                    DialoguePopup.action = DialoguePopup.Actions.FriendCodeIsCorrect;
                    DialogPopUpGameObject.SetActive(true);
                    DataHandler.AddGems(GemReward);
                    DataHandler.PlayGemGainingSFX();
                    if (QuestsController.HasSpecialQuest)
                    {
                        // A successful invite moves the special quest forward only when the active
                        // special quest has index 11.
                        if (QuestsController.SpecialQuestIndex == 11)
                        {
                            QuestsController.Add_SpecialQuest();
                        }
                    }
                }
                else
                {
                    Debug.Log("********* Invited Before ***********");
                    FriendInviteGameObject.SetActive(false);
                    ResetInviteFriendsInputField();

                    DialoguePopup.action = DialoguePopup.Actions.FriendCodeIsDuplicate;
                    DialogPopUpGameObject.SetActive(true);
                }

            }, error =>

            {
                Debug.Log("----------- Player is NOT avaiable ----------");
                FriendInviteGameObject.SetActive(false);
                ResetInviteFriendsInputField();

                DialoguePopup.action = DialoguePopup.Actions.FriendCodeIsNotCorrect;
                DialogPopUpGameObject.SetActive(true);

            });
        }
        else
        {
            FriendInviteGameObject.SetActive(false);
            ResetInviteFriendsInputField();

            DialoguePopup.action = DialoguePopup.Actions.FriendCodeIsNotCorrect;
            DialogPopUpGameObject.SetActive(true);
        }
    }

    #region [Others]

    public void OpenInvitePopUp()
    {
        // Both checks are needed because IsFriendIdCorrect calls the PlayFab client API.
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            FriendInviteGameObject.SetActive(true);
        }
        else
        {
            CheckInternetPopUp.SetActive(true);
        }
    }
    public void ResetInviteFriendsInputField()
    {
        FriendCodeTextInputField.text = string.Empty;
    }
    #endregion

    #endregion
}

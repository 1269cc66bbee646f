/*
 * Connects the statistics screen to PlayFab. It reads the global "score" leaderboard into prebuilt
 * row objects, reads the player's own entry to fill the profile panel and sync the stored channel
 * name, and writes score, level, base-score and icon statistics back. Every server method first
 * checks network reachability and PlayFab login, and only logs when either is missing.
 * Display-name setup runs through a coroutine that calls setDisplayName, waits, and then reads the
 * checkDisplayName flag set by that request's callbacks. Feedback is checked as an email address
 * and then sent synchronously over SMTP with device details added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayFab.ClientModels;
using PlayFab;
using UnityEngine.UI;
using System;
using FMODUnity;

public class StatisticsScript : MonoBehaviour
{
    /// <summary>
    /// FMOD event path played by ShowInternetAccessError; [EventRef] lets the inspector pick it
    /// from the FMOD project.
    /// </summary>
    [EventRef]
    public string NoInternetConnection;

    public GameObject playerDisplayName;
    public GameObject playerScore;
    public GameObject playerPosition;
    public GameObject playerFanLevel;

    /// <summary>
    /// Parent whose children are leaderboard rows. GetLeaderBoard fills child N with the Nth
    /// result, so it needs at least as many children as results returned (up to 20).
    /// </summary>
    public GameObject LeaderBoards;
    public GameObject LeaderBoard;
    public GameObject Loading;

    public GameObject NoInternetAccess;
    public PersianText NoInternetAccessTxt;

    /// <summary>
    /// Set by FindDisactiveOnlineObject and hidden by setDisactiveOnlineObject; it stays null until
    /// the first is called.
    /// </summary>
    GameObject MainObjectOnline;
    public Image playerIcon;
    /// <summary>
    /// sender is both the From address and the SMTP user name, with smtpPassword as its password;
    /// receiver is the single To address.
    /// </summary>
    public string sender;
    public string receiver;
    public string smtpPassword;
    public string smtpHost;
    public Text FeedBackMsg;
    public Text FeedBackSender;
    public GameObject FeedBackSendBtn;
    public GameObject FeedBack;
    public GameObject _dialoguePopUp;
    /// <summary>
    /// Written by setDisplayName's callbacks and its offline branch, and read by SetLaterName after
    /// its wait; true means the last completed request succeeded.
    /// </summary>
    public bool checkDisplayName;
    /// <summary>
    /// Static handle assigned in Awake; if several instances exist, the last one to wake is kept.
    /// </summary>
    public static StatisticsScript StatisticsScripts;
    private void Awake()
    {
        StatisticsScripts = this;
    }
    /// <summary>
    /// For a new player, uploads icon 0 as the Icon statistic, which the leaderboard and profile
    /// read back to pick a logo. Nothing is sent if the player is offline or not yet logged in at
    /// Start.
    /// </summary>
    private void Start()
    {
        if (GetInfoFromServer.isnew)
        {
            SetPLayerIcon(0);
        }
    }
    /// <summary>
    /// The two requests run independently, and their callbacks can arrive in either order.
    /// </summary>
    public void Statistics() /* Calls two below functions */
    {
        GetPlayerProfile(); /* active players profile */
        GetLeaderBoard(); /* Shows top 10 players in leaderboard */
    }

    public void GetLeaderBoard()
    { /* Shows top 10 players in leaderboard */
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {

            // Ranks by "score" from position 0, with up to 20 entries. The profile constraints ask
            // PlayFab for display names and each player's statistics, so a row can show scoreBase,
            // Icon and scoreLevel without further calls.
            var request = new GetLeaderboardRequest { StatisticName = "score", StartPosition = 0, MaxResultsCount = 20, ProfileConstraints = new PlayerProfileViewConstraints() { ShowStatistics = true, ShowDisplayName = true } };
            PlayFabClientAPI.GetLeaderboard(request, result =>
            {

                // Row index; it advances once per entry, so result order maps straight to row
                // order (child 0 icon, 1 name, 2 score, 3 level).
                var rankingList = 0;
                foreach (var item in result.Leaderboard)
                {
                    #region ShowNameInServer
                    // A player who never set a display name comes back with a null DisplayName,
                    // which is shown as a placeholder.
                    if (item.DisplayName == null)
                    {
                        LeaderBoards.transform.GetChild(rankingList).GetChild(1).GetComponent<Text>().text = "NO-DISPLAY-NAME";
                    }
                    else
                    {
                        LeaderBoards.transform.GetChild(rankingList).GetChild(1).GetComponent<Text>().text = item.DisplayName.ToString();
                    }
                    #endregion
                    #region ShowScoreInServer
                    // Find returns null when the scoreBase statistic is absent, and Profile or
                    // Statistics may be null too. Any of these throws here, and the catch shows 0.
                    try
                    {
                        LeaderBoards.transform.GetChild(rankingList).GetChild(2).GetComponent<Text>().text = item.Profile.Statistics.Find(i => i.Name == "scoreBase").Value.ToString();
                    }
                    catch
                    {
                        LeaderBoards.transform.GetChild(rankingList).GetChild(2).GetComponent<Text>().text = "0";
                    }
                    #endregion
                    #region ShowIconInServer
                    try
                    {
                        // The Icon value indexes the logo array after clamping: with 12 logos, a
                        // stored 15 shows logo 11 and -2 shows logo 0. A missing statistic falls
                        // through to logo 0 in the catch.
                        LeaderBoards.transform.GetChild(rankingList).GetChild(0).GetComponent<Image>().sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[Mathf.Clamp(item.Profile.Statistics.Find(i => i.Name == "Icon").Value, 0, SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo.Length - 1)];
                    }
                    catch
                    {
                        LeaderBoards.transform.GetChild(rankingList).GetChild(0).GetComponent<Image>().sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[0];
                    }
                    #endregion
                    #region ShowLevelInServer
                    try
                    {
                        LeaderBoards.transform.GetChild(rankingList).GetChild(3).GetComponent<Text>().text = item.Profile.Statistics.Find(i => i.Name == "scoreLevel").Value.ToString();
                    }
                    catch
                    {
                        LeaderBoards.transform.GetChild(rankingList).GetChild(3).GetComponent<Text>().text = "0";
                    }
                    #endregion

                    #region ShowVoteMenu
                    // Listeners are cleared first because the same row buttons are reused on every
                    // refresh; otherwise one click would fire a vote call for each earlier
                    // refresh.
                    LeaderBoards.transform.GetChild(rankingList).GetComponent<Button>().onClick.RemoveAllListeners();
                    LeaderBoards.transform.GetChild(rankingList).GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // In C# 5 and later the foreach variable is fresh on each iteration, so
                        // each row's button captures its own entry's ID and name.
                        FriendsScript.Instance.OnVoteFriendBtnClicked(item.PlayFabId, item.DisplayName);
                    });
                    #endregion
                    rankingList += 1;
                }
                // Loading is hidden only after every returned row has been filled.
                Loading.SetActive(false);

            },
           (error =>
           {
               Debug.Log("Got error getting leaderboard:");
               Debug.Log(error.ErrorMessage);
           }));
        }
        else
        {
            // On the offline or logged-out path the spinner is hidden at once, because no callback
            // will come.
            Loading.SetActive(false);
            Debug.Log("No-Internet-Access/Not-Logged-In");
        }
    }

    #region GetPlayerProfile

    public void GetPlayerProfile()
    { /* active players profile */
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {

            // Requests the entries around the player on the same "score" statistic. Up to two
            // entries can come back, so the loop below matches on PlayFabId to pick the player's
            // own entry.
            var request = new GetLeaderboardAroundPlayerRequest
            {

                StatisticName = "score",
                PlayFabId = GetInfoFromServer.PlayFabId,
                MaxResultsCount = 2,
                ProfileConstraints = new PlayerProfileViewConstraints()
                {
                    ShowStatistics = true,
                    ShowDisplayName = true
                }
            };

            PlayFabClientAPI.GetLeaderboardAroundPlayer(request, result =>
            {
                foreach (var item in result.Leaderboard)
                {
                    if (item.PlayFabId == GetInfoFromServer.PlayFabId)
                    {
                        // Position is zero-based, so the top player (0) is shown as 1.
                        playerPosition.GetComponent<Text>().text = (item.Position + 1).ToString();
                        try
                        {
                            playerDisplayName.GetComponent<Text>().text = item.DisplayName.ToString();
                            playerFanLevel.GetComponent<Text>().text = DataHandler.FanLevel.ToString();
                            // When the server name differs from the cached
                            // DataHandler.ChannelName, the server value wins. It is pushed to both
                            // name labels, to DataHandler.ChannelName, and to PlayerPrefs so it
                            // survives restarts.
                            if (item.DisplayName.ToString() != DataHandler.ChannelName)
                            {
                                LocalizationManager.Instance.SetManualText(DataHandler.DataHandlerScript.ChannelName_txt, item.DisplayName.ToString());
                                // Turning the label off and on again makes Unity run its disable
                                // and enable handlers, so components that react to enabling pick
                                // up the new text.
                                DataHandler.DataHandlerScript.ChannelName_txt.gameObject.SetActive(false);
                                DataHandler.DataHandlerScript.ChannelName_txt.gameObject.SetActive(true);
                                LocalizationManager.Instance.SetManualText(Studio.StudioScript.ChannelNameInStudio, item.DisplayName.ToString());
                                Studio.StudioScript.ChannelNameInStudio.gameObject.SetActive(false);
                                Studio.StudioScript.ChannelNameInStudio.gameObject.SetActive(true);
                                DataHandler.ChannelName = item.DisplayName.ToString();
                                PlayerPrefs.SetString("ChannelName", item.DisplayName.ToString());
                            }

                        }
                        catch
                        {
                            // Reached mainly when DisplayName is null, so ToString throws and the
                            // fan-level line is skipped. If the player is still online and
                            // PlayerPrefs shows no name was ever set (DisplayHasSet is 0 or
                            // absent), the dialogue opens in SetDisplayName mode.
                            playerDisplayName.GetComponent<Text>().text = "NO-DISPLAY-NAME";
                            if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn() && PlayerPrefs.GetInt("DisplayHasSet") == 0)
                            {
                                DialoguePopup.action = DialoguePopup.Actions.SetDisplayName;
                                _dialoguePopUp.SetActive(true);
                            }
                        }
                        // The score label shows the local DataHandler.Fans value, not the
                        // leaderboard value.
                        playerScore.GetComponent<Text>().text = DataHandler.Fans.ToString();
                        playerIcon.sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[Mathf.Clamp(item.Profile.Statistics.Find(i => i.Name == "Icon").Value, 0, SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo.Length - 1)];
                    }

                }
            },
           (error =>
           {
               Debug.Log(error.ErrorMessage);
           }));
        }
        else
        {
            Debug.Log("No-Internet-Access/Not-Logged-In");
        }
    }
    #endregion
    #region UpdatePlayerStatistics

    /// <summary>
    /// Sends all three statistics in one request. "score" drives leaderboard ranking, while
    /// "scoreLevel" and "scoreBase" are what GetLeaderBoard shows in each row's level and score
    /// columns.
    /// </summary>
    public void UpdatePlayerStatistics(int value, int level, int scoreBase)
    {

        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            var request = new UpdatePlayerStatisticsRequest
            {
                Statistics = new List<StatisticUpdate> {new StatisticUpdate {
				    StatisticName = "score",
				    Value = value
			    },new StatisticUpdate {
				    StatisticName = "scoreLevel",
				    Value = level
			    },new StatisticUpdate {
				    StatisticName = "scoreBase",
				    Value = scoreBase
			    }}
            };
            PlayFabClientAPI.UpdatePlayerStatistics(request, result =>
            {
                Debug.Log("statistics updated with this value = " + value);
                Debug.Log("statistics level updated with this value = " + level);
                Debug.Log("statistics scoreBase updated with this value = " + scoreBase);
            },
           (error =>
           {
               Debug.Log("Got error update statistics:");
               Debug.Log(error.ErrorMessage);
           }));
        }
        else
        {
            Debug.Log("No-Internet-Access/Not-Logged-In for update Statistics");
        }
    }
    #endregion

    #region DisplayName
    /// <summary>
    /// Returns no result. The outcome arrives later in checkDisplayName and the DisplayHasSet
    /// PlayerPrefs key (1 on success, 0 on error). The offline branch sets the flag to false
    /// straight away.
    /// </summary>
    public void setDisplayName(string displayname)
    {

        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            UpdateUserTitleDisplayNameRequest Request = new UpdateUserTitleDisplayNameRequest
            {
                DisplayName = displayname,

            };
            PlayFabClientAPI.UpdateUserTitleDisplayName(Request, result =>
            {
                Debug.Log("Display Name set with :" + result.DisplayName);
                PlayerPrefs.SetInt("DisplayHasSet", 1);
                checkDisplayName = true;
            },
            (error =>
            {
                Debug.Log("Got error setting Displayname:");
                Debug.Log(error.ErrorMessage);
                PlayerPrefs.SetInt("DisplayHasSet", 0);
                checkDisplayName = false;
            }));
        }
        else
        {
            Debug.Log("No-Internet-Access/Not-Logged-In");
            checkDisplayName = false;
        }
    }
    /// <summary>
    /// Hides the dialogue, submits the typed name, and shows Loading for a fixed 5 seconds before
    /// reading checkDisplayName. If the request callback has not arrived by then, the flag still
    /// holds its previous value.
    /// </summary>
    public IEnumerator SetLaterName()
    {
        _dialoguePopUp.SetActive(false);
        setDisplayName(DialoguePopup._dialoguePopup.InputField.GetComponent<InputField>().text);
        Loading.SetActive(true);
        yield return new WaitForSeconds(5f);
        Loading.SetActive(false);
        if (!checkDisplayName)
        {
            // On failure while still online, with no name set yet, the dialogue reopens with a
            // cleared, red-tinted input; ChangeInputColor resets the tint. When offline, the
            // dialogue and the leaderboard screen are closed instead.
            DialoguePopup._dialoguePopup.InputField.SetActive(false);
            if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
            {
                if (PlayerPrefs.GetInt("DisplayHasSet") == 0)
                {
                    DialoguePopup.action = DialoguePopup.Actions.SetDisplayName;
                    DialoguePopup._dialoguePopup.InputField.GetComponent<InputField>().text = string.Empty;
                    DialoguePopup._dialoguePopup.InputField.GetComponent<Image>().color = Color.red;
                    _dialoguePopUp.SetActive(true);
                }
            }
            else
            {
                _dialoguePopUp.SetActive(false);
                DialoguePopup._dialoguePopup.InputField.SetActive(false);
                LeaderBoard.SetActive(false);
            }
        }
        else
        {
            // On success the typed name is copied to both labels, to DataHandler.ChannelName and
            // to PlayerPrefs, the same steps GetPlayerProfile takes when the server name differs.
            LocalizationManager.Instance.SetManualText(DataHandler.DataHandlerScript.ChannelName_txt, DialoguePopup._dialoguePopup.InputField.GetComponent<InputField>().text);
            DataHandler.DataHandlerScript.ChannelName_txt.gameObject.SetActive(false);
            DataHandler.DataHandlerScript.ChannelName_txt.gameObject.SetActive(true);
            LocalizationManager.Instance.SetManualText(Studio.StudioScript.ChannelNameInStudio, DialoguePopup._dialoguePopup.InputField.GetComponent<InputField>().text);
            Studio.StudioScript.ChannelNameInStudio.gameObject.SetActive(false);
            Studio.StudioScript.ChannelNameInStudio.gameObject.SetActive(true);
            DataHandler.ChannelName = DialoguePopup._dialoguePopup.InputField.GetComponent<InputField>().text;
            PlayerPrefs.SetString("ChannelName", DialoguePopup._dialoguePopup.InputField.GetComponent<InputField>().text);
            DialoguePopup._dialoguePopup.InputField.SetActive(false);
            PlayerPrefs.SetInt("DisplayHasSet", 1);
        }

    }
    public void ChangeInputColor()
    {
        DialoguePopup._dialoguePopup.InputField.GetComponent<Image>().color = Color.white;
    }
    /// <summary>
    /// Starts SetLaterName as a coroutine on this component, so it stops if this object is disabled
    /// or destroyed during the 5-second wait.
    /// </summary>
    public void CallSetLater()
    {
        StartCoroutine(SetLaterName());
    }
    #endregion
    /// <summary>
    /// Uses the inverse of the guard in the request methods, so it shows the notice exactly when
    /// those methods would skip their call.
    /// </summary>
    public void ShowInternetAccessError()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable || !PlayFabClientAPI.IsClientLoggedIn())
        {
            LocalizationManager.Instance.SetManualText(NoInternetAccessTxt, LocalizationManager.Instance.GetCodeText("Dialogue_internetAccess"));
            RuntimeManager.PlayOneShot(NoInternetConnection);
            NoInternetAccess.SetActive(true);
        }

    }
    /// <summary>
    /// Must run before setDisactiveOnlineObject; only the last object passed in is remembered.
    /// </summary>
    public void FindDisactiveOnlineObject(GameObject objectOnline)
    {
        MainObjectOnline = objectOnline;
    }
    public void setDisactiveOnlineObject()
    {
        if (MainObjectOnline != null)
        {
            MainObjectOnline.SetActive(false);
        }
    }
    #region SetPLayerIcon
    /// <summary>
    /// Stores the chosen logo index as the Icon statistic. Readers clamp it into the logo array, so
    /// an out-of-range ID shows the logo at the nearer end.
    /// </summary>
    public void SetPLayerIcon(int iconID)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            var request = new UpdatePlayerStatisticsRequest
            {
                Statistics = new List<StatisticUpdate> {new StatisticUpdate {
				    StatisticName = "Icon",
				    Value = iconID
			    } }
            };
            PlayFabClientAPI.UpdatePlayerStatistics(request, result =>
            {
                Debug.Log("statistics updated with this value = " + iconID);

            },
           (error =>
           {
               Debug.Log("Got error update statistics:");
               Debug.Log(error.ErrorMessage);
           }));
        }
        else
        {
            Debug.Log("No-Internet-Access/Not-Logged-In for update Statistics");
        }
    }
    #endregion
    #region SendFeedBack
    /// <summary>
    /// Checks the input as an email address, ignoring case. The pattern takes a quoted or dotted
    /// local part, then @, then either a bracketed IPv4 literal or a dotted domain name. In both
    /// cases the field text is lowercased, but only a match enables the send button. The field and
    /// the button icon turn green or red to match.
    /// </summary>
    public void CheckMail(GameObject ip)
    {
        string setText = ip.GetComponent<InputField>().text;
        bool isEmail = System.Text.RegularExpressions.Regex.IsMatch(setText, @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" + @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        if (isEmail)
        {
            ip.GetComponent<InputField>().text = setText.ToLower();
            ip.GetComponent<Image>().color = Color.green;
            FeedBackSendBtn.GetComponent<Button>().interactable = true;
            FeedBackSendBtn.transform.GetChild(0).GetComponent<Image>().color = Color.green;

        }
        else
        {
            ip.GetComponent<InputField>().text = setText.ToLower();
            ip.GetComponent<Image>().color = Color.red;
            FeedBackSendBtn.GetComponent<Button>().interactable = false;
            FeedBackSendBtn.transform.GetChild(0).GetComponent<Image>().color = Color.red;
        }
    }
    public void CantSendFeedBack()
    {
        Loading.SetActive(false);
        FeedBack.SetActive(false);
    }
    /// <summary>
    /// Runs on the calling thread: SmtpClient.Send blocks until the server answers or fails, so the
    /// UI stalls meanwhile. Any exception, whether a malformed sender or receiver address or a
    /// connection or authentication failure, lands in the outer catch. That catch hides Loading and
    /// opens the dialogue in FailSendFeedBack mode.
    /// </summary>
    public void SendFeedBack()
    {
        try
        {
            string msg = string.Empty;
            // The body puts the sender address, PlayFab ID, app version and device details ahead
            // of the player's message, separated by a dashed line.
            msg += "Sender Mail: " + FeedBackSender.text +
                   "\n\nPlayFab ID: " + GetInfoFromServer.PlayFabId +
                   "\n\nGame Version: " + Application.version +
                   "\n\nDevice Platform: " + Application.platform +
                   "\n\nDevice Name: " + SystemInfo.deviceName +
                   "\n\nDevice Model: " + SystemInfo.deviceModel +
                   "\n\nDevice Type: " + SystemInfo.deviceType +
                   "\n\nDevice Uniqe Identifier: " + SystemInfo.deviceUniqueIdentifier +
                   "\n\nProcessor Type: " + SystemInfo.processorType +
                   "\n\nProcessor Count: " + SystemInfo.processorCount +
                   "\n\nProcessor Frequency: " + SystemInfo.processorFrequency +
                   "\n\nSystem Memory Size: " + SystemInfo.systemMemorySize +
                   "\n\nGraphics Memory Size: " + SystemInfo.graphicsMemorySize +
                   "\n\nOperation System: " + SystemInfo.operatingSystem +
                   "\n\n\n- - - - - - - - - - - - - - " +
                   "\n\n\nPlayer FeedBack: \n\n" +
                   FeedBackMsg.text;
            var mail = new System.Net.Mail.MailMessage()
            {
                From = new System.Net.Mail.MailAddress(sender),
                Subject = "LiveTVTycoon FeedBack - " + GetInfoFromServer.PlayFabId,
                Body = msg
            };
            try
            {
                mail.To.Add(receiver);
                var smtp = new System.Net.Mail.SmtpClient(smtpHost)
                {
                    Port = 25,
                    EnableSsl = true,
                    Credentials = new System.Net.NetworkCredential(sender, smtpPassword),
                };
                smtp.Send(mail);
                Debug.Log("FeedBack has been sent");
                Loading.SetActive(false);
                DialoguePopup.action = DialoguePopup.Actions.SendFeedBack;
                _dialoguePopUp.SetActive(true);
            }
            finally
            {
                // The finally block disposes the message whether Send succeeded or threw; any
                // exception still propagates to the outer catch.
                if (mail != null) mail.Dispose();
            }

        }
        catch (Exception e)
        {
            Loading.SetActive(false);
            Debug.Log("couldn't send FeedBack");
            Debug.Log("couldn't send FeedBack bcz: " + e);
            DialoguePopup.action = DialoguePopup.Actions.FailSendFeedBack;
            _dialoguePopUp.SetActive(true);
        }
    }
    #endregion
}

/*
 * Manages the player's friend list and a board of trending players through PlayFab client calls,
 * and opens any listed player's shared animation so the user can like or dislike it. GetFriends,
 * or Login when the client is online but not logged in, loads the friends field, and
 * DisplayFriends rebuilds one row per friend from a template while each row's score and icon fill
 * in asynchronously. Removing a friend or adding a trend player takes two steps: a first method
 * stores the target in tempFriend or tempFriendId and opens a dialogue, and a confirming request
 * method reads that field later. OnVoteFriendBtnClicked loads the player's user data through
 * GetFriendAnimation, which sets _playerIDHolder, tempAnimationVersion and hasVersion;
 * OnDis_likeBtnClicked then depends on those values.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using FMOD.Studio;
using System.Linq;

public class FriendsScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently woken instance and stays null until one
    /// has woken.
    /// </summary>
    private static FriendsScript instance;

    [Header("Buttons:")]
    public Button Like_btn;
    public Button Dislike_btn;

    [Header("Loading And Msg Elements:")]
    public GameObject LoadingBoxGO;
    public GameObject MsgBoxGO;
    public Animator MsgBoxAnimator;
    public UnityEngine.UI.PersianText MsgBoxTxt;

    [Header("List Of PLayers (Friends & Trends):")]
    public List<GameObject> friendsObjs;
    public List<GameObject> trends;

    [Header("UI Elements:")]
    public Sprite ActiveLikebtn_spt;
    public Sprite ActiveDislikeBtn_spt;
    public Sprite DeactiveLikebtn_spt;
    public Sprite DeactiveDislikeBtn_spt;
    public GameObject DialoguePopUp;
    public GameObject FollowingObj;
    public GameObject ParentFriend;

    /// <summary>
    /// Friend chosen by RemoveFriend and read by RemoveFriendRequest once the dialogue confirms, so
    /// RemoveFriend must run first.
    /// </summary>
    private FriendInfo tempFriend;
    /// <summary>
    /// Display name chosen by AddTrendFriend and sent by AddTrendFriendRequest after the dialogue
    /// confirms.
    /// </summary>
    private string tempFriendId;
    public Text addFriendIdText;
    public Text NumOfFollowing;
    /// <summary>
    /// Lets ClickFriends fetch the list on the first click only; later refreshes come from the add
    /// and remove success callbacks calling GetFriends.
    /// </summary>
    private bool check = true;

    /// <summary>
    /// Shared across instances; holds the animation most recently passed to ChangeAnimation.
    /// </summary>
    public static AnimationAE CurrentAnimationAE;

    /// <summary>
    /// Set true when the loaded user data held a shared animation and false when it held none.
    /// </summary>
    public static bool IsFriendAnimPlaying;

    public static FriendsScript Instance
    {
        get
        {
            return instance;
        }
    }

    [Header("Animation Share Elements:")]
    public Image Like_img;
    public Image Dislike_img;
    public GameObject VideoShare;
    public GameObject VideoPopup;
    public Text VideoShareUserNameTxt;
    public GameObject LikesTxt_go;
    public GameObject DislikesTxt_go;
    public Text Likes_txt;
    public Text Dislikes_txt;
    public GameObject LoadingAnimation_go;
    /// <summary>
    /// PlayFab id of the player whose animation is open. It is set before the user-data request, so
    /// both its callback and the later vote handler know which player it is.
    /// </summary>
    private string _playerIDHolder = string.Empty;
    /// <summary>
    /// Version of that player's shared animation, or "1" when the record has no AnimationVersion
    /// key.
    /// </summary>
    private string tempAnimationVersion = string.Empty;
    /// <summary>
    /// True when the local voted list already has an entry for this player under a different
    /// version, so a vote overwrites that entry instead of adding a new one.
    /// </summary>
    private bool hasVersion;
    /// <summary>
    /// Last list returned by GetFriendsList. It starts empty, so name checks against it still work
    /// before any fetch, and each fetch replaces it whole.
    /// </summary>
    private List<FriendInfo> friends = new List<FriendInfo>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The first click fetches the list; after that, clicks do nothing here.
    /// </summary>
    public void ClickFriends()
    {
        if (check)
        {
            GetFriends();
            check = false;
        }

    }
    /// <summary>
    /// Destroys the previous rows, then builds one row per friend. The template's children are
    /// found by index (1 name, 2 score, 3 icon, 4 remove button, 6 vote button), so reordering the
    /// template's children breaks every row.
    /// </summary>
    void DisplayFriends()
    {
        NumOfFollowing.text = friends.Count.ToString();
        foreach (GameObject B in friendsObjs)
        {
            Destroy(B);
        }
        foreach (FriendInfo friend_item in friends)
        {
            GameObject FriendBtn_go = Instantiate(FollowingObj);
            friendsObjs.Add(FriendBtn_go);
            FriendBtn_go.transform.GetChild(1).GetComponent<Text>().text = friend_item.TitleDisplayName;
            var statRequest = new GetPlayerProfileRequest
            {
                PlayFabId = friend_item.FriendPlayFabId,
                ProfileConstraints = new PlayerProfileViewConstraints() { ShowStatistics = true }
            };
            // Defaults for logo 0 and score "0" are set before the profile request, and they stay
            // if the profile or its statistics come back missing.
            FriendBtn_go.transform.GetChild(3).GetComponent<Image>().sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[0];
            FriendBtn_go.transform.GetChild(2).GetComponent<Text>().text = "0";
            PlayFabClientAPI.GetPlayerProfile(statRequest,
                result =>
                {
                    if (result.PlayerProfile == null || result.PlayerProfile.Statistics == null)
                    {
                        return;
                    }

                    // The "score" statistic fills the score text and "Icon" selects the logo
                    // index, clamped below at 0; an Icon value of -3, for example, shows logo 0.
                    foreach (var eachStat in result.PlayerProfile.Statistics)
                    {
                        if (eachStat.Name == "score")
                        {
                            FriendBtn_go.transform.GetChild(2).GetComponent<Text>().text = eachStat.Value.ToString();
                        }
                        if (eachStat.Name == "Icon")
                        {
                            FriendBtn_go.transform.GetChild(3).GetComponent<Image>().sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[Mathf.Clamp(eachStat.Value, 0, SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo.Length)];

                        }
                    }
                },
                error =>
                {
                    Debug.Log(error.ErrorMessage);
                });
            // SetParent keeps the world transform, so the local z and scale are reset below to
            // place the row flat and at unit size under the list parent.
            FriendBtn_go.transform.SetParent(ParentFriend.transform);
            // Each lambda captures its own friend_item, since a foreach variable is fresh on each
            // iteration. Remove passes the display name, which RemoveFriend later matches by name,
            // while vote passes the PlayFab id.
            FriendBtn_go.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => RemoveFriend(friend_item.TitleDisplayName));
            FriendBtn_go.transform.GetChild(6).GetComponent<Button>().onClick.AddListener(() => OnVoteFriendBtnClicked(friend_item.FriendPlayFabId, friend_item.TitleDisplayName));


            FriendBtn_go.transform.localPosition = new Vector3(FriendBtn_go.transform.localPosition.x, FriendBtn_go.transform.localPosition.y, 0);
            FriendBtn_go.transform.localScale = new Vector3(1, 1, 1);
            FriendBtn_go.SetActive(true);
        }

        // Hidden once the rows exist; the score and icon callbacks may still arrive afterwards.
        LoadingBoxGO.SetActive(false);

    }


    void DisplayMsg(string error)
    {
        // The text goes through LocalizationManager, and the box is hidden four seconds later by
        // DeActivePopUp.
        LocalizationManager.Instance.SetManualText(MsgBoxTxt, error);
        MsgBoxAnimator.Play(0);
        MsgBoxGO.SetActive(true);
        Invoke("DeActivePopUp", 4f);
    }
    void DeActivePopUp()
    {
        MsgBoxGO.SetActive(false);
        MsgBoxTxt.text = "Archive is Full";
    }
    /// <summary>
    /// Three branches: online and logged in fetches the list; online but not logged in calls Login,
    /// which runs the same fetch once login succeeds; offline only logs, and nothing is shown to
    /// the user.
    /// </summary>
    public void GetFriends()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            LoadingBoxGO.SetActive(true);

            GetFriendsListRequest request = new GetFriendsListRequest { IncludeSteamFriends = false, IncludeFacebookFriends = false };
            PlayFabClientAPI.GetFriendsList(request,
                result =>
                {
                    // Replaces the whole local list before the rows are rebuilt from it.
                    friends = result.Friends;
                    DisplayFriends();

                },
                error =>
                {
                    DisplayMsg(error.ErrorMessage);
                    LoadingBoxGO.SetActive(false);
                });
        }
        else if (Application.internetReachability != NetworkReachability.NotReachable && !PlayFabClientAPI.IsClientLoggedIn())
        {
            Login();
        }
        else
        {
            Debug.Log("No-Internet-Access/Not-Logged-In");
        }

    }

    /// <summary>
    /// Puts the identifier into exactly one AddFriendRequest field chosen by idType; within this
    /// class it is only called with DisplayName.
    /// </summary>
    void AddFriend(FriendIdType idType, string friendId)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            AddFriendRequest request = new AddFriendRequest();
            switch (idType)
            {
                case FriendIdType.PlayFabId:
                    request.FriendPlayFabId = friendId;
                    break;
                case FriendIdType.Username:
                    request.FriendUsername = friendId;
                    break;
                case FriendIdType.Email:
                    request.FriendEmail = friendId;
                    break;
                case FriendIdType.DisplayName:
                    request.FriendTitleDisplayName = friendId;
                    break;
            }
            PlayFabClientAPI.AddFriend(request,
                result =>
                {
                    // On success it refreshes the list, confirms, reports analytics and advances
                    // the special quest when the active one has index 16.
                    GetFriends();
                    DisplayMsg(LocalizationManager.Instance.GetCodeText("Friend added"));
                    SendAnalytics.Instance.AddedAFriend();
                    if (QuestsController.HasSpecialQuest && QuestsController.SpecialQuestIndex == 16)
                    {
                        QuestsController.Add_SpecialQuest();
                    }
                },
                error =>
                {
                    DisplayMsg(error.ErrorMessage);
                });
        }
        else
        {
            Debug.Log("No-Internet-Access/Not-Logged-In");
        }
    }

    public void AddfirendINGame()
    {
        Debug.Log(addFriendIdText.text);
        // The typed text is treated as a title display name.
        AddFriend(FriendIdType.DisplayName, addFriendIdText.text);
    }

    /// <summary>
    /// friendId is a display name. Find returns the first friend whose TitleDisplayName matches,
    /// and an unknown name only shows a message. On a match nothing is removed yet: the friend is
    /// stored and the dialogue opens with the RemoveFriend action.
    /// </summary>
    public void RemoveFriend(string friendId)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {

            FriendInfo friendToRemove = friends.Find(f => f.TitleDisplayName == friendId);
            if (friendToRemove == null)
            {
                DisplayMsg(LocalizationManager.Instance.GetCodeText("Friend does not exist"));
                return;
            }
            tempFriend = friendToRemove;
            DialoguePopup.action = DialoguePopup.Actions.RemoveFriend;
            DialoguePopUp.SetActive(true);
        }

        else
        {
            Debug.Log("No-Internet-Access/Not-Logged-In");
        }

    }

    /// <summary>
    /// Sends the removal by tempFriend's PlayFab id. The loading box stays up until GetFriends
    /// rebuilds the rows, or until the error callback hides it.
    /// </summary>
    public void RemoveFriendRequest()
    {
        LoadingBoxGO.SetActive(true);
        RemoveFriendRequest request = new RemoveFriendRequest { FriendPlayFabId = tempFriend.FriendPlayFabId };
        PlayFabClientAPI.RemoveFriend(request,
            result =>
            {
                // Drops the friend locally right away; GetFriends then replaces the list with the
                // server's copy.
                friends.Remove(tempFriend);
                GetFriends();
                DisplayMsg(LocalizationManager.Instance.GetCodeText("Friend removed"));
                SendAnalytics.Instance.DeletedAFriend();
            },
            error =>
            {
                LoadingBoxGO.SetActive(false);
                DisplayMsg(error.ErrorMessage);
            });
    }

    /// <summary>
    /// Hides every trend row first, then asks for the top 10 players by the "AnimationLikes"
    /// statistic, with display names and statistics. Rows fill in result order, and rows beyond the
    /// returned count stay hidden.
    /// </summary>
    public void GetLeaderBoard()
    {
        foreach (GameObject B in trends)
        {
            B.SetActive(false);
        }

        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {

            GetLeaderboardRequest request = new GetLeaderboardRequest
            {
                StatisticName = "AnimationLikes",
                StartPosition = 0,
                MaxResultsCount = 10,
                ProfileConstraints = new PlayerProfileViewConstraints() { ShowDisplayName = true, ShowStatistics = true },
            };

            PlayFabClientAPI.GetLeaderboard(request,
                result =>
                {
                    int i = 0;
                    foreach (var entry in result.Leaderboard)
                    {
                        // A null display name shows a fixed placeholder label.
                        if (entry.DisplayName == null)
                        {
                            trends[i].transform.GetChild(1).GetComponent<Text>().text = "NO-DISPLAY-NAME";
                        }
                        else
                        {
                            trends[i].transform.GetChild(1).GetComponent<Text>().text = "" + entry.DisplayName;

                        }
                        trends[i].transform.GetChild(2).GetComponent<Text>().text = "" + entry.StatValue;
                        // Find returns null when there is no "Icon" statistic, and Profile or
                        // Statistics may be null; the exception that follows falls into the catch,
                        // which shows logo 0.
                        try
                        {
                            trends[i].transform.GetChild(3).GetComponent<Image>().sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[Mathf.Clamp(entry.Profile.Statistics.Find(_ => _.Name == "Icon").Value, 0, SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo.Length)];
                        }
                        catch
                        {
                            trends[i].transform.GetChild(3).GetComponent<Image>().sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[0];
                        }

                        // Trend rows are reused across calls, so old listeners are cleared before
                        // new ones are added; otherwise each refresh would stack another handler.
                        trends[i].transform.GetChild(6).GetComponent<Button>().onClick.RemoveAllListeners();
                        trends[i].transform.GetChild(6).GetComponent<Button>().onClick.AddListener(() => OnVoteFriendBtnClicked(entry.PlayFabId, entry.DisplayName));
                        trends[i].transform.GetChild(4).GetComponent<Button>().onClick.RemoveAllListeners();

                        // The add button hides when a friend with the same display name exists.
                        // Before the friend list has been fetched, friends is empty and every row
                        // shows the button.
                        if (friends != null && friends.Exists(_ => _.TitleDisplayName == entry.DisplayName))
                        {
                            trends[i].transform.GetChild(4).gameObject.SetActive(false);
                        }
                        else
                        {
                            trends[i].transform.GetChild(4).gameObject.SetActive(true);
                            trends[i].transform.GetChild(4).GetComponent<Button>().onClick.AddListener(() => AddTrendFriend(entry.DisplayName));

                        }

                        trends[i].SetActive(true);
                        i++;
                    }
                    i = 0;
                    LoadingBoxGO.SetActive(false);
                },
                error =>
                {
                    DisplayMsg(LocalizationManager.Instance.GetCodeText("Got error getting trend list"));
                    Debug.Log(error.ErrorMessage);
                    LoadingBoxGO.SetActive(false);
                });

        }

        else
        {
            Debug.Log("No-Internet-Access/Not-Logged-In");
            LoadingBoxGO.SetActive(false);
        }
        LoadingBoxGO.SetActive(false);

    }

    /// <summary>
    /// Stores the name before the connectivity check, then opens the dialogue with the AddFriend
    /// action; AddTrendFriendRequest performs the actual add.
    /// </summary>
    public void AddTrendFriend(string Displayname)
    {
        tempFriendId = Displayname;
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            DialoguePopup.action = DialoguePopup.Actions.AddFriend;
            DialoguePopUp.SetActive(true);
        }
        else
        {
            Debug.Log("No-Internet-Access/Not-Logged-In");

        }
    }

    /// <summary>
    /// Adds by title display name. On success GetFriends rebuilds the friend rows, and
    /// DisplayFriends then hides the loading box.
    /// </summary>
    public void AddTrendFriendRequest()
    {
        LoadingBoxGO.SetActive(true);
        AddFriendRequest request = new AddFriendRequest { FriendTitleDisplayName = tempFriendId };
        PlayFabClientAPI.AddFriend(request,
            result =>
            {
                DisplayMsg(LocalizationManager.Instance.GetCodeText("trend player added"));
                GetFriends();
                if (QuestsController.HasSpecialQuest && QuestsController.SpecialQuestIndex == 16)
                {
                    QuestsController.Add_SpecialQuest();
                }
            },
            error =>
            {
                LoadingBoxGO.SetActive(false);
                DisplayMsg(error.ErrorMessage);
            });
    }

    /// <summary>
    /// Stores the animation, marks the friend-shared screen and rewinds to frame 0. It then plays
    /// frames when AnimationAE.IsAnimElementsInRange accepts the animation, or otherwise shows the
    /// player's update prompt.
    /// </summary>
    public void ChangeAnimation(AnimationAE animationAE)
    {
        CurrentAnimationAE = animationAE;
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.FriendSharedAnimation;
        PlayFriendSharedAnimation.FrameNo = 0;
        if (AnimationAE.IsAnimElementsInRange(CurrentAnimationAE))
        {
            PlayFriendSharedAnimation.PlayFriendSharedAnimationScript.ChangeFrame();
        }
        else
        {
            PlayFriendSharedAnimation.PlayFriendSharedAnimationScript.SettingPleaseUpdate();
        }

    }
    /// <summary>
    /// Opens the share popup in its loading state, stops any playing action audio with a fade-out,
    /// and disables both vote buttons until GetFriendAnimation decides whether voting is allowed.
    /// </summary>
    public void OnVoteFriendBtnClicked(string playfabid, string username_str)
    {
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.FriendSharedAnimation;
        VideoShare.SetActive(true);
        VideoPopup.SetActive(true);
        LoadingAnimation_go.SetActive(true);
        LikesTxt_go.SetActive(false);
        DislikesTxt_go.SetActive(false);

        VideoShareUserNameTxt.text = username_str;


        if (PlayFriendSharedAnimation.ActionAudioEventInstance != null)
            PlayFriendSharedAnimation.ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);

        Like_btn.interactable = false;
        Dislike_btn.interactable = false;

        Like_img.sprite = ActiveLikebtn_spt;
        Dislike_img.sprite = ActiveDislikeBtn_spt;

        // Set to none while loading; ChangeAnimation sets the friend-shared screen again if an
        // animation arrives.
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.none;

        GetFriendAnimation(playfabid);
    }

    /// <summary>
    /// Keys null asks for all of the player's user data keys in one request.
    /// </summary>
    void GetFriendAnimation(string playfabid)
    {
        LikesTxt_go.SetActive(false);
        DislikesTxt_go.SetActive(false);


        var request = new GetUserDataRequest()
        {
            PlayFabId = playfabid,
            Keys = null
        };
        _playerIDHolder = playfabid;
        PlayFabClientAPI.GetUserData(request, result =>
        {
            Debug.Log("Got user data:");
            if (result.Data == null)
            {
                Debug.Log("No user data available");
                LoadingAnimation_go.SetActive(false);
            }
            else
            {

                UserDataRecord dataRecord = null;
                // A player who never shared has none of these keys: the animation reads as null.
                string AnimData = result.Data.TryGetValue("SharedAnimation", out dataRecord) ? dataRecord.Value : null;
                // Missing like and dislike counts read as "0", so they display and later parse as
                // integers when a vote adds one.
                string dislikesData = result.Data.TryGetValue("SharedVideoDisLikes", out dataRecord) ? dataRecord.Value : "0";
                string likesData = result.Data.TryGetValue("SharedVideoLikes", out dataRecord) ? dataRecord.Value : "0";
                string name = string.Empty;
                // The current player's own id shows the local channel name; other players' names
                // come from the GetPlayersIDList name dictionary.
                if (_playerIDHolder == GetInfoFromServer.PlayFabId)
                {
                    name = DataHandler.ChannelName;
                }
                else
                {
                    name = GetPlayersIDList.GetPlayersIDListScript.PlayerProfilesNamesList[_playerIDHolder];
                }
                Debug.Log("Display name:" + name);

                if (result.Data.TryGetValue("AnimationVersion", out dataRecord))
                {
                    tempAnimationVersion = result.Data["AnimationVersion"].Value;
                }

                else
                {
                    tempAnimationVersion = "1";
                }

                string key = null;
                // VotedAnimationProfileList maps a player id to the animation version already
                // voted on. If the entry matches this version, voting stays off; if it differs,
                // voting is allowed and hasVersion makes the vote overwrite; if there is no entry,
                // voting is allowed and the vote adds one. Example: an entry of "2" against a
                // record version of "3" gives the second case, and a vote stores "3".
                if (!string.IsNullOrEmpty(AnimData))
                {
                    //if already have the player
                    if (GetPlayersIDList.GetPlayersIDListScript.VotedAnimationProfileList.TryGetValue(_playerIDHolder, out key))
                    {
                        if (key == tempAnimationVersion)
                        {
                            Debug.Log("Liked Before");
                            IsFriendAnimPlaying = true;
                            ChangeAnimation(JsonConvert.DeserializeObject<AnimationAE>(AnimData));
                            Like_btn.interactable = false;
                            Dislike_btn.interactable = false;
                            LikesTxt_go.SetActive(true);
                            DislikesTxt_go.SetActive(true);
                            Dislikes_txt.text = dislikesData;
                            Likes_txt.text = likesData;

                            Like_img.sprite = DeactiveLikebtn_spt;
                            Dislike_img.sprite = DeactiveDislikeBtn_spt;

                        }
                        else
                        {
                            Debug.Log("not Liked before");
                            IsFriendAnimPlaying = true;
                            ChangeAnimation(JsonConvert.DeserializeObject<AnimationAE>(AnimData));
                            Like_btn.interactable = true;
                            Dislike_btn.interactable = true;
                            LikesTxt_go.SetActive(true);
                            DislikesTxt_go.SetActive(true);
                            Dislikes_txt.text = dislikesData;
                            Likes_txt.text = likesData;
                            hasVersion = true;
                        }
                    }
                    else
                    {
                        Debug.Log("Does Not have Animation Version");
                        IsFriendAnimPlaying = true;
                        ChangeAnimation(JsonConvert.DeserializeObject<AnimationAE>(AnimData));
                        Like_btn.interactable = true;
                        Dislike_btn.interactable = true;
                        LikesTxt_go.SetActive(true);
                        DislikesTxt_go.SetActive(true);
                        Dislikes_txt.text = dislikesData;
                        Likes_txt.text = likesData;
                        hasVersion = false;
                    }


                }
                else
                {
                    // No shared animation: voting and the counts stay hidden and the player shows
                    // its no-animation state.
                    Debug.Log("NO animation");
                    IsFriendAnimPlaying = false;
                    Like_btn.interactable = false;
                    Dislike_btn.interactable = false;

                    Like_img.sprite = DeactiveLikebtn_spt;
                    Dislike_img.sprite = DeactiveDislikeBtn_spt;

                    LikesTxt_go.SetActive(false);
                    DislikesTxt_go.SetActive(false);

                    PlayFriendSharedAnimation.PlayFriendSharedAnimationScript.MakeNoAnimation();
                }
                // The loading indicator is hidden on every success path, with or without an
                // animation.
                LoadingAnimation_go.SetActive(false);
            }

        }, (error) =>
        {
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.ErrorMessage);
            LoadingAnimation_go.SetActive(false);
        });
    }

    /// <summary>
    /// Like and dislike both grant the same coin and fame reward. Either vote records
    /// tempAnimationVersion for _playerIDHolder, so reopening the same version falls into the
    /// already-voted case. Only a like raises TotalGivenLikes.
    /// </summary>
    public void OnDis_likeBtnClicked(bool isLike)
    {
        DataHandler.AddCoins(ShareVoteAnimation.ShareVoteAnimationScript.LikeRewardCoin, false);
        DataHandler.AddFamePoint(ShareVoteAnimation.ShareVoteAnimationScript.LikeRewardFamePoint);
        if (isLike)
        {
            if (hasVersion)
            {
                GetPlayersIDList.GetPlayersIDListScript.VotedAnimationProfileList[_playerIDHolder] = tempAnimationVersion;
            }
            else
            {
                GetPlayersIDList.GetPlayersIDListScript.VotedAnimationProfileList.Add(_playerIDHolder, tempAnimationVersion);
            }
            DataHandler.TotalGivenLikes += 1;
            AddLikesToServer.AddLikesToServerScript.ExecuteAddLikesInServer(_playerIDHolder);
            // The shown count is raised locally from its current text, for example "7" becomes
            // "8", instead of being reloaded from the server.
            Likes_txt.text = (System.Convert.ToInt32(Likes_txt.text) + 1).ToString();
            SendAnalytics.Instance.LikedFriendTelecast();
        }
        else
        {
            if (hasVersion)
            {
                GetPlayersIDList.GetPlayersIDListScript.VotedAnimationProfileList[_playerIDHolder] = tempAnimationVersion;
            }
            else
            {
                GetPlayersIDList.GetPlayersIDListScript.VotedAnimationProfileList.Add(_playerIDHolder, tempAnimationVersion);
            }
            AddLikesToServer.AddLikesToServerScript.ExecuteAddDisLikesInServer(_playerIDHolder);
            Dislikes_txt.text = (System.Convert.ToInt32(Dislikes_txt.text) + 1).ToString();
            SendAnalytics.Instance.DislikedFriendTelecast();
        }
        // Both buttons are disabled after one vote, so each opening allows at most one vote.
        Like_btn.interactable = false;
        Dislike_btn.interactable = false;
        Like_img.sprite = DeactiveLikebtn_spt;
        Dislike_img.sprite = DeactiveDislikeBtn_spt;
    }

    public void OnBackBtnClicked()
    {
        // Leaving the popup clears the animation screen state.
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.none;
    }

    void Login()
    {
        // Logs in with the device's unique identifier as the custom id. CreateAccount false means
        // only an existing account for that id can log in.
        var request = new LoginWithCustomIDRequest { TitleId = PlayFabSettings.TitleId, CustomId = SystemInfo.deviceUniqueIdentifier, CreateAccount = false };
        PlayFabClientAPI.LoginWithCustomID(request,
            result =>
            {
                // On success it repeats GetFriends' fetch path directly; a login error is only
                // logged.
                Debug.Log("logged in from friend list");
                LoadingBoxGO.SetActive(true);
                GetFriendsListRequest _request = new GetFriendsListRequest { IncludeSteamFriends = false, IncludeFacebookFriends = false };
                PlayFabClientAPI.GetFriendsList(_request,
                    res =>
                    {
                        friends = res.Friends;
                        DisplayFriends();

                    },
                    error =>
                    {
                        DisplayMsg(error.ErrorMessage);
                        LoadingBoxGO.SetActive(false);
                    });
            },
            (error) =>
            {
                Debug.Log(error.ErrorMessage);
            });
    }
    /// <summary>
    /// Selects which AddFriendRequest field carries the identifier in AddFriend.
    /// </summary>
    enum FriendIdType
    {
        PlayFabId,
        Username,
        Email,
        DisplayName
    }
}

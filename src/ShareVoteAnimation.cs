/*
 * Runs a popup in which the player's own shared animation airs for a countdown and can then be
 * claimed for fame points, and in which the player can watch and vote on other players' shared
 * animations. Awake restores the countdown from PlayerPrefs, Start loads design values and
 * subtracts elapsed time, and Update counts down and unlocks the claim button once the countdown
 * expires. Voting starts at OnVoteOthersBtnClicked. GetRandomSharedAnimation then keeps picking
 * random IDs from GetPlayersIDList, fetching their PlayFab user data and dropping candidates until
 * one loads or the list is empty. Each like or dislike rewards the voter, sends the vote and loads
 * the next candidate. Public static fields expose the countdown and playback state to other
 * scripts.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.UI;
using System;
using UnityEngine;
using FMOD.Studio;
using FMODUnity;
using Newtonsoft.Json;

public class ShareVoteAnimation : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the instance. If several instances exist, the last
    /// one to wake wins.
    /// </summary>
    public static ShareVoteAnimation ShareVoteAnimationScript;

    [Header("UI Elements:")]
    public GameObject LoadingAnimation_go;
    public GameObject NoInternetPopUp_go;
    public GameObject VoteOtherButton_go;
    public GameObject SeeingOtherShow_go;
    public UnityEngine.UI.PersianText PlayerChannelName_txt;
    public Text Likes_txt;
    public Text Dislikes_txt;
    public Text Timer_txt;
    public Text FamePointOnClaim_txt;
    public GameObject FamePointIcon_go;
    public GameObject LikesTxt_go;
    public GameObject DislikesTxt_go;
    public Image ClaimBtn_img;
    public Button ClaimBtn_btn;
    public AudioSource AudioSrc;
    public UnityEngine.UI.Button LikeButton;
    public UnityEngine.UI.Button DislikeButton;
    public UnityEngine.UI.Button BackMiddle_btn;

    [Header("Sprites:")]
    public Sprite ClaimBtnNoShow_spt;
    public Sprite ClaimBtnOnAir_spt;
    public Sprite ClaimBtnClaim_spt;

    [Header("Design values:")]
    public int FamePointRate;
    public int TimerMaxTime;
    /// <summary>
    /// The voter gets these two rewards on every vote, like or dislike alike.
    /// </summary>
    public int LikeRewardCoin;
    public int LikeRewardFamePoint;

    [Header("SFXs:")]
    [EventRef]
    public string VoteBtnSound_EventRef;
    [EventRef]
    public string LikeBtnSound_EventRef;
    [EventRef]
    public string DisLikeBtnSound_EventRef;
    [EventRef]
    public string ClaimBtnSound_EventRef;



    /// <summary>
    /// The animation on screen. It is the player's own show in OnPopupEnable and another player's
    /// show in ChangeAnimation. It is null between casting a vote and the next candidate loading.
    /// </summary>
    public static AnimationAE CurrentAnimationAE;
    public static AnimationAE VotingAnimation;
    /// <summary>
    /// Set true whenever playback is started here. Set false on popup close, when there is no show,
    /// and after a claim.
    /// </summary>
    public static bool IsSharedAnimationPlaying;

    /// <summary>
    /// Seconds left in the on-air countdown, restored in Awake from the "SharedAnime_Timer"
    /// PlayerPrefs key. Update lowers it every frame even when inactive, so after expiry it keeps
    /// falling below zero. The checks here only test whether it is at or below zero.
    /// </summary>
    public static float SharedAnime_Timer = new float();
    /// <summary>
    /// True only while the countdown is running. Update shows and ends the countdown only when this
    /// is set.
    /// </summary>
    public static bool SharedAnimeTimer_IsActive = false;

    /// <summary>
    /// Index in PlayerProfilesList of the candidate being fetched. The PlayFab callbacks read this
    /// field when they run, so they rely on no other pick starting before they return.
    /// </summary>
    private int _randomHolder = new int();
    /// <summary>
    /// PlayFab ID of the candidate on screen. The vote handler sends the like or dislike to this
    /// ID.
    /// </summary>
    private string _playerIDHolder = string.Empty;
    private int _remainedHour = new int();

    // Use this for initialization
    void Awake()
    {
        ShareVoteAnimationScript = this;
        // A missing key means nothing is airing. It becomes 0, which Start treats as already
        // expired.
        if (PlayerPrefs.HasKey("SharedAnime_Timer"))
        {
            SharedAnime_Timer = PlayerPrefs.GetFloat("SharedAnime_Timer");
        }
        else
        {
            SharedAnime_Timer = 0;
        }
    }

    void Start()
    {
        // Design values come from DataAccessManager and replace whatever the Inspector held.
        FamePointRate = DataAccessManager.Deserialize<int>("FamePointRate");
        LikeRewardCoin = DataAccessManager.Deserialize<int>("LikeRewardCoin");
        LikeRewardFamePoint = DataAccessManager.Deserialize<int>("LikeRewardFamePoint");
        TimerMaxTime = DataAccessManager.Deserialize<int>("ShareAnimationMaxTime");

        // Subtracts the whole seconds of DataHandler.IntervalTimespan, because the int cast drops
        // the fraction. Example: 900 saved minus 600.7 gives 300.
        SharedAnime_Timer -= (int)DataHandler.IntervalTimespan.TotalSeconds;

        // An expired countdown is pinned to -1 with the claim button unlocked. OnPopupEnable later
        // locks it again if no shared animation exists.
        if (SharedAnime_Timer <= 0)
        {
            ClaimBtn_btn.interactable = true;
            ClaimBtn_img.sprite = ClaimBtnClaim_spt;
            SharedAnime_Timer = -1;

            Timer_txt.text = "-:-";
            SharedAnimeTimer_IsActive = false;
        }
        else
        {
            SharedAnimeTimer_IsActive = true;
        }
    }
    void Update()
    {
        SharedAnime_Timer -= Time.deltaTime;
        // The flag is cleared inside, so the expiry branch runs once. Both branches also need
        // DataHandler.SharedAnimation. Without a show, the countdown neither displays nor expires
        // here.
        if (SharedAnimeTimer_IsActive && DataHandler.SharedAnimation != null && SharedAnime_Timer <= 0)
        {
            SharedAnimeTimer_IsActive = false;
            Timer_txt.text = "-:-";
            ClaimBtn_btn.interactable = true;
            ClaimBtn_img.sprite = ClaimBtnClaim_spt;
            // Fetching the counts here also fills the fame preview, since the countdown is now at
            // or below zero.
            GetPlayerSharedAnimData();
        }
        else if (SharedAnimeTimer_IsActive && DataHandler.SharedAnimation != null)
        {
            // Above one hour the text shows hours, then minutes within the hour. Example: 5430 s
            // gives 1 : 30 (90.5 − 60 = 30.5, truncated). Otherwise it shows minutes and seconds,
            // so 125.4 gives 2 : 5. Values are not zero-padded, and exactly 3600 falls through to
            // the second format as 60 : 0.
            if (SharedAnime_Timer > 3600)
            {
                _remainedHour = (int)(SharedAnime_Timer / 3600);
                Timer_txt.text = string.Format("{0} : {1}", _remainedHour, (int)((SharedAnime_Timer / 60) - _remainedHour * 60));
            }
            else
            {
                Timer_txt.text = string.Format("{0} : {1}", (int)(SharedAnime_Timer / 60), (int)(SharedAnime_Timer % 60));
            }
        }
    }

    /// <summary>
    /// Resets the popup to the player's own show. The claim button state follows SharedAnimation
    /// and the countdown flag.
    /// </summary>
    public void OnPopupEnable()
    {
        LoadingAnimation_go.SetActive(false);
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.ShareAnimation;
        PlayerChannelName_txt.gameObject.SetActive(false);
        LocalizationManager.Instance.SetManualText(PlayerChannelName_txt, DataHandler.ChannelName);
        PlayerChannelName_txt.gameObject.SetActive(true);

        // Without a shared animation, every element tied to the player's own show is hidden and
        // claiming is locked.
        if (DataHandler.SharedAnimation == null)
        {
            IsSharedAnimationPlaying = false;
            PlaySharedAnimation.PlaySharedAnimationScript.MakeNoAnimation();
            ClaimBtn_img.sprite = ClaimBtnNoShow_spt;
            FamePointOnClaim_txt.gameObject.SetActive(false);
            FamePointIcon_go.SetActive(false);
            ClaimBtn_btn.interactable = false;
            LikesTxt_go.SetActive(false);
            DislikesTxt_go.SetActive(false);
            PlayerChannelName_txt.gameObject.SetActive(false);
        }
        else
        {
            CurrentAnimationAE = DataHandler.SharedAnimation;
            PlayerChannelName_txt.gameObject.SetActive(true);
            // While airing, the on-air sprite shows and claiming is locked. Once expired, the
            // claim sprite shows and the header switches from the channel name to the localized
            // "Achievment_Claim" text.
            if (SharedAnimeTimer_IsActive)
            {
                ClaimBtn_img.sprite = ClaimBtnOnAir_spt;
                FamePointOnClaim_txt.gameObject.SetActive(false);
                FamePointIcon_go.SetActive(false);
                ClaimBtn_btn.interactable = false;
            }
            else
            {
                ClaimBtn_img.sprite = ClaimBtnClaim_spt;
                FamePointOnClaim_txt.gameObject.SetActive(true);
                FamePointIcon_go.SetActive(true);
                ClaimBtn_btn.interactable = true;
                PlayerChannelName_txt.gameObject.SetActive(false);
                LocalizationManager.Instance.SetManualText(PlayerChannelName_txt, LocalizationManager.Instance.GetCodeText("Achievment_Claim"));
                PlayerChannelName_txt.gameObject.SetActive(true);
            }

            // Playback restarts from frame 0, and the counts are then fetched to fill the like and
            // dislike texts.
            PlaySharedAnimation.FrameNo = 0;
            IsSharedAnimationPlaying = true;
            PlaySharedAnimation.PlaySharedAnimationScript.ChangeFrame();
            GetPlayerSharedAnimData();

        }
    }

    public void OnPopupDisable()
    {
        // Closing clears the animation screen and the playing flag, so playback of the shared show
        // stops being marked active.
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.none;
        IsSharedAnimationPlaying = false;
    }

    /// <summary>
    /// Switches from the player's own show to browsing other players' shows for voting.
    /// </summary>
    public void OnVoteOthersBtnClicked()
    {
        
        RuntimeManager.PlayOneShot(VoteBtnSound_EventRef);
        // The back button stays disabled until a random animation has loaded, the list runs out,
        // or loading cannot proceed.
        BackMiddle_btn.interactable = false;
        // Loading needs network reach and a logged-in PlayFab client. Otherwise the vote button
        // returns, back is re-enabled and an error shows.
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            VoteOtherButton_go.SetActive(false);
            SeeingOtherShow_go.SetActive(true);
            LikeButton.interactable = false;
            DislikeButton.interactable = false;
            PlayerChannelName_txt.gameObject.SetActive(false);
            LoadingAnimation_go.SetActive(true);
            LikesTxt_go.SetActive(false);
            DislikesTxt_go.SetActive(false);
            // The current animation's action sound is stopped before another animation loads.
            if (PlaySharedAnimation.ActionAudioEventInstance != null)
                PlaySharedAnimation.ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);

            // The screen stays none during loading. ChangeAnimation sets it back to ShareAnimation
            // when a candidate is shown.
            ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.none;
            GetRandomSharedAnimation();

        }
        else
        {
            VoteOtherButton_go.SetActive(true);
            SeeingOtherShow_go.SetActive(false);
            BackMiddle_btn.interactable = true;
            StatisticsScript.StatisticsScripts.ShowInternetAccessError();
        }
    }

    /// <summary>
    /// Re-reads the player's own PlayFab data, so the payout uses the server's like count rather
    /// than the cached one.
    /// </summary>
    public void OnCliamBtnClicked()
    {
        RuntimeManager.PlayOneShot(ClaimBtnSound_EventRef);
        // The button is locked first. If the data comes back empty or the request fails, it stays
        // locked and nothing is claimed.
        ClaimBtn_btn.interactable = false;
        Likes_txt.text = "-";
        Dislikes_txt.text = "-";
        PlayerChannelName_txt.gameObject.SetActive(false);
        LocalizationManager.Instance.SetManualText(PlayerChannelName_txt, DataHandler.ChannelName);
        PlayerChannelName_txt.gameObject.SetActive(true);
        // Keys set to null asks PlayFab for all of the user's data keys.
        var request = new GetUserDataRequest()
        {
            PlayFabId = PlayerPrefs.GetString("PlayFabID"),
            Keys = null
        };

        PlayFabClientAPI.GetUserData(request, (result) =>
        {
            Debug.Log("Got user data:");
            if (result.Data == null || result.Data.Count == 0)
            {
                Debug.Log("No user data available");
            }
            else
            {
                // Zeroing first means a missing key counts as zero.
                DataHandler.SharedAnimation_Dislikes = 0;
                DataHandler.SharedAnimation_Likes = 0;
                foreach (var item in result.Data)
                {
                    Debug.Log("    " + item.Key + " == " + item.Value.Value);
                    switch (item.Key)
                    {
                        case "SharedVideoLikes":
                            DataHandler.SharedAnimation_Likes = int.Parse(item.Value.Value);
                            break;
                        case "SharedVideoDisLikes":
                            DataHandler.SharedAnimation_Dislikes = int.Parse(item.Value.Value);
                            break;
                    }
                }
                // Payout: the likes go into TotalGainedLikes, and likes × FamePointRate go into
                // fame points. Example: 8 likes at a rate of 10 give 80.
                DataHandler.TotalGainedLikes += DataHandler.SharedAnimation_Likes;
                DataHandler.AddFamePoint(DataHandler.SharedAnimation_Likes * FamePointRate);
                DataHandler.SharedAnimation_Likes = 0;
                DataHandler.SharedAnimation_Dislikes = 0;
                // Clears the show locally and in PlayerPrefs. Without a shared animation, the next
                // OnPopupEnable shows the no-show state.
                DataHandler.SharedAnimation = null;
                PlayerPrefs.DeleteKey("SharedAnimation");
                IsSharedAnimationPlaying = false;
                PlaySharedAnimation.PlaySharedAnimationScript.MakeNoAnimation();
                ClaimBtn_img.sprite = ClaimBtnNoShow_spt;
                FamePointOnClaim_txt.gameObject.SetActive(false);
                FamePointIcon_go.SetActive(false);
                LikesTxt_go.SetActive(false);
                DislikesTxt_go.SetActive(false);
                // Calls ShareAnimation with string.Empty. GetRandomSharedAnimation skips any
                // player whose SharedAnimation value is empty.
                ShareAnimationToServer.ShareAnimationServerScript.ShareAnimation(string.Empty);
                
                SetStatistictsToServer.SetStatistictsToServerScript.SetAniamtionStateToTrue(0);
            }
        }, (error) =>
        {
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.ErrorMessage);
        });
    }

    /// <summary>
    /// Both votes pay the same coin and fame reward and count toward the quest. isLike only chooses
    /// the sound, the given-likes counter, the server call and the analytics event.
    /// </summary>
    public void OnDis_likeBtnClicked(bool isLike)
    {
        BackMiddle_btn.interactable = false;
        DataHandler.AddCoins(LikeRewardCoin, false);
        DataHandler.AddFamePoint(LikeRewardFamePoint);

        LoadingAnimation_go.SetActive(true);

        LikeButton.interactable = false;
        DislikeButton.interactable = false;
        PlayerChannelName_txt.gameObject.SetActive(false);
        PlayerChannelName_txt.gameObject.SetActive(false);
        QuestsController.Add_RateAnimations();
        CurrentAnimationAE = null;
        if (isLike)
        {
            RuntimeManager.PlayOneShot(LikeBtnSound_EventRef);
            DataHandler.TotalGivenLikes++;
            // The vote targets _playerIDHolder, the candidate chosen by the last
            // GetRandomSharedAnimation.
            AddLikesToServer.AddLikesToServerScript.ExecuteAddLikesInServer(_playerIDHolder);
            SendAnalytics.Instance.LikedTelecast();
        }
        else
        {
            RuntimeManager.PlayOneShot(DisLikeBtnSound_EventRef);
            AddLikesToServer.AddLikesToServerScript.ExecuteAddDisLikesInServer(_playerIDHolder);
            SendAnalytics.Instance.DislikedTelecast();
        }

        if (PlaySharedAnimation.ActionAudioEventInstance != null)
            PlaySharedAnimation.ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);

        
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.none;
        // The next candidate starts loading at once. The vote buttons stay locked until it loads.
        GetRandomSharedAnimation();
    }

    public void OnCancleVotingBtnClicked()
    {
        // Cancelling voting returns to the player's own show by re-running the popup setup.
        OnPopupEnable();
    }

    /// <summary>
    /// Shows the given animation from frame 0. If AnimationAE.IsAnimElementsInRange rejects it,
    /// SettingPleaseUpdate is called instead of playing frames.
    /// </summary>
    public void ChangeAnimation(AnimationAE animationAE)
    {
        CurrentAnimationAE = animationAE;
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.ShareAnimation;

        PlaySharedAnimation.FrameNo = 0;
        IsSharedAnimationPlaying = true;

        if (AnimationAE.IsAnimElementsInRange(CurrentAnimationAE))
        {
            PlaySharedAnimation.PlaySharedAnimationScript.ChangeFrame();
        }
        else
        {
            PlaySharedAnimation.PlaySharedAnimationScript.SettingPleaseUpdate();
        }
    }

    /// <summary>
    /// Picks a random candidate and keeps going until one loads or the list empties. Every
    /// candidate tried is removed from PlayerProfilesList, so the chain ends after at most one pass
    /// over the list. Skipping the player's own ID recurses at once. Other skips recurse from the
    /// PlayFab callback.
    /// </summary>
    void GetRandomSharedAnimation()
    {
        var playersIDCount = GetPlayersIDList.GetPlayersIDListScript.PlayerProfilesList.Count;

        // An empty list ends the chain: the no-animation state shows, loading hides and back is
        // re-enabled.
        if (playersIDCount == 0)
        {
            Debug.Log("There is No Animation");
            PlaySharedAnimation.PlaySharedAnimationScript.MakeNoAnimation();
            LoadingAnimation_go.SetActive(false);
            LikesTxt_go.SetActive(false);
            DislikesTxt_go.SetActive(false);
            BackMiddle_btn.interactable = true;
            return;
        }

        // Random.Range with int arguments excludes the maximum, giving indices 0 to count−1.
        if (playersIDCount > 1)
        {
            _randomHolder = UnityEngine.Random.Range(0, playersIDCount);
        }
        else
        {
            _randomHolder = 0;
        }
        _playerIDHolder = GetPlayersIDList.GetPlayersIDListScript.PlayerProfilesList[_randomHolder];

        // The player's own ID is dropped without any request.
        if (PlayerPrefs.GetString("PlayFabID") != _playerIDHolder)
        {
            if (GetPlayersIDList.GetPlayersIDListScript.PlayerProfilesList.Count > 0)
            {

                var request = new GetUserDataRequest()
                {
                    PlayFabId = _playerIDHolder,
                    Keys = null
                };

                Debug.Log(_playerIDHolder);

                PlayFabClientAPI.GetUserData(request, (result) =>
                {
                    Debug.Log("Got user data:");
                    // A player who never shared (or whose show was claimed) is skipped like one voted on.
                    if (result.Data == null || !result.Data.ContainsKey("SharedAnimation") || string.IsNullOrEmpty(result.Data["SharedAnimation"].Value))
                    {
                        Debug.Log("No user data available");
                        GetPlayersIDList.GetPlayersIDListScript.PlayerProfilesList.RemoveAt(_randomHolder);
                        GetRandomSharedAnimation();
                    }

                    else
                    {
                        // The likes and dislikes keys are indexed directly once SharedAnimation is
                        // present. A missing AnimationVersion key defaults to "1".
                        UserDataRecord AnimationVersionRecord = null;
                        string playerAnimationJsonString = result.Data["SharedAnimation"].Value;
                        string dislikesString = result.Data["SharedVideoDisLikes"].Value;
                        string likesString = result.Data["SharedVideoLikes"].Value;
                        string playerAnimationVersion = string.Empty;

                        // The name is looked up by ID in PlayerProfilesNamesList, and a null name
                        // shows as "Unknown".
                        string playerName = GetPlayersIDList.GetPlayersIDListScript.PlayerProfilesNamesList[_playerIDHolder];
                        PlayerChannelName_txt.gameObject.SetActive(true);
                        if (playerName == null)
                            LocalizationManager.Instance.SetManualText(PlayerChannelName_txt, "Unknown");
                        else
                        {
                            LocalizationManager.Instance.SetManualText(PlayerChannelName_txt, playerName);
                            PlayerChannelName_txt.gameObject.SetActive(true);
                        }
                        if (result.Data.TryGetValue("AnimationVersion", out AnimationVersionRecord))
                        {
                            playerAnimationVersion = result.Data["AnimationVersion"].Value;
                        }
                        else
                        {
                            playerAnimationVersion = "1";
                        }

                        string lastAnimationVersion = null;
                        // VotedAnimationProfileList maps player ID to the version last shown. The
                        // same version is skipped, a newer version is shown and recorded, and an
                        // unseen player is shown and added. Example: seen at "2", now "3", so it
                        // is shown again.
                        if (GetPlayersIDList.GetPlayersIDListScript.VotedAnimationProfileList.TryGetValue(_playerIDHolder, out lastAnimationVersion))
                        {
                            if (lastAnimationVersion == playerAnimationVersion)
                            {
                                GetPlayersIDList.GetPlayersIDListScript.PlayerProfilesList.RemoveAt(_randomHolder);
                                GetRandomSharedAnimation();
                            }
                            else
                            {

                                ChangeAnimation(JsonConvert.DeserializeObject<AnimationAE>(playerAnimationJsonString));
                                // A candidate that is shown is also removed, so it cannot be drawn
                                // again from this list.
                                GetPlayersIDList.GetPlayersIDListScript.PlayerProfilesList.RemoveAt(_randomHolder);
                                LoadingAnimation_go.SetActive(false);
                                BackMiddle_btn.interactable = true;
                                LikeButton.interactable = true;
                                DislikeButton.interactable = true;
                                // These DataHandler fields also hold the player's own counts
                                // elsewhere. The claim and GetPlayerSharedAnimData reset and
                                // re-read them from the server before use.
                                DataHandler.SharedAnimation_Dislikes = int.Parse(dislikesString);
                                DataHandler.SharedAnimation_Likes = int.Parse(likesString);
                                GetPlayersIDList.GetPlayersIDListScript.VotedAnimationProfileList[_playerIDHolder] = playerAnimationVersion;
                            }
                        }
                        else
                        {
                            ChangeAnimation(JsonConvert.DeserializeObject<AnimationAE>(playerAnimationJsonString));
                            GetPlayersIDList.GetPlayersIDListScript.PlayerProfilesList.RemoveAt(_randomHolder);
                            LoadingAnimation_go.SetActive(false);
                            BackMiddle_btn.interactable = true;
                            LikeButton.interactable = true;
                            DislikeButton.interactable = true;
                            LikesTxt_go.SetActive(false);
                            DislikesTxt_go.SetActive(false);
                            Debug.Log("Likes:" + CurrentAnimationAE.Likes + " Dislikes:" + CurrentAnimationAE.Dislikes);
                            DataHandler.SharedAnimation_Dislikes = int.Parse(dislikesString);
                            DataHandler.SharedAnimation_Likes = int.Parse(likesString);
                            GetPlayersIDList.GetPlayersIDListScript.VotedAnimationProfileList.Add(_playerIDHolder, playerAnimationVersion);
                        }
                    }
                }, (error) =>
                {
                    Debug.Log("Got error retrieving user data:");
                    Debug.Log(error.ErrorMessage);
                    // On a failed request, loading hides and back is re-enabled. The vote buttons
                    // stay locked, and the candidate stays in the list.
                    LoadingAnimation_go.SetActive(false);
                    BackMiddle_btn.interactable = true;
                });
            }
        }
        else {
            GetPlayersIDList.GetPlayersIDListScript.PlayerProfilesList.RemoveAt(_randomHolder);
            GetRandomSharedAnimation();
        }
    }

    /// <summary>
    /// Fetches the player's own like and dislike counts and shows them. The texts read "-" until
    /// the response arrives and stay that way on failure.
    /// </summary>
    void GetPlayerSharedAnimData()
    {
        Likes_txt.text = "-";
        Dislikes_txt.text = "-";

        var request = new GetUserDataRequest()
        {
            PlayFabId = PlayerPrefs.GetString("PlayFabID"),
            Keys = null
        };

        PlayFabClientAPI.GetUserData(request, (result) =>
        {
            Debug.Log("Got user data:");
            if (result.Data == null || result.Data.Count == 0)
            {
                Debug.Log("No user data available");
            }
            else
            {
                DataHandler.SharedAnimation_Dislikes = 0;
                DataHandler.SharedAnimation_Likes = 0;
                foreach (var item in result.Data)
                {
                    Debug.Log("    " + item.Key + " == " + item.Value.Value);
                    switch (item.Key)
                    {
                        case "SharedVideoLikes":
                            DataHandler.SharedAnimation_Likes = int.Parse(item.Value.Value);
                            break;
                        case "SharedVideoDisLikes":
                            DataHandler.SharedAnimation_Dislikes = int.Parse(item.Value.Value);
                            break;
                    }
                }
                
                LikesTxt_go.SetActive(true);
                DislikesTxt_go.SetActive(true);
                Likes_txt.text = DataHandler.SharedAnimation_Likes.ToString();
                Dislikes_txt.text = DataHandler.SharedAnimation_Dislikes.ToString();

                // The fame preview appears only when the show exists and its countdown has ended.
                // It shows likes × FamePointRate, the same product the claim grants.
                if (DataHandler.SharedAnimation != null && SharedAnime_Timer <= 0)
                {
                    FamePointIcon_go.SetActive(true);
                    FamePointOnClaim_txt.gameObject.SetActive(true);
                    FamePointOnClaim_txt.text = (DataHandler.SharedAnimation_Likes * FamePointRate).ToString();
                }
            }
        }, (error) =>
        {
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.ErrorMessage);
        });
    }
}

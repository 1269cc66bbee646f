/*
 * Drives one telecast item in the schedule and archive UI, with the item's tag choosing its role.
 * ShowTelecastFullInfo fills the shared full-info popup from the matching archive entry.
 * TelecastSelectController either opens this item's small popup or, for a broadcasted item, pays
 * out its rewards once. ArchiveThisTelecast takes a dropped item off the visible schedule and
 * returns the episode to the archive. All three read DataHandler lists where a schedule's
 * GameObject list and its Telecast list share indexes, and the archive list shares indexes with
 * the archive menu's children.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;

public class TelecastInfoController : MonoBehaviour
{
    public Text XpAmountText, CoinAmountText, FanAmountText;
    public Image ClaimImage, XPIcon, CoinIcon, FanIcon;
    public GameObject MyInfoPopup;
    /// <summary>
    /// Indexed by a fixed order that differs from the enum: 0 Cartoon, 1 Cooking, 2 GameShow, 3
    /// Music, 4 NEWS, 5 Sport, 6 Commercials. It needs at least seven entries.
    /// </summary>
    public Color[] CategoriesColor;
    /// <summary>
    /// Static, so every instance sees the one small popup that is open. Opening another item's
    /// popup closes this one first.
    /// </summary>
    public static GameObject InfoPopup;
    /// <summary>
    /// The archive menu item of the telecast last shown in full info. InfoDeleteTelecast hands it
    /// to the delete flow, so it must be set by ShowTelecastFullInfo first.
    /// </summary>
    public static GameObject ChosenTelecastGameObject;
    /// <summary>
    /// Index into DataHandler.archives. Inside ArchiveThisTelecast, locals of the same name hold
    /// the schedule index instead.
    /// </summary>
    int MyIndex;
    /// <summary>
    /// Whether the claimed telecast came from today's list (true) or yesterday's list (false). It
    /// is passed to the category slot check.
    /// </summary>
    bool _isTeleInToday;
    GameObject ChosenTelecast_go;
    Telecast ChosenTelecast;

    /// <summary>
    /// Any instance being disabled closes the shared popup, even when another item opened it.
    /// </summary>
    public void OnDisable()
    {
        if (InfoPopup != null)
        {
            InfoPopup.SetActive(false);
        }
    }

    /// <summary>
    /// Finds the archive Telecast behind this item and copies its name, episodes, length, category,
    /// stars and animation into the shared popup. Archive items use their sibling index directly.
    /// Scheduled items go through the visible schedule list and back to the archive by UniqueIndex.
    /// </summary>
    public void ShowTelecastFullInfo()
    {
        FirstTimeTutorialOtherPages.FirstTimeTutorialOtherPagesScript.FirstTelecastInfo();

        Telecast ChosenTelecast=null;

        // Archive items rely on their sibling index in the archive menu matching their index in
        // DataHandler.archives.
        if (gameObject.tag=="Dragable" || gameObject.tag == "LastEpisodeDropped")
        {
            ChosenTelecast = DataHandler.archives[gameObject.transform.GetSiblingIndex()];

            ChosenTelecastGameObject = gameObject;
        }

        // A dropped item's schedule entry is only used to get its UniqueIndex. The popup shows the
        // archive entry, whose DroppedEpisodes count holds the remaining-episodes figure.
        if (gameObject.tag == "Droped")
        {
            int MyIndex;
            if (NewDragAndDrop.TodayList.activeInHierarchy)
            {
                MyIndex = DataHandler.today_GameObjects.FindIndex(MyPointer => MyPointer == gameObject);
                ChosenTelecast = DataHandler.today_schedule[MyIndex];
            }
            else if (NewDragAndDrop.TomorrowList.activeInHierarchy)
            {
                MyIndex = DataHandler.tomorrow_GameObjects.FindIndex(MyPointer => MyPointer == gameObject);
                ChosenTelecast = DataHandler.tomorrow_schedule[MyIndex];
            }


            // Reuses MyIndex as the archive index. The archive menu child at the same index is
            // stored as the item to delete.
            MyIndex = DataHandler.archives.FindIndex(MyPointer => MyPointer.UniqueIndex == ChosenTelecast.UniqueIndex);
            ChosenTelecast = DataHandler.archives[MyIndex];

            ChosenTelecastGameObject=NewDragAndDrop.NewDragAndDropScript.ArchiveMenu.transform.GetChild(MyIndex).gameObject;
        }



        NewDragAndDrop.NewDragAndDropScript.TelecastFullInformationPopup.SetActive(true);



        //Fetch Name
        LocalizationManager.Instance.SetManualText(NewDragAndDrop.NewDragAndDropScript.TelecastInfoNameText, ChosenTelecast.TelecastName);
        // Turning the Text off and on again forces it to redraw with the new string. The same
        // pairs below do this for the other labels.
        NewDragAndDrop.NewDragAndDropScript.TelecastInfoNameText.enabled = false;
        NewDragAndDrop.NewDragAndDropScript.TelecastInfoNameText.enabled = true;



        //Fetch Remaining Episodes
        LocalizationManager.Instance.SetManualText(NewDragAndDrop.NewDragAndDropScript.TelecastInfoRemaindEpisodesText, LocalizationManager.Instance.GetCodeText("TelecastInfo_RemainedEpisodes").Replace("$", (ChosenTelecast.TotalEpisodes - ChosenTelecast.DroppedEpisodes).ToString()));
        NewDragAndDrop.NewDragAndDropScript.TelecastInfoRemaindEpisodesText.enabled = false;
        NewDragAndDrop.NewDragAndDropScript.TelecastInfoRemaindEpisodesText.enabled = true;



        //Fetch Total Episodes
        switch (ChosenTelecast.TotalEpisodes)
        {
            case 3:
                NewDragAndDrop.NewDragAndDropScript.TelecastInfoEpisodesIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoEpisodesIconSprites[0];
                break;

            case 5:
                NewDragAndDrop.NewDragAndDropScript.TelecastInfoEpisodesIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoEpisodesIconSprites[1];
                break;

            case 7:
                NewDragAndDrop.NewDragAndDropScript.TelecastInfoEpisodesIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoEpisodesIconSprites[2];
                break;

            case 10:
                NewDragAndDrop.NewDragAndDropScript.TelecastInfoEpisodesIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoEpisodesIconSprites[3];
                break;
        }



        //Fetch Telecast Length
        NewDragAndDrop.NewDragAndDropScript.TelecastInfoLengthIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoLengthIconSprites[ChosenTelecast.Length - 1];
        LocalizationManager.Instance.SetManualText(NewDragAndDrop.NewDragAndDropScript.TelecastInfoLengthText, LocalizationManager.Instance.GetCodeText("TelecastInfo_TelecastLength").Replace("$", ChosenTelecast.Length.ToString()));



        //Fetch Category
        switch (ChosenTelecast.category.CatName)
        {
            case Category.CategoryName.Cartoon:
                {
                    LocalizationManager.Instance.SetManualText(NewDragAndDrop.NewDragAndDropScript.CategoryName, LocalizationManager.Instance.GetCodeText("Cartoon"));
                    NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIconSprites[0];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.color = CategoriesColor[0];
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.color = CategoriesColor[0];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = true;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = true;
                }
                break;

            case Category.CategoryName.Cooking:
                {
                    LocalizationManager.Instance.SetManualText(NewDragAndDrop.NewDragAndDropScript.CategoryName, LocalizationManager.Instance.GetCodeText("Cooking"));
                    NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIconSprites[1];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.color = CategoriesColor[1];
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.color = CategoriesColor[1];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = true;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = true;
                }
                break;

            case Category.CategoryName.GameShow:
                {
                    LocalizationManager.Instance.SetManualText(NewDragAndDrop.NewDragAndDropScript.CategoryName, LocalizationManager.Instance.GetCodeText("GameShow"));
                    NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIconSprites[2];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.color = CategoriesColor[2];
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.color = CategoriesColor[2];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = true;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = true;
                }
                break;

            case Category.CategoryName.Music:
                {
                    LocalizationManager.Instance.SetManualText(NewDragAndDrop.NewDragAndDropScript.CategoryName, LocalizationManager.Instance.GetCodeText("Music"));
                    NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIconSprites[3];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.color = CategoriesColor[3];
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.color = CategoriesColor[3];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = true;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = true;
                }
                break;

            case Category.CategoryName.NEWS:
                {
                    LocalizationManager.Instance.SetManualText(NewDragAndDrop.NewDragAndDropScript.CategoryName, LocalizationManager.Instance.GetCodeText("NEWS"));
                    NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIconSprites[4];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.color = CategoriesColor[4];
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.color = CategoriesColor[4];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = true;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = true;
                }
                break;

            case Category.CategoryName.Sport:
                {
                    LocalizationManager.Instance.SetManualText(NewDragAndDrop.NewDragAndDropScript.CategoryName, LocalizationManager.Instance.GetCodeText("Sport"));
                    NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIconSprites[5];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.color = CategoriesColor[5];
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.color = CategoriesColor[5];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = true;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = true;
                }
                break;

            case Category.CategoryName.Commercials:
                {
                    LocalizationManager.Instance.SetManualText(NewDragAndDrop.NewDragAndDropScript.CategoryName, LocalizationManager.Instance.GetCodeText("Commercial"));
                    NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIcon.sprite = NewDragAndDrop.NewDragAndDropScript.TelecastInfoCategoryIconSprites[6];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.color = CategoriesColor[6];
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.color = CategoriesColor[6];
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = false;
                    NewDragAndDrop.NewDragAndDropScript.CategoryTitle.enabled = true;
                    NewDragAndDrop.NewDragAndDropScript.CategoryName.enabled = true;
                }
                break;
        }



        //Fetch Stars
        //Map each Star from 0 to 5 to 0.0 to 5.0
        for (int i = 0; i < 5; i++)
        {
            NewDragAndDrop.NewDragAndDropScript.TelecastInfoStars[i].fillAmount = 0;
        }
        // Every whole star is filled and a fractional remainder shows as a half. For Stars 3.5, i
        // from 0 to 2 gives full stars because floor 3 is greater than i. At i equal to 3, 3 is
        // less than 3.5 so the loop runs but floor 3 is not greater than 3, giving a half star. At
        // i equal to 4 the loop ends. The code assumes Stars is from 0 to 5.
        for (int i = 0; i < ChosenTelecast.Stars; i++)
        {
            if (Mathf.Floor(ChosenTelecast.Stars) > i)
            {
                NewDragAndDrop.NewDragAndDropScript.TelecastInfoStars[i].fillAmount = 1;
            }
            else
            {
                NewDragAndDrop.NewDragAndDropScript.TelecastInfoStars[i].fillAmount = 0.5f;
            }
        }



        //Fetch Unique Animation
        PlayAnimationInfo.CurrentAnimationAE = ChosenTelecast.UniqueAnimation;
        PlayAnimationInfo.PlayAnimationInfoScript.OnPopupEnable();
    }

    /// <summary>
    /// Sends the item stored by the last full-info view to the delete flow. It sets the dialogue
    /// action to DeleteTelecast and opens the confirmation popup.
    /// </summary>
    public void InfoDeleteTelecast()
    {
        DeleteTelecast.ChosenTelecastToDelete = ChosenTelecastGameObject;
        DialoguePopup.action = DialoguePopup.Actions.DeleteTelecast;

        DeleteTelecast.DeleteTelecastScript.Popup = NewDragAndDrop.NewDragAndDropScript.Popup;
        DeleteTelecast.DeleteTelecastScript.Popup.SetActive(true);
    }

    /// <summary>
    /// A non-broadcasted item toggles its small info popup. A broadcasted item claims its rewards
    /// instead.
    /// </summary>
    public void TelecastSelectController()
    {
        // Only one small popup stays open: the previous one is hidden before this one is shown and
        // stored.
        if (gameObject.tag != "Broadcasted")
        {
            if (InfoPopup != null)
            {
                InfoPopup.SetActive(false);
            }
            MyInfoPopup.SetActive(true);
            InfoPopup = MyInfoPopup;
        }
        else
        {
            // Picks today's or yesterday's list by which parent is visible. The GameObject and
            // schedule lists are read at the same index because they are kept parallel. If neither
            // parent is visible, the fields keep the values from the previous call.
            int TelecastIndex = 0;
            if (NewShift.ShiftScript.todayParent.gameObject.activeInHierarchy)
            {
                TelecastIndex = DataHandler.today_GameObjects.FindIndex(MyPointer => MyPointer == gameObject);

                ChosenTelecast_go = DataHandler.today_GameObjects[TelecastIndex];
                ChosenTelecast = DataHandler.today_schedule[TelecastIndex];
                _isTeleInToday = true;
            }
            else if (NewShift.ShiftScript.yesterdayParent.gameObject.activeInHierarchy)
            {
                TelecastIndex = DataHandler.yesterday_GameObjects.FindIndex(MyPointer => MyPointer == gameObject);

                ChosenTelecast_go = DataHandler.yesterday_GameObjects[TelecastIndex];
                ChosenTelecast = DataHandler.yesterday_schedule[TelecastIndex];
                _isTeleInToday = false;
            }



            // Rewards are paid only once, for a broadcasted telecast. ClaimedRewards is set before
            // anything else, so a second tap finds it true and does nothing.
            if (ChosenTelecast.ClaimedRewards == false)
            {
                if (ChosenTelecast.Broadcasted == true)
                {
                    ChosenTelecast.ClaimedRewards = true;

                    int B_CoinAmount = 0;
                    int B_FanAmount = 0;
                    int B_XPAmount = 0;

                    // Boosted claims scale each reward by its ads factor and cut the fraction by
                    // the int cast. For example, CoinReward 250 with a factor of 1.5 gives 375.
                    if (ChosenTelecast.BoostedClaims)
                    {
                        // A non-commercial starts the coin-and-fan animation capped by the
                        // category's MaxIncome and shows both coin and fan text. A commercial pays
                        // coins only when CanGainCoinRewards is set, is capped by
                        // MaxCommercialCoins and shows no fan text. Otherwise its coin amount
                        // stays 0.
                        if (ChosenTelecast.category.CatName != Category.CategoryName.Commercials)
                        {
                            CoinsParentBehaviour.CoinsParentBehaviourScript.StartCoinsAndFanBehaviour(false,
                                                                                                      ChosenTelecast.FanReward,
                                                                                                      ChosenTelecast.CoinReward,
                                                                                                      ChosenTelecast.category.MaxFan,
                                                                                                      ChosenTelecast.category.MaxIncome);

                            B_CoinAmount = (int)(ChosenTelecast.CoinReward * DataHandler.AdsForClaimCoinFactor);


                            CoinAmountText.gameObject.SetActive(true);
                            FanAmountText.gameObject.SetActive(true);
                        }
                        else
                        {
                            if (ChosenTelecast.CanGainCoinRewards)
                            {
                                CoinsParentBehaviour.CoinsParentBehaviourScript.StartCoinsAndFanBehaviour(true,
                                                                                                          ChosenTelecast.FanReward,
                                                                                                          ChosenTelecast.CoinReward,
                                                                                                          ChosenTelecast.category.MaxFan,
                                                                                                          CommercialSugestion.MaxCommercialCoins);

                                B_CoinAmount = (int)(ChosenTelecast.CoinReward * DataHandler.AdsForClaimCoinFactor);


                                CoinAmountText.gameObject.SetActive(true);
                            }
                        }


                        // XP and fan amounts are scaled for every boosted claim, commercial or
                        // not.
                        B_XPAmount = (int)(ChosenTelecast.XPReward * DataHandler.AdsForClaimXPFactor);
                        XpAmountText.gameObject.SetActive(true);

                        B_FanAmount = (int)(ChosenTelecast.FanReward * DataHandler.AdsForClaimFanFactor);
                    }
                    else
                    {
                        // The unboosted path mirrors the boosted one with the rewards used
                        // unscaled.
                        if (ChosenTelecast.category.CatName != Category.CategoryName.Commercials)
                        {
                            CoinsParentBehaviour.CoinsParentBehaviourScript.StartCoinsAndFanBehaviour(false,
                                                                                                  ChosenTelecast.FanReward,
                                                                                                  ChosenTelecast.CoinReward,
                                                                                                  ChosenTelecast.category.MaxFan,
                                                                                                  ChosenTelecast.category.MaxIncome);

                            B_CoinAmount = ChosenTelecast.CoinReward;
                            CoinAmountText.text = B_CoinAmount.ToString();


                            CoinAmountText.gameObject.SetActive(true);
                            FanAmountText.gameObject.SetActive(true);
                        }
                        else
                        {
                            if (ChosenTelecast.CanGainCoinRewards)
                            {
                                CoinsParentBehaviour.CoinsParentBehaviourScript.StartCoinsAndFanBehaviour(true,
                                                                                                      ChosenTelecast.FanReward,
                                                                                                      ChosenTelecast.CoinReward,
                                                                                                      ChosenTelecast.category.MaxFan,
                                                                                                      CommercialSugestion.MaxCommercialCoins);

                                B_CoinAmount = ChosenTelecast.CoinReward;
                                CoinAmountText.text = B_CoinAmount.ToString();


                                CoinAmountText.gameObject.SetActive(true);
                            }
                        }


                        B_XPAmount = ChosenTelecast.XPReward;
                        XpAmountText.gameObject.SetActive(true);

                        B_FanAmount = ChosenTelecast.FanReward;
                    }



                    // A telecast placed in a slot of its own category multiplies fans by
                    // FanFactorRightSlot and shows the item's ninth child. The item must have at
                    // least nine children.
                    if (CategorizedColoredSlots.Instance.CheckTelecastCategorySlots(ChosenTelecast, _isTeleInToday))
                    {
                        B_FanAmount = (int)(B_FanAmount * CategorizedColoredSlots.Instance.FanFactorRightSlot);
                        ChosenTelecast_go.transform.GetChild(8).gameObject.SetActive(true);
                    }


                    // Moves the shared coin and fan animation to start from this item.
                    CoinsParentBehaviour.CoinsAndFansParent.position = ChosenTelecast_go.transform.position;


                    // The cast applies to the product before the integer division by 100. For
                    // example, 150 fans at 80 percent gives 12000, then 120.
                    B_FanAmount = (int) (B_FanAmount * DataHandler.DataHandlerScript.FanBalancePercentage) / 100;

                    // Labels are written after all multipliers, so they match what is added below.
                    CoinAmountText.text = B_CoinAmount.ToString();
                    XpAmountText.text = B_XPAmount.ToString();
                    // FanAmountText and FanIcon are optional, so items without a fan display skip
                    // them.
                    if (FanAmountText != null)
                    {
                        FanAmountText.text = B_FanAmount.ToString();
                    }

                    DataHandler.AddCoins(B_CoinAmount, true);
                    DataHandler.AddXP(B_XPAmount);
                    DataHandler.AddFan(B_FanAmount);

                    // Quests receive the final fan amount, after the slot bonus and balance
                    // percentage.
                    QuestsController.Add_ATeleWithFan(B_FanAmount);
                    QuestsController.Add_TeleCateFan(ChosenTelecast.category.CatName, B_FanAmount);
                    // The string must match the method name DeactiveClaimImage, which hides the
                    // claim image after 2 seconds.
                    Invoke("DeactiveClaimImage", 2);



                    // Only alpha is set to 0; each image keeps its RGB colour.
                    ClaimImage.color = new Color(ClaimImage.color.r, ClaimImage.color.g, ClaimImage.color.b, 0);
                    XPIcon.color = new Color(XPIcon.color.r, XPIcon.color.g, XPIcon.color.b, 0);
                    CoinIcon.color = new Color(CoinIcon.color.r, CoinIcon.color.g, CoinIcon.color.b, 0);
                    if (FanIcon != null)
                    {
                        FanIcon.color = new Color(FanIcon.color.r, FanIcon.color.g, FanIcon.color.b, 0);
                    }

                    Comments.CommentsScript.CheckNotifyIconActivation();
                    SendAnalytics.Instance.ClaimTelecast(B_CoinAmount, B_FanAmount);
                }
            }
        }
    }

    /// <summary>
    /// Returns a dropped item from the visible schedule to the archive and then destroys it. Items
    /// with other tags are ignored.
    /// </summary>
    public void ArchiveThisTelecast()
    {
        if (gameObject.tag == "Droped")
        {
            Telecast MyTelecast = null;

            if (NewDragAndDrop.TodayList.activeInHierarchy)
            {
                // This local shadows the field: the local is the schedule index used for removal,
                // while this.MyIndex holds the archive index used below.
                int MyIndex = DataHandler.today_GameObjects.FindIndex(MyPointer => MyPointer == gameObject);

                MyTelecast = DataHandler.today_schedule[MyIndex];
                this.MyIndex = DataHandler.archives.FindIndex(MyPointer => MyPointer.UniqueIndex == MyTelecast.UniqueIndex);


                // Both parallel lists drop the same index so their positions stay aligned.
                DataHandler.today_GameObjects.RemoveAt(MyIndex);
                DataHandler.today_schedule.RemoveAt(MyIndex);

                // When the number of telecasts left equals the play counter, the last-video flag
                // is set. For example, 4 scheduled with a counter of 3 sets it after this removal.
                if (DataHandler.today_schedule.Count == PlayTelecast.telecastCounter)
                {
                    PlayTelecast.TheLastVideo = true;
                }
            }
            else if (NewDragAndDrop.TomorrowList.activeInHierarchy)
            {
                // The tomorrow list is handled the same way, without the last-video check.
                int MyIndex = DataHandler.tomorrow_GameObjects.FindIndex(MyPointer => MyPointer == gameObject);

                MyTelecast = DataHandler.tomorrow_schedule[MyIndex];
                this.MyIndex = DataHandler.archives.FindIndex(MyPointer => MyPointer.UniqueIndex == MyTelecast.UniqueIndex);


                DataHandler.tomorrow_GameObjects.RemoveAt(MyIndex);
                DataHandler.tomorrow_schedule.RemoveAt(MyIndex);
            }



            // MyTelecast stays null when neither list is visible; then nothing below runs and the
            // item is not destroyed.
            if (MyTelecast != null)
            {
                // One dropped episode is given back, and the archive item's episode text is
                // refreshed.
                DataHandler.archives[this.MyIndex].DroppedEpisodes--;
                NewDragAndDrop.NewDragAndDropScript.ArchiveMenu.transform.GetChild(this.MyIndex).transform.GetComponent<TelecastBackAndColorSet>().SetEpisodesTextOnly(DataHandler.archives[this.MyIndex]);
                // A difference of 1 after the decrement means every episode had been dropped
                // before. For example, 5 total with 5 dropped becomes 4, and 5 minus 4 is 1. The
                // archive item is made draggable again and its finished colouring is turned off.
                if (MyTelecast.TotalEpisodes - DataHandler.archives[this.MyIndex].DroppedEpisodes == 1)
                {
                    NewDragAndDrop.NewDragAndDropScript.ArchiveMenu.transform.GetChild(this.MyIndex).tag = "Dragable";
                    NewDragAndDrop.NewDragAndDropScript.ArchiveMenu.transform.GetChild(this.MyIndex).GetComponent<TelecastBackAndColorSet>().FinishedEpisodeColorControl(false, MyTelecast);
                }


                // Reactivates the siblings after this item, one per unit of Length. Length 2 turns
                // on the siblings at index + 1 and index + 2.
                for (int i = 0; i < MyTelecast.Length; i++)
                {
                    this.transform.parent.GetChild(this.transform.GetSiblingIndex() + 1 + i).gameObject.SetActive(true);
                }

                // The sign appears at the pointer, converted from screen to world space.
                Archive.ArchiveScript.ArchiveVideoSignInStudioGameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Archive.ArchiveScript.ArchiveVideoSignInStudioGameObject.SetActive(true);

                FMODUnity.RuntimeManager.PlayOneShot(ArchiveVideoSignInStudio.Instance.SendToArchiveEventRef);

                // Destroyed last, because the steps above still read its transform and siblings.
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke from the claim path.
    /// </summary>
    public void DeactiveClaimImage()
    {
        ClaimImage.gameObject.SetActive(false);
    }
}

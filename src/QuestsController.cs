/*
 * Runs the daily quest board. It builds a pool of quests allowed by the player's level and a fixed
 * chain of special quests, then fills a row of slots from them. Each slot's progress and its done
 * and claimed flags live in static arrays, which the static Add_ methods update when game actions
 * happen. Slot 0 carries the special chain while HasSpecialQuest is set, and slots 1 to
 * TotalQuests hold randomly drawn ordinary quests. Claiming pays out, empties the slot and starts
 * a countdown to server midnight. When the countdown ends, empty slots are redrawn, and gems can
 * refill a slot early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using FMODUnity;

/// <summary>
/// A single scene component whose quest state is held in static fields, so game systems can report
/// progress through the static Add_ methods without holding a reference to it.
/// </summary>
public class QuestsController : MonoBehaviour {

    /// <summary>
    /// Set in Awake and read by every Add_ method that switches a slot to the claim look, so those
    /// static calls need this component to have woken first.
    /// </summary>
    public static QuestsController Instance;
    /// <summary>
    /// Declared here with a single member whose value is set explicitly.
    /// </summary>
    public enum SpecialQuest { BuyArchiveSlot = 9 }

    #region Props
    /// <summary>
    /// Number of ordinary slots. Every per-slot array is sized TotalQuests + 1 because index 0 is
    /// kept for the special or extra slot, so with 3 ordinary quests the arrays hold 4 entries.
    /// </summary>
    [Header("Design Props:")]
    public int TotalQuests;
    /// <summary>
    /// Gem price of refilling an empty slot before the countdown ends. ResetQuest checks it,
    /// ResetQuest_OnYes charges it, and the empty row displays it.
    /// </summary>
    public int RefillGemAmount;
    /// <summary>
    /// Seconds between a claim click and the claim sound; passed to Invoke.
    /// </summary>
    public float ClaimQuestSFX_Delay;

    [Header("Quests UI Elements:")]
    public GameObject QuestPrefab;
    /// <summary>
    /// Parent of all rows. Start and the special-quest paths destroy its children by index, so its
    /// child order follows the slot layout only once the rows are rebuilt.
    /// </summary>
    public Transform QuestsParent_trf;

    [Header("sprites:")]
    public Sprite Coin_spt;
    public Sprite Gem_spt;
    public Sprite FamePoint_spt;

    [Header("Popups:")]
    public GameObject dialoguePopup;

    [Header("Excels:")]
    public Assignments QuestsExcel;
    /// <summary>
    /// Special quest rows, read by position 0 to 17. Their rewards come from saved arrays rather
    /// than from this sheet.
    /// </summary>
    public SpecialQuestList SpecialQuestsExcel;

    [Header("SFXs:")]
    [EventRef]
    public string ClaimQuestsSound_EventRef;

    /// <summary>
    /// Slot contents shared with the static progress methods. An entry can be null, and every Add_
    /// loop tests for that before reading it.
    /// </summary>
    public static Quest[] ActiveQuests;

    /// <summary>
    /// Seconds left until server midnight while the countdown runs. FixedUpdate counts it down and
    /// refills empty slots when it reaches zero.
    /// </summary>
    public static float QuestsTimer;
    /// <summary>
    /// ClaimQuest and every empty row shown by SetUIForEmptyQuest turn this on. It is turned off
    /// when InstantiatAllQuestElements starts rebuilding rows and when the countdown expires.
    /// </summary>
    public static bool IsQuestsTimerActive;
    /// <summary>
    /// Together with IsClaimed this encodes each slot's state. Both false means in progress, IsDone
    /// alone means a reward is waiting to be claimed, and both true means the slot is empty and
    /// awaits a refill.
    /// </summary>
    public static bool[] IsDone;
    public static bool[] IsClaimed;

    /// <summary>
    /// While true, slot 0 holds an entry of _specialQuests. It becomes false after the last special
    /// quest is claimed, and it defaults to true when nothing is saved.
    /// </summary>
    public static bool HasSpecialQuest;
    /// <summary>
    /// Position in _specialQuests of the quest currently in slot 0. OnClaimBtnClicked advances it
    /// and ends the chain when it reaches the array length.
    /// </summary>
    public static int SpecialQuestIndex;

    /// <summary>
    /// Gem price of the reset awaiting confirmation, written when the reset dialogue opens.
    /// </summary>
    public static int Cost;
    /// <summary>
    /// Slot the open dialogue acts on. Discard and reset both write it before opening
    /// dialoguePopup, and the matching _OnYes method reads it back, so only one pending action can
    /// exist at a time.
    /// </summary>
    public static int SelectedQuestIndex;
    /// <summary>
    /// Row components by slot index. InstantiatAllQuestElements reallocates this array, and slot 0
    /// stays null until a row is built for it.
    /// </summary>
    public static QuestPrefabVarHolder[] VarHolders;
    private int _remainedHour;
    /// <summary>
    /// Ordinary quests the player's level allows. FindingAvailableQuests rebuilds it and
    /// ResetAQuest draws from it.
    /// </summary>
    private List<Quest> _availableQuestsList = new List<Quest>();
    private string _timerText;
    /// <summary>
    /// Fixed chain of 18 special quests, filled in FindingAvailableQuests. Rows with a mission type
    /// not listed there stay null.
    /// </summary>
    private Quest[] _specialQuests;
    /// <summary>
    /// Set and cleared by the popup enable and disable hooks.
    /// </summary>
    private bool _isPopupActive;

    #endregion
    private void Awake()
    {
        Instance = this;
    }


    private void Start()
    {
        // Must run first, because it fills _specialQuests and the ordinary pool that the branches
        // below read when they assign slot 0 or draw new quests.
        FindingAvailableQuests();

        // With no saved value the special chain counts as active, so a fresh save begins with it.
        if( PlayerPrefs.HasKey ("HasSpecialQuest"))
            HasSpecialQuest = DataAccessManager.Deserialize<bool> ("HasSpecialQuest");
        else
            HasSpecialQuest = true;
        
        // Read with GetInt directly, while the other saved values go through DataAccessManager. A
        // missing key starts the chain at its first entry.
        if (PlayerPrefs.HasKey("SpecialQuestIndex"))
            SpecialQuestIndex = PlayerPrefs.GetInt("SpecialQuestIndex");
        else
            SpecialQuestIndex = 0;

        // Without a save, both flag arrays start all false, which puts every slot in the
        // in-progress state.
        if (PlayerPrefs.HasKey ("QuestsIsDone"))
            IsDone = DataAccessManager.Deserialize<bool[]> ("QuestsIsDone");
        else
        {
            IsDone = new bool[TotalQuests + 1];
            for (int i = 0; i < TotalQuests + 1; i++)
            {
                IsDone[i] = false;
            }
        }

        if (PlayerPrefs.HasKey ("QuestsIsClaimed"))
            IsClaimed = DataAccessManager.Deserialize<bool[]> ("QuestsIsClaimed");
        else
        {
            IsClaimed = new bool[TotalQuests + 1];
            for (int i = 0; i < TotalQuests + 1; i++)
            {
                IsClaimed[i] = false;
            }
        }

        // The four combinations of tutorial completion and HasSpecialQuest decide how rows are
        // built. When the tutorial is unfinished and the chain is over, no branch runs and
        // ActiveQuests keeps whatever value it already had.
        if(Tutorial.IsTutorialCompleted && HasSpecialQuest)
        {
            // destructing UI elements 
            for (int i = QuestsParent_trf.childCount, ii = 0; ii < i; ii++)
            {
                // Destroy takes effect only at the end of the frame, so children keep their
                // indices during this loop and the count taken at its start stays valid.
                Destroy(QuestsParent_trf.GetChild(ii).gameObject);
            }

            // setting quests data ---------------------------------------
            if (PlayerPrefs.HasKey("ActiveQuests"))
                ActiveQuests = DataAccessManager.Deserialize<Quest[]>("ActiveQuests");
            else
            {
                // On a fresh save, slot 0 gets the first special quest with cleared flags, and
                // ResetAllQuests then draws slots 1 onward from the pool.
                ActiveQuests = new Quest[TotalQuests + 1];

                IsClaimed[0] = false;
                IsDone[0] = false;

                ActiveQuests[0] = _specialQuests[0];

                ResetAllQuests();
            }

            // instanciating UI elements ----------------------------------
            InstantiatAllQuestElements();

            // The slot 0 row is built here rather than by InstantiatAQuest, after
            // InstantiatAllQuestElements has reallocated VarHolders. It gets no discard listener
            // and its discard button is hidden, so this row can only be claimed or reset.
            GameObject newQuest = Instantiate(QuestPrefab);
            newQuest.transform.SetParent(QuestsParent_trf);
            newQuest.transform.SetSiblingIndex(0);
            VarHolders[0] = newQuest.GetComponent<QuestPrefabVarHolder>();
            // The local position keeps the world x and y but sets z to 0. The scale is reset
            // because SetParent keeps world-space placement by default, which would otherwise
            // scale the row by the parent's inverse.
            newQuest.GetComponent<RectTransform>().localPosition = new Vector3(newQuest.transform.position.x, newQuest.transform.position.y, 0);
            newQuest.transform.localScale = new Vector3(1, 1, 1);

            // setting quest index
            VarHolders[0].QuestIndex = 0;

            // addign listener to its button
            VarHolders[0].ClaimQuest_btn.onClick.AddListener(() => { OnClaimBtnClicked(0); });
            VarHolders[0].ResetQuest_btn.onClick.AddListener(() => { OnResetBtnClicked(0); });

            // setting UI state
            if (IsDone[0])
            {
                // When slot 0 is both done and claimed, neither setter runs, so the row keeps the
                // prefab's default look.
                if (!IsClaimed[0])
                    SetUIForClaimQuest(0);
            }
            else
                SetUIForActiveQuest(0);

            VarHolders[0].DiscardQuest_btn.gameObject.SetActive(false);

        }
        else if(!Tutorial.IsTutorialCompleted && HasSpecialQuest)
        {
            // destructing UI elements 
            Destroy(QuestsParent_trf.GetChild(1).gameObject);

            // Before tutorial state 2, ActiveQuests is an empty array, so every Add_ loop and the
            // slot scan in CheckForNewIcons do nothing. From state 2 on, rows are built for slots
            // 1 onward, but not for slot 0.
            if (Tutorial.TutorialState >= 2)
            {
                // setting quests data
                if (PlayerPrefs.HasKey("ActiveQuests"))
                    ActiveQuests = DataAccessManager.Deserialize<Quest[]>("ActiveQuests");
                else
                {
                    ActiveQuests = new Quest[TotalQuests + 1];
                    ResetAllQuests();
                }

                // instanciating UI elements
                InstantiatAllQuestElements();
            }
            else
                ActiveQuests = new Quest[0];

        }
        else if (Tutorial.IsTutorialCompleted && !HasSpecialQuest)
        {
            // setting quests data
            ActiveQuests = new Quest[TotalQuests + 1];
            // A save replaces the array allocated just above. Without one, slot 0 and slots 1
            // onward are each drawn from the ordinary pool.
            if (PlayerPrefs.HasKey("ActiveQuests"))
                ActiveQuests = DataAccessManager.Deserialize<Quest[]>("ActiveQuests");
            else
            {
                ResetAQuest(0);
                ResetAllQuests();
            }

            // destructting quests elemetns
            for (int i = QuestsParent_trf.childCount, ii = 0; ii < i; ii++)
            {
                // Old rows are destroyed before the rebuild. Because Destroy is deferred, the new
                // rows exist alongside them until the frame ends.
                Destroy(QuestsParent_trf.GetChild(ii).gameObject);
            }

            // instanciating them again
            InstantiatAllQuestElements();
            // Called after InstantiatAllQuestElements because that call reallocates VarHolders.
            // InstantiatAQuest moves this slot's row to the top.
            InstantiatAQuest(0);
        }

        // Quests Timer -------------
        if (PlayerPrefs.HasKey("QuestsTimerDate"))
        {
            DateTime receivedDate = DataAccessManager.Deserialize<DateTime>("QuestsTimerDate");

            // Only the day of the month is compared. If it matches, the remaining seconds to
            // server midnight are recomputed from the hour and minute: 15:30 gives 86400 - (54000
            // + 1800) = 30600.
            if (DataHandler.TimeFromServer.Date.Day == receivedDate.Date.Day)
                QuestsTimer = (3600 * 24) - ((DataHandler.TimeFromServer.Hour * 3600) + (DataHandler.TimeFromServer.Minute * 60));
            else
            {
                // Once the day has changed, every empty ordinary slot is redrawn at once without
                // charging gems. Slot 0 is outside this loop, which starts at 1.
                IsQuestsTimerActive = false;
                QuestsTimer = 0;

                for (int i = 1; i < TotalQuests + 1; i++)
                {
                    if (IsDone[i] && IsClaimed[i])
                    {
                        ResetAQuest(i);
                        IsClaimed[i] = false;
                        IsDone[i] = false;
                        SetUIForActiveQuest(i);
                    }
                }
            }
        }
        else
            QuestsTimer = 0.0f;

        // Sets the notification icons from the restored flags.
        CheckForNewIcons();
    }

    #region quests UI functions
    public void InstantiatAllQuestElements()
    {
        // Cleared first. Each row that InstantiatAQuest shows as empty turns it back on through
        // SetUIForEmptyQuest, so after the rebuild the countdown runs only if some slot is empty.
        IsQuestsTimerActive = false;

        // Reallocating drops any slot 0 holder, which is why callers build the slot 0 row after
        // this method.
        VarHolders = new QuestPrefabVarHolder[TotalQuests + 1];

        // instantiate all quests UI elements
        for (int i = 1; i < TotalQuests + 1; i++)
        {
            InstantiatAQuest(i);
        }
    }

    public void InstantiatAQuest(int questIndex)
    {
        // Builds the row for one slot, registers its holder under that index, wires its three
        // buttons and chooses its look from the slot's flags.
        GameObject newQuest = Instantiate(QuestPrefab);
        newQuest.transform.SetParent(QuestsParent_trf);
        // Only slot 0 is moved to the top. The other rows append in call order, so slots 1 onward
        // appear in index order.
        if (questIndex == 0)
            newQuest.transform.SetSiblingIndex(0);
        VarHolders[questIndex] = newQuest.GetComponent<QuestPrefabVarHolder>();
        newQuest.GetComponent<RectTransform>().localPosition = new Vector3(newQuest.transform.position.x, newQuest.transform.position.y, 0);
        newQuest.transform.localScale = new Vector3(1, 1, 1);

        // setting quest index
        VarHolders[questIndex].QuestIndex = questIndex;

        // addign listener to its button
        VarHolders[questIndex].ClaimQuest_btn.onClick.AddListener(() => { OnClaimBtnClicked(questIndex); });
        // The lambdas capture the method parameter, so each row's buttons keep their own slot
        // index rather than a shared loop variable.
        VarHolders[questIndex].DiscardQuest_btn.onClick.AddListener(() => { OnDiscardBtnClicked(questIndex); });
        VarHolders[questIndex].ResetQuest_btn.onClick.AddListener(() => { OnResetBtnClicked(questIndex); });

        // Done and claimed shows the empty refill row, done alone shows the claim button, and
        // anything else shows progress.
        if (IsDone[questIndex])
        {
            if (IsClaimed[questIndex])
                SetUIForEmptyQuest(questIndex);
            else
                SetUIForClaimQuest(questIndex);
        }
        else
            SetUIForActiveQuest(questIndex);
    }

    public void InstantiatQuestsForFirstTime()
    {
        // Fills slots 1 onward and builds their rows but leaves slot 0 null.
        // InstantiateSpecialQuestsAfterTutorial later fills slot 0.
        ActiveQuests = new Quest[TotalQuests + 1];
        ResetAllQuests();
        InstantiatAllQuestElements();
    }

    public void InstantiateSpecialQuestsAfterTutorial()
    {
        // Requires ActiveQuests, VarHolders and both flag arrays to be sized already, as
        // InstantiatQuestsForFirstTime or Start leave them. It restarts slot 0 with the first
        // special quest and clean flags.
        HasSpecialQuest = true;

        IsClaimed[0] = false;
        IsDone[0] = false;

        ActiveQuests[0] = _specialQuests[0];

        // destructing index 0 (ordianry quest index)
        Destroy(QuestsParent_trf.GetChild(0).gameObject);

        // The first child is replaced. It stays in the hierarchy until the frame ends, and the new
        // row is forced to sibling 0 above it.
        GameObject newQuest = Instantiate(QuestPrefab);
        newQuest.transform.SetParent(QuestsParent_trf);
        newQuest.transform.SetSiblingIndex(0);
        VarHolders[0] = newQuest.GetComponent<QuestPrefabVarHolder>();
        newQuest.GetComponent<RectTransform>().localPosition = new Vector3(newQuest.transform.position.x, newQuest.transform.position.y, 0);
        newQuest.transform.localScale = new Vector3(1, 1, 1);

        // setting quest index
        VarHolders[0].QuestIndex = 0;

        // addign listener to its button
        VarHolders[0].ClaimQuest_btn.onClick.AddListener(() => { OnClaimBtnClicked(0); });
        // Unlike the Start path, this path adds a discard listener, but the button is hidden at
        // the end, so the listener cannot be reached through the UI.
        VarHolders[0].DiscardQuest_btn.onClick.AddListener(() => { OnDiscardBtnClicked(0); });
        VarHolders[0].ResetQuest_btn.onClick.AddListener(() => { OnResetBtnClicked(0); });

        // setting UI state
        if (IsDone[0])
        {
            if (!IsClaimed[0])
                SetUIForClaimQuest(0);
        }
        else
            SetUIForActiveQuest(0);

        VarHolders[0].DiscardQuest_btn.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Shows a slot as in progress: localized description, reward amount, currency icon, progress
    /// bar and count. The discard button appears only for ordinary quests. A currency outside the
    /// three listed leaves the previous sprite in place.
    /// </summary>
    public void SetUIForActiveQuest(int questIndex)
    {
        // setting texts (localized)
        VarHolders[questIndex].Description_txt.gameObject.SetActive(false);
        LocalizationManager.Instance.SetManualText(VarHolders[questIndex].Description_txt, ActiveQuests[questIndex].Discription);
        VarHolders[questIndex].Description_txt.gameObject.SetActive(true);

        VarHolders[questIndex].RewardAmount_txt.text = ActiveQuests[questIndex].Reward_Amount.ToString();

        // setting reward currency icon
        if (ActiveQuests[questIndex].RewardCurrency == Quest.RewardsCurrencies.Coin)
            VarHolders[questIndex].RewardCurrency_img.sprite = Coin_spt;
        else if(ActiveQuests[questIndex].RewardCurrency == Quest.RewardsCurrencies.Gem)
            VarHolders[questIndex].RewardCurrency_img.sprite = Gem_spt;
        else if (ActiveQuests[questIndex].RewardCurrency == Quest.RewardsCurrencies.FamePoint)
            VarHolders[questIndex].RewardCurrency_img.sprite = FamePoint_spt;

        VarHolders[questIndex].ClaimButton_go.SetActive(false);
        
        // setting state for special quests
        if( ! ActiveQuests[questIndex].IsSpecialQuest)
            VarHolders[questIndex].DiscardQuest_btn.gameObject.SetActive(true);
        else
            VarHolders[questIndex].DiscardQuest_btn.gameObject.SetActive(false);

        // The float cast keeps the fraction, so 3 of 10 fills 0.3 of the bar.
        VarHolders[questIndex].ProgressImage_img.fillAmount = ActiveQuests[questIndex].ValueCounter1 / ( float)ActiveQuests[questIndex].FinalValue1;
        VarHolders[questIndex].ProgressText_txt.text = ActiveQuests[questIndex].ValueCounter1 + " / " + ActiveQuests[questIndex].FinalValue1;

        LocalizationManager.Instance.SetManualText(VarHolders[questIndex].RewardsText_txt, LocalizationManager.Instance.GetCodeText("Quest_Reward"));

        VarHolders[questIndex].ActiveQuestPerent_go.SetActive(true);
        VarHolders[questIndex].ProgressBar_go.SetActive(true);
        VarHolders[questIndex].ClaimButton_go.SetActive(false);
        VarHolders[questIndex].QuestDoneParent_go.SetActive(false);

    }

    /// <summary>
    /// Shows a slot as empty, with the gem refill cost and a reset button. As a side effect it
    /// raises IsQuestsTimerActive, which FixedUpdate needs before it counts down.
    /// </summary>
    public void SetUIForEmptyQuest(int questIndex)
    {
        // activatign the timer
        IsQuestsTimerActive = true;

        VarHolders[questIndex].RefillGem_txt.text = RefillGemAmount.ToString();
        VarHolders[questIndex].ProgressImage_img.fillAmount = 1;
        LocalizationManager.Instance.SetManualText(VarHolders[questIndex].Done_GetNew_txt, LocalizationManager.Instance.GetCodeText("Quests_RefillQuest"));
        LocalizationManager.Instance.SetManualText(VarHolders[questIndex].ResetNowBtn_txt, LocalizationManager.Instance.GetCodeText("Quests_ResetNow"));

        VarHolders[questIndex].ActiveQuestPerent_go.SetActive(false);
        VarHolders[questIndex].QuestDoneParent_go.SetActive(true);

    }

    /// <summary>
    /// Shows a slot whose goal is reached: full bar, claim button, no discard. An unknown currency
    /// falls back to the gem icon here.
    /// </summary>
    public void SetUIForClaimQuest(int questIndex)
    {
        // setting texts (localized)
        VarHolders[questIndex].Description_txt.gameObject.SetActive(false);
        LocalizationManager.Instance.SetManualText(VarHolders[questIndex].Description_txt, ActiveQuests[questIndex].Discription);
        VarHolders[questIndex].Description_txt.gameObject.SetActive(true);

        VarHolders[questIndex].RewardAmount_txt.text = ActiveQuests[questIndex].Reward_Amount.ToString();

        // setting reward currency icon
        if (ActiveQuests[questIndex].RewardCurrency == Quest.RewardsCurrencies.Coin)
            VarHolders[questIndex].RewardCurrency_img.sprite = Coin_spt;
        else if (ActiveQuests[questIndex].RewardCurrency == Quest.RewardsCurrencies.Gem)
            VarHolders[questIndex].RewardCurrency_img.sprite = Gem_spt;
        else if (ActiveQuests[questIndex].RewardCurrency == Quest.RewardsCurrencies.FamePoint)
            VarHolders[questIndex].RewardCurrency_img.sprite = FamePoint_spt;
        else
            VarHolders[questIndex].RewardCurrency_img.sprite = Gem_spt;


        VarHolders[questIndex].DiscardQuest_btn.gameObject.SetActive(false);

        VarHolders[questIndex].ProgressImage_img.fillAmount = 1;
        LocalizationManager.Instance.SetManualText(VarHolders[questIndex].Claim_txt, LocalizationManager.Instance.GetCodeText("Quests_Claim"));

        VarHolders[questIndex].ActiveQuestPerent_go.SetActive(true);
        VarHolders[questIndex].ProgressBar_go.SetActive(false);
        VarHolders[questIndex].ClaimButton_go.SetActive(true);
        VarHolders[questIndex].QuestDoneParent_go.SetActive(false);

    }
    #endregion

    /// <summary>
    /// Opening the popup re-evaluates the notification icons.
    /// </summary>
    public void OnPopupEnable()
    {
        _isPopupActive = true;
        CheckForNewIcons();
    }

    public void OnPopupDisable()
    {
        _isPopupActive = false;
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed step, so the countdown advances by fixed
    /// steps while it is active.
    /// </summary>
    void FixedUpdate ()
    {
        if (IsQuestsTimerActive && QuestsTimer > 0)
            QuestsTimer -= Time.deltaTime;
        else if(IsQuestsTimerActive && QuestsTimer <= 0)
        {
            // On expiry, every slot that is done and claimed, slot 0 included, gets a new quest
            // and the in-progress look. ResetAQuest itself clears both flags of each redrawn slot.
            IsQuestsTimerActive = false;
            for (int i = 0; i < TotalQuests + 1; i++)
            {
                if (IsDone[i] && IsClaimed[i])
                {
                    ResetAQuest(i);
                    SetUIForActiveQuest(i);
                }
            }
        }
	}

    /// <summary>
    /// The sound is scheduled before the state check, so it plays even when the click does nothing.
    /// The check stops a second claim of the same reward.
    /// </summary>
    public void OnClaimBtnClicked(int questIndex)
    {
        Invoke("PlayQuestClaimSFX", ClaimQuestSFX_Delay);
        if (IsDone[questIndex] && !IsClaimed[questIndex])
        {
            ClaimQuest(questIndex, false);

            // For the special chain, ClaimQuest first pays out and empties slot 0. The flags are
            // then cleared again, so slot 0 moves straight to the next special quest instead of
            // waiting for the countdown.
            if (ActiveQuests[questIndex].IsSpecialQuest)
            {
                IsDone[0] = false;
                IsClaimed[0] = false;

                SpecialQuestIndex++;

                // With the 18 entries, claiming while the index is 17 makes it 18, which equals
                // the length. The chain then ends, and slot 0's row is replaced by an ordinary
                // quest drawn from the pool.
                if (SpecialQuestIndex == _specialQuests.Length)
                {
                    HasSpecialQuest = false;
                    // destroy UI and instantiate a normal quests UI
                    Destroy(QuestsParent_trf.GetChild(0).gameObject);

                    ResetAQuest(0);
                    InstantiatAQuest(0);
                }
                else
                    ActiveQuests[0] = _specialQuests[SpecialQuestIndex];

                SetUIForActiveQuest(0);
            }
            else
                SetUIForEmptyQuest(questIndex);
    
        }
    }
    
    /// <summary>
    /// Called by name through Invoke, so the string in OnClaimBtnClicked must match this method's
    /// name.
    /// </summary>
    public void PlayQuestClaimSFX()
    {
        RuntimeManager.PlayOneShot(ClaimQuestsSound_EventRef);
    }

    /// <summary>
    /// Only an empty slot can be refilled. The gem check and the confirmation happen in ResetQuest.
    /// </summary>
    public void OnResetBtnClicked(int questIndex)
    {
        if (IsDone[questIndex] && IsClaimed[questIndex])
        {
            ResetQuest(questIndex);
        }
    }

    /// <summary>
    /// A discard needs confirmation. The slot is stored and the shared dialogue opens with the
    /// discard action, and DiscardQuest_OnYes finishes the job.
    /// </summary>
    public void OnDiscardBtnClicked(int questIndex)
    {
        SelectedQuestIndex = questIndex;

        DialoguePopup.action = DialoguePopup.Actions.DiscardQuest;
        dialoguePopup.SetActive(true);

    }

    public void DiscardQuest_OnYes()
    {
        // Goes through ClaimQuest with isDiscard true, which empties the slot without any reward
        // and starts the countdown.
        ClaimQuest(SelectedQuestIndex, true);
    }

    #region quests functions
    /// <summary>
    /// Every claim or discard restarts the countdown from current server time instead of adding to
    /// it. At 22:45 it becomes 86400 - (79200 + 2700) = 4500 seconds.
    /// </summary>
    public void ClaimQuest(int questIndex, bool isDiscard)
    {
        IsQuestsTimerActive = true;
        QuestsTimer = (3600 * 24) - ((DataHandler.TimeFromServer.Hour * 3600) + (DataHandler.TimeFromServer.Minute * 60));

        IsClaimed[questIndex] = true;

        if (isDiscard)
        {
            // A discarded quest may be unfinished, so IsDone is forced true here to reach the
            // empty state.
            IsDone[questIndex] = true;
        }
        else
        {
            
            // Pays the reward in one of three currencies. Each branch passes the amount to
            // analytics in the argument position of its currency and plays its own sound. A
            // currency outside the three pays nothing, but the XP and the done count still apply.
            if (ActiveQuests[questIndex].RewardCurrency == Quest.RewardsCurrencies.Coin)
            {
                DataHandler.AddCoins(ActiveQuests[questIndex].Reward_Amount, false);
                SendAnalytics.Instance.ClaimedContract(ActiveQuests[questIndex].Reward_Amount, 0, 0);
                DataHandler.PlayCoinGainingSFX();
            }
            else if (ActiveQuests[questIndex].RewardCurrency == Quest.RewardsCurrencies.Gem)
            {
                DataHandler.AddGems(ActiveQuests[questIndex].Reward_Amount);
                SendAnalytics.Instance.ClaimedContract(0, ActiveQuests[questIndex].Reward_Amount, 0);
                DataHandler.PlayGemGainingSFX();
            }
            else if(ActiveQuests[questIndex].RewardCurrency == Quest.RewardsCurrencies.FamePoint)
            {
                DataHandler.AddFamePoint(ActiveQuests[questIndex].Reward_Amount);
                SendAnalytics.Instance.ClaimedContract(0, 0, ActiveQuests[questIndex].Reward_Amount);
                DataHandler.PlayFamePointGainingSFX();

            }
           
            DataHandler.AddXP(ActiveQuests[questIndex].XPReward);
            DataHandler.TotalDoneQuests++;
            // Runs again so the icons turn off once no claimable slot remains.
            CheckForNewIcons();

        }

        // Every path ends with the empty look. For the special chain, OnClaimBtnClicked then
        // replaces it with the next quest.
        SetUIForEmptyQuest(questIndex);

    }

    /// <summary>
    /// Only opens the confirmation when the player can pay. Otherwise the shortfall goes to the
    /// no-money popup with 'g': at a cost of 10 and 4 gems, it asks for 6.
    /// </summary>
    public void ResetQuest(int questIndex)
    {
        if (DataHandler.Gems >= RefillGemAmount)
        {
            Cost = RefillGemAmount;
            SelectedQuestIndex = questIndex;
            DialoguePopup.action = DialoguePopup.Actions.ResetQuest;
            dialoguePopup.SetActive(true);
        }
        else
            DataHandler.DataHandlerScript.ActiveNoMoneyPopup(RefillGemAmount - DataHandler.Gems, 'g');
    }

    /// <summary>
    /// Confirmed reset: records analytics, deducts the gems, draws a new quest into the stored slot
    /// and shows it in progress. It reads SelectedQuestIndex, so ResetQuest must have opened the
    /// dialogue for the same slot.
    /// </summary>
    public void ResetQuest_OnYes()
    {
        SendAnalytics.Instance.ReseteContract(RefillGemAmount);

        DataHandler.DecreasingGems(RefillGemAmount);
        ResetAQuest(SelectedQuestIndex);
        IsClaimed[SelectedQuestIndex] = false;
        IsDone[SelectedQuestIndex] = false;
        SetUIForActiveQuest(SelectedQuestIndex);
    }

    // called in the begining of the game
    public void ResetAllQuests()
    {
        // Starts at 1, so slot 0 is never drawn here. Callers that need it call ResetAQuest(0)
        // themselves or place a special quest there.
        for (int i = 1; i < ActiveQuests.Length; i++)
        {
            ResetAQuest(i);

        }
    }

    // called when reseting a quest or when the game is started for the first time
    private void ResetAQuest(int questNO)
    {
        // Draws a quest for one slot. A candidate that repeats another slot's row is swapped out,
        // and then it is accepted with probability Chance out of 101. The pool must not be empty:
        // Random.Range(0, 0) returns 0, and indexing the empty list throws.
        IsClaimed[questNO] = false;
        IsDone[questNO] = false;

        int randomQuestIndex = Random.Range(0, _availableQuestsList.Count); ;
 
        // The integer Random.Range excludes its maximum, so the roll is 0 to 100. A quest with
        // Chance 30 passes on rolls 0 to 29, which is 30 of 101 outcomes, and Chance above 100
        // always passes.
        int randomChance = Random.Range(0, 101);
        bool isSelected = false;
        int randomQuestsCounter1 = 0;
        int randomQuestsCounter2 = 0;
        
        while (!isSelected)
        {
            randomQuestsCounter1 = 0;
            // The duplicate scan restarts (j = 0) each time a collision forces a new candidate.
            // The slot's own current quest is skipped, so it does not count as a duplicate of
            // itself. randomQuestsCounter1 stops it after about five iterations. Because the
            // counter also grows on positions that don't collide, the scan can stop before every
            // slot has been checked.
            for (int j = 0; j < ActiveQuests.Length; j++)
            {
                if (j != questNO && ActiveQuests[j] != null && _availableQuestsList[randomQuestIndex].ExcelIndex == ActiveQuests[j].ExcelIndex)
                {
                    if (randomQuestsCounter1 >= 5)
                        break;

                    randomQuestIndex = Random.Range(0, _availableQuestsList.Count);
                    j = 0;
                }

                randomQuestsCounter1++;
            }
  
            // randomQuestsCounter2 is tested before it grows, so passes 0 to 4 may reject and pass
            // 5 accepts whatever candidate it has. Each rejection draws a new index, which the
            // next pass screens for duplicates again.
            if (_availableQuestsList[randomQuestIndex].Chance > randomChance)
                isSelected = true;
            else if (randomQuestsCounter2 == 5)
                isSelected = true;
            else
                randomQuestIndex = Random.Range(0, _availableQuestsList.Count);
  
            randomQuestsCounter2++;
        }

        // The slot receives a shared reference, not a copy; a quest picked again starts from zero.
        ActiveQuests[questNO] = _availableQuestsList[randomQuestIndex];
        ActiveQuests[questNO].ValueCounter1 = ActiveQuests[questNO].ValueCounter2 = 0;
    }

    // useb by ResetAQuest method
    public void FindingAvailableQuests()
    {
        // The pool is rebuilt from scratch on each call, so calling it after the level changes
        // widens the pool without duplicating entries.
        _availableQuestsList.Clear();

        for (int i = 0; i < QuestsExcel.dataArray.Length; i++)
        {
            // Rows whose Forlevel is above the player's level are skipped. Mission numbers outside
            // 0 to 14 reach default and are dropped.
            if (QuestsExcel.dataArray[i].Forlevel <= DataHandler.Level)
            {
                // missions types:
                switch (QuestsExcel.dataArray[i].Missiontypeno)
                {
                    // Each case fills a localized template. "$" gets the first amount, and where
                    // present "#" gets the second and "%" the localized category name. The
                    // trailing i becomes ExcelIndex.
                    case 0:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.CommentClick, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_0").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()), Category.CategoryName.nothing, QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 1:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.MakeCate, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_1").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()).Replace("%", FindCategory_localized(QuestsExcel.dataArray[i].Categoryno)), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 2:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.ATeleWithFan, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_2").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()), Category.CategoryName.nothing, QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 3:
                        // This case swaps the placeholders: "$" receives Amount2 and "#" receives
                        // Amoun1. With Amoun1 5 and Amount2 200, the text shows 200 where "$"
                        // stood and 5 where "#" stood.
                        _availableQuestsList.Add(new Quest(Quest.QuestType.TeleCateFan, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_3").Replace("$", QuestsExcel.dataArray[i].Amount2.ToString()).Replace("#", QuestsExcel.dataArray[i].Amoun1.ToString()).Replace("%", FindCategory_localized(QuestsExcel.dataArray[i].Categoryno)), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 4:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.TeleCateStar, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_4").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()).Replace("#", QuestsExcel.dataArray[i].Amount2.ToString()), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 5:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.FastForwardClick, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_5").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 6:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.BuyWoodenBox, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_6").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 7:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.BuyMagicBox, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_7").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 8:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.AcceptCommercial, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_8").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 9:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.BuyTeleFromAgency, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_9").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 10:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.BuildTeleLength, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_10").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()).Replace("#", QuestsExcel.dataArray[i].Amount2.ToString()), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 11:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.BuildTeleEpisode, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_11").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()).Replace("#", QuestsExcel.dataArray[i].Amount2.ToString()), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 12:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.ActivateBooster, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_12").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 13:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.RateAnimations, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_13").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;
                    case 14:
                        _availableQuestsList.Add(new Quest(Quest.QuestType.WatchTrends, QuestsExcel.dataArray[i].Amoun1, QuestsExcel.dataArray[i].Amount2, QuestsExcel.dataArray[i].Rewardamount, QuestsExcel.dataArray[i].Xpamount, QuestsExcel.dataArray[i].Rewardtype, LocalizationManager.Instance.GetExcelText("Quests_14").Replace("$", QuestsExcel.dataArray[i].Amoun1.ToString()), FindCategory(QuestsExcel.dataArray[i].Categoryno), QuestsExcel.dataArray[i].Chance, i));
                        break;

                    default:
                        break;
                }

            }
        }

        // special quests
        _specialQuests = new Quest[18];
        // Reward type, amount and XP for each special quest come from these saved arrays at the
        // same position. Each array and the sheet must hold at least 18 entries, because the loop
        // indexes all of them.
        string[] spSpecialQuestsRewardType = DataAccessManager.Deserialize<string[]>("SpecialQuestsRewardType");
        int[] spSpecialQuestsRewardAmount = DataAccessManager.Deserialize<int[]>("SpecialQuestsRewardAmount");
        int[] spSpecialQuestsRewardXPAmount = DataAccessManager.Deserialize<int[]>("SpecialQuestsXPAmount");
        for (int i = 0; i < _specialQuests.Length; i++)
        {
            // Positive mission numbers map to the matching QuestType. Every listed negative number
            // becomes QuestType.SpecialQuest, which none of the typed Add_ methods here match, so
            // those entries advance only through direct Add_SpecialQuest calls. Each special quest
            // gets chance 100 and IsSpecialQuest set.
            switch (SpecialQuestsExcel.dataArray[i].Missiontypeno)
            {
                case 8: // AcceptCommercial
                    _specialQuests[i] = new Quest(Quest.QuestType.AcceptCommercial, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case 6: // BuyWoodenBox
                    _specialQuests[i] = new Quest(Quest.QuestType.BuyWoodenBox, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case -2: // ordinary quests
                    _specialQuests[i] = new Quest(Quest.QuestType.SpecialQuest, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case -3: // ordinary quests
                    _specialQuests[i] = new Quest(Quest.QuestType.SpecialQuest, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case 9: // BuyTeleFromAgency
                    _specialQuests[i] = new Quest(Quest.QuestType.BuyTeleFromAgency, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case 10: // BuildTeleLength
                    _specialQuests[i] = new Quest(Quest.QuestType.BuildTeleLength, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case 7: // BuyMagicBox 
                    _specialQuests[i] = new Quest(Quest.QuestType.BuyMagicBox, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case -7: // ordinary quests
                    _specialQuests[i] = new Quest(Quest.QuestType.SpecialQuest, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case 13: // RateAnimation
                    _specialQuests[i] = new Quest(Quest.QuestType.RateAnimations, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case -9: // ordinary quests
                    _specialQuests[i] = new Quest(Quest.QuestType.SpecialQuest, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case -10: // ordinary quests
                    _specialQuests[i] = new Quest(Quest.QuestType.SpecialQuest, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case -11: // ordinary quests
                    _specialQuests[i] = new Quest(Quest.QuestType.SpecialQuest, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case 11: // BuildTeleEpisodes
                    _specialQuests[i] = new Quest(Quest.QuestType.BuildTeleEpisode, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case -13: // ordinary quests
                    _specialQuests[i] = new Quest(Quest.QuestType.SpecialQuest, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case 12: // booster activation
                    _specialQuests[i] = new Quest(Quest.QuestType.ActivateBooster, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case -15: // ordinary quests
                    _specialQuests[i] = new Quest(Quest.QuestType.SpecialQuest, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break; 
                case -16: // ordinary quests
                    _specialQuests[i] = new Quest(Quest.QuestType.SpecialQuest, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;
                case 14: // WatchTrends
                    _specialQuests[i] = new Quest(Quest.QuestType.WatchTrends, SpecialQuestsExcel.dataArray[i].Amoun1, SpecialQuestsExcel.dataArray[i].Amount2, spSpecialQuestsRewardAmount[i], spSpecialQuestsRewardXPAmount[i], spSpecialQuestsRewardType[i], LocalizationManager.Instance.GetExcelText("SpecialQuest_" + i), Category.CategoryName.nothing, 100, i) { IsSpecialQuest = true };
                    break;

                default:
                    break;
            }
        }
    }

    // UseD by FindingAvailableQuest method
    private Category.CategoryName FindCategory(string CatString)
    {
        // Exact, case-sensitive names from the sheet map to categories. Anything else maps to
        // nothing.
        switch (CatString)
        {
            case "News":
                return Category.CategoryName.NEWS;
            case "Cooking":
                return Category.CategoryName.Cooking;
            case "Cartoon":
                return Category.CategoryName.Cartoon;
            case "GameShow":
                return Category.CategoryName.GameShow;
            case "Music":
                return Category.CategoryName.Music;
            case "Sport":
                return Category.CategoryName.Sport;
            default:
                return Category.CategoryName.nothing;
        }
    }

    private string FindCategory_localized(string CatString)
    {
        // Same names as FindCategory, resolved to localized labels for the "%" placeholder. An
        // unknown name returns string.Empty, so the placeholder is removed from the text.
        switch (CatString)
        {
            case "News":
                return LocalizationManager.Instance.GetCodeText("NEWS");
            case "Cooking":
                return LocalizationManager.Instance.GetCodeText("Cooking");
            case "Cartoon":
                return LocalizationManager.Instance.GetCodeText("Cartoon");
            case "GameShow":
                return LocalizationManager.Instance.GetCodeText("GameShow");
            case "Music":
                return LocalizationManager.Instance.GetCodeText("Music");
            case "Sport":
                return LocalizationManager.Instance.GetCodeText("Sport");
            default:
                return string.Empty;
        }
    }
    #endregion

    // called in the start, and when a quests is done
    public void CheckForNewIcons()
    {
        // Both icons are turned off first and turned back on only if some slot holds an unclaimed
        // reward, so claiming the last one clears them.
        DataHandler.DataHandlerScript.NewIcon_Quests.SetActive (false);
        DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (false);

        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (IsDone[i] && ! IsClaimed[i])
            {
                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive (true);
                DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                break;
            }
        }

        //if the tutorial contain open quest it announce new icon
        if (!Tutorial.IsTutorialCompleted && Tutorial.TutorialState != 0 && Tutorial.TutorialQuestIsDones[Tutorial.TutorialState - 1] && !Tutorial.TutorialScript.JustClaimedTheReward)
        {
            // During the tutorial, a finished but unclaimed tutorial quest also lights the icons.
            // The TutorialState != 0 test keeps the index TutorialState - 1 from becoming -1.
            DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
            DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
        }
    }

    #region quests missoins check methods
    // called when player clicks the comment button
    public static void Add_CommentClick()
    {
        // Counts one click for every in-progress slot of this type. Reaching FinalValue1 marks the
        // slot done, lights both icons and switches it to the claim look.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i]&& ActiveQuests[i].CType == Quest.QuestType.CommentClick)
            {
                ActiveQuests[i].ValueCounter1++;
                VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;

                if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                {
                    IsDone[i] = true;
                    DataHandler.DataHandlerScript.NewIcon_Quests.SetActive (true);
                    DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                    Instance.SetUIForClaimQuest(i);
                }

            }
        }
    }

    // called when player make a new category
    public static void Add_MakeCate(Category.CategoryName category)
    {
        // Only slots whose stored category equals the new category count toward their goal.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.MakeCate && ActiveQuests[i].CategoryType == category)
            {
                ActiveQuests[i].ValueCounter1++;
                VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;

                if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                {
                    IsDone[i] = true;
                    DataHandler.DataHandlerScript.NewIcon_Quests.SetActive (true);
                    DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                    Instance.SetUIForClaimQuest(i);
                }

            }
        }
    }

    // called when player make a new tele with a specific amount of fan
    public static void Add_ATeleWithFan(int fan)
    {
        // A single tele whose fan count is at least FinalValue1 finishes the quest at once, with
        // no counter. For a goal of 500, a tele with 620 fans completes it.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.ATeleWithFan && fan >= ActiveQuests[i].FinalValue1)
            {
                IsDone[i] = true;
                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive (true);
                DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                Instance.SetUIForClaimQuest(i);
            }
        }
    }

    // called when player make a new tele in a category with a specific amount of fans
    public static void Add_TeleCateFan(Category.CategoryName category, int fan)
    {
        // Counts teles in the quest's category whose fans reach FinalValue2 and finishes after
        // FinalValue1 of them. With FinalValue2 300 and FinalValue1 2, two such teles are needed.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.TeleCateFan && ActiveQuests[i].CategoryType == category && fan >= ActiveQuests[i].FinalValue2)
            {
                ActiveQuests[i].ValueCounter1++;
                VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;

                if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                {
                    IsDone[i] = true;
                    DataHandler.DataHandlerScript.NewIcon_Quests.SetActive (true);
                    DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                    Instance.SetUIForClaimQuest(i);
                }

            }
        }
    }

    // called when player completes a tele new with a specific amount of star
    public static void Add_TeleCateStar(float star)
    {
        // Counts each tele whose star value reaches FinalValue2 and finishes after FinalValue1 of
        // them.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.TeleCateStar && star >= ActiveQuests[i].FinalValue2)
            {
                ActiveQuests[i].ValueCounter1++;
                VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;

                if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                {
                    IsDone[i] = true;
                    DataHandler.DataHandlerScript.NewIcon_Quests.SetActive (true);
                    DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                    Instance.SetUIForClaimQuest(i);
                }

            }
        }
    }

    // called when player clicks on fast forward toggle
    public static void Add_FastForwardClick()
    {
        // Counts one toggle click for every in-progress slot of this type, using the same
        // progress-then-check steps as the methods above.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && ActiveQuests[i].CType == Quest.QuestType.FastForwardClick && ActiveQuests[i] != null && !IsDone[i])
            {
                ActiveQuests[i].ValueCounter1++;
                VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;

                if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                {
                    IsDone[i] = true;
                    DataHandler.DataHandlerScript.NewIcon_Quests.SetActive (true);
                    DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                    Instance.SetUIForClaimQuest(i);
                }

            }
        }
    }

    // called when player buys a wooden box
    public static void Add_BuyWoodenBox()
    {
        // From here on, a matching special quest is routed to Add_SpecialQuest, which advances
        // slot 0. Ordinary slots update their bar only while unfinished, because the claim look
        // hides it on completion.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.BuyWoodenBox)
            {
                // Add_SpecialQuest runs once for each matching special slot. In this class only
                // slot 0 is ever given a special quest.
                if (ActiveQuests[i].IsSpecialQuest)
                    Add_SpecialQuest();
                else
                {
                    ActiveQuests[i].ValueCounter1++;
                    if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                    {
                        IsDone[i] = true;
                        DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                        Instance.SetUIForClaimQuest(i);
                    }
                    else
                    {
                        VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                        VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;
                    }
                }

            }
        }
    }

    // called when player buys a magic box
    public static void Add_BuyMagicBox()
    {
        // Same routing as Add_BuyWoodenBox, for magic box purchases.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.BuyMagicBox)
            {
                if (ActiveQuests[i].IsSpecialQuest)
                    Add_SpecialQuest();
                else
                {
                    ActiveQuests[i].ValueCounter1++;
                    if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                    {
                        IsDone[i] = true;
                        DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                        Instance.SetUIForClaimQuest(i);
                    }
                    else
                    {
                        VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                        VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;
                    }
                }

            }
        }
    }

    // called when player accepts a commercial quests
    public static void Add_AcceptCommercial()
    {
        // Same routing for each commercial accepted. Special quests in the chain with this type
        // advance slot 0.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.AcceptCommercial)
            {
                if (ActiveQuests[i].IsSpecialQuest)
                    Add_SpecialQuest();

                else
                {
                    ActiveQuests[i].ValueCounter1++;
                    if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                    {
                        IsDone[i] = true;
                        DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                        Instance.SetUIForClaimQuest(i);
                    }
                    else
                    {
                        VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                        VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;
                    }
                }

            }
        }
    }

    // called when player buys a new tele from agency 
    public static void Add_BuyTeleFromAgency()
    {
        // Same routing for each tele bought from the agency.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.BuyTeleFromAgency)
            {
                if (ActiveQuests[i].IsSpecialQuest)
                    Add_SpecialQuest();

                else
                {
                    ActiveQuests[i].ValueCounter1++;
                    if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                    {
                        IsDone[i] = true;
                        DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                        Instance.SetUIForClaimQuest(i);
                    }
                    else
                    {
                        VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                        VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;
                    }
                }

            }
        }
    }

    // called when player build a new tele with a specific length
    public static void Add_BuildTeleLength(int length)
    {
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            // The built length must equal FinalValue2 exactly; a longer tele does not count.
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.BuildTeleLength && length == ActiveQuests[i].FinalValue2)
            {
                if (ActiveQuests[i].IsSpecialQuest)
                    Add_SpecialQuest();
                else
                {
                    ActiveQuests[i].ValueCounter1++;
                    if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                    {
                        IsDone[i] = true;
                        DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                        Instance.SetUIForClaimQuest(i);
                    }
                    else
                    {
                        VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                        VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;
                    }
                }

            }
        }
    }

    // called when player build a new tele with a specific episode
    public static void Add_BuildTeleEpisode(int episode)
    {
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            // The episode count must equal FinalValue2 exactly.
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.BuildTeleEpisode && episode == ActiveQuests[i].FinalValue2)
            {
                if (ActiveQuests[i].IsSpecialQuest)
                    Add_SpecialQuest();
                else
                {
                    ActiveQuests[i].ValueCounter1++;
                    if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                    {
                        IsDone[i] = true;
                        DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                        Instance.SetUIForClaimQuest(i);
                    }
                    else
                    {
                        VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                        VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;
                    }
                }

            }
        }
    }

    // called when player completes a new tele with all boosters
    //  as well as powering a specific booster
    public static void Add_ActivateBooster()
    {
        // Adds one per call to every in-progress slot of this type, special or ordinary.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.ActivateBooster)
            {
                if (ActiveQuests[i].IsSpecialQuest)
                    Add_SpecialQuest();
                else
                {
                    ActiveQuests[i].ValueCounter1++;
                    if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                    {
                        IsDone[i] = true;
                        DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                        Instance.SetUIForClaimQuest(i);
                    }
                    else
                    {
                        VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                        VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;
                    }
                }

            }
        }
    }

    // called when player gives thumbs up or thumbs down to the animation
    public static void Add_RateAnimations()
    {
        // Adds one per rating to every in-progress slot of this type.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.RateAnimations)
            {
                if (ActiveQuests[i].IsSpecialQuest)
                    Add_SpecialQuest();
                else
                {
                    ActiveQuests[i].ValueCounter1++;
                    if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                    {
                        IsDone[i] = true;
                        DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                        Instance.SetUIForClaimQuest(i);
                    }
                    else
                    {
                        VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                        VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;
                    }
                }

            }
        }
    }

    // called when player watches the trends
    public static void Add_WatchTrends()
    {
        // Adds one per call to every in-progress slot of this type.
        for (int i = 0; i < ActiveQuests.Length; i++)
        {
            if (ActiveQuests[i] != null && !IsDone[i] && ActiveQuests[i].CType == Quest.QuestType.WatchTrends)
            {
                if (ActiveQuests[i].IsSpecialQuest)
                    Add_SpecialQuest();
                else
                {
                    ActiveQuests[i].ValueCounter1++;
                    if (ActiveQuests[i].ValueCounter1 >= ActiveQuests[i].FinalValue1)
                    {
                        IsDone[i] = true;
                        DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);
                        Instance.SetUIForClaimQuest(i);
                    }
                    else
                    {
                        VarHolders[i].ProgressImage_img.fillAmount = ActiveQuests[i].ValueCounter1 / ActiveQuests[i].FinalValue1;
                        VarHolders[i].ProgressText_txt.text = ActiveQuests[i].ValueCounter1 + " / " + ActiveQuests[i].FinalValue1;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Advances slot 0 by one whichever action triggered it, so callers must do the type matching.
    /// Reaching FinalValue1 marks it done and unclaimed and shows the claim button. Needs
    /// ActiveQuests[0] set and VarHolders[0] built.
    /// </summary>
    public static void Add_SpecialQuest()
    {
        // Quest index 0 always contains special quest------------
        if (ActiveQuests[0].IsSpecialQuest && !IsDone[0])
        {
            ActiveQuests[0].ValueCounter1++;
            // The float cast keeps the fraction, so 2 of 5 fills 0.4 of the bar.
            VarHolders[0].ProgressImage_img.fillAmount = ActiveQuests[0].ValueCounter1 / (float)ActiveQuests[0].FinalValue1;
            VarHolders[0].ProgressText_txt.text = ActiveQuests[0].ValueCounter1 + " / " + ActiveQuests[0].FinalValue1;

            if (ActiveQuests[0].ValueCounter1 >= ActiveQuests[0].FinalValue1)
            {
                IsDone[0] = true;
                IsClaimed[0] = false;
                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive (true);

                Instance.SetUIForClaimQuest(0);
            }
        }

    }
    #endregion
}

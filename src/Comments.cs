/*
 * Generates viewer comments on broadcast telecasts. Each pick draws a random candidate from
 * yesterday's schedule and today's broadcast list, gets a localized line from FindCommentText, and
 * shows it in the telecast's comment bubble with a random position, flip and a like or dislike
 * tint. PushComment runs on a repeating timer during play, while PushComments_BackToGame replays a
 * batch of attempts for the time spent away, one per GapTime_outGame seconds. Both rebuild the
 * same candidate arrays and fill the shared selection fields that FindCommentText reads, so a
 * selection must exist before it is called. Static counters cap shown comments at maxCommentNo and
 * drive the notification icon for yesterday's comments.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Comments : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake so other scripts can reach this instance.
    /// </summary>
    public static Comments CommentsScript;

    /// <summary>
    /// Bounds in seconds for the repeat rate of PushComment. One value is drawn between them when
    /// scheduling and is kept for every repeat.
    /// </summary>
    public int minGapTime;
    public int maxGapTime;

    [Space]
    public int minGainCoin;
    public int maxGainCoin;

    /// <summary>
    /// Seconds of absence per catch-up attempt in PushComments_BackToGame. For example, 3600 s away
    /// with 300 here gives 12 attempts.
    /// </summary>
    [Space]
    public int GapTime_outGame;

    /// <summary>
    /// Upper bound on CommentsNo; no new comment is placed once CommentsNo reaches it.
    /// </summary>
    public int maxCommentNo;
    public GameObject notificationIconGO;

    public Color likeColor;
    public Color dislikeColor;

    public Sprite noFlipCommentSprite;
    public Sprite flipedCommentSprite;

    public CommentsText commentsText;

    [Header("SFXs:")]
    [FMODUnity.EventRef]public string ClickCommentSound_EventRef;

    #region private variables
    /// <summary>
    /// Scratch state for the current pick, written by the push methods and read by FindCommentText.
    /// </summary>
    GameObject _comment_go;
    /// <summary>
    /// Candidate arrays sized to all yesterday and today telecasts. Only the first j slots are
    /// filled, with telecasts that have no comment yet; the rest stay null.
    /// </summary>
    GameObject[] _canGetComment_go;
    Telecast[] _canGetCommentTeles;
    int _canGetCommentNo;
    GameObject _selectedTelecastGO;
    Telecast _selectedTelecast;
    int _selectedTelecastIndex;
    int[] _effectsNotCommented;
    /// <summary>
    /// Set by FindCommentText and read afterwards to choose the tint. The category-text branch
    /// leaves the previous value in place.
    /// </summary>
    bool _isLikeComment;
    string _text;

    /// <summary>
    /// Number of yesterday candidates from the last PushComment rebuild; FindCommentText compares
    /// the selected index with it.
    /// </summary>
    int _yesterdayTeleslength;

    #endregion
    /// <summary>
    /// Count of comments placed, restored from PlayerPrefs in Awake and reset to zero by the
    /// catch-up pass.
    /// </summary>
    public static int CommentsNo;
    /// <summary>
    /// Yesterday-side comments; going from zero to one turns on notificationIconGO.
    /// </summary>
    public static int YesterdayCommentsNo;

    /// <summary>
    /// Telecasts aired today and their GameObjects, kept index-aligned so slot i of each list
    /// describes the same telecast; both are created empty in Awake.
    /// </summary>
    public static List<Telecast> BroadcastedTelesToday;
    public static List<GameObject> BroadcastedTelesTodayGO;


    /// <summary>
    /// Gates whether Start schedules PushComment.
    /// </summary>
    public static bool CanGetComment;
    void Awake()
    {
        CommentsScript = this;

        // Tuning values come from saved data only when the "minGapTime" key exists; otherwise the
        // inspector values stay.
        if (PlayerPrefs.HasKey("minGapTime"))
        {
            minGapTime = DataAccessManager.Deserialize<int>("minGapTime");
            maxGapTime = DataAccessManager.Deserialize<int>("maxGapTime");

            minGainCoin = DataAccessManager.Deserialize<int>("minGainCoin");
            maxGainCoin= DataAccessManager.Deserialize<int>("maxGainCoin");
            GapTime_outGame = DataAccessManager.Deserialize<int>("GapTime_outGameInSeconde");
            maxCommentNo = DataAccessManager.Deserialize<int>("maxCommentNo");
        }

        BroadcastedTelesToday = new List<Telecast>();
        BroadcastedTelesTodayGO = new List<GameObject>();

        // PlayerPrefs.GetInt returns 0 when the key is missing, so a first run starts with no
        // comments counted.
        CommentsNo = PlayerPrefs.GetInt("CommentsNo");
        YesterdayCommentsNo = PlayerPrefs.GetInt("YesterdayCommentsNo");
    }
    void Start()
    {
        _isLikeComment = true;
        if (CanGetComment)
        {
            // First call comes after 60 seconds, then repeats at one fixed rate drawn once from
            // minGapTime to maxGapTime.
            InvokeRepeating("PushComment", 60, Random.Range((float)minGapTime, (float)maxGapTime));
        }
    }

    public void PushComments_BackToGame()
    {
        // Counters restart at zero, so the catch-up batch can place up to maxCommentNo comments
        // regardless of earlier ones.
        CommentsNo = 0;
        YesterdayCommentsNo = 0;

        // Arrays are sized for every telecast, commented or not, so the j index below never runs
        // past them.
        _canGetCommentNo = DataHandler.yesterday_schedule.Count + BroadcastedTelesToday.Count;
        _canGetComment_go = new GameObject[_canGetCommentNo];
        _canGetCommentTeles = new Telecast[_canGetCommentNo];

        int j = 0;
        for (int i = 0; i < DataHandler.yesterday_schedule.Count; i++)
        {
            if (!DataHandler.yesterday_schedule[i].HadComment)
            {
                _canGetComment_go[j] = DataHandler.yesterday_GameObjects[i];
                _canGetCommentTeles[j] = DataHandler.yesterday_schedule[i];
                j++;
            }
        }
        // Today's broadcasts are only considered when today's schedule is non-empty.
        if (DataHandler.today_schedule.Count != 0)
        {
            for (int i = 0; i < BroadcastedTelesToday.Count; i++)
            {
                if (!BroadcastedTelesToday[i].HadComment)
                {
                    _canGetComment_go[j] = BroadcastedTelesTodayGO[i];
                    _canGetCommentTeles[j] = BroadcastedTelesToday[i];
                    j++;
                }
            }
        }

        int IntervalTimeSpanInSeconds = 0;
        // The cast applies to TotalSeconds before dividing, so this is integer division: 3725.9 s
        // away with GapTime_outGame 300 gives 3725 / 300 = 12 attempts.
        IntervalTimeSpanInSeconds = (int)DataHandler.IntervalTimespan.TotalSeconds / GapTime_outGame;

        for (int k = 0; k < IntervalTimeSpanInSeconds; k++)
        {
            // The pass stops once the cap is reached or once the comments placed equal the
            // candidate count j. An attempt whose bubble is already shown still uses up one
            // iteration.
            if (CommentsNo + 1 <= maxCommentNo && CommentsNo != j && _canGetCommentNo > 0)
            {
                // The pick ranges over the filled slots only, 0 up to j.
                _selectedTelecastIndex = Random.Range(0, j);

                _selectedTelecastGO = _canGetComment_go[_selectedTelecastIndex];
                _selectedTelecast = _canGetCommentTeles[_selectedTelecastIndex];

                // The comment bubble is the seventh child of the telecast object, and its first
                // child carries the PersianText.
                _comment_go = _selectedTelecastGO.transform.GetChild(6).gameObject;

                // A telecast whose bubble is already showing is skipped; random picks can land on
                // it repeatedly.
                if (!_comment_go.activeSelf)
                {
                    FindCommentText();

                    // If the first draw gives no text, one more draw is made. If that is also
                    // null, the method returns, which ends every remaining iteration of the loop.
                    if (_text == null)
                    {
                        FindCommentText();
                        if (_text == null) return;
                    }
                    else
                    {
                        // Telecasts parented under the object tagged "Yesterday_Parent" count
                        // toward YesterdayCommentsNo.
                        if (_selectedTelecastGO.transform.parent.tag == "Yesterday_Parent")
                        {
                            if (YesterdayCommentsNo == 0)
                            {
                                notificationIconGO.SetActive(true);
                            }
                            YesterdayCommentsNo++;
                        }
                        CommentsNo++;

                        DataHandler.TotalComments++;

                        _selectedTelecast.IsCommentActivated = true;

                        _comment_go.SetActive(true);

                        // Random.Range with ints excludes the upper bound, so the offset is
                        // -70..69 horizontally and -20..19 vertically around the anchor.
                        _comment_go.GetComponent<RectTransform>().anchoredPosition = new Vector3(Random.Range(-70, 70), Random.Range(-20, 20));
                        // Range(0, 2) yields 0 or 1, a coin flip between the plain and the
                        // mirrored bubble sprite.
                        if (Random.Range(0, 2) == 0)
                        {
                            _comment_go.GetComponent<UnityEngine.UI.Image>().sprite = noFlipCommentSprite;

                        }
                        else
                        {
                            _comment_go.GetComponent<UnityEngine.UI.Image>().sprite = flipedCommentSprite;
                        }
                        _comment_go.transform.localScale = new Vector3(1, 1, 1);
                        // The tint follows _isLikeComment as last set by FindCommentText.
                        if (_isLikeComment)
                        {
                            _comment_go.GetComponent<UnityEngine.UI.Image>().color = likeColor;

                        }
                        else
                        {
                            _comment_go.GetComponent<UnityEngine.UI.Image>().color = dislikeColor;
                        }

                        LocalizationManager.Instance.SetManualText(_comment_go.transform.GetChild(0).GetComponent<PersianText>()

                            , _text);
                    }
                }
            }
            else
            {
                break;
            }
        }
    }
    /// <summary>
    /// Invoked through its name string by InvokeRepeating, so renaming it breaks the schedule. Each
    /// call rebuilds the candidates and places at most one comment.
    /// </summary>
    public void PushComment()
    {
        _canGetCommentNo = DataHandler.yesterday_schedule.Count + BroadcastedTelesToday.Count; ;
        _canGetComment_go = new GameObject[_canGetCommentNo];
        _canGetCommentTeles = new Telecast[_canGetCommentNo];

        int j = 0;
        for (int i = 0; i < DataHandler.yesterday_schedule.Count; i++)
        {
            if (!DataHandler.yesterday_schedule[i].HadComment)
            {
                _canGetComment_go[j] = DataHandler.yesterday_GameObjects[i];
                _canGetCommentTeles[j] = DataHandler.yesterday_schedule[i];
                j++;
            }
        }

        // Records how many candidates came from yesterday, which FindCommentText uses to tell
        // yesterday picks from today picks.
        _yesterdayTeleslength = j;

        if (DataHandler.today_schedule.Count != 0)
        {
            for (int i = 0; i < BroadcastedTelesToday.Count; i++)
            {
                if (!BroadcastedTelesToday[i].HadComment)
                {
                    _canGetComment_go[j] = BroadcastedTelesTodayGO[i];
                    _canGetCommentTeles[j] = BroadcastedTelesToday[i];
                    j++;
                }
            }

        }


        // j > 0 keeps the pick from indexing an unfilled slot when every telecast already has a
        // comment.
        if (CommentsNo + 1 <= maxCommentNo && CommentsNo != j && j > 0)
            {
                _selectedTelecastIndex = Random.Range(0, j);

                _selectedTelecastGO = _canGetComment_go[_selectedTelecastIndex];
                _selectedTelecast = _canGetCommentTeles[_selectedTelecastIndex];

                _comment_go = _selectedTelecastGO.transform.GetChild(6).gameObject;

                if (!_comment_go.activeSelf)
                {
                    FindCommentText();

                if (_text == null)
                {
                    FindCommentText();
                    // Returning skips only this tick; the next repeat tries again.
                    if (_text == null) return;
                }
                else
                {
                    if (_selectedTelecastGO.transform.parent.tag == "Yesterday_Parent")
                    {
                        if (YesterdayCommentsNo == 0)
                        {
                            notificationIconGO.SetActive(true);
                        }
                        YesterdayCommentsNo++;
                    }
                    CommentsNo++;

                    DataHandler.TotalComments++;


                    // Vertical jitter here is -10..9, narrower than in the catch-up pass.
                    _comment_go.GetComponent<RectTransform>().anchoredPosition = new Vector3(Random.Range(-70, 70), Random.Range(-10, 10));
                    if (Random.Range(0, 2) == 0)
                    {
                        _comment_go.GetComponent<UnityEngine.UI.Image>().sprite = noFlipCommentSprite;

                    }
                    else
                    {
                        _comment_go.GetComponent<UnityEngine.UI.Image>().sprite = flipedCommentSprite;
                    }
                    _comment_go.transform.localScale = new Vector3(1, 1, 1);


                    if (_isLikeComment)
                    {
                        _comment_go.GetComponent<UnityEngine.UI.Image>().color = likeColor;
                    }
                    else
                    {
                        _comment_go.GetComponent<UnityEngine.UI.Image>().color = dislikeColor;
                    }


                    // The text child is switched off before its text is set and switched back on
                    // after the bubble itself is activated.
                    _comment_go.transform.GetChild(0).gameObject.SetActive(false);

                    LocalizationManager.Instance.SetManualText(_comment_go.transform.GetChild(0).GetComponent<PersianText>()

                            , _text);

                    _comment_go.SetActive(true);
                    _comment_go.transform.GetChild(0).gameObject.SetActive(true);
                }
            }

        }
    }

    /// <summary>
    /// Schedules PushComment the same way Start does, but without checking CanGetComment.
    /// </summary>
    public void StartPushingComments()
    {
      InvokeRepeating("PushComment", 60, Random.Range((float)minGapTime, (float)maxGapTime));
    }

    /// <summary>
    /// Picks a random row of commentsText and sets _text from it. Commercials always use the
    /// Commercials column with a like tint. Other categories get, with even odds, either their
    /// category column or a right-hour or wrong-hour line decided by CategorizedColoredSlots. It
    /// needs _selectedTelecast and _selectedTelecastIndex set first and returns its result through
    /// _text and _isLikeComment.
    /// </summary>
    void FindCommentText()
    {
        // The int overload excludes the length, so the row is a valid index whenever dataArray is
        // non-empty.
        int _excelRowNo = Random.Range(0, commentsText.dataArray.Length);

        // Cleared first so that a category missing from the switch leaves _text null, which the
        // callers test for.
        _text = null;

        if (_selectedTelecast.category.CatName != Category.CategoryName.Commercials)
        {

            // Indices up to _yesterdayTeleslength take this branch, which passes false to the slot
            // check. The catch-up pass does not update _yesterdayTeleslength, so it sees the value
            // left by the last PushComment.
            if (_selectedTelecastIndex <= _yesterdayTeleslength)
            {
                if (Random.Range(0, 2) == 0)
                {
                    switch (_selectedTelecast.category.CatName)
                    {
                        case Category.CategoryName.Cartoon:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Cartoon);
                            break;
                        case Category.CategoryName.Cooking:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Cooking);
                            break;
                        case Category.CategoryName.GameShow:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Gameshow);
                            break;
                        case Category.CategoryName.Music:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Music);
                            break;
                        case Category.CategoryName.NEWS:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].NEWS);
                            break;
                        case Category.CategoryName.Sport:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Sport);
                            break;

                    }
                }
                else
                {
                    // Right-hour text counts as a like, wrong-hour text as a dislike.
                    if (CategorizedColoredSlots.Instance.CheckTelecastCategorySlots(_selectedTelecast, false))
                    {
                        _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Righthour);
                        _isLikeComment = true;
                    }
                    else
                    {
                        _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Wronghour);
                        _isLikeComment = false;
                    }
                }
            }
            else
            {

                if (Random.Range(0, 2) == 0)
                {
                    switch (_selectedTelecast.category.CatName)
                    {
                        case Category.CategoryName.Cartoon:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Cartoon);
                            break;
                        case Category.CategoryName.Cooking:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Cooking);
                            break;
                        case Category.CategoryName.GameShow:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Gameshow);
                            break;
                        case Category.CategoryName.Music:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Music);
                            break;
                        case Category.CategoryName.NEWS:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].NEWS);
                            break;
                        case Category.CategoryName.Sport:
                            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Sport);
                            break;

                    }
                }
                else
                {
                    // Same choice as the yesterday branch, with true passed to the slot check.
                    if (CategorizedColoredSlots.Instance.CheckTelecastCategorySlots(_selectedTelecast, true))
                    {
                        _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Righthour);
                        _isLikeComment = true;
                    }
                    else
                    {
                        _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Wronghour);
                        _isLikeComment = false;
                    }
                }

            }

        }
        else
        {
            // Commercials skip the coin flip and always read as a like.
            _text = LocalizationManager.Instance.GetExcelText(commentsText.dataArray[_excelRowNo].Commercials);
            _isLikeComment = true;
        }
    }
    /// <summary>
    /// Plays the click sound once through FMOD using the event reference set in the inspector.
    /// </summary>
    public void PlayClickCommentSound()
    {
        FMODUnity.RuntimeManager.PlayOneShot(ClickCommentSound_EventRef);

    }

    /// <summary>
    /// Shows the notification icon when any yesterday telecast has unclaimed rewards or any
    /// yesterday comment is pending, and hides it otherwise. An empty yesterday schedule with no
    /// comments hides it.
    /// </summary>
    public void CheckNotifyIconActivation()
    {
        bool _tempActivation = false;
        for (int i = 0; i < DataHandler.yesterday_schedule.Count; i++)
        {
            if(DataHandler.yesterday_schedule[i].ClaimedRewards == false)
            {
                _tempActivation = true;
                break;
            }
        }
        if (YesterdayCommentsNo != 0)
        {
            _tempActivation = true;
        }

        if (_tempActivation) notificationIconGO.SetActive(true);
        else notificationIconGO.SetActive(false);
    }
}

/*
 * Runs the fast-forward button. Each press spends one filled lamp, raises
 * DataHandler.timeConvertor by FasterParameter and speeds up the animator, and Update restores
 * both after StopTime seconds. Empty active lamps refill one at a time, each after reFillTime
 * seconds counted down in LampTimer and shown in timerTxt. The lamp counters are static, so they
 * keep their values between instances, and Start credits lamps for the time between
 * DataHandler.exitTime and DataHandler.TimeFromServer before building the FastForwardLamps
 * wrappers. A press with no filled lamps opens the refill dialogue instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FastForward : MonoBehaviour
{
    /// <summary>
    /// Set at the end of Start; until then presses do nothing and Update's boost check is skipped.
    /// </summary>
    public static bool IsFastForwardActivated = false;

    [Header("Design Props:")]
    public float fasterParameter;
    public float fasterParameterAnimationSound;
    public float reFillTime;

    [Header("Sprites:")]
    public Sprite deActiveLampSprite;
    public Sprite emptyLampSprite;
    public Sprite filledLampSprite;

    public Sprite notPressedBtnSprite;
    public Sprite pressedBtnSprite;

    [Header("UI Elements:")]
    public Image FastForwardBtn_img;
    public Text timerTxt;
    public GameObject[] fastForwardLampsGO;

    /// <summary>
    /// Lamps the player can use; indices at or above this value are drawn deactivated.
    /// </summary>
    public static int MaxActiveLamps;
    public static int FilledLampsNo;
    /// <summary>
    /// Seconds left until the next lamp fills. It only counts down while some active lamp is empty.
    /// </summary>
    public static float LampTimer;
    public static FastForwardLamps[] FastForwardLamps;

    public static bool AllActiveLampsFilled = false;

    public static Text TimerTxt;

    public static float FasterParameter;

    [FMODUnity.EventRef]public string ClickSfxEventRef;

    [Header("Animation Elements:")]
    public Animator animator;

    static float _timer;

    static public int ReFillGemsPrice;

    [Header("Popups:")]
    public GameObject noMoneyPopUp;
    public Text noMoneyText;

    /// <summary>
    /// timeConvertor value saved on a press and written back when the boost ends.
    /// </summary>
    static float _currentTimeConvertor;

    /// <summary>
    /// Boost length in seconds, compared with the Time.time elapsed since the press.
    /// </summary>
    static public float StopTime;
    public static bool FFClicked = false;

    TimeSpan _intervalTimespan;
    int _RemainedHour;

    void Awake()
    {
        // Saved tuning overrides the inspector values only when the "fastforwardFasterParameter"
        // key exists.
        if (PlayerPrefs.HasKey("fastforwardFasterParameter"))
        {
            fasterParameter = DataAccessManager.Deserialize<float>("fastforwardFasterParameter");
            reFillTime = DataAccessManager.Deserialize<float>("fastforwardRefillTime");
        }
    }

    void Start()
    {
        ReFillGemsPrice = 5;
        TimerTxt = timerTxt;
        FasterParameter = fasterParameter;

        DateTime _TimeFromServer = DataHandler.TimeFromServer;
        DateTime _exitTime = DataHandler.exitTime;

        _intervalTimespan = _TimeFromServer - _exitTime;

        FastForwardLamps = new FastForwardLamps[fastForwardLampsGO.Length];

        if (FilledLampsNo < MaxActiveLamps)
        {
            // Whole refill periods elapsed offline, capped at the empty active slots. For example,
            // 1500 s away with reFillTime 600, 3 active and 1 filled gives 2, capped at 2, so all
            // 3 end up filled.
            int _FFLampsFilled = (int)(_intervalTimespan.TotalSeconds / reFillTime);

            if (_FFLampsFilled > MaxActiveLamps - FilledLampsNo)
            {
                _FFLampsFilled = MaxActiveLamps - FilledLampsNo;
            }

            for (int k = 0; k < _FFLampsFilled; k++)
            {
                FilledLampsNo++;
                if (FilledLampsNo == MaxActiveLamps)
                {
                    AllActiveLampsFilled = true;
                }

            }
            // The leftover seconds shorten the running timer: 1500 % 600 = 300 s come off
            // LampTimer.
            LampTimer -= ((int)_intervalTimespan.TotalSeconds) % reFillTime;
        }

        // Lamps below MaxActiveLamps show filled or empty depending on FilledLampsNo; the rest
        // show the deactivated sprite.
        for (int i = 0; i < fastForwardLampsGO.Length; i++)
        {
            if (i < MaxActiveLamps)
            {
                if (i < FilledLampsNo)
                {
                    FastForwardLamps[i] = new FastForwardLamps(true, true, fastForwardLampsGO[i],
                        deActiveLampSprite, emptyLampSprite, filledLampSprite);

                    fastForwardLampsGO[i].GetComponent<Image>().sprite = filledLampSprite;
                }
                else
                {
                    FastForwardLamps[i] = new FastForwardLamps(true, false, fastForwardLampsGO[i],
                        deActiveLampSprite, emptyLampSprite, filledLampSprite);

                    fastForwardLampsGO[i].GetComponent<Image>().sprite = emptyLampSprite;
                }
            }
            else
            {
                FastForwardLamps[i] = new FastForwardLamps(false, false, fastForwardLampsGO[i],
                        deActiveLampSprite, emptyLampSprite, filledLampSprite);

                fastForwardLampsGO[i].GetComponent<Image>().sprite = deActiveLampSprite;
            }
        }

        if (FilledLampsNo == MaxActiveLamps)
        {
            AllActiveLampsFilled = true;
        }
        IsFastForwardActivated = true;
    }

    public void FastForwardClicked()
    {
        // FFClicked blocks a second press until Update ends the current boost.
        if (IsFastForwardActivated && !FFClicked && FilledLampsNo != 0)
        {


            SendAnalytics.Instance.UsedFastForward();

            QuestsController.Add_FastForwardClick();
            FMODUnity.RuntimeManager.PlayOneShot(ClickSfxEventRef);

            FFClicked = true;
            _currentTimeConvertor = DataHandler.timeConvertor;
            DataHandler.timeConvertor += FasterParameter;

            _timer = Time.time;


            // While all lamps were full, no countdown ran, so emptying one starts a fresh
            // reFillTime timer; otherwise the running timer keeps its time.
            if (AllActiveLampsFilled)
            {
                LampTimer = reFillTime;
            }
            AllActiveLampsFilled = false;


            // The pre-decrement empties the highest filled lamp: with 3 filled, lamp index 2 is
            // emptied and the count becomes 2.
            FastForwardLamps[--FilledLampsNo].SetEmpty();

            animator.speed *= fasterParameterAnimationSound;

            FastForwardBtn_img.sprite = pressedBtnSprite;
        }
        else if (IsFastForwardActivated && !FFClicked && FilledLampsNo == 0)
        {
            // With no filled lamps, the press opens the ad popup set to refill the lamps.
            DialoguePopup.action = DialoguePopup.Actions.ReFillFastForwardLamps;
            DialoguePopup.DialoguePopupScript.AdPopup.SetActive(true);
            DialoguePopup.DialoguePopupScript.OnEnable();
        }
    }

    void Update()
    {
        // The boost ends StopTime seconds of Time.time after the press, and the saved
        // timeConvertor is written back rather than FasterParameter being subtracted.
        if (IsFastForwardActivated && FFClicked && Time.time - _timer > StopTime)
        {
            DataHandler.timeConvertor = _currentTimeConvertor;
            FFClicked = false;

            animator.speed = 1f;

            FastForwardBtn_img.sprite = notPressedBtnSprite;
        }

        if (FilledLampsNo < MaxActiveLamps && LampTimer > 0)
        {
            LampTimer -= Time.deltaTime;

            // Above an hour the text shows hours:minutes, otherwise minutes:seconds, padding
            // single digits: 3900 s shows 1:05 and 125 s shows 2:05.
            if (LampTimer > 3600)
            {
                _RemainedHour = (int)(LampTimer / 3600);

                if ((int)((LampTimer) / 60f - _RemainedHour*60) > 9)
                {
                    timerTxt.text = string.Format("{0}:{1}", _RemainedHour, (int)(LampTimer / 60f - _RemainedHour * 60));
                }
                else
                {
                    timerTxt.text = string.Format("{0}:0{1}", _RemainedHour, (int)(LampTimer / 60f - _RemainedHour * 60));
                }
            }
            else
            {
                if ((int)(LampTimer % 60) > 9)
                {
                    timerTxt.text = string.Format("{0}:{1}", (int)(LampTimer / 60f), (int)(LampTimer % 60));
                }
                else
                {
                    timerTxt.text = string.Format("{0}:0{1}", (int)(LampTimer / 60f), (int)(LampTimer % 60));
                }
            }
        }

        // When the countdown runs out, the lamp at index FilledLampsNo is filled. The timer
        // restarts only if another active slot is still empty; otherwise all lamps are marked
        // full.
        if (!AllActiveLampsFilled && LampTimer <= 0)
        {
            FastForwardLamps[FilledLampsNo].SetFilled();
            FilledLampsNo++;
            if (FilledLampsNo < MaxActiveLamps)
            {
                LampTimer = reFillTime;
            }
            else if(FilledLampsNo == MaxActiveLamps)
            {
                AllActiveLampsFilled = true;
            }
            timerTxt.text = string.Empty;
        }
        
    }
}

/// <summary>
/// Wraps one lamp GameObject with its active and filled flags and the three sprites it swaps
/// between; each setter updates a flag and the Image sprite together.
/// </summary>
public class FastForwardLamps
{
    public bool isActive;
    public bool isFilled;
    public GameObject lampGameObject;
    public Sprite deActiveLampSprite;
    public Sprite emptyLampSprite;
    public Sprite filledLampSprite;

    public FastForwardLamps(bool isActive, bool isFilled, GameObject lampGameObject,
        Sprite deActiveLampSprite, Sprite emptyLampSprite, Sprite filledLampSprite)
    {
        this.isActive = isActive;
        this.isFilled = isFilled;
        this.lampGameObject = lampGameObject;
        this.deActiveLampSprite = deActiveLampSprite;
        this.emptyLampSprite = emptyLampSprite;
        this.filledLampSprite = filledLampSprite;
    }

    public void SetActive()
    {
        isActive = true;
        lampGameObject.GetComponent<Image>().sprite = emptyLampSprite;
    }
    public void SetFilled()
    {
        isFilled = true;
        lampGameObject.GetComponent<Image>().sprite = filledLampSprite;
    }

    public void SetEmpty()
    {
        isFilled = false;
        lampGameObject.GetComponent<Image>().sprite = emptyLampSprite;
    }
}

/*
 * Runs a scripted in-game tutorial as a two-level state machine. State picks a section and
 * SubState picks a step inside it. Each SetState call shows one step's localized text, character
 * sprite and highlight objects, then moves the counters on for the next call. Update reads the
 * private Check flag to scroll the Live or Studio content panels, or to wait on a drag reported by
 * NewDragAndDrop, and calls SetState itself when that drag starts or ends. Awake uses the
 * TutorialFinished PlayerPrefs key to decide whether the tutorial runs at all, ToturialEnd and
 * ONSkip write that key, and the shared TimeManager isTutorial flag is switched on and off along
 * the way.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// SetState indexes its arrays directly, up to Buttons[16], Here[5], CharacterSprites[21] and
/// textBubbleSprite[1]. The inspector therefore has to fill at least 17 buttons, 6 Here objects, 22
/// character sprites and 2 bubble sprites, or the step that reaches a missing index throws
/// IndexOutOfRangeException.
/// </summary>
public class NewTutorialPattern : MonoBehaviour
{
    //#-- Channel Name --#
    [Header("Channel Name:")]
    public Text ChannelName_txt;
    /// <summary>
    /// Marks the tutorial finished for later loads but leaves this object active and does not touch
    /// State or SubState. The inner block runs only while isTutorial is still true, which in this
    /// file holds from Awake until State 4 SubState 1 runs. Live is then re-activated only when
    /// State is 2 or lower.
    /// </summary>
    public void ONSkip()
    {
        PlayerPrefs.SetInt("TutorialFinished", 1);
        if (TimeManager.TimeManagerScript.isTutorial)
        {
            TimeManager.TimeManagerScript.isTutorial = false;
            if (State <= 2)
            {
                Live.SetActive(true);
            }
        }
    }
    //#==== Button ===#
    [Header("-- Requirement --")]
    public Button[] Buttons;
    //#==== Main ====#
    [Space(10)]
    public Sprite[] CharacterSprites;
    /// <summary>
    /// Index 1 is set only in the two steps that move the character to x = -200. Index 0 is set at
    /// the first step and in the steps that move the character back to x = 200, so the bubble
    /// sprite changes together with the character's side.
    /// </summary>
    public Sprite[] textBubbleSprite;
    public GameObject Character;
    public GameObject TextBubble;
    public GameObject LiveContent;
    public GameObject StudioContent;
    public GameObject Background;
    public PersianText TextBox;
    /// <summary>
    /// Hidden in the steps that activate one of Buttons, and shown again by a later step of the
    /// same or the next section.
    /// </summary>
    public GameObject NextButton;
    /// <summary>
    /// Pointer objects used by sections 2 to 6, normally with one visible at a time; Start hides
    /// all of them.
    /// </summary>
    public GameObject[] Here;
    /// <summary>
    /// Must carry an InputField component, because ToturialEnd reads its text. It stays hidden from
    /// Start until State 17 SubState 1.
    /// </summary>
    public GameObject ChannelNameInputField;
    //#==== PAge ====#
    [Header("#-- Pages --#")]
    public GameObject Live;
    /// <summary>
    /// Live and Studio are swapped at State 10 SubState 2 and swapped back at State 15 SubState 1.
    /// </summary>
    public GameObject Studio;
    public GameObject Agency;
    public GameObject Control;
    public GameObject Reputation;
    public GameObject Archive;
    //#==== Page 1 ====#
    [Header("#-- Page 1 --#")]
    public GameObject Page1;
    public string[] Text1;
    //#==== Page 2 ====#
    [Header("#-- Page 2 --#")]
    public string[] Text2;
    //#==== Page 3 ====#
    [Header("#-- Page 3 --#")]
    public string[] Text3;
    public float P3x, P3y, P3w, P3h;
    //#==== Page 4 ====#
    [Header("#-- Page 4 --#")]
    public string[] Text4;
    //#==== Page 5 ====#
    [Header("#-- Page 5 --#")]
    public string[] Text5;
    //#=== Page 6 ====#
    [Header("#-- Page 6 --#")]
    public string[] Text6;
    //#==== Page 7 ====#
    [Header("#-- Page 7 --#")]
    public string[] Text7;
    //#==== Page 8 ====#
    [Header("#-- Page 8 --#")]
    public string[] Text8;
    //#==== Page 9 ====#
    [Header("#-- Page 9 --#")]
    public string[] Text9;
    //#===== Page 10 ====#
    [Header("#-- Page 10 --#")]
    public string[] Text10;
    //#==== Page 11 ====#
    [Header("#-- Page 11 --#")]
    public string[] Text11;
    //#==== Page 12 ====#
    [Header("#-- Page 12 --#")]
    public string[] Text12;
    //#==== Page 13 ====#
    [Header("#-- Page 13 --#")]
    public string[] Text13;
    //#==== Page 14 ====#
    [Header("#-- Page 14 --#")]
    public string[] Text14;
    //#==== Page 15 ====#
    [Header("#-- Page 15 --#")]
    public string[] Text15;
    //#==== Page 16 ====#
    [Header("#-- Page 16 --#")]
    public string[] Text16;
    //#==== PAge 17 ====#
    [Header("#-- Page 17 --#")]
    public string[] Text17;
    /// <summary>
    /// State holds the section (1 to 17) and SubState the step inside it. Both are public, so the
    /// inspector values decide where the first SetState call in Start begins.
    /// </summary>
    [Space(15)]
    public int State;
    public int SubState;
    /// <summary>
    /// Mode read by Update every frame. 0 does nothing, 1 to 3 scroll LiveContent to a target
    /// height, 4 and 5 wait for a drag to start and then end, and 6 scrolls StudioContent. SetState
    /// sets it, and every mode except 4 returns it to 0 when done; mode 4 moves to 5 through the
    /// SetState call it makes.
    /// </summary>
    int Check;
    /// <summary>
    /// Filled in Start; SetState writes through them, so it must not be called before Start has
    /// run.
    /// </summary>
    Image CharacterSp, TextBubbleSp;

    void Awake()
    {
        // This is set before the finished check and cleared again below when the tutorial is
        // already done and this object disables itself.
        TimeManager.TimeManagerScript.isTutorial = true;
        // HasKey tests only whether the key exists, not its value, so a stored 0 would also count
        // as finished.
        if (PlayerPrefs.HasKey("TutorialFinished"))
        {
            TimeManager.TimeManagerScript.isTutorial = false;
            // Deactivating the object also stops Update and SetState from running for the rest of
            // the session.
            gameObject.SetActive(false);
        }
        else
        {
            // This branch runs on every load until the key exists. Every PlayerPrefs key written
            // during an unfinished tutorial run, by this script or any other, is therefore erased
            // the next time the scene loads.
            PlayerPrefs.DeleteAll();
        }
    }
    void Start()
    {
        CharacterSp = Character.GetComponent<Image>();
        TextBubbleSp = TextBubble.GetComponent<Image>();
        // Starts the character centred at x = 0. Later steps move it to 200 or -200 and keep its y
        // and z.
        Character.transform.localPosition = new Vector3(0, Character.transform.localPosition.y, Character.transform.localPosition.z);
        Page1.SetActive(true);
        ChannelNameInputField.SetActive(false);
        Check = 0;
        // SetState runs before the two loops below, so any Buttons or Here object it switches on
        // for the first step is hidden again straight away. For example, starting at State 2
        // SubState 1 would turn Here[0] on and then off.
        SetState();
        for (int i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Here.Length; i++)
        {
            Here[i].gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Scrolls LiveContent up at 2000 units per second and stops on the first frame that ends
        // above 1280. At 60 fps each frame moves about 33 units, so from y = 94 it takes about 36
        // frames and can finish up to one step past 1280.
        if (Check == 1)
        {
            if (LiveContent.transform.localPosition.y < 1290)
            {
                LiveContent.transform.localPosition += new Vector3(0, 2000 * Time.deltaTime, 0);
                if (LiveContent.transform.localPosition.y > 1280)
                {
                    Check = 0;
                }
            }
        }
        if (Check == 2)
        {
            // If LiveContent is already at 94 or lower when Check becomes 2, nothing moves and
            // Check stays 2 until a later SetState call changes it.
            if (LiveContent.transform.localPosition.y > 94)
            {
                LiveContent.transform.localPosition -= new Vector3(0, 2000 * Time.deltaTime, 0);
                if (LiveContent.transform.localPosition.y < 86)
                {
                    Check = 0;
                }
            }
        }
        if (Check == 3)
        {
            if (LiveContent.transform.localPosition.y < 1250)
            {
                // The stop test runs before the move, so the panel moves one more frame after it
                // passes 1240. For example, at y = 1245 and 60 fps, Check becomes 0 and the panel
                // still ends near 1278. If y is already 1250 or more, nothing happens and Check
                // stays 3.
                if (LiveContent.transform.localPosition.y > 1240)
                {
                    Check = 0;
                }
                LiveContent.transform.localPosition += new Vector3(0, 2000 * Time.deltaTime, 0);
            }
        }

        if (Check == 4)
        {
            // Set only by State 8 SubState 3. Calling SetState with SubState 4 shows the next text
            // and sets Check to 5. The Check == 5 test just below then runs in the same frame, but
            // IsDragging is still true there, so it waits.
            if (NewDragAndDrop.NewDragAndDropScript.IsDragging)
            {
                SubState = 4;
                SetState();
            }
        }

        if (Check == 5)
        {
            if (!NewDragAndDrop.NewDragAndDropScript.IsDragging)
            {
                SubState = 5;
                SetState();
                // Reset after SetState, because the State 8 SubState 5 step leaves Check alone, so
                // this line ends the drag wait.
                Check = 0;
            }
        }

        if (Check == 6)
        {
            // Works like mode 3 but moves StudioContent down at 2000 units per second toward
            // -1800. It stops one frame after passing -1750, and if the panel is already at -1800
            // or lower, Check stays 6.
            if (StudioContent.transform.localPosition.y > -1800)
            {
                if (StudioContent.transform.localPosition.y < -1750)
                {
                    Check = 0;
                }
                StudioContent.transform.localPosition -= new Vector3(0, 2000 * Time.deltaTime, 0);
            }
        }
    }

    /// <summary>
    /// Fires the listeners of Buttons[ClickeOnWhat] directly through its UnityEvent, whether or not
    /// that button is active or interactable. An index outside the array throws.
    /// </summary>
    public void ClickOnSomething(int ClickeOnWhat)
    {
        Buttons[ClickeOnWhat].onClick.Invoke();
    }

    /// <summary>
    /// Each call performs exactly one step and then stores the State and SubState of the step after
    /// it, so the pair always names the step not yet shown. A section's last step sets State to the
    /// next section and SubState to 1. A pair with no matching branch, such as State 0 or 18, does
    /// nothing.
    /// </summary>
    public void SetState()
    {
        switch (State)
        {
            case 1:
                if (SubState == 1)
                {
                    TextBubbleSp.sprite = textBubbleSprite[0];
                    CharacterSp.sprite = CharacterSprites[0];
                    // Every step's text comes from a Tutorials_Text_SS_NN key fetched with
                    // GetCodeText and written into TextBox by SetManualText.
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_01_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_01_02"));
                    // Trace from State 1 SubState 1: the first call shows 01_01 and sets SubState
                    // 2, the second shows 01_02 and sets State 2 SubState 1, and the third enters
                    // case 2 and hides Page1.
                    State = 2;
                    SubState = 1;
                }
                break;

            case 2:
                if (SubState == 1)
                {
                    Character.transform.localPosition = new Vector3(200, Character.transform.localPosition.y, Character.transform.localPosition.z);
                    CharacterSp.sprite = CharacterSprites[6];
                    Page1.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_02_01"));
                    Here[0].SetActive(true);
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    Here[1].SetActive(true);
                    Here[0].SetActive(false);
                    CharacterSp.sprite = CharacterSprites[4];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_02_02"));
                    State = 3;
                    SubState = 1;
                }
                break;

            case 3:
                if (SubState == 1)
                {
                    Here[2].SetActive(true);
                    Here[1].SetActive(false);
                    CharacterSp.sprite = CharacterSprites[12];
                    // The LiveContent scroll starts in Update from the next frame while this text
                    // is shown, and the next step does not wait for it to finish.
                    Check = 1;
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_03_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    Here[2].SetActive(false);
                    CharacterSp.sprite = CharacterSprites[4];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_03_02"));
                    State = 4;
                    SubState = 1;
                }
                break;

            case 4:
                if (SubState == 1)
                {
                    Here[3].SetActive(true);
                    // Cleared here, in the middle of the tutorial. From this point ONSkip skips
                    // its inner block because isTutorial is already false.
                    TimeManager.TimeManagerScript.isTutorial = false;
                    CharacterSp.sprite = CharacterSprites[12];
                    Check = 2;
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_04_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    Here[3].SetActive(false);
                    CharacterSp.sprite = CharacterSprites[4];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_04_02"));
                    State = 5;
                    SubState = 1;
                }
                break;

            case 5:
                if (SubState == 1)
                {
                    CharacterSp.sprite = CharacterSprites[9];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_05_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    Here[4].SetActive(true);
                    // Moves the character to the left side together with the second bubble sprite;
                    // SubState 3 restores both.
                    Character.transform.localPosition = new Vector3(-200, Character.transform.localPosition.y, Character.transform.localPosition.z);
                    CharacterSp.sprite = CharacterSprites[11];
                    TextBubbleSp.sprite = textBubbleSprite[1];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_05_02"));
                    SubState = 3;
                }
                else if (SubState == 3)
                {
                    Character.transform.localPosition = new Vector3(200, Character.transform.localPosition.y, Character.transform.localPosition.z);
                    TextBubbleSp.sprite = textBubbleSprite[0];
                    Here[4].SetActive(false);
                    CharacterSp.sprite = CharacterSprites[4];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_05_03"));
                    SubState = 4;
                }
                else if (SubState == 4)
                {
                    Here[5].SetActive(true);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_05_04"));
                    CharacterSp.sprite = CharacterSprites[17];
                    State = 6;
                    SubState = 1;
                }
                break;

            case 6:
                if (SubState == 1)
                {
                    Here[5].SetActive(false);
                    CharacterSp.sprite = CharacterSprites[21];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_06_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    CharacterSp.sprite = CharacterSprites[6];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_06_02"));
                    State = 7;
                    SubState = 1;
                }
                break;

            case 7:
                if (SubState == 1)
                {
                    CharacterSp.sprite = CharacterSprites[2];
                    Check = 3;
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_07_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    CharacterSp.sprite = CharacterSprites[5];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_07_02"));
                    State = 8;
                    SubState = 1;
                }
                break;

            case 8:
                if (SubState == 1)
                {
                    CharacterSp.sprite = CharacterSprites[12];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_08_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    // Buttons[0] replaces NextButton for this step, and the next step hides it
                    // again.
                    Buttons[0].gameObject.SetActive(true);
                    NextButton.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_08_02"));
                    SubState = 3;
                }
                else if (SubState == 3)
                {
                    Buttons[0].gameObject.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_08_03"));
                    // SubState stays 3 here. Update, in Check mode 4, moves it to 4 once a drag
                    // begins, so any extra SetState call before then repeats this step.
                    Check = 4;
                }
                else if (SubState == 4)
                {
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_08_04"));
                    // Again SubState is not advanced here; Update sets it to 5 and calls SetState
                    // once IsDragging turns false.
                    Check = 5;
                }
                else if (SubState == 5)
                {
                    CharacterSp.sprite = CharacterSprites[14];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_08_05"));
                    NextButton.SetActive(true);
                    State = 9;
                    SubState = 1;
                }
                break;

            case 9:
                if (SubState == 1)
                {
                    CharacterSp.sprite = CharacterSprites[4];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_09_01"));
                    // Section 9 has a single step and passes straight to section 10.
                    State = 10;
                    SubState = 1;
                }
                break;

            case 10:
                if (SubState == 1)
                {
                    CharacterSp.sprite = CharacterSprites[12];
                    Buttons[1].gameObject.SetActive(true);
                    NextButton.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_10_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    CharacterSp.sprite = CharacterSprites[4];
                    Live.SetActive(false);
                    Studio.SetActive(true);
                    // Puts the studio panel at a fixed height of -731. Check mode 6 in section 14
                    // later scrolls it down toward -1800.
                    StudioContent.transform.localPosition = new Vector3(StudioContent.transform.localPosition.x, -731, StudioContent.transform.localPosition.z);
                    Buttons[1].gameObject.SetActive(false);
                    NextButton.SetActive(true);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_10_02"));
                    SubState = 3;
                }
                else if (SubState == 3)
                {
                    CharacterSp.sprite = CharacterSprites[12];
                    Buttons[2].gameObject.SetActive(true);
                    NextButton.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_10_03"));
                    State = 11;
                    SubState = 1;
                }
                break;

            case 11:
                if (SubState == 1)
                {
                    // Section 11 steps through SubState 1, 2, 3, 4, 7, 111, 12, 131, 14, 15 and
                    // 16. The values 5, 6 and 13 are never set, so the chain must keep these exact
                    // numbers.
                    CharacterSp.sprite = CharacterSprites[11];
                    TextBubbleSp.sprite = textBubbleSprite[1];
                    Character.transform.localPosition = new Vector3(-200, Character.transform.localPosition.y, Character.transform.localPosition.z);
                    Buttons[2].gameObject.SetActive(false);
                    NextButton.SetActive(true);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_11_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    Buttons[3].gameObject.SetActive(true);
                    NextButton.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_11_02"));
                    SubState = 3;
                }
                else if (SubState == 3)
                {
                    // Steps 3, 111 and 131 only swap which button is visible and keep the text
                    // from the step before them.
                    Buttons[3].gameObject.SetActive(false);
                    Buttons[4].gameObject.SetActive(true);
                    SubState = 4;
                }
                else if (SubState == 4)
                {
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_11_03"));
                    Buttons[5].gameObject.SetActive(false);
                    Buttons[4].gameObject.SetActive(true);
                    SubState = 7;
                }
                else if (SubState == 7)
                {
                    Buttons[4].gameObject.SetActive(false);
                    Buttons[6].gameObject.SetActive(true);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_11_04"));
                    SubState = 111;
                }
                else if (SubState == 111)
                {
                    Buttons[6].gameObject.SetActive(false);
                    Buttons[4].gameObject.SetActive(true);
                    SubState = 12;
                }
                else if (SubState == 12)
                {
                    Buttons[4].gameObject.SetActive(false);
                    Buttons[7].gameObject.SetActive(true);
                    NextButton.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_11_05"));
                    SubState = 131;
                }
                else if (SubState == 131)
                {
                    Buttons[7].gameObject.SetActive(false);
                    Buttons[4].gameObject.SetActive(true);
                    SubState = 14;
                }
                else if (SubState == 14)
                {
                    CharacterSp.sprite = CharacterSprites[9];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_11_06"));
                    Buttons[4].gameObject.SetActive(false);
                    NextButton.SetActive(true);
                    SubState = 15;
                }
                else if (SubState == 15)
                {
                    CharacterSp.sprite = CharacterSprites[6];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_11_07"));
                    SubState = 16;
                }
                else if (SubState == 16)
                {
                    CharacterSp.sprite = CharacterSprites[11];
                    NextButton.SetActive(false);
                    // Buttons[12] stays visible into section 12 and is hidden by its first step.
                    Buttons[12].gameObject.SetActive(true);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_11_08"));
                    State = 12;
                    SubState = 1;
                }
                break;

            case 12:
                if (SubState == 1)
                {
                    CharacterSp.sprite = CharacterSprites[3];
                    Buttons[12].gameObject.SetActive(false);
                    NextButton.SetActive(true);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_12_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    CharacterSp.sprite = CharacterSprites[15];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_12_02"));
                    SubState = 3;
                }
                else if (SubState == 3)
                {
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_12_03"));
                    SubState = 4;
                }
                else if (SubState == 4)
                {
                    CharacterSp.sprite = CharacterSprites[1];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_12_04"));
                    SubState = 5;
                }
                else if (SubState == 5)
                {
                    CharacterSp.sprite = CharacterSprites[18];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_12_05"));
                    Buttons[8].gameObject.SetActive(true);
                    NextButton.SetActive(false);
                    // SubState jumps from 5 to 7, so no branch for 6 exists and none is needed.
                    SubState = 7;
                }
                else if (SubState == 7)
                {
                    CharacterSp.sprite = CharacterSprites[11];
                    Buttons[8].gameObject.SetActive(false);
                    Buttons[9].gameObject.SetActive(true);
                    SubState = 8;
                }
                else if (SubState == 8)
                {
                    Buttons[9].gameObject.SetActive(false);
                    Buttons[10].gameObject.SetActive(true);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_12_06"));
                    SubState = 1;
                    // Both counters change in the same call, so their order has no effect.
                    State = 13;
                }
                break;

            case 13:
                if (SubState == 1)
                {
                    Buttons[10].gameObject.SetActive(false);
                    NextButton.SetActive(true);
                    CharacterSp.sprite = CharacterSprites[3];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_13_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_13_02"));
                    CharacterSp.sprite = CharacterSprites[11];
                    Buttons[11].gameObject.SetActive(true);
                    NextButton.SetActive(false);
                    SubState = 3;
                }
                else if (SubState == 3)
                {
                    CharacterSp.sprite = CharacterSprites[3];
                    // Buttons[9], which section 12 used, is shown again here and hidden at
                    // SubState 4.
                    Buttons[9].gameObject.SetActive(true);
                    Buttons[11].gameObject.SetActive(false);
                    SubState = 4;
                }
                else if (SubState == 4)
                {
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_13_03"));
                    Buttons[9].gameObject.SetActive(false);
                    NextButton.SetActive(true);
                    State = 14;
                    SubState = 1;
                }
                break;

            case 14:
                if (SubState == 1)
                {
                    CharacterSp.sprite = CharacterSprites[11];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_14_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    CharacterSp.sprite = CharacterSprites[19];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_14_02"));
                    // Starts the StudioContent scroll (mode 6) while this text is shown.
                    Check = 6;
                    SubState = 3;
                }
                else if (SubState == 3)
                {
                    CharacterSp.sprite = CharacterSprites[11];
                    Buttons[13].gameObject.SetActive(true);
                    NextButton.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_14_03"));
                    SubState = 4;
                }
                else if (SubState == 4)
                {
                    Buttons[13].gameObject.SetActive(false);
                    CharacterSp.sprite = CharacterSprites[11];
                    NextButton.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_14_04"));
                    // Buttons[16] is shown with NextButton hidden and is hidden again by SubState
                    // 5.
                    Buttons[16].gameObject.SetActive(true);
                    SubState = 5;
                }
                else if (SubState == 5)
                {
                    CharacterSp.sprite = CharacterSprites[3];
                    NextButton.SetActive(true);
                    Buttons[16].gameObject.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_14_05"));
                    SubState = 6;
                }
                else if (SubState == 6)
                {
                    CharacterSp.sprite = CharacterSprites[20];
                    NextButton.SetActive(true);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_14_06"));
                    SubState = 7;
                }
                else if (SubState == 7)
                {
                    CharacterSp.sprite = CharacterSprites[3];
                    NextButton.SetActive(false);
                    Buttons[14].gameObject.SetActive(true);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_14_07"));
                    State = 15;
                    SubState = 1;
                }
                break;

            case 15:
                if (SubState == 1)
                {
                    // Returns to the Live page with the character on the right and the first
                    // bubble sprite, undoing the left-side layout from section 11.
                    Character.transform.localPosition = new Vector3(200, Character.transform.localPosition.y, Character.transform.localPosition.z);
                    CharacterSp.sprite = CharacterSprites[4];
                    TextBubbleSp.sprite = textBubbleSprite[0];
                    Live.SetActive(true);
                    Studio.SetActive(false);
                    NextButton.SetActive(true);
                    Buttons[14].gameObject.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_15_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    CharacterSp.sprite = CharacterSprites[16];
                    Buttons[15].gameObject.SetActive(true);
                    NextButton.SetActive(false);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_15_02"));
                    SubState = 3;
                }
                else if (SubState == 3)
                {
                    CharacterSp.sprite = CharacterSprites[3];
                    Buttons[15].gameObject.SetActive(false);
                    NextButton.SetActive(true);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_15_03"));
                    State = 16;
                    SubState = 1;
                }
                break;

            case 16:
                if (SubState == 1)
                {
                    CharacterSp.sprite = CharacterSprites[6];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_16_01"));
                    SubState = 2;
                }
                else if (SubState == 2)
                {
                    CharacterSp.sprite = CharacterSprites[13];
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_16_02"));
                    SubState = 3;
                }
                else if (SubState == 3)
                {
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_16_03"));
                    SubState = 4;
                }
                else if (SubState == 4)
                {
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_16_04"));
                    SubState = 5;
                }
                else if (SubState == 5)
                {
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_16_05"));
                    // Moves to the final section. Its only step opens the channel-name field.
                    State = 17;
                    SubState = 1;
                }
                break;

            case 17:
                if (SubState == 1)
                {
                    // SubState is never advanced here, so any further SetState call just shows
                    // this step again. The tutorial ends only through ToturialEnd or ONSkip.
                    ChannelNameInputField.SetActive(true);
                    LocalizationManager.Instance.SetManualText(TextBox, LocalizationManager.Instance.GetCodeText("Tutorials_Text_17_01"));
                }
                break;
        }
    }

    public void ToturialEnd()
    {
        // An empty field is accepted and stored as an empty channel name. GetComponent returns
        // null if the field has no InputField component, and reading .text then throws.
        string TempViewerName = ChannelNameInputField.GetComponent<InputField>().text;
        DataHandler.ChannelName = TempViewerName;
        ChannelName_txt.text = TempViewerName;

        // internetReachability only reports whether a network route exists. It does not confirm
        // that setDisplayName succeeds.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            StatisticsScript.StatisticsScripts.setDisplayName(TempViewerName);
            PlayerPrefs.SetInt("DisplayHasSet", 1);
        }
        else
        {
            // DisplayHasSet is written in both branches, so it always exists afterwards. Its value
            // is 1 only when setDisplayName was called.
            PlayerPrefs.SetInt("DisplayHasSet", 0);
        }

        // Written last, so the next Awake finds the key, clears isTutorial and deactivates this
        // object before anything else runs.
        PlayerPrefs.SetInt("TutorialFinished", 1);
        gameObject.SetActive(false);
    }
}

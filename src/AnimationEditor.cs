/*
 * Runs the in-game animation editor. It builds selection buttons for the bought actions,
 * backgrounds, stars and tools, lets the player edit the frames of the static CurrentAnimationAE
 * with them, and mirrors each frame on the preview animator, images and FMOD action sound. Awake
 * gathers the bought elements into the Available lists and Start turns them into buttons, so the
 * lists exist before any button is built. Opening the popup creates a title frame plus one random
 * frame. The frame, add and delete buttons then move FrameNo and call ChangeFrame, which redraws
 * the preview and highlights from the indices stored in the frame. Star and tool edits go to the
 * slot chosen by StarNo, the share methods hand clones of the clip to the dialogue popup, and a
 * finished GIF is handled in FixedUpdate once GifLoaded is true.
 */
using FMOD.Studio;
using FMODUnity;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AnimationEditor : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the running instance; OnShareSocialClicked and EndGifAnimation reach the
    /// editor through it as well.
    /// </summary>
    public static AnimationEditor AnimationEditorScript = null;

    #region UI Elements:
    [Header("UI Elements:")]
    public GameObject ElementBtn_prefab;
    public Transform ActionsParent_trf;
    public Transform BackGParent_trf;
    public Transform[] StarsParent_trf;
    public Transform[] ToolsParent_trf;

    [Space]
    public GameObject ActionTab_go;
    public GameObject BackgroundTab_go;
    public GameObject StarsTab_go;
    public GameObject ToolsTab_go;
    public Color EnabledTab_clr;
    public Color DisabledTab_clr;
    public Color OverlayColor;
    public Image[] TabsBtns_img;
    public GameObject[] TabsText_go;

    [Header("Animation Gif prefab:")]
    public GameObject GifAnimation_go;
    public GameObject RecordingLoading_go;

    [Header("Animation UIs:")]
    public Animator Editor_Animator;
    public Image Background_img;
    public GameObject[] Bodys_GO;
    public Image[] MainBodys_img;
    public Image[] Bodys_img;
    public Image[] Tools_img;

    [Header("Frame Buttons:")]
    public Sprite FramebtnSelected_spt;
    public Sprite FramebtnDeselected_spt;
    public Sprite FramebtnPluse_spt;
    public Image[] FrameBtns_img;
    public GameObject FrameBtnDelete_go;
    public GameObject FrameBtnAdd_go;

    [Header("Play Button:")]
    public Image PlayBtn_img;
    public Sprite PlayBtnDeactive_spt;
    public Sprite PlayBtnActive_spt;

    [Header("btn Sprites:")]
    public Sprite DeselectedBtn_spt;
    public Sprite SelectedBtn_spt;
    public Sprite DeactiveBtn_spt;

    [Header("Popups:")]
    public GameObject dialoguePopup;
    #endregion

    #region AE game fields:
    /// <summary>
    /// The clip being edited. Entry 0 is a title frame and editable frames follow from index 1. A
    /// credit frame is appended only when the clip is finished, shared or generated outside the
    /// editor screen.
    /// </summary>
    public static AnimationAE CurrentAnimationAE;
    public static AnimationAE GifAnimationAE;

    /// <summary>
    /// Copied into the effectIndex of each clip made by OnPopupEnabled and
    /// OnRandomAnimationClicked.
    /// </summary>
    public static int EffectIndex = 0;
    /// <summary>
    /// Colour index of the latest generated title frame. EndAnimationCreation reuses it so the
    /// credit frame matches the title, and every generate call overwrites it.
    /// </summary>
    public static int TitleBackgroundColorIndex = 0;
    /// <summary>
    /// Index into CurrentAnimationAE.frameAEs of the frame being edited. Since entry 0 is the
    /// title, editing uses 1 and up, and frame button k-1 stands for frame k.
    /// </summary>
    public static int FrameNo;
    /// <summary>
    /// Slot, 0 to 2, that star and tool clicks and the none buttons apply to; ChangeStar sets it.
    /// </summary>
    public static int StarNo = 0;
    /// <summary>
    /// Flipped by PlayWholeAnimation and reset to false when the popup opens or closes; in this
    /// class only the flag and the play button sprite change.
    /// </summary>
    public static bool isPlayingWhole = false;
    public static bool isEditingAnimation = false;
    #endregion

    #region Selected Btn fields:
    /// <summary>
    /// Each field holds the button image currently shown as selected in its category, and
    /// ChangeSelectedBtnSprite swaps it by ref. The star and tool arrays hold one entry per slot
    /// and stay null until SelectRightBtns first allocates them.
    /// </summary>
    public static Image SelectedBtn_Action_img;
    public static Image SelectedBtn_BackG_img;
    public static Image[] SelectedBtn_Stars_img;
    public static Image[] SelectedBtn_Tools_img;
    #endregion

    #region lists
    /// <summary>
    /// Only bought elements, rebuilt by FindAvailableElements. Random frames draw from these lists,
    /// so each must hold at least one element or the index lookups fail.
    /// </summary>
    public static List<ActionElement> AvailableActions;
    public static List<BackGroundElement> AvailableBackGs;
    public static List<StarElement> AvailableStars;
    public static List<ToolElement> AvailableTools;
    #endregion

    public static bool GifLoaded = false;
    /// <summary>
    /// The single action sound instance. Each action pick or frame change stops and releases it
    /// before creating the next one, and opening or closing the popup stops it.
    /// </summary>
    EventInstance _actionAudioEventInstance;
    private ParameterInstance _vocal1_param;
    private ParameterInstance _vocal2_param;
    private ParameterInstance _vocal3_param;

    // toggle page sfx
    private bool _playTogglePageSFX;

    // Executed when this component starts
    void Awake()
    {
        // Set in Awake so the static instance is ready before any Start method runs, including
        // this one.
        AnimationEditorScript = this;
        isEditingAnimation = false;
        // Filling the lists in Awake means they already exist when Start builds the buttons from
        // them.
        FindAvailableElements();
    }

    // Use this for initialization
    void Start()
    {
        SetAllElementBtns();
    }

    private void FixedUpdate()
    {
        // GifLoaded is a static flag. When it is true, the GIF finish-up runs on the next fixed
        // step, and the flag is then cleared so it runs only once.
        if (GifLoaded)
        {
            EndGifAnimation();
            GifLoaded = false;
        }
    }

    #region Setups

    #region Finding and Listing the Elements

    /// <summary>
    /// Copies the bought entries of the four DataHandler arrays into fresh lists, keeping their
    /// order. Frames store an element's ElementIndex and later look it up in those same arrays, so
    /// each ElementIndex must equal the element's position there.
    /// </summary>
    public void FindAvailableElements()
    {
        AvailableActions = new List<ActionElement>();
        AvailableBackGs = new List<BackGroundElement>();
        AvailableStars = new List<StarElement>();
        AvailableTools = new List<ToolElement>();
        for (int i = 0; i < DataHandler.AnimationElements_Action.Length; i++)
            if (DataHandler.AnimationElements_Action[i].IsBought)
                AvailableActions.Add(DataHandler.AnimationElements_Action[i]);
        for (int i = 0; i < DataHandler.AnimationElement_BackG.Length; i++)
            if (DataHandler.AnimationElement_BackG[i].IsBought)
                AvailableBackGs.Add(DataHandler.AnimationElement_BackG[i]);
        for (int i = 0; i < DataHandler.AnimationElements_Star.Length; i++)
            if (DataHandler.AnimationElements_Star[i].IsBought)
                AvailableStars.Add(DataHandler.AnimationElements_Star[i]);
        for (int i = 0; i < DataHandler.AnimationElements_Tool.Length; i++)
            if (DataHandler.AnimationElements_Tool[i].IsBought)
                AvailableTools.Add(DataHandler.AnimationElements_Tool[i]);
    }

    /// <summary>
    /// Rebuilds every element button. Destroy removes objects only at the end of the frame, so the
    /// children stay in place while the index loops walk over them.
    /// </summary>
    public void SetAllElementBtns()
    {
        int count = ActionsParent_trf.childCount;
        for (int i = 0; i < count; i++)
            Destroy(ActionsParent_trf.GetChild(i).gameObject);
        count = BackGParent_trf.childCount;
        for (int i = 0; i < count; i++)
            Destroy(BackGParent_trf.GetChild(i).gameObject);
        for (int i = 0; i < StarsParent_trf.Length; i++)
        {
            count = StarsParent_trf[i].childCount;
            for (int j = 0; j < count; j++)
                Destroy(StarsParent_trf[i].GetChild(j).gameObject);
        }
        for (int i = 0; i < ToolsParent_trf.Length; i++)
        {
            count = ToolsParent_trf[i].childCount;
            for (int j = 0; j < count; j++)
                Destroy(ToolsParent_trf[i].GetChild(j).gameObject);
        }

        for (int i = 0; i < AvailableActions.Count; i++)
            MakeNewElementBtn(AvailableActions[i], ActionsParent_trf, false);
        for (int i = 0; i < AvailableBackGs.Count; i++)
            MakeNewElementBtn(AvailableBackGs[i], BackGParent_trf, false);

        // Each star and tool parent gets its none button before any element button. The
        // GetChild(0) lookups in SelectRightBtns and OnSelectClicked count on that order. Every
        // slot gets its own full set of star and tool buttons.
        for (int i = 0; i < StarsParent_trf.Length; i++)
            MakeNewElementBtn(null, StarsParent_trf[i], false);
        for (int i = 0; i < AvailableStars.Count; i++)
            for (int j = 0; j < StarsParent_trf.Length; j++)
                MakeNewElementBtn(AvailableStars[i], StarsParent_trf[j], false);

        // true marks tool buttons, so their none button clears the slot's tool rather than its
        // star.
        for (int i = 0; i < ToolsParent_trf.Length; i++)
            MakeNewElementBtn(null, ToolsParent_trf[i], true);
        for (int i = 0; i < AvailableTools.Count; i++)
            for (int j = 0; j < ToolsParent_trf.Length; j++)
                MakeNewElementBtn(AvailableTools[i], ToolsParent_trf[j], true);
    }

    #endregion Finding and Listing the Elements

    #region AE Editor UI
    #region Game object enabling and disabling

    /// <summary>
    /// Starts a new edit session. It stops any action sound, replaces CurrentAnimationAE with a
    /// title frame plus one random frame, rebuilds the frame buttons and shows frame 1 with no star
    /// tinted.
    /// </summary>
    public void OnPopupEnabled()
    {
        GifLoaded = false;
        isEditingAnimation = true;

        // Turns the tab click sound back on; OnPopupDesabled switches it off only while it resets
        // the tabs.
        _playTogglePageSFX = true;

        // The editor screen must be current before GenerateOneFrameAnimation and any later random
        // clip, because GenerateRandomAnimation adds a credit frame on other screens.
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.NewAnimationEditor;
        isPlayingWhole = false;
        PlayBtn_img.sprite = PlayBtnDeactive_spt;

        if (_actionAudioEventInstance != null)
        {
            _actionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        }

        CurrentAnimationAE = GenerateOneFrameAnimation(EffectIndex);
        ResetingFrameBtns();
        ChangeFrameBtns(1);
        DeactiveOverlayColor();
    }

    /// <summary>
    /// Moves the highlights to the buttons that match frame frameNo. Buttons are found by name with
    /// FindChild, so each stored index must point at a bought element whose button exists. An
    /// inactive star selects the slot's none button for both star and tool, and an inactive tool
    /// selects only the tool's none button.
    /// </summary>
    public void SelectRightBtns(int frameNo)
    {
        if(SelectedBtn_Action_img != null)
            SelectedBtn_Action_img.sprite = DeselectedBtn_spt;
        if(SelectedBtn_BackG_img != null)
            SelectedBtn_BackG_img.sprite = DeselectedBtn_spt;
        // Both arrays are null before the first call, so the reset is skipped then.
        if (SelectedBtn_Stars_img != null && SelectedBtn_Tools_img != null)
        {
            for (int i = 0; i < 3; i++)
            {
                SelectedBtn_Stars_img[i].sprite = DeselectedBtn_spt;
                SelectedBtn_Tools_img[i].sprite = DeselectedBtn_spt;
            }
        }

        // The stored action index is looked up in DataHandler to get the ElementName, and the
        // button with that name is found. Child 0 of that button is the highlight image.
        ChangeSelectedBtnSprite(ref SelectedBtn_Action_img, ActionsParent_trf.FindChild(DataHandler.AnimationElements_Action[CurrentAnimationAE.frameAEs[frameNo].ActionAE.ActionIndex].ElementName).GetChild(0).GetComponent<Image>());
        ChangeSelectedBtnSprite(ref SelectedBtn_BackG_img, BackGParent_trf.FindChild(DataHandler.AnimationElement_BackG[CurrentAnimationAE.frameAEs[frameNo].BackGroundIndex].ElementName).GetChild(0).GetComponent<Image>());

        // New arrays drop the old references, so ChangeSelectedBtnSprite below sees null entries
        // and does not reset images that the loop above already reset.
        SelectedBtn_Stars_img = new Image[3];
        SelectedBtn_Tools_img = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            if (CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[i].StarActivation)
            {
                ChangeSelectedBtnSprite(ref SelectedBtn_Stars_img[i], StarsParent_trf[i].FindChild(DataHandler.AnimationElements_Star[CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[i].StarIndex].ElementName).GetChild(0).GetComponent<Image>());
                if (CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[i].ToolActivation)
                {
                    ChangeSelectedBtnSprite(ref SelectedBtn_Tools_img[i], ToolsParent_trf[i].FindChild(DataHandler.AnimationElements_Tool[CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[i].ToolIndex].ElementName).GetChild(0).GetComponent<Image>());
                }
                else
                {
                    //the tool is nutted
                    ChangeSelectedBtnSprite(ref SelectedBtn_Tools_img[i], ToolsParent_trf[i].GetChild(0).GetChild(0).GetComponent<Image>());
                }
            }
            else
            {
                //star and tool are both nutted
                ChangeSelectedBtnSprite(ref SelectedBtn_Stars_img[i], StarsParent_trf[i].GetChild(0).GetChild(0).GetComponent<Image>());
                ChangeSelectedBtnSprite(ref SelectedBtn_Tools_img[i], ToolsParent_trf[i].GetChild(0).GetChild(0).GetComponent<Image>());
            }
        }
    }

    /// <summary>
    /// Closes the session. It clears the editing flags and the screen, returns the tabs to the
    /// first page without the click sound and removes every highlight. The selected-button fields
    /// must already be set, which SelectRightBtns does whenever a frame is shown.
    /// </summary>
    public void OnPopupDesabled()
    {
        isEditingAnimation = false;
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.none;
        isPlayingWhole = false;

        // disabling all tab scroll views so they dont get enables together, withoud calling the sfx
        ActionTab_go.SetActive(true);
        BackgroundTab_go.SetActive(false);
        StarsTab_go.SetActive(false);
        ToolsTab_go.SetActive(false);

        // The flag is cleared only for this one call, so the reset is silent, and is then restored
        // for the player's own clicks.
        _playTogglePageSFX = false;
        TogglePage(0);
        _playTogglePageSFX = true;

        SelectedBtn_Action_img.sprite = DeselectedBtn_spt;
        SelectedBtn_BackG_img.sprite = DeselectedBtn_spt;
        for (int i = 0; i < 3; i++)
        {
            SelectedBtn_Stars_img[i].sprite = DeselectedBtn_spt;
            SelectedBtn_Tools_img[i].sprite = DeselectedBtn_spt;
        }
        if (_actionAudioEventInstance != null)
        {
            _actionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        }
    }
    #endregion Game object enabling and disabling

    #region Elements Btn making

    /// <summary>
    /// Instantiates one button under parent. The prefab's highlight image is child 0 and the icon
    /// is at child 0/0/0. A null element makes a none button with the deactive icon that calls
    /// OnDeactiveClicked. Otherwise the button is named after the element so SelectRightBtns can
    /// find it, and a click calls OnSelectClicked.
    /// </summary>
    public void MakeNewElementBtn(AnimationElement element, Transform parent, bool isTool)
    {
        Transform elementButton = Instantiate(ElementBtn_prefab).transform;
        elementButton.SetParent(parent);
        // SetParent keeps the world transform by default, which can leave a changed scale. This
        // line resets the scale, and the next one resets z, so the button lies flat at its normal
        // size.
        elementButton.localScale = new Vector3(1, 1, 1);
        elementButton.localPosition = new Vector3(elementButton.localPosition.x, elementButton.localPosition.y, 0);

        if (element == null)
        {
            elementButton.GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().sprite = DeactiveBtn_spt;
            // The lambda captures this button's elementButton and isTool, so each button reports
            // its own highlight image when clicked.
            elementButton.GetComponent<Button>().onClick.AddListener(delegate { OnDeactiveClicked(isTool, elementButton.GetChild(0).GetComponent<Image>()); });
        }
        else
        {
            elementButton.name = element.ElementName;
            elementButton.GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().sprite = element.ElementSprite;
            elementButton.GetComponent<Button>().onClick.AddListener(delegate { OnSelectClicked(element, elementButton.GetChild(0).GetComponent<Image>()); });
        }
    }

    #region On Clicked functions

    /// <summary>
    /// Applies a clicked element to frame FrameNo, and the element's runtime type decides which
    /// field changes. Actions and backgrounds belong to the whole frame, while stars and tools go
    /// to slot StarNo. Each branch moves the highlight, writes the element's ElementIndex into the
    /// frame and updates the preview.
    /// </summary>
    public void OnSelectClicked(AnimationElement element, Image elementButton_img)
    {
        RuntimeManager.PlayOneShot(MakeupRoom.MakeupRoomScript.MakeupRoomItemSelect_EventRef); // sfx
        if (element is ActionElement)
        {
            ChangeSelectedBtnSprite(ref SelectedBtn_Action_img, elementButton_img);
            ActionElement act = (ActionElement)element;
            CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex = act.ElementIndex;
            // The preview animator is switched by the action's ActionInteger, not by its index.
            Editor_Animator.SetInteger("Animation State", act.ActionInteger);

            // The old instance is stopped and released before a new one replaces it, so only one
            // action sound is alive at a time.
            if (_actionAudioEventInstance != null)
            {
                _actionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                _actionAudioEventInstance.release();
            }

            _actionAudioEventInstance = RuntimeManager.CreateInstance(act.ActionAudio.MainAudioClip_EventRef);

            _actionAudioEventInstance.getParameter("VocalOn_1", out _vocal3_param);
            _actionAudioEventInstance.getParameter("VocalOn_2", out _vocal2_param);
            _actionAudioEventInstance.getParameter("VocalOn_3", out _vocal1_param);
            // Each vocal parameter is 1 when its slot has an active star, so the sound matches the
            // performers shown. Star 0 drives "VocalOn_3" and star 2 "VocalOn_1", as in the players.
            if(CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[0].StarActivation)
            {
                _vocal1_param.setValue(1);
            }
            else
            {
                _vocal1_param.setValue(0);
            }
            if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[1].StarActivation)
            {
                _vocal2_param.setValue(1);
            }
            else
            {
                _vocal2_param.setValue(0);
            }
            if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[2].StarActivation)
            {
                _vocal3_param.setValue(1);
            }
            else
            {
                _vocal3_param.setValue(0);
            }
            // The vocal parameters are set before start, so the sound begins with the right
            // voices.
            _actionAudioEventInstance.start();
            
        }
        else if (element is BackGroundElement)
        {
            ChangeSelectedBtnSprite(ref SelectedBtn_BackG_img, elementButton_img);
            CurrentAnimationAE.frameAEs[FrameNo].BackGroundIndex = element.ElementIndex;
            Background_img.sprite = element.ElementSprite;
        }
        else if (element is StarElement)
        {
            ChangeSelectedBtnSprite(ref SelectedBtn_Stars_img[StarNo], elementButton_img);
            // When a star is placed in an empty slot, that slot's tool was off. The tool highlight
            // is therefore reset to the slot's "none" tool button and the tool data is cleared, so
            // no stale tool index survives.
            if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[StarNo].StarActivation == false)
            {
                ChangeSelectedBtnSprite(ref SelectedBtn_Tools_img[StarNo], ToolsParent_trf[StarNo].GetChild(0).GetChild(0).GetComponent<Image>());
                CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[StarNo].ToolActivation = false;
                CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[StarNo].ToolIndex = -1;
                Tools_img[StarNo].gameObject.SetActive(false);
            }
            // Written after the empty-slot check above, which needs the old activation value.
            CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[StarNo].StarActivation = true;
            CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[StarNo].StarIndex = element.ElementIndex;

            Bodys_GO[StarNo].SetActive(true);
            Bodys_img[StarNo].sprite = element.ElementSprite;
            MainBodys_img[StarNo].sprite = element.ElementSprite;
            // SetNativeSize resizes the main body to the pixel size of the new sprite.
            MainBodys_img[StarNo].SetNativeSize();
        }
        else if (element is ToolElement)
        {
            // The tool data and tool image change even if the slot's star is off; the star fields
            // are left as they are.
            ChangeSelectedBtnSprite(ref SelectedBtn_Tools_img[StarNo], elementButton_img);
            CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[StarNo].ToolActivation = true;
            CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[StarNo].ToolIndex = element.ElementIndex;

            Tools_img[StarNo].gameObject.SetActive(true);
            Tools_img[StarNo].sprite = element.ElementSprite;
        }
    }

    /// <summary>
    /// Handles a none button for slot StarNo. A tool none clears the tool, and a star none clears
    /// the star, with -1 marking the cleared index. Clearing a star leaves the tool fields
    /// unchanged and hides the slot's body object.
    /// </summary>
    public void OnDeactiveClicked(bool isTool, Image elementButton_img)
    {
        RuntimeManager.PlayOneShot(MakeupRoom.MakeupRoomScript.MakeupRoomItemSelect_EventRef); // sfx
        if (isTool)
        {
            ChangeSelectedBtnSprite(ref SelectedBtn_Tools_img[StarNo], elementButton_img);
            CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[StarNo].ToolActivation = false;
            CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[StarNo].ToolIndex = -1;
            Tools_img[StarNo].gameObject.SetActive(false);
        }
        else
        {
            ChangeSelectedBtnSprite(ref SelectedBtn_Stars_img[StarNo], elementButton_img);
            CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[StarNo].StarActivation = false;
            CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[StarNo].StarIndex = -1;
            Bodys_GO[StarNo].SetActive(false);
        }
    }

    /// <summary>
    /// Moves a highlight. The previously selected image, if there is one, gets the deselected
    /// sprite, and the ref field then points at the new image, which gets the selected sprite.
    /// Because the field is passed by ref, the static selection field itself is updated. Clicking
    /// the already selected button resets it and selects it again, so it stays selected.
    /// </summary>
    void ChangeSelectedBtnSprite(ref Image SelectedBtn_img, Image elementButton_img)
    {
        if(SelectedBtn_img != null)
            SelectedBtn_img.sprite = DeselectedBtn_spt;
        SelectedBtn_img = elementButton_img;
        elementButton_img.sprite = SelectedBtn_spt;
    }
    #endregion On Clicked functions
    #endregion Elements Btn making
    #endregion AE Editor UI

    #region Randomizing
    /// <summary>
    /// Random.Range with ints excludes its upper bound, so the clip starts with 3 to 6 entries: one
    /// title frame and 2 to 5 random frames. Outside the editor screen it also gets a random name
    /// index from 1 to 100 and a credit frame, so 4 entries become 5.
    /// </summary>
    public AnimationAE GenerateRandomAnimation(int effectIndex)
    {
        // The loops below assign by index up to frameAEs.Count, so the constructor must create
        // that many entries.
        AnimationAE newAnimationAE = new AnimationAE(Random.Range(3, 7));
        newAnimationAE.effectIndex = effectIndex;

        // Picks one of the title colours; the title frame and any credit frame share it.
        TitleBackgroundColorIndex = Random.Range(0, DataHandler.DataHandlerScript.AnimationBGTitle_clr.Length);

        newAnimationAE.frameAEs[0] = GenerateTitleFrame(TitleBackgroundColorIndex);
        for (int i = 1; i < newAnimationAE.frameAEs.Count; i++)
        {
            newAnimationAE.frameAEs[i] = GenerateRandomFrame();
        }
        if (ChangeAnimationFrame.CurrentAnimationScreen != ChangeAnimationFrame.AnimationScreen.NewAnimationEditor)
        {
            newAnimationAE.AnimationAENameIndex = Random.Range(1, 101);
            newAnimationAE.frameAEs.Add(GenerateCreditFrame(TitleBackgroundColorIndex));
        }
        return newAnimationAE;
    }

    /// <summary>
    /// Works like GenerateRandomAnimation, but it always uses the given name index and always ends
    /// with a credit frame, whatever screen is open.
    /// </summary>
    public AnimationAE GenerateRandAnimWithName(int effectIndex, int animNameIndex)
    {
        AnimationAE newAnimationAE = new AnimationAE(Random.Range(3, 7));
        newAnimationAE.effectIndex = effectIndex;

        TitleBackgroundColorIndex = Random.Range(0, DataHandler.DataHandlerScript.AnimationBGTitle_clr.Length);

        newAnimationAE.frameAEs[0] = GenerateTitleFrame(TitleBackgroundColorIndex);
        for (int i = 1; i < newAnimationAE.frameAEs.Count; i++)
        {
            newAnimationAE.frameAEs[i] = GenerateRandomFrame();
        }
        newAnimationAE.AnimationAENameIndex = animNameIndex;
        newAnimationAE.frameAEs.Add(GenerateCreditFrame(TitleBackgroundColorIndex));
        return newAnimationAE;
    }

    /// <summary>
    /// Builds the starting clip of an edit session: entry 0 is a title frame and entry 1 a random
    /// frame. It has no credit frame yet; EndAnimationCreation or the social share adds one.
    /// </summary>
    public AnimationAE GenerateOneFrameAnimation(int effectIndex)
    {
        AnimationAE newAnimationAE = new AnimationAE(2);
        newAnimationAE.AnimationAENameIndex = Studio.TelecastNameIndex;
        newAnimationAE.effectIndex = effectIndex;

        TitleBackgroundColorIndex = Random.Range(0, DataHandler.DataHandlerScript.AnimationBGTitle_clr.Length);

        newAnimationAE.frameAEs[0] = GenerateTitleFrame(TitleBackgroundColorIndex);
        newAnimationAE.frameAEs[1] = GenerateRandomFrame();

        return newAnimationAE;
    }

    /// <summary>
    /// Finishes the edited clip by naming it and appending a credit frame in the colour of the
    /// latest generated title. Each call appends another credit frame.
    /// </summary>
    public void EndAnimationCreation(int animNameIndex)
    {
        CurrentAnimationAE.AnimationAENameIndex = animNameIndex;
        CurrentAnimationAE.frameAEs.Add(GenerateCreditFrame(TitleBackgroundColorIndex));
    }

    /// <summary>
    /// While the editor screen set in OnPopupEnabled is current, the new random clip has no credit
    /// frame, so every entry after the title gets a frame button.
    /// </summary>
    public void OnRandomAnimationClicked()
    {
        CurrentAnimationAE = GenerateRandomAnimation(EffectIndex);
        ResetingFrameBtns();
        ChangeFrameBtns(1);
    }

    /// <summary>
    /// Fills one frame from the bought elements. A slot's star is off when Random.Range(0, 10)
    /// returns 0, a 1 in 10 chance. An active star gets a tool only when Random.Range(0, 15)
    /// returns 0, a 1 in 15 chance, and otherwise gets ToolIndex -1. An inactive star keeps the
    /// FrameAE defaults for its other fields.
    /// </summary>
    public FrameAE GenerateRandomFrame()
    {
        FrameAE frameAE = new FrameAE();

        frameAE.ActionAE.ActionIndex = AvailableActions[Random.Range(0, AvailableActions.Count)].ElementIndex;
        frameAE.BackGroundIndex = AvailableBackGs[Random.Range(0, AvailableBackGs.Count)].ElementIndex;
        for (int i = 0; i < frameAE.ActionAE.StarAEs.Length; i++)
        {
            // StarID is the slot number, 0 to 2.
            frameAE.ActionAE.StarAEs[i].StarID = i;
            if (Random.Range(0, 10) == 0)
            {
                frameAE.ActionAE.StarAEs[i].StarActivation = false;
            }
            else
            {
                frameAE.ActionAE.StarAEs[i].StarActivation = true;
                frameAE.ActionAE.StarAEs[i].StarIndex = AvailableStars[Random.Range(0, AvailableStars.Count)].ElementIndex;
                if (Random.Range(0, 15) == 0)
                {
                    frameAE.ActionAE.StarAEs[i].ToolActivation = true;
                    frameAE.ActionAE.StarAEs[i].ToolIndex = AvailableTools[Random.Range(0, AvailableTools.Count)].ElementIndex;
                }
                else
                {
                    frameAE.ActionAE.StarAEs[i].ToolActivation = false;
                    frameAE.ActionAE.StarAEs[i].ToolIndex = -1;
                }
            }
        }

        return frameAE;
    }

    /// <summary>
    /// A title frame gets a negative action index from -3 to -1, background -1 and the given colour
    /// index, with every star off.
    /// </summary>
    public FrameAE GenerateTitleFrame(int backgroundColorIndex)
    {
        FrameAE frameAE = new FrameAE();

        frameAE.ActionAE.ActionIndex = Random.Range(-3, 0);
        frameAE.BackGroundIndex = -1;
        frameAE.BackgroundColorIndex = backgroundColorIndex;
        for (int i = 0; i < frameAE.ActionAE.StarAEs.Length; i++)
        {
            frameAE.ActionAE.StarAEs[i].StarID = i;
            frameAE.ActionAE.StarAEs[i].StarActivation = false;
        }

        return frameAE;
    }

    public FrameAE GenerateCreditFrame(int backgroundColorIndex)
    {
        FrameAE frameAE = new FrameAE();

        // Credit frames draw -6 to -4, so a title frame and a credit frame never share an action
        // index.
        frameAE.ActionAE.ActionIndex = Random.Range(-6, -3);
        frameAE.BackGroundIndex = -1;
        frameAE.BackgroundColorIndex = backgroundColorIndex;
        for (int i = 0; i < frameAE.ActionAE.StarAEs.Length; i++)
        {
            frameAE.ActionAE.StarAEs[i].StarID = i;
            frameAE.ActionAE.StarAEs[i].StarActivation = false;
        }

        return frameAE;
    }

    #endregion Randomizing

    #region Changing frame and everything relates
    /// <summary>
    /// Shows frame frameNo in the preview. It moves the highlights, sets FrameNo, and sets the
    /// background and animator state from DataHandler by the stored indices, then sets each slot's
    /// body and tool. The lookups need non-negative indices, so frameNo must be an editable frame,
    /// not a title or credit frame.
    /// </summary>
    public void ChangeFrame(int frameNo)
    {
        SelectRightBtns(frameNo);
        FrameNo = frameNo;

        Background_img.sprite = DataHandler.AnimationElement_BackG[CurrentAnimationAE.frameAEs[frameNo].BackGroundIndex].ElementSprite;

        Editor_Animator.SetInteger("Animation State", DataHandler.AnimationElements_Action[CurrentAnimationAE.frameAEs[frameNo].ActionAE.ActionIndex].ActionInteger);

        for (int i = 0; i < CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs.Length; i++)
        {
            if (CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[i].StarActivation)
            {
                Bodys_GO[i].SetActive(true);
                Bodys_img[i].sprite = DataHandler.AnimationElements_Star[CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                MainBodys_img[i].sprite = DataHandler.AnimationElements_Star[CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                MainBodys_img[i].SetNativeSize();
                Bodys_img[i].sprite = DataHandler.AnimationElements_Star[CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                if (CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[i].ToolActivation)
                {
                    Tools_img[i].gameObject.SetActive(true);
                    Tools_img[i].sprite = DataHandler.AnimationElements_Tool[CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[i].ToolIndex].ElementSprite;
                }
                else
                {
                    Tools_img[i].gameObject.SetActive(false);
                }

                // The action sound is rebuilt while handling slot 0, and only if slot 0's star is
                // active. If that star is off, the earlier sound instance is left as it was.
                if (i == 0)
                {
                    if (_actionAudioEventInstance != null)
                    {
                        _actionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                        _actionAudioEventInstance.release();
                    }

                    _actionAudioEventInstance = RuntimeManager.CreateInstance(DataHandler.AnimationElements_Action[CurrentAnimationAE.frameAEs[frameNo].ActionAE.ActionIndex].ActionAudio.MainAudioClip_EventRef);
                    _actionAudioEventInstance.getParameter("VocalOn_1", out _vocal3_param);
                    _actionAudioEventInstance.getParameter("VocalOn_2", out _vocal2_param);
                    _actionAudioEventInstance.getParameter("VocalOn_3", out _vocal1_param);
                    if (CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[0].StarActivation)
                    {
                        _vocal1_param.setValue(1);
                    }
                    else
                    {
                        _vocal1_param.setValue(0);
                    }
                    if (CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[1].StarActivation)
                    {
                        _vocal2_param.setValue(1);
                    }
                    else
                    {
                        _vocal2_param.setValue(0);
                    }
                    if (CurrentAnimationAE.frameAEs[frameNo].ActionAE.StarAEs[2].StarActivation)
                    {
                        _vocal3_param.setValue(1);
                    }
                    else
                    {
                        _vocal3_param.setValue(0);
                    }

                    _actionAudioEventInstance.start();
                }

            }
            else
            {
                Bodys_GO[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// frameNo counts editable frames from 1, matching button frameNo-1. All count-1 visible
    /// buttons are reset, the chosen one is marked and the frame is shown. With 4 entries (title
    /// and 3 frames), frameNo 2 leaves buttons 0 and 2 deselected and marks button 1.
    /// </summary>
    public void ChangeFrameBtns(int frameNo)
    {
        FrameNo = frameNo;
        for (int i = 0; i < CurrentAnimationAE.frameAEs.Count - 1; i++)
        {
            FrameBtns_img[i].sprite = FramebtnDeselected_spt;
        }
        FrameBtns_img[frameNo - 1].sprite = FramebtnSelected_spt;

        ChangeFrame(frameNo);
        SelectRightBtns(frameNo);
    }

    /// <summary>
    /// Five buttons cover at most five editable frames: button i is shown and numbered i+1 when i
    /// &lt; count-1. Add hides at 6 entries (title and 5 frames) and delete hides at 2 (title and
    /// 1), so a clip always keeps one editable frame. A credit frame in the list would also get a
    /// button.
    /// </summary>
    public void ResetingFrameBtns()
    {
        for (int i = 0; i < 5; i++)
        {
            if (i < CurrentAnimationAE.frameAEs.Count - 1)
            {
                FrameBtns_img[i].gameObject.SetActive(true);
                FrameBtns_img[i].transform.GetChild(0).GetComponent<Text>().text = (i + 1).ToString();
                FrameBtns_img[i].sprite = FramebtnDeselected_spt;
            }
            else
            {
                FrameBtns_img[i].gameObject.SetActive(false);
            }
        }

        if (CurrentAnimationAE.frameAEs.Count == 6)
        {
            FrameBtnAdd_go.gameObject.SetActive(false);
        }
        else
        {
            FrameBtnAdd_go.gameObject.SetActive(true);
        }

        if (CurrentAnimationAE.frameAEs.Count == 2)
        {
            FrameBtnDelete_go.SetActive(false);
        }
        else
        {
            FrameBtnDelete_go.SetActive(true);
        }
    }

    /// <summary>
    /// Appends a copy of the last frame, not of the selected one, field by field for each slot, and
    /// then shows it. Add is hidden at 6 entries, which keeps the new frame within the five frame
    /// buttons.
    /// </summary>
    public void AddFrameBtn()
    {
        FrameAE frameAE = new FrameAE();

        frameAE.ActionAE.ActionIndex = CurrentAnimationAE.frameAEs[CurrentAnimationAE.frameAEs.Count - 1].ActionAE.ActionIndex;
        frameAE.BackGroundIndex = CurrentAnimationAE.frameAEs[CurrentAnimationAE.frameAEs.Count - 1].BackGroundIndex;
        for (int i = 0; i < frameAE.ActionAE.StarAEs.Length; i++)
        {
            frameAE.ActionAE.StarAEs[i].StarID = CurrentAnimationAE.frameAEs[CurrentAnimationAE.frameAEs.Count - 1].ActionAE.StarAEs[i].StarID;
            frameAE.ActionAE.StarAEs[i].StarIndex = CurrentAnimationAE.frameAEs[CurrentAnimationAE.frameAEs.Count - 1].ActionAE.StarAEs[i].StarIndex;
            frameAE.ActionAE.StarAEs[i].StarActivation = CurrentAnimationAE.frameAEs[CurrentAnimationAE.frameAEs.Count - 1].ActionAE.StarAEs[i].StarActivation;
            frameAE.ActionAE.StarAEs[i].ToolIndex = CurrentAnimationAE.frameAEs[CurrentAnimationAE.frameAEs.Count - 1].ActionAE.StarAEs[i].ToolIndex;
            frameAE.ActionAE.StarAEs[i].ToolActivation = CurrentAnimationAE.frameAEs[CurrentAnimationAE.frameAEs.Count - 1].ActionAE.StarAEs[i].ToolActivation;
        }

        CurrentAnimationAE.frameAEs.Add(frameAE);
        ResetingFrameBtns();
        // After the append, count-1 is the new frame's index: with 4 entries, frame 3 is shown.
        ChangeFrameBtns(CurrentAnimationAE.frameAEs.Count - 1);
    }

    /// <summary>
    /// Always removes the last frame, whichever is selected. If the selection was that frame, it
    /// first moves back one: with 4 entries and FrameNo 3, FrameNo becomes 2, entry 3 is removed
    /// and frame 2 is shown. Delete is hidden at 2 entries, so frame 1 always remains.
    /// </summary>
    public void DeleteFrameBtn()
    {
        if (FrameNo == CurrentAnimationAE.frameAEs.Count - 1)
        {
            FrameNo = CurrentAnimationAE.frameAEs.Count - 2;
        }
        CurrentAnimationAE.frameAEs.RemoveAt(CurrentAnimationAE.frameAEs.Count - 1);
        ResetingFrameBtns();
        ChangeFrameBtns(FrameNo);
    }

    #endregion Changing frame and everything relates

    #region Mini Additional Visuals stuff: (Overlay Colors, ...)

    /// <summary>
    /// Chooses the slot that star and tool clicks apply to and marks it in the preview. For
    /// starNumber 1, body 1 stays white with its outline on and bodies 0 and 2 are tinted with
    /// OverlayColor.
    /// </summary>
    public void ChangeStar(int starNumber)
    {
        StarNo = starNumber;
        DeactiveOverlayColor();
        ActiveOverlayColor(starNumber);
    }

    /// <summary>
    /// White leaves an Image's sprite untinted, so this removes the overlay; it also turns off
    /// every main body outline.
    /// </summary>
    public void DeactiveOverlayColor()
    {
        for (int i = 0; i < Bodys_img.Length; i++)
        {
            Bodys_img[i].color = Color.white;
        }
        for (int i = 0; i < MainBodys_img.Length; i++)
        {
            MainBodys_img[i].GetComponent<Outline>().enabled = false;
        }
    }

    /// <summary>
    /// Only the chosen outline is switched on here, not the others off, so DeactiveOverlayColor
    /// must run first, as ChangeStar does.
    /// </summary>
    public void ActiveOverlayColor(int starNo)
    {
        for (int i = 0; i < Bodys_img.Length; i++)
        {
            Bodys_img[i].color = OverlayColor;
        }
        Bodys_img[starNo].color = Color.white;

        MainBodys_img[starNo].GetComponent<Outline>().enabled = true;
    }

    #endregion Mini Additional Visuals stuff: (Overlay Colors, ...)
    #endregion Setups

    #region Play btns clicked:

    /// <summary>
    /// Toggles between playing and not playing; the only change here is the static flag and the
    /// play button sprite.
    /// </summary>
    public void PlayWholeAnimation()
    {
        if (isPlayingWhole == true)
        {
            isPlayingWhole = false;
            PlayBtn_img.sprite = PlayBtnDeactive_spt;
        }
        else
        {
            isPlayingWhole = true;
            PlayBtn_img.sprite = PlayBtnActive_spt;
        }
    }

    #region Other btn stuffs:

    /// <summary>
    /// Colours the tab buttons. The tab at optionNumber gets EnabledTab_clr and shows its text, and
    /// every other tab gets DisabledTab_clr with its text hidden. An optionNumber outside the tab
    /// range matches no i, so nothing changes. The tab content objects are not touched here.
    /// </summary>
    public void TogglePage(int optionNumber)
    {
        if(_playTogglePageSFX)
        {
            MusicController.Instance.PlayClickBtnSFX();
        }

        for (int i = 0; i < TabsBtns_img.Length; i++)
        {
            if (i == optionNumber)
            {
                for (int j = 0; j < TabsBtns_img.Length; j++)
                {
                    if (j != i)
                    {
                        TabsBtns_img[j].color = DisabledTab_clr;
                        TabsText_go[j].SetActive(false);
                    }
                }

                TabsBtns_img[i].color = EnabledTab_clr;
                TabsText_go[i].SetActive(true);

            }
        }
    }

    /// <summary>
    /// The popup gets a clone made by DeepClone from the clip being edited, not the live
    /// CurrentAnimationAE, and is then shown with the in-game share action.
    /// </summary>
    public void OnShareInGameClicked()
    {
        DialoguePopup.SharingAnimation = AnimationAE.DeepClone(CurrentAnimationAE);
        DialoguePopup.action = DialoguePopup.Actions.ShareInGameAnimation;
        dialoguePopup.SetActive(true);
    }

    /// <summary>
    /// Prepares a social share. The clone gets the studio name index and a credit frame, and
    /// IsGifInStudio tells EndGifAnimation to return to the editor afterwards.
    /// </summary>
    public void OnShareSocialClicked()
    {
        // The GIF gets a deep copy, so the name and credit frame added here leave the edited clip
        // as it was. The credit frame reuses the title's colour from frame 0.
        DialoguePopup.SharingGifAnimation = AnimationAE.DeepClone(CurrentAnimationAE);
        DialoguePopup.SharingGifAnimation.AnimationAENameIndex = Studio.TelecastNameIndex;
        DialoguePopup.SharingGifAnimation.frameAEs.Add(AnimationEditorScript.GenerateCreditFrame(DialoguePopup.SharingGifAnimation.frameAEs[0].BackgroundColorIndex));
        DialoguePopup.IsGifInStudio = true;

        DialoguePopup.action = DialoguePopup.Actions.ShareSocialAnimation;
        dialoguePopup.SetActive(true);
    }

    #region Gif animation stuffs:

    /// <summary>
    /// Finishes a GIF share once FixedUpdate sees GifLoaded. It shares the file at the fixed path
    /// under persistentDataPath, reports the share, hides the recording objects and returns to the
    /// screen the GIF came from. The File.Exists check only writes a log line; sharing goes ahead
    /// either way.
    /// </summary>
    public void EndGifAnimation()
    {
        string path = Application.persistentDataPath + "/Test.gif";
        if (File.Exists(path))
        {
            Debug.Log("!!!!! File existed !!!!!!");
        }
        NativeShare.NativeShareScript.Share("Look What I Made In #LiveTVTycoon\n@SampleStudioGame", path, "http://game-site.example/", "Live Tv Tycoon");
        SendAnalytics.Instance.SharedAGif();

        RecordingLoading_go.SetActive(false);
        GifAnimation_go.SetActive(false);
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.NewAnimationEditor;
        // IsGifInStudio, which OnShareSocialClicked sets, chooses the way back: the editor's
        // animator with the editing flag, or otherwise the animation info screen.
        if(DialoguePopup.IsGifInStudio==true)
        {
            AnimationEditorScript.Editor_Animator.gameObject.SetActive(true);
            isEditingAnimation = true;
            ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.NewAnimationEditor;
        }
        else
        {
            PlayAnimationInfo.PlayAnimationInfoScript.animator.gameObject.SetActive(true);
            ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.AnimationInfo;
        }
    }
    #endregion Gif animation stuffs:

    #endregion Other btn stuffs:
    #endregion Play btns clicked:
}

/*
 * Builds and runs the makeup room screen. It fills four tabs (actions, backgrounds, stars, tools)
 * with one button per animation element from DataHandler. Clicking a bought element previews it on
 * the mirror by swapping sprites, toggling the body, tool and background objects and setting the
 * animator state, and an action also plays its FMOD event. Clicking an unbought element opens a
 * dialogue whose button runs the shop button. Static per-tab counters track unseen new items, so
 * the shared new-icon badges are hidden only after every one of them has been clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static ChancyPack;

public class MakeupRoom : MonoBehaviour
{
    /// <summary>
    /// Static handle to this component, assigned in Awake, so other scripts can reach the room
    /// without a scene lookup.
    /// </summary>
    public static MakeupRoom MakeupRoomScript;

    [Header("UI Elements:")]
    public GameObject ElementBtn_prefab;
    public GameObject ComingSoon_prefab;
    public Transform ActionsParent_trf;
    public Transform BackGParent_trf;
    public Transform StarsParent_trf;
    public Transform ToolsParent_trf;

    [Header("Sprites:")]
    public Sprite Coin_spt;
    public Sprite Gem_spt;
    public Color SelectedBtn_clr;
    public Color DeselectedBtn_clr;
    public Color DeactiveBtn_clr;
    public Color CommonItem_clr;
    public Color RareItem_clr;
    public Color LegendaryItem_clr;
    public Sprite IdleStarBody_spt;
    public Sprite IdleTool_spt;
    public Color DeactiveGrayColor;

    [Header("Popups:")]
    public GameObject dialoguePopup;

    [Header("Animation UIs:")]
    public Animator Mirror_Animator;

    [Header("SFXs:")]
    [FMODUnity.EventRef]
    public string MakeupRoomItemSelect_EventRef;

    public static AnimationElement ThisElement;
    public static GameObject ThisElementBtn;
    /// <summary>
    /// Frame image of the currently highlighted button. It is static and shared by all four tabs,
    /// so selecting in one tab un-highlights the button in another.
    /// </summary>
    public static Image SelectedBtn_img;

    public Image Background_img;
    /// <summary>
    /// The body, main body and tool arrays are indexed 0 to 2. Slot 2 is the one left visible alone
    /// for star, tool and idle previews; an action preview shows all three.
    /// </summary>
    public GameObject[] Body_GO;
    public Image[] MainBody_img;
    public Image[] Body_img;
    public Image[] Tool_img;
    [Space]
    public Button Shop_btn;

    /// <summary>
    /// Set while the room popup is open, and cleared by OnPopupDesable.
    /// </summary>
    public static bool IsMakeupRoom;

    /// <summary>
    /// Count of bought, recently unlocked buttons per tab that have not been clicked yet.
    /// SettingNewElementBtn increments them, OnSelectClicked decrements them, and each tab badge is
    /// hidden when its count reaches 0.
    /// </summary>
    public static int ActionsNewIconCount;
    public static int BackgroundNewIconCount;
    public static int StarNewIconCount;
    public static int ToolNewIconCount;

    /// <summary>
    /// Static FMOD instance for the action audio now playing. It is stopped on every bought
    /// selection and on the idle fallback, and it is released and recreated on each action click.
    /// </summary>
    public static FMOD.Studio.EventInstance ActionAudioEventInstance;
    FMOD.Studio.ParameterInstance _vocal1_param;
    FMOD.Studio.ParameterInstance _vocal2_param;
    FMOD.Studio.ParameterInstance _vocal3_param;

    private void Awake()
    {
        MakeupRoomScript = this;
        IsMakeupRoom = false;
    }

    private void Start()
    {
        ActionsNewIconCount = 0;
        BackgroundNewIconCount = 0;
        StarNewIconCount = 0;
        ToolNewIconCount = 0;
        SetAllElementBtns();
    }

    public void OnPopupEnable()
    {
        // Children are ordered bought before unbought, so child 0 is the first bought action when
        // one exists. Invoking its click selects it as if tapped, which also starts its audio.
        if(ActionsParent_trf.GetChild(0).GetComponent<Button>().interactable)
        {
            ActionsParent_trf.GetChild(0).GetComponent<Button>().onClick.Invoke();
        }
        else
        {
            // Idle fallback: animator state 0, only body slot 2 shown with the idle star sprite,
            // no background or tool, and any action audio stopped.
            Mirror_Animator.SetInteger("Animation State", 0);
            Body_GO[0].SetActive(false);
            Body_GO[1].SetActive(false);
            Body_GO[2].SetActive(true);
            MainBody_img[2].sprite = IdleStarBody_spt;
            MainBody_img[2].SetNativeSize();
            Body_img[2].sprite = IdleStarBody_spt;
            Background_img.gameObject.SetActive(false);
            Tool_img[2].gameObject.SetActive(false);
            if (ActionAudioEventInstance != null)
            {
                ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            }
        }

        IsMakeupRoom = true;
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.Makeup;
    }

    public void OnPopupDesable()
    {
        IsMakeupRoom = false;
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.none;
    }

    #region Element Btns
    public void SetAllElementBtns() //در این قسمت ما تمامی بتن های متحرک را در پنل های مربوطه ایجاد می کنیم
    {
        // The counters are zeroed because SettingNewElementBtn recounts new items while
        // rebuilding, and stale counts would keep badges lit.
        ActionsNewIconCount = 0;
        BackgroundNewIconCount = 0;
        StarNewIconCount = 0;
        ToolNewIconCount = 0;
        // Destroy is deferred to the end of the frame, so the children stay in place and
        // GetChild(i) with the cached count reaches each old button. New buttons are appended
        // after them in the same frame.
        int _childCount = ActionsParent_trf.childCount;
        for (int i = 0; i < _childCount; i++)
        {
            Destroy(ActionsParent_trf.GetChild(i).gameObject);
        }
        _childCount = BackGParent_trf.childCount;
        for (int i = 0; i < _childCount; i++)
        {
            Destroy(BackGParent_trf.GetChild(i).gameObject);
        }
        _childCount = StarsParent_trf.childCount;
        for (int i = 0; i < _childCount; i++)
        {
            Destroy(StarsParent_trf.GetChild(i).gameObject);
        }
        _childCount = ToolsParent_trf.childCount;
        for (int i = 0; i < _childCount; i++)
        {
            Destroy(ToolsParent_trf.GetChild(i).gameObject);
        }

        SetTabElementBtns(DataHandler.AnimationElements_Action, ActionsParent_trf);
        SetTabElementBtns(DataHandler.AnimationElement_BackG, BackGParent_trf);
        SetTabElementBtns(DataHandler.AnimationElements_Star, StarsParent_trf);
        SetTabElementBtns(DataHandler.AnimationElements_Tool, ToolsParent_trf);
    }

    public void SetTabElementBtns(AnimationElement[] allElements, Transform parent_trf) //در این تابع ما بتن های متحرک را تک تک ایجاد می کنیم
    {
        // Six buckets split elements by bought state and by rarity. Elements with any rarity other
        // than the three handled cases get no button.
        List<AnimationElement> commonElements_list = new List<AnimationElement>();
        List<AnimationElement> rareElements_list = new List<AnimationElement>();
        List<AnimationElement> legendaryElements_list = new List<AnimationElement>();

        List<AnimationElement> unAvailableCommonElements_list = new List<AnimationElement>();
        List<AnimationElement> unAvailableRareElements_list = new List<AnimationElement>();
        List<AnimationElement> unAvailableLegendaryElements_list = new List<AnimationElement>();

        for (int i = 0; i < allElements.Length; i++)
        {
            if (allElements[i].IsBought)
            {
                switch (allElements[i].RarityType)
                {
                    case RarityTypes.Common:
                        commonElements_list.Add(allElements[i]);
                        break;
                    case RarityTypes.Rare:
                        rareElements_list.Add(allElements[i]);
                        break;
                    case RarityTypes.Legendary:
                        legendaryElements_list.Add(allElements[i]);
                        break;
                }
            }
            else
            {
                switch (allElements[i].RarityType)
                {
                    case RarityTypes.Common:
                        unAvailableCommonElements_list.Add(allElements[i]);
                        break;
                    case RarityTypes.Rare:
                        unAvailableRareElements_list.Add(allElements[i]);
                        break;
                    case RarityTypes.Legendary:
                        unAvailableLegendaryElements_list.Add(allElements[i]);
                        break;
                }
            }
        }

        // Buttons are added bought Common, Rare, Legendary, then unbought in the same rarity
        // order. For example, bought [Rare A, Common B] and unbought [Common C] give B, A, C,
        // followed by the coming-soon tile.
        for (int i = 0; i < commonElements_list.Count; i++)
        {
            SettingNewElementBtn(commonElements_list[i], parent_trf);
        }
        for (int i = 0; i < rareElements_list.Count; i++)
        {
            SettingNewElementBtn(rareElements_list[i], parent_trf);
        }
        for (int i = 0; i < legendaryElements_list.Count; i++)
        {
            SettingNewElementBtn(legendaryElements_list[i], parent_trf);
        }
        for (int i = 0; i < unAvailableCommonElements_list.Count; i++)
        {
            SettingNewElementBtn(unAvailableCommonElements_list[i], parent_trf);
        }
        for (int i = 0; i < unAvailableRareElements_list.Count; i++)
        {
            SettingNewElementBtn(unAvailableRareElements_list[i], parent_trf);
        }
        for (int i = 0; i < unAvailableLegendaryElements_list.Count; i++)
        {
            SettingNewElementBtn(unAvailableLegendaryElements_list[i], parent_trf);
        }

        // The coming-soon tile is always the last child of each tab.
        Transform _comingSoonElementButton = Instantiate(ComingSoon_prefab).transform;
        _comingSoonElementButton.SetParent(parent_trf);
        // SetParent keeps the world transform by default, so scale and z are reset here to sit
        // flat in the layout.
        _comingSoonElementButton.localScale = new Vector3(1, 1, 1);
        _comingSoonElementButton.localPosition = new Vector3(_comingSoonElementButton.localPosition.x, _comingSoonElementButton.localPosition.y, 0);
    }

    public void SettingNewElementBtn(AnimationElement element, Transform parent) //در این تابع ما بتن آبجکت های متحرک را تنظیم می کنیم
    {
        // The prefab layout the code relies on is: child 0 is the selectable frame image and its
        // great-grandchild the element icon; child 2 is tinted by rarity; child 3 is the new
        // badge.
        Transform _elementButton = Instantiate(ElementBtn_prefab).transform;
        _elementButton.SetParent(parent);
        _elementButton.localScale = new Vector3(1, 1, 1);
        _elementButton.localPosition = new Vector3(_elementButton.localPosition.x, _elementButton.localPosition.y, 0);

        _elementButton.GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().sprite = element.ElementSprite;

        switch (element.RarityType)
        {
            case RarityTypes.Common:
                _elementButton.GetChild(2).GetComponent<Image>().color = CommonItem_clr;
                break;
            case RarityTypes.Rare:
                _elementButton.GetChild(2).GetComponent<Image>().color = RareItem_clr;
                break;
            case RarityTypes.Legendary:
                _elementButton.GetChild(2).GetComponent<Image>().color = LegendaryItem_clr;
                break;
        }

        _elementButton.GetComponent<Button>().interactable = true;
        // Every button stays interactable. The listener captures this element, this button's frame
        // image and its badge, and OnSelectClicked decides between preview and the shop dialogue.
        _elementButton.GetComponent<Button>().onClick.AddListener(() => OnSelectClicked(element, _elementButton.GetChild(0).GetComponent<Image>(), _elementButton.GetChild(3).gameObject));

        if (element.IsBought)
        {
            _elementButton.GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().color = Color.white;
            _elementButton.GetChild(0).GetComponent<Image>().color = DeselectedBtn_clr;
            // Each recently unlocked bought element shows its own badge, lights the studio, room
            // and tab badges, and adds one to its tab counter.
            if (element.IsRecentlyUnlocked)
            {
                _elementButton.GetChild(3).gameObject.SetActive(true);
                DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);
                if (element is ActionElement)
                {
                    DataHandler.DataHandlerScript.NewIcon_MakeupRome_Actions.SetActive(true);
                    ActionsNewIconCount++;
                }
                else if (element is BackGroundElement)
                {
                    DataHandler.DataHandlerScript.NewIcon_MakeupRome_Backgrounds.SetActive(true);
                    BackgroundNewIconCount++;
                }
                else if (element is StarElement)
                {
                    DataHandler.DataHandlerScript.NewIcon_MakeupRome_Starts.SetActive(true);
                    StarNewIconCount++;
                }
                else if (element is ToolElement)
                {
                    DataHandler.DataHandlerScript.NewIcon_MakeupRome_Tools.SetActive(true);
                    ToolNewIconCount++;
                }
            }
        }
        else
        {
            // Unbought elements are grayed, but clicking them still opens the shop dialogue.
            _elementButton.GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().color = DeactiveGrayColor;
            _elementButton.GetChild(0).GetComponent<Image>().color = DeactiveBtn_clr;
        }
    }

    public void OnSelectClicked(AnimationElement element, Image elementButton_img, GameObject newIcon) //در این تابع می فهمیم هر بتن اتنخاب شده و یا خریده نشده
    {
        // Bought path: play the select sound, hide this button's badge and move the highlight from
        // the previous button to this one.
        if (element.IsBought)
        {
            FMODUnity.RuntimeManager.PlayOneShot(MakeupRoomItemSelect_EventRef);
            newIcon.SetActive(false);
            if (SelectedBtn_img != null)
            {
                SelectedBtn_img.color = DeselectedBtn_clr;
            }
            SelectedBtn_img = elementButton_img;
            elementButton_img.color = SelectedBtn_clr;
            // Any running action audio is stopped first, whichever tab is clicked.
            if (ActionAudioEventInstance != null)
            {
                ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            }


            // Action preview: all three bodies and tools are shown with idle sprites, the
            // background is hidden, and the animator state comes from ActionInteger. SetNativeSize
            // resizes each main body to its sprite.
            if (element is ActionElement)
            {
                ActionElement actionElement = (ActionElement)element;
                Mirror_Animator.SetInteger("Animation State", actionElement.ActionInteger);
                Body_GO[0].SetActive(true);
                Body_GO[1].SetActive(true);
                Body_GO[2].SetActive(true);
                Tool_img[0].gameObject.SetActive(true);
                Tool_img[1].gameObject.SetActive(true);
                Tool_img[2].gameObject.SetActive(true);
                Tool_img[0].sprite = IdleTool_spt;
                Tool_img[1].sprite = IdleTool_spt;
                Tool_img[2].sprite = IdleTool_spt;
                MainBody_img[0].sprite = IdleStarBody_spt;
                MainBody_img[0].SetNativeSize();
                Body_img[0].sprite = IdleStarBody_spt;
                MainBody_img[1].sprite = IdleStarBody_spt;
                MainBody_img[1].SetNativeSize();
                Body_img[1].sprite = IdleStarBody_spt;
                MainBody_img[2].sprite = IdleStarBody_spt;
                MainBody_img[2].SetNativeSize();
                Body_img[2].sprite = IdleStarBody_spt;
                Background_img.gameObject.SetActive(false);

                // The counter drops only while the flag is set, and the flag is cleared at the end
                // of this method, so repeat clicks don't count twice. With two new actions, the
                // count goes 2, 1, 0, and the tab badge is hidden at 0.
                if (element.IsRecentlyUnlocked)
                {
                    ActionsNewIconCount -= 1;
                    if (ActionsNewIconCount == 0)
                    {
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome_Actions.SetActive(false);
                    }
                }

                // A fresh instance is created on every action click; the old one was stopped
                // above and is released here.
                if (ActionAudioEventInstance != null)
                {
                    ActionAudioEventInstance.release();
                }
                // The previous instance was stopped and released above, so only one action
                // instance is held at a time.
                ActionAudioEventInstance = FMODUnity.RuntimeManager.CreateInstance(actionElement.ActionAudio.MainAudioClip_EventRef);
                // All three vocal parameters are fetched and set to 1 before start, so every vocal
                // layer plays.
                ActionAudioEventInstance.getParameter("VocalOn_1", out _vocal3_param);
                ActionAudioEventInstance.getParameter("VocalOn_2", out _vocal2_param);
                ActionAudioEventInstance.getParameter("VocalOn_3", out _vocal1_param);
                _vocal1_param.setValue(1);
                _vocal2_param.setValue(1);
                _vocal3_param.setValue(1);
                ActionAudioEventInstance.start();
            }
            else if (element is BackGroundElement)
            {
                // Background preview: animator idle, all bodies hidden, and only the background
                // image shown with the element sprite.
                Mirror_Animator.SetInteger("Animation State", 0);
                Body_GO[0].SetActive(false);
                Body_GO[1].SetActive(false);
                Body_GO[2].SetActive(false);
                Background_img.gameObject.SetActive(true);
                Background_img.sprite = element.ElementSprite;

                if (element.IsRecentlyUnlocked)
                {
                    BackgroundNewIconCount -= 1;
                    if (BackgroundNewIconCount == 0)
                    {
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome_Backgrounds.SetActive(false);
                    }
                }
                if (ActionAudioEventInstance != null)
                {
                    ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                }
            }
            else if (element is StarElement)
            {
                // Star preview: only body slot 2 is shown, using the element sprite, with no
                // background and no tool.
                Mirror_Animator.SetInteger("Animation State", 0);
                Body_GO[0].SetActive(false);
                Body_GO[1].SetActive(false);
                Body_GO[2].SetActive(true);
                MainBody_img[2].sprite = element.ElementSprite;
                MainBody_img[2].SetNativeSize();
                Body_img[2].sprite = element.ElementSprite;
                Background_img.gameObject.SetActive(false);
                Tool_img[2].gameObject.SetActive(false);

                if (element.IsRecentlyUnlocked)
                {
                    StarNewIconCount -= 1;
                    if (StarNewIconCount == 0)
                    {
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome_Starts.SetActive(false);
                    }
                }
                if (ActionAudioEventInstance != null)
                {
                    ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                }
            }
            else if (element is ToolElement)
            {
                // Tool preview: body slot 2 with the idle star sprite, and its tool image set to
                // the element sprite.
                Mirror_Animator.SetInteger("Animation State", 0);
                Body_GO[0].SetActive(false);
                Body_GO[1].SetActive(false);
                Body_GO[2].SetActive(true);
                MainBody_img[2].sprite = IdleStarBody_spt;
                MainBody_img[2].SetNativeSize();
                Body_img[2].sprite = IdleStarBody_spt;
                Background_img.gameObject.SetActive(false);
                Tool_img[2].gameObject.SetActive(true);
                Tool_img[2].sprite = element.ElementSprite;

                if (element.IsRecentlyUnlocked)
                {
                    ToolNewIconCount -= 1;
                    if (ToolNewIconCount == 0)
                    {
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome_Tools.SetActive(false);
                    }
                }
                if (ActionAudioEventInstance != null)
                {
                    ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                }
            }

            // The studio and room badges are hidden only when all four tab counters are zero.
            if (ActionsNewIconCount == 0 && BackgroundNewIconCount == 0 && ToolNewIconCount == 0 && StarNewIconCount == 0)
            {
                DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(false);
                DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(false);
            }

            element.IsRecentlyUnlocked = false;
        }
        else
        {
            // Unbought path: the dialogue's function button is wired to run the shop button's
            // click, and the dialogue is told which message to show.
            DialoguePopup.OnFunctionBtn = Shop_btn.onClick.Invoke;
            DialoguePopup.action = DialoguePopup.Actions.DontHaveAnimationElement;
            dialoguePopup.SetActive(true);
        }
    }
    #endregion
}

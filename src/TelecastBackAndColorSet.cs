/*
 * Styles one telecast card in a UI list and keeps its place in the archive order. It looks up
 * per-category colors, a category icon and a length-based background sprite from inspector fields.
 * It fills in the name, episode count and star rating, and switches buttons and the info popup on
 * or off. FinishedEpisodeColorControl moves the card's telecast inside DataHandler.archives and
 * moves the card to the matching sibling position, so list order and on-screen order change
 * together. It then greys the card or restores its styling through SetColorAndSprite.
 * BoostByWatchingAdUI looks up a card by index in the yesterday or today object lists and shows
 * that card's ad-boost badge.
 */
using UnityEngine;
using UnityEngine.UI;
public class TelecastBackAndColorSet : MonoBehaviour
{
    /// <summary>
    /// Each instance writes itself here in Awake, so with many cards on screen this points at
    /// whichever one woke last.
    /// </summary>
    public static TelecastBackAndColorSet TelecastBackAndColorSetScript;
    public GameObject BoostByWatchingAd;
    public Text BoostByWatchingAdText;
    public GameObject InfoPopup;
    public GameObject ArchiveButton;
    public GameObject TrashButton;
    /// <summary>
    /// SetCommercialPreCategoryColor reads this by fixed positions: 0 Cooking, 1 Sport, 2 Cartoon,
    /// 3 NEWS, 4 Music, 5 GameShow. It therefore needs at least six entries.
    /// </summary>
    public Sprite[] CommercialRequiredPreCategorySprite;
    [Header("Back Image Color")]
    public Color CartoonColor;
    public Color ComedyColor;
    public Color EducationalColor;
    public Color DocumentaryColor;
    public Color FamilyShowsColor;
    public Color SportsColor;
    public Color CookingColor;
    public Color MusicColor;
    public Color NEWSColor;
    public Color SeriesColor;
    public Color GameShowColor;
    public Color HistoricalColor;
    public Color RomanticColor;
    public Color HorrorColor;
    public Color ActionColor;
    public Color ScifiColor;
    public Color CommercialColor;
    [Header("Category Image Color")]
    public Color CartoonImageColor;
    public Color ComedyImageColor;
    public Color EducationalImageColor;
    public Color DocumentaryImageColor;
    public Color FamilyShowsImageColor;
    public Color SportsImageColor;
    public Color CookingImageColor;
    public Color MusicImageColor;
    public Color NEWSImageColor;
    public Color SeriesImageColor;
    public Color GameShowImageColor;
    public Color HistoricalImageColor;
    public Color RomanticImageColor;
    public Color HorrorImageColor;
    public Color ActionImageColor;
    public Color ScifiImageColor;
    public Color CommercialImageColor;
    /// <summary>
    /// SetColorAndSprite reads these arrays at index 0, 1 or 2, chosen by telecast length. It only
    /// reads the Cooking, GameShow, Cartoon, Music, NEWS and Sports arrays, and each of those needs
    /// at least three sprites.
    /// </summary>
    public Sprite[] CartoonImage;
    public Sprite[] ComedyImage;
    public Sprite[] EducationalImage;
    public Sprite[] DocumentaryImage;
    public Sprite[] FamilyShowsImager;
    public Sprite[] SportsImage;
    public Sprite[] CookingImage;
    public Sprite[] MusicImage;
    public Sprite[] NEWSImage;
    public Sprite[] SeriesImage;
    public Sprite[] GameShowImage;
    public Sprite[] HistoricalImage;
    public Sprite[] RomanticImage;
    public Sprite[] HorrorImage;
    public Sprite[] ActionImage;
    public Sprite[] ScifiImage;

    public Sprite CartoonCategoryImage;
    public Sprite ComedyCategoryImage;
    public Sprite EducationalCategoryImage;
    public Sprite DocumentaryCategoryImage;
    public Sprite FamilyShowsCategoryImage;
    public Sprite SportsCategoryImage;
    public Sprite CookingCategoryImage;
    public Sprite MusicCategoryImage;
    public Sprite NEWSCategoryImage;
    public Sprite SeriesCategoryImage;
    public Sprite GameShowCategoryImage;
    public Sprite HistoricalCategoryImage;
    public Sprite RomanticCategoryImage;
    public Sprite HorrorCategoryImage;
    public Sprite ActionCategoryImage;
    public Sprite ScifiCategoryImage;
    public Sprite CommercialCategoryImage;

    public Image CategoryImage;
    public GameObject CategoryImageGameObject;
    public Image BackGroundImage;
    public Image BackColorImage;
    public PersianText TelecastName;
    public Text EpisodesText;
    public GameObject EpisodesTextGameObject;
    /// <summary>
    /// SetTextsAndstars writes Stars[i] for every i below the telecast's rating, so the array must
    /// be at least as long as the highest rating rounded up.
    /// </summary>
    public Image[] Stars;
    public void Awake()
    {
        TelecastBackAndColorSetScript = this;
    }
    /// <summary>
    /// Changes the back image's sprite, not its color, for a commercial's required category.
    /// Categories not listed keep whatever sprite the image already had.
    /// </summary>
    public void SetCommercialPreCategoryColor(Category.CategoryName CommercialRequiredPreCategory)
    {
        switch(CommercialRequiredPreCategory)
        {
            case Category.CategoryName.Cooking:
                BackColorImage.sprite = CommercialRequiredPreCategorySprite[0];
                break;
            case Category.CategoryName.GameShow:
                BackColorImage.sprite = CommercialRequiredPreCategorySprite[5];
                break;
            case Category.CategoryName.Cartoon:
                BackColorImage.sprite = CommercialRequiredPreCategorySprite[2];
                break;
            case Category.CategoryName.Music:
                BackColorImage.sprite = CommercialRequiredPreCategorySprite[4];
                break;
            case Category.CategoryName.NEWS:
                BackColorImage.sprite = CommercialRequiredPreCategorySprite[3];
                break;
            case Category.CategoryName.Sport:
                BackColorImage.sprite = CommercialRequiredPreCategorySprite[1];
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// A length of 1 picks index 0 and a length of 2 picks index 1. Any other value, including 0 or
    /// a negative number, picks index 2. For example, Music with length 3 uses MusicImage[2].
    /// Commercials only get a back color, leaving the background and icon as they were, and
    /// categories not listed change nothing.
    /// </summary>
    public void SetColorAndSprite(Category.CategoryName TelecastCategory, int LengthOfTelecast)
    {
        switch (TelecastCategory)
        {
            case Category.CategoryName.Cooking:
                BackColorImage.color = CookingColor;
                BackGroundImage.color = CookingImageColor;
                CategoryImage.sprite = CookingCategoryImage;
                if (LengthOfTelecast == 1) BackGroundImage.sprite = CookingImage[0];
                else if (LengthOfTelecast == 2) BackGroundImage.sprite = CookingImage[1];
                else BackGroundImage.sprite = CookingImage[2];
                break;
            case Category.CategoryName.GameShow:
                BackColorImage.color = GameShowColor;
                BackGroundImage.color = GameShowImageColor;
                CategoryImage.sprite = GameShowCategoryImage;
                if (LengthOfTelecast == 1) BackGroundImage.sprite = GameShowImage[0];
                else if (LengthOfTelecast == 2) BackGroundImage.sprite = GameShowImage[1];
                else BackGroundImage.sprite = GameShowImage[2];
                break;
            case Category.CategoryName.Cartoon:
                BackColorImage.color = CartoonColor;
                BackGroundImage.color = CartoonImageColor;
                CategoryImage.sprite = CartoonCategoryImage;
                if (LengthOfTelecast == 1) BackGroundImage.sprite = CartoonImage[0];
                else if (LengthOfTelecast == 2) BackGroundImage.sprite = CartoonImage[1];
                else BackGroundImage.sprite = CartoonImage[2];
                break;
            case Category.CategoryName.Music:
                BackColorImage.color = MusicColor;
                BackGroundImage.color = MusicImageColor;
                CategoryImage.sprite = MusicCategoryImage;
                if (LengthOfTelecast == 1) BackGroundImage.sprite = MusicImage[0];
                else if (LengthOfTelecast == 2) BackGroundImage.sprite = MusicImage[1];
                else BackGroundImage.sprite = MusicImage[2];
                break;
            case Category.CategoryName.NEWS:
                BackColorImage.color = NEWSColor;
                BackGroundImage.color = NEWSImageColor;
                CategoryImage.sprite = NEWSCategoryImage;
                if (LengthOfTelecast == 1) BackGroundImage.sprite = NEWSImage[0];
                else if (LengthOfTelecast == 2) BackGroundImage.sprite = NEWSImage[1];
                else BackGroundImage.sprite = NEWSImage[2];
                break;
            case Category.CategoryName.Sport:
                BackColorImage.color = SportsColor;
                BackGroundImage.color = SportsImageColor;
                CategoryImage.sprite = SportsCategoryImage;
                if (LengthOfTelecast == 1) BackGroundImage.sprite = SportsImage[0];
                else if (LengthOfTelecast == 2) BackGroundImage.sprite = SportsImage[1];
                else BackGroundImage.sprite = SportsImage[2];
                break;
            case Category.CategoryName.Commercials:
                BackColorImage.color = CommercialColor;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// The episode text shows remaining episodes over the total. For example, TotalEpisodes 10 and
    /// DroppedEpisodes 3 gives "7/10".
    /// </summary>
    public void SetTextsAndstars(Telecast ChosenTelecast, bool ShouldIShowEpisodes)
    {
        InfoPopup.SetActive(false);
        LocalizationManager.Instance.SetManualText(TelecastName, ChosenTelecast.TelecastName);
        // Turning the component off and on runs its disable and enable handlers again after the
        // text change.
        TelecastName.enabled = false;
        TelecastName.enabled = true;
        
        EpisodesText.text = (ChosenTelecast.TotalEpisodes - ChosenTelecast.DroppedEpisodes).ToString() + "/" + ChosenTelecast.TotalEpisodes.ToString();
        // With episodes hidden, the count and trash button are turned off and the archive button
        // is turned on. Commercials also get their category icon object turned on. Nothing here
        // switches these back when the flag is true.
        if(ShouldIShowEpisodes == false)
        {
            EpisodesTextGameObject.SetActive(false);
            TrashButton.SetActive(false);
            ArchiveButton.SetActive(true);
            if(ChosenTelecast.category.CatName == Category.CategoryName.Commercials)
            {
                CategoryImageGameObject.SetActive(true);
            }
        }
        // With a rating of 2.5, the loop runs for i = 0, 1 and 2. Floor gives 2, so stars 0 and 1
        // are filled and star 2 is half filled. Stars past the rating are not reset here.
        for (int i = 0; i < ChosenTelecast.Stars; i++)
        {
            if (Mathf.Floor(ChosenTelecast.Stars) > i)
            {
                Stars[i].fillAmount = 1f;
            }
            else
            {
                Stars[i].fillAmount = 0.5f;
            }
        }
    }
    /// <summary>
    /// Refreshes the count text with the same remaining/total format, without touching the name,
    /// stars or buttons.
    /// </summary>
    public void SetEpisodesTextOnly(Telecast ChosenTelecast)
    {
        InfoPopup.SetActive(false);
        EpisodesText.text = (ChosenTelecast.TotalEpisodes - ChosenTelecast.DroppedEpisodes).ToString() + "/" + ChosenTelecast.TotalEpisodes.ToString();
    }
    public void DisableInfo()
    {
        InfoPopup.SetActive(false);
    }
    /// <summary>
    /// When DisableTelecast is true, the telecast moves to the end of DataHandler.archives, the
    /// card becomes the last sibling, and the card turns grey. When it is false, the telecast moves
    /// to the front, the card goes to sibling 0, and its category styling is applied again. The
    /// archive list is only reordered once Archive.ArchiveScript.TelecastsCreated is set. For
    /// example, disabling A in [A, B, C] gives [B, C, A] and sibling index 2.
    /// </summary>
    public void FinishedEpisodeColorControl(bool DisableTelecast, Telecast Mytelecast)
    {
        if (DisableTelecast)
        {
            if (Archive.ArchiveScript.TelecastsCreated)
            {
                // Matching is by UniqueIndex, and the telecast is expected to be in archives.
                // FindIndex returns -1 when no match is found.
                int MyFoundIndex = DataHandler.archives.FindIndex(Telecast => Telecast.UniqueIndex == Mytelecast.UniqueIndex);
                Telecast MemoryTelecast = DataHandler.archives[MyFoundIndex];
                DataHandler.archives.RemoveAt(MyFoundIndex);
                // Inserting at Count appends the item. Using Count - 1 as the sibling index relies
                // on the card siblings following the same order as archives.
                DataHandler.archives.Insert(DataHandler.archives.Count, MemoryTelecast);
                transform.SetSiblingIndex(DataHandler.archives.Count - 1);
            }
            // Only the color changes; the sprites set earlier stay as they are.
            BackColorImage.color = Color.grey;
        }
        else
        {
            if (Archive.ArchiveScript.TelecastsCreated)
            {
                int MyFoundIndex = DataHandler.archives.FindIndex(Telecast => Telecast.UniqueIndex == Mytelecast.UniqueIndex);
                Telecast MemoryTelecast = DataHandler.archives[MyFoundIndex];
                DataHandler.archives.RemoveAt(MyFoundIndex);
                DataHandler.archives.Insert(0, MemoryTelecast);
                transform.SetSiblingIndex(0);
            }
            // Re-applies the category colors and sprites. For Commercials this restores only the
            // back color.
            SetColorAndSprite(Mytelecast.category.CatName, Mytelecast.Length);
        }
    }
    /// <summary>
    /// Acts on the card found by IndexOfTelecast, not necessarily this one. A YesterdayOrTomorrow
    /// of -1 selects yesterday_GameObjects, and any other value selects today_GameObjects.
    /// </summary>
    public void BoostByWatchingAdUI(int IndexOfTelecast, int YesterdayOrTomorrow)
    {
        TelecastBackAndColorSet MyTelecastBackAndColor;
        if (YesterdayOrTomorrow == -1)
        {
            MyTelecastBackAndColor = DataHandler.yesterday_GameObjects[IndexOfTelecast].GetComponent<TelecastBackAndColorSet>();
        }
        else
        {
            MyTelecastBackAndColor = DataHandler.today_GameObjects[IndexOfTelecast].GetComponent<TelecastBackAndColorSet>();
        }
        MyTelecastBackAndColor.BoostByWatchingAd.SetActive(true);
        // A char plus a string makes a string, so a factor of 2 shows "X2".
        MyTelecastBackAndColor.BoostByWatchingAdText.text = 'X' + DataHandler.AdsForClaimCoinFactor.ToString();
    }
}

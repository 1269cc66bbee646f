/*
 * Runs a step-by-step set of pages for setting up a new video, showing one page of Pages at a time
 * and tracking it in CorrentPage. Next and back hide the old page, show the new one, set the title
 * from the localization key "New_Tele_Page_Text_" plus the one-based page number, update the page
 * dots, and decide which of Next, Back and Done are visible and clickable. StartingNewVideo resets
 * everything to the first page and restores the saved scroll positions; it relies on the button
 * and rect references cached in Awake. On zero-based pages 2 and 3, Next starts disabled unless
 * Studio.LengthSelected or Studio.EpisodesSelected is set.
 */
using UnityEngine;
using UnityEngine.UI;
public class CreateTelePagesBtns : MonoBehaviour
{

    [FMODUnity.EventRef]
    public string NewTeleBackBtn;
    [FMODUnity.EventRef]
    public string NewTeleNextBtn;

    public GameObject[] Pages;
    public GameObject NextPageBtn;
    public GameObject BackPageBtn;
    private Button NextButton;
    private Button FinishButton;
    public GameObject DoneBtn;

    public GameObject P1Content;
    public GameObject P4Content;

    public Image[] PageDots;
    public PersianText PageTitles;
    public Sprite Disable;
    public Sprite[] EachPageDot;
    /// <summary>
    /// Zero-based page index; the title key adds 1, so page 0 reads "New_Tele_Page_Text_1".
    /// </summary>
    private int CorrentPage;
    private RectTransform P1ContentRect;
    private Vector2 StartingP1;
    private RectTransform P4ContentRect; 
    private Vector2 startingP4;

    void Awake()
    {
        NextButton = NextPageBtn.GetComponent<Button>();
        FinishButton = DoneBtn.GetComponent<Button>();
        P1ContentRect = P1Content.GetComponent<RectTransform>();
        P4ContentRect = P4Content.GetComponent<RectTransform>();
        // Starting scroll positions are recorded once, here, and put back on every
        // StartingNewVideo.
        StartingP1 = P1Content.GetComponent<RectTransform>().anchoredPosition;
        startingP4 = P4Content.GetComponent<RectTransform>().anchoredPosition;
    }

    public void StartingNewVideo()
    {
        for(int i = 0; i < Pages.Length; i++)
        {
            Pages[i].SetActive(false);
        }
        Pages[0].SetActive(true);
        NextButton.gameObject.SetActive(true);
        BackPageBtn.SetActive(false);
        DoneBtn.SetActive(false);
        CorrentPage = 0;
        P1ContentRect.anchoredPosition = StartingP1;
        P4ContentRect.anchoredPosition = startingP4;
        LocalizationManager.Instance.SetManualText(PageTitles, LocalizationManager.Instance.GetCodeText("New_Tele_Page_Text_" + (CorrentPage+1).ToString()));

        // Every dot is set to the Disable sprite, and the first dot gets its own sprite.
        for(int i = 0; i < PageDots.Length; i++)
        {
            PageDots[i].GetComponent<Image>().sprite = Disable;

            PageDots[0].GetComponent<Image>().sprite = EachPageDot[0];
        }
    }

    /// <summary>
    /// There is no bounds check, so this must not run on the last page; reaching the last page
    /// hides the Next button.
    /// </summary>
    public void nextPagePressed()
    {
        FMODUnity.RuntimeManager.PlayOneShot(NewTeleNextBtn, Vector3.zero);
        Pages[CorrentPage].SetActive(false);
        CorrentPage++;
        Pages[CorrentPage].SetActive(true);
        // Dots from 0 up to and including the current page get their own sprites: moving to page 2
        // sets dots 0, 1 and 2.
        for (int i = 0; i < CorrentPage + 1; i++)
        {
            PageDots[i].GetComponent<Image>().sprite = EachPageDot[i];
        }
        LocalizationManager.Instance.SetManualText(PageTitles, LocalizationManager.Instance.GetCodeText("New_Tele_Page_Text_" + (CorrentPage+1).ToString()));
        // On the last page Done replaces Next.
        if (CorrentPage == Pages.Length -1)
        {
            DoneBtn.SetActive(true);
            FinishButton.interactable = true;
            NextButton.interactable = false;
            NextPageBtn.SetActive(false);
        }
        if(CorrentPage == 0)
        {
            BackPageBtn.SetActive(false);
        }
        if(CorrentPage > 0)
        {
            BackPageBtn.SetActive(true);
        }
        // Each flag is read only when its page is entered; if it is false, Next stays disabled.
        if(CorrentPage == 2)
        {
            NextButton.interactable = false;
            if(Studio.LengthSelected)
            {
                NextButton.interactable = true;
            }
        }
        if(CorrentPage == 3)
        {
            NextButton.interactable = false;
            if(Studio.EpisodesSelected)
            {
                NextButton.interactable = true;
            }
        }
    }

    /// <summary>
    /// Steps back one page; on page 0 this would index below the array, and page 0 hides Back.
    /// </summary>
    public void prePagePressed()
    {
        FMODUnity.RuntimeManager.PlayOneShot(NewTeleBackBtn, Vector3.zero);
        Pages[CorrentPage].SetActive(false);
        CorrentPage--;
        Pages[CorrentPage].SetActive(true);
        LocalizationManager.Instance.SetManualText(PageTitles, LocalizationManager.Instance.GetCodeText("New_Tele_Page_Text_" + (CorrentPage+1).ToString()));

        if (CorrentPage == Pages.Length-1)
        {
            DoneBtn.SetActive(true);
            NextPageBtn.SetActive(false);
            NextButton.interactable = false;
        }
        else
        {
            DoneBtn.SetActive(false);
            FinishButton.interactable = true;
            NextButton.interactable = true;
            NextPageBtn.SetActive(true);
        }
        
        // Page 0 hides Back and keeps Next clickable.
        if(CorrentPage == 0)
        {
            BackPageBtn.SetActive(false);
            NextButton.interactable = true;
        }

        for (int i = 0; i < CorrentPage + 1; i++)
        {
            PageDots[i].GetComponent<Image>().sprite = EachPageDot[i];
        }
        // The dot just after the current page goes back to Disable: stepping from page 3 to 2
        // resets dot 3. PageDots must therefore have at least CorrentPage + 2 entries.
        PageDots[CorrentPage + 1].GetComponent<Image>().sprite = Disable;
    }
}

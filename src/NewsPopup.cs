/*
 * Pages through news items loaded in Start from DataAccessManager under language-specific keys:
 * English for language id 1, Persian for id 2. Five parallel arrays hold each item's title, text,
 * whether it has a button, the string the button opens and the button's title. CurrentPage is
 * one-based for display while the arrays are zero-based, so NextPage reads index CurrentPage
 * before incrementing and PreviousPage reads CurrentPage-1 after decrementing. The image is shown
 * only on page 1; on later pages the description moves to the image's position and moves back when
 * page 1 is shown again.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsPopup : MonoBehaviour
{

    public PersianText TitleText;
    public PersianText DescriptionText;
    public Button NextButton;
    public Button PreviousButton;
    public Button NewsButton;
    public PersianText NewsButtonTitle;
    public Text PageNumber;
    public GameObject NewsImage;
    /// <summary>
    /// Index i in each of these arrays describes news item i, so all of them need at least as many
    /// entries as NewsTitle.
    /// </summary>
    private string[] NewsTitle;
    private string[] NewsDescription;
    private bool[] NewsInteractablity;
    private string[] WhatInteractablityDoes;
    private string[] NewsInteractablityTitle;
    private string NewsButtonFunctionality;
    /// <summary>
    /// One-based, from 1 to NewsTitle.Length.
    /// </summary>
    private int CurrentPage;
    /// <summary>
    /// Recorded on the first NextPage from page 1, before the description moves to the image's
    /// place.
    /// </summary>
    private Vector3 DescriptionTextFirstPosition;
    // Start is called before the first frame update
    void Start()
    {
        // Only language ids 1 and 2 load any news arrays.
        if (LocalizationManager.Instance.currentLanguageID == 1)
        {
            NewsTitle = DataAccessManager.Deserialize<string[]>("EnglishNewsTitle");

            NewsDescription = DataAccessManager.Deserialize<string[]>("EnglishNewsText");

            NewsInteractablity = DataAccessManager.Deserialize<bool[]>("EnglishNewsInteractablity");
            
            WhatInteractablityDoes = DataAccessManager.Deserialize<string[]>("EnglishWhatInteractablityDoes");

            NewsInteractablityTitle = DataAccessManager.Deserialize<string[]>("EnglishNewsInteractablityTitle");
        }
        else if(LocalizationManager.Instance.currentLanguageID == 2)
        {
            NewsTitle = DataAccessManager.Deserialize<string[]>("PersianNewsTitle");

            NewsDescription = DataAccessManager.Deserialize<string[]>("PersianNewsText");

            NewsInteractablity = DataAccessManager.Deserialize<bool[]>("PersianNewsInteractablity");
            
            WhatInteractablityDoes = DataAccessManager.Deserialize<string[]>("PersianWhatInteractablityDoes");

            NewsInteractablityTitle = DataAccessManager.Deserialize<string[]>("PersianNewsInteractablityTitle");

        }


        CurrentPage = 1;
        // Char and string concatenation gives text such as "1/5".
        PageNumber.text = CurrentPage.ToString() + '/' + NewsTitle.Length.ToString();
        LocalizationManager.Instance.SetManualText(TitleText, NewsTitle[0]);
        LocalizationManager.Instance.SetManualText(DescriptionText, NewsDescription[0]);
        NextButton.interactable = true;
        PreviousButton.interactable = false;
        // With a single item there is no next page, so Next is disabled from the start.
        if (NewsTitle.Length == 1)
        {
            NextButton.interactable = false;
        }
        if(NewsInteractablity[0]) //FIrst Page News Has it so Show
        {
            NewsButton.gameObject.SetActive(true);
            NewsButtonFunctionality = WhatInteractablityDoes[0];
        }
        else
        {
            NewsButton.gameObject.SetActive(false);
        }
    }

    public void NextPage()
    {
        // Past the last item this does nothing.
        if (CurrentPage < NewsTitle.Length)
        {
            if(CurrentPage == 1)
            {
                DescriptionTextFirstPosition = DescriptionText.gameObject.transform.position;
            }
            // From page 1 of 5 this shows index 1, the second item, then CurrentPage becomes 2 and
            // the label reads "2/5".
            LocalizationManager.Instance.SetManualText(TitleText, NewsTitle[CurrentPage]);
            LocalizationManager.Instance.SetManualText(DescriptionText, NewsDescription[CurrentPage]);
            NextButton.interactable = true;
            PreviousButton.interactable = true;

            if(NewsInteractablity[CurrentPage])
            {
                NewsButton.gameObject.SetActive(true);
                NewsButtonFunctionality = WhatInteractablityDoes[CurrentPage];
                LocalizationManager.Instance.SetManualText(NewsButtonTitle, NewsInteractablityTitle[CurrentPage]);
            }
            else
            {
                NewsButton.gameObject.SetActive(false);
            }

            CurrentPage++;
            PageNumber.text = CurrentPage.ToString() + '/' + NewsTitle.Length.ToString();
            NewsImage.SetActive(false);
            DescriptionText.gameObject.transform.position = NewsImage.transform.position;

            // Reaching the last item disables Next.
            if(CurrentPage == NewsTitle.Length)
            {
                NextButton.interactable = false;
            }
        }
    }

    public void PreviousPage()
    {
        if(CurrentPage > 1)
        {
            CurrentPage --;
            // From page 3 this moves to 2 and shows index 1.
            LocalizationManager.Instance.SetManualText(TitleText, NewsTitle[CurrentPage-1]);
            LocalizationManager.Instance.SetManualText(DescriptionText, NewsDescription[CurrentPage-1]);
            NextButton.interactable = true;
            PreviousButton.interactable = true;
           if(NewsInteractablity[CurrentPage - 1])
            {
                NewsButton.gameObject.SetActive(true);
                NewsButtonFunctionality = WhatInteractablityDoes[CurrentPage - 1];
                LocalizationManager.Instance.SetManualText(NewsButtonTitle, NewsInteractablityTitle[CurrentPage - 1]);
            }
            else
            {
                NewsButton.gameObject.SetActive(false);
            }
            PageNumber.text = CurrentPage.ToString() + '/' + NewsTitle.Length.ToString();
            // Back on page 1, Previous is disabled, the image returns and the description goes
            // back to its recorded position.
            if (CurrentPage == 1)
            {
                PreviousButton.interactable = false;
                NewsImage.SetActive(true);
                DescriptionText.gameObject.transform.position = DescriptionTextFirstPosition;
            }
        }
    }

    public void NewsPopupButton()
    {
        // Opens whatever string was stored for the item shown last with its button visible.
        Application.OpenURL(NewsButtonFunctionality);
    }
}

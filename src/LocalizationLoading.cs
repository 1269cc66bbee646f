/*
 * Loads loading-screen strings from XML language files and shows them in the chosen language.
 * Awake parses each file into a Languages entry of key and value pairs and, for language 1 or 2,
 * sets the Persian text switch and the loading image. Start then calls SetLoadingtips, which
 * fetches a random tip and the labels through GetCodeText and writes them with that language's
 * font. Any other currentLanguageID leaves texts, fonts and image unchanged.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System;
using UnityEngine.UI;
using UnityEngine;

public class ChangeLoadingTexts: MonoBehaviour {
    [SerializeField]
    public List<TextAsset> languageFiles = new List<TextAsset>();
    public List<Languages> languages = new List<Languages>();

    public int currentLanguageID;
    public PersianText txt;
    public PersianText YesTxt;
    public PersianText NoTxt;
    public PersianText SaveDataTxt;
    public PersianText ForceUpdateTxt;
    public Font PersianFont;
    public Font EnglishFont;
    public Image LoadingImage;
    public Sprite LoadingEnglish_spt;
    public Sprite LoadingPersian_spt;




    void Awake() {
        foreach (var file in languageFiles) {
            // A file that fails to parse or lacks an expected attribute is dropped by the empty
            // catch; the entry is added only after the loop, so no partial language is kept.
            try {

                var document = XDocument.Parse(file.text);
                Languages language = new Languages();
                language.languageID = int.Parse(document.Element("Language").Attribute("ID").Value);
                language.languageString = document.Element("Language").Attribute("LANG").Value;
                foreach (var entry in document.Element("Language").Elements()) {
                    TextKeyValues textValueList = new TextKeyValues();
                    if (entry.Name == "code") {

                        textValueList.key = entry.Attribute("key").Value;
                        textValueList.value = entry.Value;
                        language.textCodeLanguageValueList.Add(textValueList);
                    }
                }
                languages.Add(language);
            }
            catch {
            }
        }

        // ID 1 turns the Persian fix off and shows the English loading image; ID 2 turns it on and
        // shows the Persian one.
        switch (currentLanguageID) {
            case 1:
                PersianText._enablePersianFix = false;
                LoadingImage.sprite = LoadingEnglish_spt;
                break;

            case 2:
                PersianText._enablePersianFix = true;
                LoadingImage.sprite = LoadingPersian_spt;
                break;
        }
    }

    void Start() {
        SetLoadingtips();
    }

    public string GetCodeText(string key) {
        string value = string.Empty;
        try {
            // Finds the first language with the current ID, then its first entry with the key. If
            // either is missing, Find yields null, the property access throws, and the catch
            // leaves the empty string.
            value = languages.Find(i => i.languageID == currentLanguageID).textCodeLanguageValueList.Find(j => j.key == key).value;
        }
        catch {
        }
        return value;
    }

    public void SetLoadingtips() {
        // The integer Random.Range excludes its upper bound, so tips 1 to 25 can be drawn.
        string randomText = GetCodeText("Loading_Tip_" + UnityEngine.Random.Range(1, 26));

        // we had problem with PersianFix in Persian unity,so we SET Value rawText and after Set text;

        if (currentLanguageID == 2) {

            // For ID 2, each label gets the Persian font and its value through _rawText; the
            // English branch below uses SetText instead.
            YesTxt.font = PersianFont;
            YesTxt.gameObject.SetActive(false);
            YesTxt._rawText = GetCodeText("Loading_Yes");
            YesTxt.gameObject.SetActive(true);

            NoTxt.font = PersianFont;
            NoTxt.gameObject.SetActive(false);
            NoTxt._rawText = GetCodeText("Loading_No");
            NoTxt.gameObject.SetActive(true);

            SaveDataTxt.font = PersianFont;
            SaveDataTxt.gameObject.SetActive(false);
            SaveDataTxt._rawText = GetCodeText("Loading_Set_Data");
            SaveDataTxt.gameObject.SetActive(true);

            ForceUpdateTxt.font = PersianFont;
            ForceUpdateTxt.gameObject.SetActive(false);
            ForceUpdateTxt._rawText = GetCodeText("Loading_ForceUpadte_Data");
            ForceUpdateTxt.gameObject.SetActive(true);



            txt.font = PersianFont;
            txt.gameObject.SetActive(false);
            txt._rawText = randomText;
            txt.gameObject.SetActive(true);

        }
        else
        if (currentLanguageID == 1) {
            YesTxt.font = EnglishFont;
            YesTxt.gameObject.SetActive(false);
            YesTxt.SetText(GetCodeText("Loading_Yes"));
            YesTxt.gameObject.SetActive(true);

            NoTxt.font = EnglishFont;
            NoTxt.gameObject.SetActive(false);
            NoTxt.SetText(GetCodeText("Loading_No"));
            NoTxt.gameObject.SetActive(true);

            SaveDataTxt.font = EnglishFont;
            SaveDataTxt.gameObject.SetActive(false);
            SaveDataTxt.SetText(GetCodeText("Loading_Set_Data"));
            SaveDataTxt.gameObject.SetActive(true);

            ForceUpdateTxt.font = EnglishFont;
            ForceUpdateTxt.gameObject.SetActive(false);
            ForceUpdateTxt.SetText(GetCodeText("Loading_ForceUpadte_Data"));
            ForceUpdateTxt.gameObject.SetActive(true);



            txt.font = EnglishFont;
            txt.gameObject.SetActive(false);
            txt.SetText(randomText);
            txt.gameObject.SetActive(true);
        }
    }
}

#region This is Language Classes
/// <summary>
/// Serializable, so the parsed languages show in the inspector; it holds only code entries, unlike
/// Language in the manager.
/// </summary>
[System.Serializable]
public class Languages {
    public string languageString;
    public int languageID;
    public List<TextKeyValues> textCodeLanguageValueList = new List<TextKeyValues>();

}

[System.Serializable]
public class TextKeyValues {
    public string key;
    public string value;

}
#endregion

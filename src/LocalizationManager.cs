/*
 * Holds the game's translated strings and applies them to the scene at startup. Awake keeps the
 * object across scene loads, collects every Text and PersianText loaded in memory, and parses the
 * XML language files into Language entries split by element kind. It then sets the Persian switch,
 * the scene texts, the fonts and the board sprites for currentLanguageID. GetText, GetCodeText and
 * GetExcelText look a key up in the matching list of the current language and return an empty
 * string when it is absent. SetManualText writes a given string into one PersianText the same way
 * SetTexts does.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationManager : MonoBehaviour {
    public static LocalizationManager Instance;

    [SerializeField]
    public List<TextAsset> languageFiles = new List<TextAsset>();
    public List<Language> languages = new List<Language>();
    public List<GameObject> Boards = new List<GameObject>();
    public List<Sprite> PersianBoardSprites = new List<Sprite>();
    public List<Sprite> EnglishBoardSprites = new List<Sprite>();

    public int currentLanguageID;
    public Text[] AllTexts_txt;
    public PersianText[] AllTexts_txt_new;
    public Font PersianFont;
    public Font EnglishFont;


    void Awake() {
        Instance = this;

        // DontDestroyOnLoad keeps this instance alive across scene loads. FindObjectsOfTypeAll
        // also returns inactive objects and ones in no scene, such as prefab assets, which is why
        // SetTexts filters on a valid scene.
        DontDestroyOnLoad(this);
        AllTexts_txt = Resources.FindObjectsOfTypeAll<Text>();
        AllTexts_txt_new = Resources.FindObjectsOfTypeAll<PersianText>();



        // The element name picks the list: code, excel and text entries each go to their own list,
        // and other elements are ignored. A file that throws while parsing is skipped whole.
        foreach (var file in languageFiles) {
            try {

                var document = XDocument.Parse(file.text);
                Language language = new Language();
                language.languageID = int.Parse(document.Element("Language").Attribute("ID").Value);
                language.languageString = document.Element("Language").Attribute("LANG").Value;
                foreach (var entry in document.Element("Language").Elements()) {
                    TextKeyValue textValueList = new TextKeyValue();
                    if (entry.Name == "code") {

                        textValueList.key = entry.Attribute("key").Value;
                        textValueList.value = entry.Value;
                        language.textCodeLanguageValueList.Add(textValueList);
                    }
                    else
                    if (entry.Name == "excel") {

                        textValueList.key = entry.Attribute("key").Value;
                        textValueList.value = entry.Value;
                        language.textExcelLanguageValueList.Add(textValueList);
                    }
                    else
                    if (entry.Name == "text") {

                        textValueList.key = entry.Attribute("key").Value;
                        textValueList.value = entry.Value;
                        language.textKeyValueList.Add(textValueList);
                    }
                }
                languages.Add(language);
            }
            catch {
            }
        }


        // The Persian switch is set before SetTexts, so texts are written with it already in
        // place.
        switch (currentLanguageID) {
            case 1:
                PersianText._enablePersianFix = false;
                break;

            case 2:
                PersianText._enablePersianFix = true;
                break;
        }
        SetTexts();
        SetRightFont();
        SetBoards();
    }

    // Gets the text value from XML for current language
    public string GetText(string key) {
        string value = string.Empty;
        try {
            // A missing language or key makes Find return null and the access throw; the catch
            // leaves the empty string.
            value = languages.Find(i => i.languageID == currentLanguageID).textKeyValueList.Find(j => j.key == key).value;
        }
        catch {
        }
        return value;
    }

    public string GetCodeText(string key) {
        string value = string.Empty;
        try {
            value = languages.Find(i => i.languageID == currentLanguageID).textCodeLanguageValueList.Find(j => j.key == key).value;
        }
        catch {
        }
        return value;
    }

    public string GetExcelText(string key) {
        string value = string.Empty;
        try {
            value = languages.Find(i => i.languageID == currentLanguageID).textExcelLanguageValueList.Find(j => j.key == key).value;
        }
        catch {
        }
        return value;
    }

    public string GetExcelText_English(string key) {
        string value = string.Empty;
        try {
            // Always reads language 1, whatever currentLanguageID holds.
            value = languages.Find(i => i.languageID == 1).textExcelLanguageValueList.Find(j => j.key == key).value;
        }
        catch {
        }
        return value;
    }

    public void SetManualText(PersianText persiantxt, string value_string)
    {


        // ID 1 goes through SetText and ID 2 writes _rawText; for any other ID the object is only
        // toggled off and on.
        persiantxt.gameObject.SetActive(false);

        switch (currentLanguageID)
        {
            case 1:         persiantxt.SetText(value_string);          break;
            case 2:         persiantxt._rawText = value_string;        break;
        }
        persiantxt.gameObject.SetActive(true);
    }

    public void SetRightFont() {
        switch (currentLanguageID) {
            case 1:
                // Each assignment sits in its own try, so one failing text does not stop the rest.
                foreach (Text txt in AllTexts_txt) {
                    try {
                        txt.font = EnglishFont;
                    }
                    catch {

                    }
                }

                foreach (PersianText txt in AllTexts_txt_new) {
                    try {
                        txt.font = EnglishFont;
                    }
                    catch {

                    }
                }

                break;

            case 2:
                foreach (Text txt in AllTexts_txt) {
                    try {
                        txt.font = PersianFont;
                    }
                    catch {

                    }
                }
                foreach (PersianText txt in AllTexts_txt_new)
                {
                    try {
                        txt.font = PersianFont;
                    }
                    catch {

                    }
                }
                break;
        }
    }

    public void SetTexts() {
        // Only text entries of languages whose ID equals currentLanguageID are applied, and each
        // is paired with a scene PersianText by GameObject name.
        foreach (Language lang in languages) {
            if (lang.languageID == currentLanguageID) {
                foreach (TextKeyValue textKeyValue in lang.textKeyValueList) {
                    try {
                        // A scene text is matched when its GameObject name equals the key, and the first
                        // match wins. If none matches, the exception is caught and logged, and the
                        // next key is tried.
                        PersianText txt = Array.Find(AllTexts_txt_new, i => i.gameObject.name == textKeyValue.key && i.gameObject.scene.IsValid());
                        txt.gameObject.SetActive(false);

                        switch (currentLanguageID) {
                            case 1:
                                txt.SetText(textKeyValue.value);
                                txt.font = EnglishFont;
                                break;

                            case 2:
                                txt._rawText = textKeyValue.value;
                                txt.font = PersianFont;
                                break;
                        }

                        txt.gameObject.SetActive(true);
                    }
                    catch {
                        Debug.Log("couldn't find");
                    }
                }
            }
        }
    }

    public void SetBoards() {
        try {
            switch (currentLanguageID) {
                case 1:
                    for (int i = 0; i < Boards.Count; i++) {
                        // Boards and the sprite lists are paired by index. If a sprite list is
                        // shorter than Boards, the index throws and the single catch around the
                        // loop ends it, leaving the remaining boards unchanged.
                        Boards[i].GetComponent<Image>().sprite = EnglishBoardSprites[i];
                    }
                    break;

                case 2:
                    for (int i = 0; i < Boards.Count; i++) {
                        Boards[i].GetComponent<Image>().sprite = PersianBoardSprites[i];
                    }
                    break;
            }
        }
        catch  {
        }
    }
}

#region This is Language Classes
[System.Serializable]
public class Language {
    public string languageString;
    public int languageID;
    public List<TextKeyValue> textKeyValueList = new List<TextKeyValue>();
    public List<TextKeyValue> textCodeLanguageValueList = new List<TextKeyValue>();
    public List<TextKeyValue> textExcelLanguageValueList = new List<TextKeyValue>();
}

[System.Serializable]
public class TextKeyValue {
    public string key;
    public string value;
}
#endregion

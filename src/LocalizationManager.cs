/*
 * Keeps one persistent manager that loads a JSON table of key/value strings for the current
 * language and answers lookups from the text and input-field components. On Awake it reads the
 * saved language name from PlayerPrefs, using English on a first run, picks the TextAsset at that
 * enum's integer value, fills the dictionary, then seeds the language's default player name and
 * copies it into the P1 key. A later duplicate hands its scene's component lists to the kept
 * instance and destroys itself. Changing language rewrites the preference, reloads the table and
 * re-runs Start or OnEnable on every registered component so each one redraws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Root shape that JsonUtility fills: a top-level object whose items array holds the key/value
/// entries.
/// </summary>
[Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
}

[Serializable]
public class LocalizationItem
{
    public string key;
    public string value;
}

public class LocalizationManager : MonoBehaviour
{
    [HideInInspector]
    public SupportedLanguages supprtedLanguages;
    public Font[] fontFiles;
    /// <summary>
    /// Set in the first Awake; the other components read fonts and strings through it, so this
    /// manager must wake before any of them draws.
    /// </summary>
    public static LocalizationManager instance;
    /// <summary>
    /// Rebuilt from scratch on each LoadLocalizedText, so keys added through AddKey or ResetKey
    /// last only until the next language load.
    /// </summary>
    private Dictionary<string, string> localizedText;
    private bool isReady;
    /// <summary>
    /// Indexed by the SupportedLanguages integer value, so the array order must match the enum
    /// order.
    /// </summary>
    public TextAsset[] jsonFileToLoad;
    /// <summary>
    /// These lists, and localizedInputField below, are what ResetOnLanguageChange redraws; a
    /// duplicate's Awake swaps in its own scene's lists.
    /// </summary>
    public LocalizedText[] localizableText;
    public LocalizedInputField[] localizedInputField;
    private string missingTextString = "Not Found";
    /// <summary>
    /// Maps a language's enum integer to a fontFiles index for ChangeFont; for example, the
    /// language with value 1 gets fontIndex[1] = 0, so fontFiles[0]. Its six entries bound the enum
    /// values ChangeFont accepts.
    /// </summary>
    private int[] fontIndex = new int[] {1,0,2,1,1,1};

    private void Awake()
    {
        // Runs before the singleton check, so even an instance about to be destroyed loads a table
        // and rewrites the language preferences.
        InitilizeLanguage();
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // The menu's copy hands its scene's labels and fields to the kept instance.
            instance.localizableText = localizableText;
            instance.localizedInputField = localizedInputField;
            Destroy(gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }



    /// <summary>
    /// Takes the enum name as text; it must match a SupportedLanguages member exactly or Enum.Parse
    /// in InitilizeLanguage throws. Unlike the enum overload it leaves
    /// CMConstants.SELECTED_LANGUAGE unchanged.
    /// </summary>
    public void SetLanguage(string language)
    {
        PlayerPrefs.SetString("UserCurrentLanguage", language);
        InitilizeLanguage();
        ResetOnLanguageChange();
    }
    public void SetLanguage(SupportedLanguages language)
    {
        CMConstants.SELECTED_LANGUAGE = language.ToString();
        PlayerPrefs.SetString("UserCurrentLanguage", language.ToString());
        InitilizeLanguage();
        ResetOnLanguageChange();
    }
    /// <summary>
    /// Calls Start and OnEnable directly rather than waiting for Unity, so labels show the new
    /// table at once; each input field then redraws after its 0.2 second Invoke.
    /// </summary>
    public void ResetOnLanguageChange()
    {
        foreach (var item in localizableText)
        {
            item.Start();
        }
        foreach (var item in localizedInputField)
        {
            item.OnEnable();
        }
    }
    private void InitilizeLanguage()
    {
        // An empty or absent preference marks a first run: English is stored and its player id
        // seeded before loading.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("UserCurrentLanguage")))
        {
            Debug.LogError("First Time");
            PlayerPrefs.SetString("UserCurrentLanguage", SupportedLanguages.ENGLISH.ToString());
            PlayerPrefs.SetString("ENGLISHPlayerId", "Player 1");
            SetLanguageFromPreferences(SupportedLanguages.ENGLISH);
        }
        else
        {
            // Enum.Parse throws if the stored string names no enum member.
            SupportedLanguages lang = (SupportedLanguages)Enum.Parse(typeof(SupportedLanguages), PlayerPrefs.GetString("UserCurrentLanguage"));
            SetLanguageFromPreferences(lang);
        }
    }
    private void SetLanguageFromPreferences(SupportedLanguages language)
    {
        // Stores the enum's integer value alongside the name saved earlier.
        PlayerPrefs.SetInt("LanguageIdInDropDown", (int)language);
        com.peltaria.localization.Utility.playerCurrentLanguage = language;
        LoadLocalizedText(language);
    }
    public void ChangeFont(SupportedLanguages language, Text chatText)
    {
        // Goes through fontIndex rather than indexing fontFiles directly; for example, value 2
        // gives fontIndex[2] = 2, so fontFiles[2].
        chatText.font = fontFiles[fontIndex[(int)language]];
    }

    public void LoadLocalizedText(SupportedLanguages currentLanguage)
    {
        localizedText = new Dictionary<string, string>();
        string dataAsJson = jsonFileToLoad[(int)currentLanguage].text;
        LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);

        for (int i = 0; i < loadedData.items.Length; i++)
        {
            // Dictionary.Add throws on a repeated key, so each JSON file must list every key only
            // once.
            localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
        }
        // Runs after the table is filled because it writes P1, and ResetKey updates only keys that
        // already exist.
        SetDefaults();
        isReady = true;
    }
    public void SetDefaults()
    {
        // Each language keeps its own saved player name under the enum name followed by PlayerId;
        // a missing one gets that language's default.
        if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.ENGLISH)
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("ENGLISHPlayerId")))
            {
                PlayerPrefs.SetString("ENGLISHPlayerId", "Player 1");
            }
        }
        else if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.INDONESIAN)
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("INDONESIANPlayerId")))
            {
                PlayerPrefs.SetString("INDONESIANPlayerId", "Pemain 1");
            }
        }
        else if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.HINDI)
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("HINDIPlayerId")))
            {
                // The Hindi default is stored already passed through ConvertToChanakya, unlike the
                // other languages' defaults.
                PlayerPrefs.SetString("HINDIPlayerId", com.peltaria.localization.Utility.ConvertToChanakya("खिलाड़ी 1"));
            }
        }
        else if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.PUNJABI)
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("PUNJABIPlayerId")))
            {
                PlayerPrefs.SetString("PUNJABIPlayerId", "ਖਿਡਾਰੀ 1");
            }
        }
        else if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.MARATHI)
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("MARATHIPlayerId")))
            {
                PlayerPrefs.SetString("MARATHIPlayerId", "खेळाडू 1");
            }
        }
        else if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.GUJARATI)
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("GUJARATIPlayerId")))
            {
                PlayerPrefs.SetString("GUJARATIPlayerId", "ખેલાડી ૧");
            }
        }

        // Builds the preference key from the enum name, for example PUNJABI gives PUNJABIPlayerId,
        // and copies that name into P1 if the table defines P1.
        ResetKey("P1", PlayerPrefs.GetString(com.peltaria.localization.Utility.playerCurrentLanguage + "PlayerId"));
    }
    /// <summary>
    /// Updates only keys already present; an unknown key is ignored, not added.
    /// </summary>
    public void ResetKey(string key, string newValue)
    {
        if (localizedText.ContainsKey(key))
        {
            localizedText[key] = newValue;
        }
    }

    /// <summary>
    /// Inserts only new keys; an existing value is kept as it is.
    /// </summary>
    public void AddKey(string key, string newValue)
    {
        if (!localizedText.ContainsKey(key))
        {
            localizedText.Add(key, newValue);
        }
    }
    /// <summary>
    /// An unknown key returns missingTextString instead of throwing.
    /// </summary>
    public string GetLocalizedValue(string key)
    {
        string result = missingTextString;
        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }

        return result;
    }

    /// <summary>
    /// Picks the argument for the current language; the parameters start with Hindi, not English. A
    /// language outside the six leaves newValue empty, so an existing key becomes an empty string.
    /// </summary>
    public void ResetKey(string key, string forHindiValue, string forEnglishValue, string indonasianValue, string punjabiValue, string marathiValue, string gujratiValue)
    {
        string newValue = string.Empty;
        if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.ENGLISH)
        {
            newValue = forEnglishValue;
        }
        else if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.INDONESIAN)
        {
            newValue = indonasianValue;
        }
        else if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.HINDI)
        {
            newValue = forHindiValue;
        }
        else if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.PUNJABI)
        {
            newValue = punjabiValue;
        }
        else if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.MARATHI)
        {
            newValue = marathiValue;
        }
        else if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.GUJARATI)
        {
            newValue = gujratiValue;
        }
        ResetKey(key, newValue);
    }
    /// <summary>
    /// Does nothing for English and Indonesian. For the other languages it sets converted text,
    /// size and fontFiles[0], then calls Start on a LocalizedText that must sit on the same object,
    /// which redraws the label from that component's own key and fontSizes.
    /// </summary>
    public void ConvertToHindi(Text textToUpdate, string key, int fontSize = 42)
    {
        if (com.peltaria.localization.Utility.playerCurrentLanguage != SupportedLanguages.ENGLISH && com.peltaria.localization.Utility.playerCurrentLanguage != SupportedLanguages.INDONESIAN)
        {
            textToUpdate.text = com.peltaria.localization.Utility.ConvertToChanakya(GetLocalizedValue(key));
            textToUpdate.fontSize = fontSize;
            textToUpdate.font = fontFiles[0];
            textToUpdate.GetComponent<LocalizedText>().Start();
        }
    }
    /// <summary>
    /// Points a label at another key and redraws it at once.
    /// </summary>
    public void UpdateKeyValue(LocalizedText localizedText, string key)
    {
        localizedText.key = key;
        localizedText.Start();
    }
    /// <summary>
    /// True once any table has loaded; nothing sets it back to false.
    /// </summary>
    public bool GetIsReady()
    {
        return isReady;
    }
}

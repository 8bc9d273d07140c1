/*
 * Redraws a UI Text from a manager key in the player's current language, choosing font, size and
 * encoding by language. LocalizationManager calls Start again after each language change and from
 * ConvertToHindi and UpdateKeyValue, so Start must stay public and repeatable.
 */
using com.peltaria.localization;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
    public string key;
    /// <summary>
    /// Indexed by font slot: 0 for Hindi, Punjabi, Marathi and Gujarati, 1 for English and 2 for
    /// Indonesian, so it needs at least three entries.
    /// </summary>
    public int[] fontSizes;
    public int fontSize = 42;

    /// <summary>
    /// A language outside the six leaves the Text untouched.
    /// </summary>
    public void Start()
    {
        Text tempText = GetComponent<Text>();
        // Hindi gets ConvertToChanakya only; Punjabi, Marathi and Gujarati get ShiftChotiMatra
        // first.
        if (Utility.playerCurrentLanguage == SupportedLanguages.HINDI)
        {
            tempText.font = LocalizationManager.instance.fontFiles[0];
            tempText.fontSize = fontSizes[0];
            tempText.text = Utility.ConvertToChanakya(LocalizationManager.instance.GetLocalizedValue(key));
        }
        else if (Utility.playerCurrentLanguage == SupportedLanguages.ENGLISH)
        {
            tempText.font = LocalizationManager.instance.fontFiles[1];
            tempText.fontSize = fontSizes[1];
            tempText.text = LocalizationManager.instance.GetLocalizedValue(key);
        }
        else if (Utility.playerCurrentLanguage == SupportedLanguages.INDONESIAN)
        {
            tempText.font = LocalizationManager.instance.fontFiles[2];
            tempText.fontSize = fontSizes[2];
            tempText.text = LocalizationManager.instance.GetLocalizedValue(key);
        }
        else if (Utility.playerCurrentLanguage == SupportedLanguages.PUNJABI)
        {
            tempText.font = LocalizationManager.instance.fontFiles[0];
            tempText.fontSize = fontSizes[0];
            Debug.LogError("Key"+key);
            Debug.LogError("Value"+LocalizationManager.instance.GetLocalizedValue(key));
            string temp = ChotiMatraUtility.ShiftChotiMatra(LocalizationManager.instance.GetLocalizedValue(key));
            tempText.text = Utility.ConvertToChanakya(temp);
        }
        else if (Utility.playerCurrentLanguage == SupportedLanguages.MARATHI)
        {
            tempText.font = LocalizationManager.instance.fontFiles[0];
            tempText.fontSize = fontSizes[0];
            string temp = ChotiMatraUtility.ShiftChotiMatra(LocalizationManager.instance.GetLocalizedValue(key));
            tempText.text = Utility.ConvertToChanakya(temp);
        }
        else if (Utility.playerCurrentLanguage == SupportedLanguages.GUJARATI)
        {
            tempText.font = LocalizationManager.instance.fontFiles[0];
            tempText.fontSize = fontSizes[0];
            string temp = ChotiMatraUtility.ShiftChotiMatra(LocalizationManager.instance.GetLocalizedValue(key));
            tempText.text = Utility.ConvertToChanakya(temp);
        }
    }
}

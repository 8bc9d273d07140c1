/*
 * Localizes an InputField's placeholder and text from a manager key, choosing font and encoding by
 * the player's current language. OnEnable first refreshes the P1 entry from the saved player name,
 * so a field keyed P1 shows that name, then schedules UpdateText 0.2 seconds later. English and
 * Indonesian show the table value as it is. Hindi, Punjabi, Marathi and Gujarati pass it through
 * ShiftChotiMatra and ConvertToChanakya and use fontFiles[0].
 */
using com.peltaria.localization;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedInputField : MonoBehaviour
{
  public string key;

  public Font hindiFont;
  public Font englishFont;

  public Text placeHolder;
  public Text textField;
  /// <summary>
  /// Applied only in the Hindi branch; the other languages keep the components' existing sizes.
  /// </summary>
  public int fontSize = 42;
  public void OnEnable()
  {
    // Needs LocalizationManager.instance to exist when this object is enabled.
    LocalizationManager.instance.ResetKey("P1", PlayerPrefs.GetString(Utility.playerCurrentLanguage + "PlayerId"));
    // Invoke finds the method by its name string, so UpdateText must keep exactly this name.
    Invoke("UpdateText",0.2f);
  }

  /// <summary>
  /// A language outside the six leaves the fonts and text as they are.
  /// </summary>
  public void UpdateText()
  {
    // The InputField's own text component, styled together with the textField and placeHolder
    // references.
    Text inputFieldTexCompo = GetComponent<InputField>().textComponent;
    if (Utility.playerCurrentLanguage == SupportedLanguages.HINDI)
    {
      textField.font = placeHolder.font = inputFieldTexCompo.font = LocalizationManager.instance.fontFiles[0];

      textField.fontSize = placeHolder.fontSize = inputFieldTexCompo.fontSize = fontSize;

      // ShiftChotiMatra swaps each of its marker characters with the character before it, and only
      // then does ConvertToChanakya re-encode the result.
      placeHolder.text = Utility.ConvertToChanakya(ChotiMatraUtility.ShiftChotiMatra(LocalizationManager.instance.GetLocalizedValue(key)));

      GetComponent<InputField>().text = Utility.ConvertToChanakya(LocalizationManager.instance.GetLocalizedValue(key));
      string temp = ChotiMatraUtility.ShiftChotiMatra(LocalizationManager.instance.GetLocalizedValue(key));
      GetComponent<InputField>().text = Utility.ConvertToChanakya(temp);
    }
    else if (Utility.playerCurrentLanguage == SupportedLanguages.ENGLISH)
    {
      // English uses fontFiles[1] and Indonesian uses fontFiles[2]; both show the raw table value
      // and keep their sizes.
      textField.font = placeHolder.font = inputFieldTexCompo.font = LocalizationManager.instance.fontFiles[1];
      placeHolder.text = LocalizationManager.instance.GetLocalizedValue(key);
      GetComponent<InputField>().text = LocalizationManager.instance.GetLocalizedValue(key);
    }
    else if (Utility.playerCurrentLanguage == SupportedLanguages.INDONESIAN)
    {
      textField.font = placeHolder.font = inputFieldTexCompo.font = LocalizationManager.instance.fontFiles[2];
      placeHolder.text = LocalizationManager.instance.GetLocalizedValue(key);
      GetComponent<InputField>().text = LocalizationManager.instance.GetLocalizedValue(key);
    }
    else if (Utility.playerCurrentLanguage == SupportedLanguages.PUNJABI)
    {
      textField.font = placeHolder.font = inputFieldTexCompo.font = LocalizationManager.instance.fontFiles[0];
      placeHolder.text = Utility.ConvertToChanakya(ChotiMatraUtility.ShiftChotiMatra(LocalizationManager.instance.GetLocalizedValue(key)));
      string temp = ChotiMatraUtility.ShiftChotiMatra(LocalizationManager.instance.GetLocalizedValue(key));
      GetComponent<InputField>().text = Utility.ConvertToChanakya(temp);
    }
    else if (Utility.playerCurrentLanguage == SupportedLanguages.MARATHI)
    {
      textField.font = placeHolder.font = inputFieldTexCompo.font = LocalizationManager.instance.fontFiles[0];
      placeHolder.text = Utility.ConvertToChanakya(ChotiMatraUtility.ShiftChotiMatra(LocalizationManager.instance.GetLocalizedValue(key)));
      string temp = ChotiMatraUtility.ShiftChotiMatra(LocalizationManager.instance.GetLocalizedValue(key));
      GetComponent<InputField>().text = Utility.ConvertToChanakya(temp);
    }
    else if (Utility.playerCurrentLanguage == SupportedLanguages.GUJARATI)
    {
      textField.font = placeHolder.font = inputFieldTexCompo.font = LocalizationManager.instance.fontFiles[0];
      placeHolder.text = Utility.ConvertToChanakya(ChotiMatraUtility.ShiftChotiMatra(LocalizationManager.instance.GetLocalizedValue(key)));
      string temp = ChotiMatraUtility.ShiftChotiMatra(LocalizationManager.instance.GetLocalizedValue(key));
      GetComponent<InputField>().text = Utility.ConvertToChanakya(temp);
    }
  }
}

/*
 * Sets the font and size of a Text that shows the other player's name, chosen by a given language,
 * and acts only outside single-player mode. With autoStart set, Start applies the opponent's
 * stored language; otherwise a caller passes the language to UpdateText.
 */
using Com.Peltaria.Common;
using UnityEngine;
using UnityEngine.UI;

public class LocalizeMultiplayerName : MonoBehaviour
{
    public string key;
    private float timeToExecute;
    private bool isHindiFont = false;
    public bool autoStart = false;
    private Text text;
    /// <summary>
    /// Size used for English and Indonesian; the other four languages get a fixed 45.
    /// </summary>
    public int fontSize = 42;

    public void Start()
    {
        text = GetComponent<Text>();
        if (autoStart)
        {
            UpdateText(com.peltaria.localization.Utility.opponentCurrentLanguage);
        }
    }
    public void UpdateText(SupportedLanguages language)
    {
        // Fetched again here so UpdateText also works when called before Start.
        text = GetComponent<Text>();
        Debug.LogError(language);
        // In single-player mode the Text keeps its current font and size.
        if (Com.Peltaria.Common.Utility.GetSceneData().GameMode != Com.Peltaria.Common.GameMode.SinglePlayer)
        {
            Debug.LogError("Condition Pass");
            switch (language)
            {
                case SupportedLanguages.HINDI:
                    text.font = LocalizationManager.instance.fontFiles[0];
                    text.fontSize = 45;
                    break;
                case SupportedLanguages.ENGLISH:
                    text.font = LocalizationManager.instance.fontFiles[1];
                    text.fontSize = fontSize;
                    break;
                case SupportedLanguages.INDONESIAN:
                    text.font = LocalizationManager.instance.fontFiles[1];
                    text.fontSize = fontSize;
                    break;
                case SupportedLanguages.PUNJABI:
                    text.font = LocalizationManager.instance.fontFiles[0];
                    text.fontSize = 45;
                    break;
                case SupportedLanguages.MARATHI:
                    text.font = LocalizationManager.instance.fontFiles[0];
                    text.fontSize = 45;
                    break;
                case SupportedLanguages.GUJARATI:
                    text.font = LocalizationManager.instance.fontFiles[0];
                    text.fontSize = 45;
                    break;
                // Languages not listed leave the Text unchanged.
                default:
                    break;
            }
        }
    }
}

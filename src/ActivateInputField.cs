/*
 * Focuses the assigned input field, clears its text when the player's language is Hindi and the
 * field has focus, then cancels any pending Invoke of ActivateInput.
 */
using UnityEngine;
using com.peltaria.localization;
using UnityEngine.UI;

public class ActivateInputField : MonoBehaviour
{

    public InputField mainInputField;

    private void OnEnable()
    {
    }

    void ActivateInput()
    {
        mainInputField.ActivateInputField();
        if (Utility.playerCurrentLanguage == SupportedLanguages.HINDI && mainInputField.isFocused)
        {
            mainInputField.text = string.Empty;
        }
        CancelInvoke("ActivateInput");
    }
}

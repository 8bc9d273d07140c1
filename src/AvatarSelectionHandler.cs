/*
 * Drives the profile screen, where the player picks an avatar, a display language and a name.
 * OnEnable restores the saved dropdown index, avatar toggle, avatar picture and the name saved for
 * the current language, and pushes that name into the localization key "P1". Picking a language
 * resets "P1", switches the language and refreshes the localized input field. Names are saved per
 * language in PlayerPrefs, so each language keeps its own name. OnDisable sends the profile
 * analytics event and may turn on the avatar glow.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.Peltaria.Common;
using Com.Peltaria.Common.Menu;

public class AvatarSelectionHandler : MonoBehaviour
{
    public Dropdown dropDown;


    public LocalizedInputField localizationInputField;

    public Image profilePic;
    public Image onScreenPic;

    public Toggle[] avtaar;

    public InputField playerNameInput;

    public Text playerName;
    public GameObject profileWindow;
    public GameObject languageWindow;
    public GameObject avatarGlow;
    MenuManager menuManager;


    public void OnEnable()
    {
        Debug.LogError("Start Call");
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run the dropdown shows its
        // first entry.
        dropDown.value = PlayerPrefs.GetInt("LanguageIdInDropDown");
        dropDown.RefreshShownValue();
        Debug.Log(PlayerPrefs.GetInt("AvtarIndex"));
        // The saved index must fit both the toggle array and AvtaarCollection's sprite array;
        // GetProfilePic only picks a random index within the sprite count.
        avtaar[PlayerPrefs.GetInt("AvtarIndex")].isOn = true;
        profilePic.sprite = AvtaarCollection.instance.avtaars[PlayerPrefs.GetInt("AvtarIndex")];
        Debug.Log("Current Language " + com.peltaria.localization.Utility.playerCurrentLanguage);
        // Copied into the static field so that OnDisable can send it with the analytics event.
        CMConstants.SELECTED_LANGUAGE = com.peltaria.localization.Utility.playerCurrentLanguage.ToString();
        // The key is the current language's ToString followed by "PlayerId", so every language has
        // its own saved name; a missing key gives an empty string.
        playerName.text = PlayerPrefs.GetString(com.peltaria.localization.Utility.playerCurrentLanguage + "PlayerId");
        LocalizationManager.instance.ResetKey("P1", playerName.text);
    }

    public void OnAvatarIconClick()
    {
        languageWindow.SetActive(false);
        profileWindow.SetActive(true);
        // Marked as not needing destruction, so the back button later only deactivates this
        // screen.
        AndroidBackButton.Add(new BackButtonObject
        {
            GameObject = this.gameObject,
            IsDestructionNeeded = false
        });
    }

    public void EnableLanguageWindow()
    {
        this.gameObject.SetActive(true);
        languageWindow.SetActive(true);
    }

    /// <summary>
    /// The dropdown index is cast straight to SupportedLanguages, so the order of the dropdown
    /// entries must match the enum order.
    /// </summary>
    public void OnlanguageSelection(Dropdown dropDown)
    {
        // Runs before SetLanguage, which reloads the table and sets "P1" to the name saved for the
        // new language.
        LocalizationManager.instance.ResetKey("P1", PlayerPrefs.GetString(com.peltaria.localization.Utility.playerCurrentLanguage + "PlayerId"));
        LocalizationManager.instance.SetLanguage((SupportedLanguages)dropDown.value);
        localizationInputField.UpdateText();
    }

    /// <summary>
    /// Same steps as the dropdown overload, for callers that already hold the language's enum
    /// number.
    /// </summary>
    public void OnlanguageSelection(int languageId)
    {
        LocalizationManager.instance.ResetKey("P1", PlayerPrefs.GetString(com.peltaria.localization.Utility.playerCurrentLanguage + "PlayerId"));
        LocalizationManager.instance.SetLanguage((SupportedLanguages)languageId);
        localizationInputField.UpdateText();
    }

    public void SelectPlayer(int avatarIndex)
    {
        // Stored 1-based, while PlayerPrefs keeps the 0-based index; picking index 2 stores 2 in
        // PlayerPrefs and 3 here.
        CMConstants.SELECTED_AVATAR_INDEX = avatarIndex + 1;
        PlayerPrefs.SetInt("AvtarIndex", avatarIndex);

        Sprite sprite = AvtaarCollection.instance.avtaars[avatarIndex];
        profilePic.sprite = sprite;
        onScreenPic.sprite = sprite;
    }

    public void OnDoneClicked()
    {
        // IsEmpty counts a string of only spaces as empty, so "   " saves nothing and leaves the
        // label unchanged.
        if (CMConstants.IsEmpty(playerNameInput.text))
        {
            Debug.Log("Empty");
            return;
        }

        playerName.text = playerNameInput.text;

        Debug.LogError("Data Save : " + com.peltaria.localization.Utility.playerCurrentLanguage + "\t" + playerNameInput.text);
        // Saved under the current language's key, so the same name typed in two languages is
        // stored twice.
        PlayerPrefs.SetString(com.peltaria.localization.Utility.playerCurrentLanguage + "PlayerId", playerNameInput.text);
        // Writes the preferences to disk at once instead of waiting for the application to quit.
        PlayerPrefs.Save();

    }

    private void OnDisable()
    {
        //call event for analytics

        AnalyticsEvents.OnProfileSelection("ProfileScreen", PlayerPrefs.GetInt("AvtarIndex") + 1, CMConstants.SELECTED_LANGUAGE);
        // A missing key reads as 0, so the glow stays on until something stores a nonzero value
        // under that key.
        if (PlayerPrefs.GetInt(CMConstants.GLOW_PREFERENCES) == 0)
        {
            avatarGlow.SetActive(true);
        }
        PreferenceManager.IsFirstStartOver = true;
    }

    private void Start()
    {
        menuManager = FindObjectOfType<MenuManager>();

    }
}

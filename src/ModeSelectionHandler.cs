/*
 * Drives a player-count and token-colour setup screen: the player-count buttons mark the chosen
 * mode by becoming non-interactable and greyed, and blocker images cover the slots beyond that
 * count. A token pick in one group clears the same column's highlight in every other group. Play
 * reads which button is disabled to decide how many players to build, saves the first name to
 * PlayerPrefs, and registers a dice prompt for each name. It then passes the PlayerData list to
 * the static onIntializationCompleted callback and deactivates this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Com.Peltaria.Common;
using com.peltaria.localization;
using Utility = com.peltaria.localization.Utility;

public class ModeSelectionHandler : MonoBehaviour
{
    /// <summary>
    /// Static, so all instances share one callback; Play invokes it directly, so a subscriber has
    /// to be attached before Play runs.
    /// </summary>
    public static Action<List<PlayerData>> onIntializationCompleted;
    public Button[] playerButton;//button for 2p 3p 4p in modes etc
    public GameObject[] tokenSelectionScreens;//2p 3p and 4p token selection screen with group img and character img
    public Image[] blockerImages;//the image that an be acivated or deactivated is bassed on the button selection
    public PlayerSelectionManager[] playerSelectionManager;
    public TokenGroup[] tokenGroups;//group of [ character] token group type one thats going to change based on group selection
    public bool selectedToken;//2p selection image
    public InputField[] playerNames;//each player name
    /// <summary>
    /// Cleared and rebuilt on every Play and also filled by PlayerSelectionManager; listeners
    /// receive this same list instance.
    /// </summary>
    public List<PlayerData> playbleUsers = new List<PlayerData>();
    private void OnEnable()
    {
        // ChangeInteractibility runs first so the previously chosen button goes back to white
        // before button 0 is greyed as the default two-player choice.
        ChangeInteractibility();
        playerButton[0].interactable = false;
        playerButton[0].transform.GetChild(0).GetComponent<Text>().color = new Color(0.784f, 0.784f, 0.784f, 0.501f);
        NeedBlockerImages(2);
        for (int i = 0; i < tokenGroups.Length; i++)
        {
            tokenGroups[i].ResetingOnStart();
        }
    }


    /// <summary>
    /// Setting blocker images and first screen selection
    /// </summary>
    /// <param name="count"></param>
    private void NeedBlockerImages(int count)
    {
        // Uncovers the first count slots and covers the rest; with four blocker images, count 3
        // uncovers indices 0 to 2 and covers index 3.
        for (int i = 0; i < count; i++)
        {
            blockerImages[i].enabled = false;
        }
        for (int i = count; i < blockerImages.Length; i++)
        {
            blockerImages[i].enabled = true;
        }               
    }
    /// <summary>
    /// according to selected image index
    /// 1 group will change according to ( the selection of same token by a player)
    /// and another group will firsthighlight then on selection
    /// </summary>
    /// <param name="column"></param>
    /// <param name="row"></param>
    public void ManageAllTokens(int column,int row)
    {
        // While this row already has a pick (not -1), that old column's highlight is cleared in
        // every group, freeing it again.
        if (tokenGroups[row].previousSelectedToken > -1)
        {
            for (int i = 0; i < tokenGroups.Length; i++)
            {
                tokenGroups[i].tokens[tokenGroups[row].previousSelectedToken].transform.parent.GetComponent<Image>().enabled = false;
            }
        }
        
        // Then the new column is cleared in all groups so only the picking row shows it, e.g. row
        // 1 choosing column 2 leaves tokens[2] highlighted only in group 1.
        for (int i = 0; i < tokenGroups.Length; i++)
        {
            tokenGroups[i].tokens[column].transform.parent.GetComponent<Image>().enabled = false;
        }

        tokenGroups[row].tokens[column].transform.parent.GetComponent<Image>().enabled = true;

        // Other groups whose selection is this column are told to move their highlight.
        AdjustAllToken(row, column);
    }
    
    private void OnDisable()
    {
        DisableScreens();
    }

    /// <summary>
    /// opening corresponding screens of player
    /// </summary>
    /// 
    /// <param name="index"></param>
    public void OnButtonclicked(int index)
    {
        // Index 0, 1 and 2 map to 2, 3 and 4 players, so index+2 slots are uncovered.
        ChangeInteractibility();
        playerButton[index].interactable = false;
        playerButton[index].transform.GetChild(0).GetComponent<Text>().color = new Color(0.784f, 0.784f, 0.784f, 0.501f);
        NeedBlockerImages(index+2);
    }
    private void DisableScreens()
    {       
    }
    private void ResetAllInputFields()
    {
        for (int i = 0; i < playerSelectionManager.Length; i++)
        {
            for (int j = 0; j < playerSelectionManager[i].playerNames.Length; j++)
            {
                playerSelectionManager[i].playerNames[j].text = string.Empty;
            }
        }
    }

    public void ChangeInteractibility()
    {
        for (int i = 0; i < playerButton.Length; i++)
        {
            playerButton[i].interactable = true;
            playerButton[i].GetComponentInChildren<Text>().color = Color.white;
        }
    }

    public void Play()
    {
        WindowCloseEventHandler windowCloseEventHandler = FindObjectOfType<WindowCloseEventHandler>();
        if (windowCloseEventHandler)
        {
            windowCloseEventHandler.isDisabledFromPlayclick = true;
        }
        Debug.Log("Play" + Com.Peltaria.Common.Utility.GetSceneData().GameType);
        playbleUsers.Clear();
        string tapDiceSuffix = string.Empty;
        // Chooses the dice prompt suffix for the current language; for any other language it stays
        // empty and the added value is just the name.
        if (Utility.playerCurrentLanguage == SupportedLanguages.HINDI)
        {
            tapDiceSuffix = " पासे को टैप करें";
        }
        else if(Utility.playerCurrentLanguage == SupportedLanguages.INDONESIAN)
        {
            tapDiceSuffix = " Sentuh Dadunya";
        }
        else if(Utility.playerCurrentLanguage == SupportedLanguages.ENGLISH)
        {
            tapDiceSuffix = " tap the dice";
        }
        else if (Utility.playerCurrentLanguage == SupportedLanguages.PUNJABI)
        {
            tapDiceSuffix = " ਡਾਈਸ  ਨੂ ਟੈਪ ਕਰੋ";
        }
        else if (Utility.playerCurrentLanguage == SupportedLanguages.GUJARATI)
        {
            tapDiceSuffix = " પાસા ટેપ કરો";
        }
        else if(Utility.playerCurrentLanguage == SupportedLanguages.MARATHI)
        {
            tapDiceSuffix = " डाइस टॅप करा";
        }
        // Only a non-empty first name is saved, under a per-language key built from the language
        // plus "PlayerId", before LocalizationManager.SetDefaults runs.
        if (!CMConstants.IsEmpty(playerNames[0].text))
        {
            PlayerPrefs.SetString(Utility.playerCurrentLanguage + "PlayerId", playerNames[0].text);
            PlayerPrefs.Save();
            LocalizationManager.instance.SetDefaults();
        }
        LocalizationManager.instance.ResetKey("P2", playerNames[1].text);
        // Each key is the name followed by the English phrase, so one key maps to the localized
        // prompt in whichever language is active.
        LocalizationManager.instance.AddKey(playerNames[0].text + " tap the dice", playerNames[0].text + tapDiceSuffix);
        LocalizationManager.instance.AddKey(playerNames[1].text + " tap the dice", playerNames[1].text + tapDiceSuffix);

        // The greyed, non-interactable button is the selected mode; the checks run in order, so if
        // neither of the first two buttons is disabled the four-player branch runs.
        if (!playerButton[0].interactable)
        {
            GeneratePlayers(2);
        }
        else if (!playerButton[1].interactable)
        {
            GeneratePlayers(3);
            LocalizationManager.instance.ResetKey("P3", playerNames[2].text);
            LocalizationManager.instance.AddKey(playerNames[2].text + " tap the dice", playerNames[2].text + tapDiceSuffix);
        }
        else
        {
            GeneratePlayers(4);
            LocalizationManager.instance.ResetKey("P3", playerNames[2].text);
            LocalizationManager.instance.ResetKey("P4", playerNames[3].text);
            LocalizationManager.instance.AddKey(playerNames[2].text + " tap the dice", playerNames[2].text + tapDiceSuffix);
            LocalizationManager.instance.AddKey(playerNames[3].text + " tap the dice", playerNames[3].text + tapDiceSuffix);
        }
        onIntializationCompleted.Invoke(playbleUsers);
        for (int i = 0; i < playbleUsers.Count; i++)
        {
            Debug.Log(playbleUsers[i].ColorType);

        }
        // Deactivating the screen also triggers OnDisable.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds PlayerData for the first count name fields in order, casting each group's
    /// previousSelectedToken to ColorType, and appends them to playbleUsers, which Play has already
    /// cleared.
    /// </summary>
    private void GeneratePlayers(int count)//taking each player input and selected colour and storing on a list
    {
        PlayerData player = null;
        for (int i = 0; i < count; i++)
        {           
           player = new PlayerData();
            player.Name = playerNames[i].text;
            player.ColorType = (ColorType)tokenGroups[i].previousSelectedToken;
            playbleUsers.Add(player);
        }
    }
   
    /// <summary>
    /// For each other group whose selectedIndex equals selectedImageIndex, calls
    /// ChageTokenHighlighting with the picking group's previousSelectedToken.
    /// </summary>
    public void AdjustAllToken(int groupIndex,int selectedImageIndex)
    {
        for (int i = 0; i < tokenGroups.Length; i++)
        {
            if (selectedImageIndex == tokenGroups[i].selectedIndex && groupIndex != i)
            {
                tokenGroups[i].ChageTokenHighlighting(tokenGroups[groupIndex].previousSelectedToken);
            }
        }
    }
}

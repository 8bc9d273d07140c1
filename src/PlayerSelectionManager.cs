/*
 * Manages one player setup panel: in the two-player view a button pair and toggles switch between
 * two colour groups. It also fills ModeSelectionHandler.playbleUsers with names and colours for a
 * given player count. Each store method clears that shared list before adding to it, so only the
 * last call's players remain.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.Peltaria.Common;
using com.peltaria.localization;

public class PlayerSelectionManager : MonoBehaviour
{
    public Button firstGroupButton;
    public Button secondGroupButton;
    public Toggle firstGroupToggle;
    public Toggle secondGroupToggle;
    private bool isFirstGroupSelected;
    public ModeSelectionHandler modeSelectionHandler;
    public InputField[] playerNames;
    public TokenAutoSelectionManager tokenAutoSelectionManager;
    private void OnEnable()
    {
        // Each time the panel is enabled it goes back to the first group.
        isFirstGroupSelected = true;
        Setup2PlayerView(true);
    }
    public void OnClick2PlayerViewButtons()
    {
        // Flips the flag and redraws; the button for the current group is hidden and the other one
        // shown, so a click always offers the opposite group.
        isFirstGroupSelected = !isFirstGroupSelected;
        Setup2PlayerView(isFirstGroupSelected);
    }

    private void Setup2PlayerView(bool isFirstGroupSelected)
    {
        this.isFirstGroupSelected = isFirstGroupSelected;
        firstGroupButton.gameObject.SetActive(!isFirstGroupSelected);
        secondGroupButton.gameObject.SetActive(isFirstGroupSelected);
        firstGroupToggle.isOn = isFirstGroupSelected;
        secondGroupToggle.isOn = !isFirstGroupSelected;
    }

    /// <summary>
    /// storing the two player name and its respective selected token group
    /// </summary>
    public void StoreValuesForPlayers(int numberOfPlayers)
    {
        // Any count other than 2 or 3 falls through to four players.
        if (numberOfPlayers == 2)
        {
            StoreValuesForTwoPlayers();
        }
        else if (numberOfPlayers == 3)
        {
            StoreValuesForThreePlayers();
        }
        else
        {
            StoreValuesForFourPlayers();
        }
    }

    private void StoreValuesForTwoPlayers()
    {
        // The first group uses name fields 0 and 1 with colours 0 and 1; the second uses fields 2
        // and 3 with colours 2 and 3, so playerNames needs four entries.
        if (isFirstGroupSelected)
        {
            modeSelectionHandler.playbleUsers.Clear();
            for (int i = 0; i < 2; i++)
            {
                var player = new PlayerData();
                player.Name = playerNames[i].text;
                player.ColorType = (ColorType)i;
                Debug.LogError("Player Added : " + player.Name);
                modeSelectionHandler.playbleUsers.Add(player);
            }
        }
        else
        {
            modeSelectionHandler.playbleUsers.Clear();
            for (int i = 2; i < 4; i++)
            {
                var player = new PlayerData();
                player.Name = playerNames[i].text;
                player.ColorType = (ColorType)i;
                Debug.LogError("Player Added : " + player.Name);
                modeSelectionHandler.playbleUsers.Add(player);
            }
        }
    }

    private void StoreValuesForThreePlayers()
    {
        modeSelectionHandler.playbleUsers.Clear();
        for (int i = 0; i < 3; i++)
        {
            var player = new PlayerData();
            player.Name = playerNames[i].text;
            // Here the colour comes from the matching selection handler's selectedIndex, not from
            // the loop index, so three players can hold any colours.
            player.ColorType = (ColorType)tokenAutoSelectionManager.imageSelectionHandler[i]
                .selectedIndex;
            Debug.LogError("Player Added : " + player.Name);
            modeSelectionHandler.playbleUsers.Add(player);
        }
    }

    private void StoreValuesForFourPlayers()
    {
        modeSelectionHandler.playbleUsers.Clear();
        for (int i = 0; i < 4; i++)
        {
            var player = new PlayerData();
            player.Name = playerNames[i].text;
            // Four players take name field i and colour i in order, so every colour is used once.
            player.ColorType = (ColorType)i;
            modeSelectionHandler.playbleUsers.Add(player);
        }
    }
}

/*
 * Sets up the colour-dependent visuals of a board scene: token sprites and token types, and a row
 * of dice-socket images that show each player's colour, glow, label and avatar.
 * ChangeProfileImages must run before ActivateGlow, because it sets socketOffset, and ActivateGlow
 * adds that offset to the player index to pick a socket. Awake calls the static onColorChanged
 * hook, if one is assigned, each time a SnakeColorManager wakes.
 */
using System;
using System.Collections.Generic;
using Com.Peltaria.Ludo.GamePlay;
using UnityEngine;
using UnityEngine.UI;

using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Player = Com.Peltaria.Common.GamePlay.Player;

using ColorType = Com.Peltaria.Common.ColorType;
public class SnakeColorManager : MonoBehaviour
{
    /// <summary>
    /// Each image's parent must carry a Token component, because ChangeColor writes that
    /// component's TokenType.
    /// </summary>
    public Image[] tokenImages;
    /// <summary>
    /// Indexed by (int)ColorType, so the array order must follow the enum order.
    /// </summary>
    public Sprite[] tokenSprites;
    [SerializeField]
    private Image[] diceSocketImages;
    /// <summary>
    /// Also indexed by (int)ColorType. Each socket's children are used by position: child 0 is the
    /// label, child 1 the glow Image, child 2 the avatar Image.
    /// </summary>
    [SerializeField]
    private Sprite[] diceSocketSprites;
    [SerializeField]
    private Sprite[] glowImages;
    [SerializeField]
    private Text playerName;

    public static Action onColorChanged;

    /// <summary>
    /// Socket slot that holds player 0. ActivateGlow reads it, so its value after
    /// ChangeProfileImages decides which socket glows.
    /// </summary>
    private int socketOffset;
    private void Awake()
    {
        if (onColorChanged != null)
        {
            onColorChanged();
        }
    }

    public void ChangeColor(ColorType color, int index)
    {
        Debug.LogError("ChangeColor" + index);

        foreach (var item in tokenImages)
        {
            tokenImages[index].gameObject.SetActive(true);
        }
        // The same colour value picks the sprite and is cast to TokenType, so ColorType and
        // TokenType must list their members in matching order.
        tokenImages[index].sprite = tokenSprites[(int)color];
        tokenImages[index].transform.parent.GetComponent<Com.Peltaria.Common.GamePlay.Token>().TokenType = (Com.Peltaria.Common.GamePlay.TokenType)color;
        Debug.LogError("Token Index Set : " + tokenImages[index].transform.parent.GetComponent<Token>().TokenType);
    }

    public void DisableOther(int startIndex)
    {
        Debug.LogError("DisableOther" + startIndex);
        // Hides every token image from startIndex to the end. A startIndex at or past the array
        // length hides nothing.
        for (int i = startIndex; i < tokenImages.Length; i++)
        {
            tokenImages[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// color and playerNames need at least playerCount entries; diceSocketImages needs playerCount
    /// + socketOffset slots, e.g. 2 players use slots 1 and 2.
    /// </summary>
    public void ChangeProfileImages(List<ColorType> color, List<string> playerNames, int playerCount, SceneData sceneData)
    {
        // All sockets are hidden first, so sockets shown by an earlier call with more players do
        // not stay visible.
        for (int i = 0; i < diceSocketImages.Length; i++)
        {
            diceSocketImages[i].gameObject.SetActive(false);
        }

        // Example: 2 players give offset 1, so the loop fills slots 1 and 2. 4 players give offset
        // 0, so it fills slots 0 to 3.
        socketOffset = (playerCount == 2) ? 1 : 0;
            

        for (int i = 0; i < playerCount; i++)
        {
            diceSocketImages[i + socketOffset].gameObject.SetActive(true);
            // The label key is "P1" for the first player, "P2" for the second, and so on.
            LocalizationManager.instance.UpdateKeyValue(diceSocketImages[i + socketOffset].transform.GetChild(0).GetComponent<LocalizedText>(), "P" + (i + 1));
            diceSocketImages[i + socketOffset].sprite = diceSocketSprites[(int)color[i]];
            diceSocketImages[i + socketOffset].transform.GetChild(1).transform.GetComponent<Image>().sprite = glowImages[(int)color[i]];
        }

        // The local player's avatar comes from the saved "AvtarIndex" preference and goes on the
        // first slot used.
        diceSocketImages[0 + socketOffset].transform.GetChild(2).transform.GetComponent<Image>().sprite =
            AvtaarCollection.instance.avtaars[PlayerPrefs.GetInt("AvtarIndex")];

        if (sceneData.GameMode == GameMode.FakeMultiplayer || sceneData.GameMode == GameMode.RandomMultiplayer)
        {
            socketOffset = 1;
            // In both multiplayer modes the opponent's avatar index comes from sceneData. It
            // always goes into slot 2, whatever the player count.
            diceSocketImages[2].transform.GetChild(2).transform.GetComponent<Image>().sprite = AvtaarCollection.instance.avtaars[sceneData.OpponentAvtarIndex];
            diceSocketImages[2].transform.GetChild(2).transform.GetComponent<Image>().color = Color.white;
        }
        else if(playerCount == 2)
        {
            socketOffset = 1;
            // The upper bound of Random.Range for ints is exclusive, so this always gives a valid
            // index into the avatar array.
            diceSocketImages[2].transform.GetChild(2).transform.GetComponent<Image>().sprite = AvtaarCollection.instance.avtaars[UnityEngine.Random.Range(0, AvtaarCollection.instance.avtaars.Length)];
        }
        else
        {
            // In the remaining case, slots 1 to 3 all show the same saved avatar as the local
            // player.
            socketOffset = 0;
            diceSocketImages[1].transform.GetChild(2).transform.GetComponent<Image>().sprite = AvtaarCollection.instance.avtaars[UnityEngine.PlayerPrefs.GetInt("AvtarIndex")];
            diceSocketImages[2].transform.GetChild(2).transform.GetComponent<Image>().sprite = AvtaarCollection.instance.avtaars[UnityEngine.PlayerPrefs.GetInt("AvtarIndex")];
            diceSocketImages[3].transform.GetChild(2).transform.GetComponent<Image>().sprite = AvtaarCollection.instance.avtaars[UnityEngine.PlayerPrefs.GetInt("AvtarIndex")];
        }
        // socketOffset is reassigned above, so the slot turned white can differ from the first used slot.
        diceSocketImages[socketOffset].transform.GetChild(2).transform.GetComponent<Image>().color = Color.white;
    }

    /// <summary>
    /// Turns off the glow child on every socket, then turns it on only at socketOffset + index,
    /// where index is the player's 0-based position. It then sets the name label's key to "P" +
    /// (index + 1) and calls Start so the shown text updates.
    /// </summary>
    public void ActivateGlow(int index, Player currentPlayer)
    {

        for (int i = 0; i < diceSocketImages.Length; i++)
        {
            diceSocketImages[i].transform.GetChild(1).gameObject.SetActive(false);
        }
        diceSocketImages[socketOffset + index].transform.GetChild(1).gameObject.SetActive(true);
        playerName.gameObject.SetActive(true);
        playerName.GetComponent<LocalizedText>().key = "P" + (index + 1);
        playerName.GetComponent<LocalizedText>().Start();
    }
}

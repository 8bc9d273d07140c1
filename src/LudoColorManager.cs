/*
 * Recolours the board pockets at scene start from serialized colour and sprite sets. In the Snake
 * scene, Awake builds four pocket records by scene lookup, each holding only two tint images. In
 * other scenes it reads the players from the scene data, maps each player's colour to a pocket
 * through a seat sequence, gives the leftover pockets the unused colours and dims the empty seats.
 * Either way, Awake then raises the static onColorChanged hook, so its listeners run after the
 * setup above.
 */
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LudoColorManager : MonoBehaviour
{
    /// <summary>
    /// Scene references for one pocket, set in the inspector or, in Snake, built in Awake.
    /// </summary>
    [Serializable]
    public class PocketData
    {
        [SerializeField]
        public Image[] imagesToChangeColor;

        [SerializeField]
        public Image winHomeImage;

        [SerializeField]
        public Image[] homeImage;

        [SerializeField]
        public Image starImage;

        [SerializeField]
        public Image pocketImage;

        [SerializeField]
        public Image directionImage;

        [SerializeField]
        public Image[] tokens;

        [SerializeField]
        public Image diceImage;

        public TokenGlowAnimation[] tokenGlowAnimation;

        public Com.Peltaria.Ludo.GamePlay.TurnTimer turnTimer;

    }

    /// <summary>
    /// One colour's tint and sprite set. Players are matched to it by colorType, and First takes
    /// the first match, throwing if no entry has that colorType.
    /// </summary>
    [Serializable]
    public class PocketSource
    {
        [SerializeField]
        public Color color;

        [SerializeField]
        public Color homeColor;

        [SerializeField]
        public Sprite homeSource;

        [SerializeField]
        public Sprite starSource;

        [SerializeField]
        public Sprite pocketImageSource;

        [SerializeField]
        public Sprite directionImageSource;

        [SerializeField]
        public Sprite token;

        [SerializeField]
        public Sprite diceImage;

        public Sprite[] tokenAnimationSprites;
        public TokenType tokenType;
        public ColorType colorType; 
    }

    public PocketData[] pocketData;

    public PocketSource[] pocketSource;

    /// <summary>
    /// Static, so listeners stay attached across instances and scene loads until they are removed;
    /// it fires once per Awake.
    /// </summary>
    public static Action onColorChanged;
    /// <summary>
    /// Overlay images indexed by seat; enabling one dims that seat.
    /// </summary>
    public Image[] dimming;

    #region Unity Methods

    private void Awake()
    {
        if (SceneManager.GetActiveScene().name.Equals("Snake"))
        {
            pocketData = new PocketData[4];
            for (int i = 0; i < 4; i++)
            {
                pocketData[i] = new PocketData();
                pocketData[i].imagesToChangeColor = new Image[2];
                // Expects objects named Player1 to Player4. Slot 0 takes the image on the
                // grandchild, slot 1 the image on the first child.
                pocketData[i].imagesToChangeColor[0] = GameObject.Find("Player" + (i + 1)).transform.GetChild(0).GetChild(0).GetComponent<Image>();
                pocketData[i].imagesToChangeColor[1] = GameObject.Find("Player" + (i + 1)).transform.GetChild(0).GetComponent<Image>();
            }
        }
        else
        {
            SetInitialUI();
        }
        if (onColorChanged != null)
        {
            onColorChanged();
        }
    }

    void SetInitialUI()
    {
        SceneData sceneData = Utility.GetSceneData();
        Debug.Log("Players : " + sceneData.Players.Count);
        IList<PlayerData> players = sceneData.Players;
        // One slot per colour value 0 to 3, where -1 marks a colour no player took; a player
        // colour outside 0 to 3 throws. If the players hold colour values 0 and 2, colorsNotused
        // becomes colour values 1 and 3.
        int[] colorsUsed = new int[] { -1, -1, -1, -1 };
        for (int i = 0; i < players.Count; i++)
        {
            Debug.Log((int)players[i].ColorType);
            colorsUsed[(int)players[i].ColorType] = 1;
        }
        List<ColorType> colorsNotused = new List<ColorType>();
        for (int i = 0; i < colorsUsed.Length; i++)
        {
            if (colorsUsed[i] == -1)
            {
                colorsNotused.Add((ColorType)i);
            }
        }
        DisableInactivePlayers(players.Count);

        Debug.Log(players.Count);
        // sequence[i] is the pocket for the i-th player; the rest of the sequence lists the
        // pockets no player uses.
        int[] sequence = GetSequence(players.Count);

        for (int i = 0; i < players.Count; i++)
        {
            PocketSource source = pocketSource.First(p => p.colorType == players[i].ColorType);
            ChangePocketData(pocketData[sequence[i]], source);
        }

        // Gives each leftover pocket an unused colour in ascending colour order, so all four
        // pockets end up with different colours. With two players, pockets 0 and 2 (sequence[2]
        // and sequence[3]) take the first and second unused colours.
        for (int i = players.Count; i < sequence.Length; i++)
        {
            PocketSource source = pocketSource.First(p => p.colorType == colorsNotused[i - players.Count]);
            ChangePocketData(pocketData[sequence[i]], source);
        }

    }

    /// <summary>
    /// Tints are set in every scene. The sprite, token type, glow and timer changes happen only
    /// outside Snake.
    /// </summary>
    private void ChangePocketData(PocketData pocketData, PocketSource pocketSource)
    {
        for (int i = 0; i < pocketData.imagesToChangeColor.Length; i++)
        {
            pocketData.imagesToChangeColor[i].color = pocketSource.color.ChangeLightness(1f);
        }
        pocketData.winHomeImage.color = pocketSource.homeColor;
        if (!SceneManager.GetActiveScene().name.Equals("Snake"))
        {
            for (int i = 0; i < pocketData.homeImage.Length; i++)
            {
                pocketData.homeImage[i].sprite = pocketSource.homeSource;
            }

            pocketData.starImage.sprite = pocketSource.starSource;
            pocketData.directionImage.sprite = pocketSource.directionImageSource;
            pocketData.pocketImage.sprite = pocketSource.pocketImageSource;
            for (int i = 0; i < pocketData.tokens.Length; i++)
            {
                pocketData.tokens[i].sprite = pocketSource.token;
                // The Token component sits on each token image's parent. Its type is set by
                // casting the colour value, so TokenType and ColorType values must line up.
                pocketData.tokens[i].transform.parent.GetComponent<Token>().TokenType = (TokenType)pocketSource.colorType;
                Debug.LogError("Token Type : " + pocketData.tokens[i].transform.parent.GetComponent<Token>().TokenType);
            }
            pocketData.diceImage.sprite = pocketSource.diceImage;
            for (int i = 0; i < pocketData.tokenGlowAnimation.Length; i++)
            {
                pocketData.tokenGlowAnimation[i].sprites = pocketSource.tokenAnimationSprites;
            }
            // The timer colours are the same for every pocket and are not taken from the source.
            pocketData.turnTimer.barColor = new Color(0.3f, 1f, 0f);
            pocketData.turnTimer.pinColor = new Color(0.3f, 0.3f, 0.3f);
        }

    }

    /// <summary>
    /// Valid for 2 to 4 players only; one player gives index -1 and throws. For two players pockets
    /// 3 and 1 are used, by seats 0 and 2.
    /// </summary>
    int[] GetSequence(int numberofPlayers)
    {
        int[][] sequence = new int[][]{
            new int[] { 3, 1, 0, 2 }, new int[] { 3, 0, 1, 2 }, new int[] { 3, 0, 1, 2 }
        };

        return sequence[numberofPlayers - 2];

    }

    /// <summary>
    /// Has an effect only in the Ludo scene; playerIndex is a seat index into dimming.
    /// </summary>
    public void DisablePlayer(int playerIndex)
    {
        if (SceneManager.GetActiveScene().name.Equals("Ludo"))
        {
            dimming[playerIndex].enabled = true;
        }
    }

    /// <summary>
    /// Dims the seats not used by any player (dimming is indexed by seat, as in DisablePlayer); four
    /// players need none dimmed.
    /// </summary>
    private void DisableInactivePlayers(int numberOfPlayers)
    {
        if (numberOfPlayers == 2)
        {
            dimming[1].enabled = true;
            dimming[3].enabled = true;

        }
        else if (numberOfPlayers == 3)
        {
            dimming[3].enabled = true;
        }
    }
    #endregion
}

// The start's builder for scene 3 "Snake": creates the objects and components the scene's scripts look up.
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Ludo.GamePlay;
using Com.Peltaria.Ludo.GamePlay.Powerups;
using Com.Peltaria.Snake.GamePlay;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds scene 3 "Snake": a 100-cell board shared by the four seats Player1..Player4 (one token
    /// each), ladder feet and snake heads carrying their destination, the dice, the seat sockets
    /// that SnakeColorManager colours, and the hidden Redo use timer the single-player roll waits on.
    /// The kept objects (SceneData, Audio, NSDK, LocalizationManager, AvtaarCollection) come from scene 0.
    /// </summary>
    public static class SnakeScene
    {
        /// <summary>Ladders of a classic board: foot cell, top cell (1..100).</summary>
        private static readonly int[,] Ladders = { { 1, 38 }, { 4, 14 }, { 9, 31 }, { 21, 42 }, { 28, 84 }, { 36, 44 }, { 51, 67 }, { 71, 91 }, { 80, 100 } };

        /// <summary>Snakes of a classic board: head cell, tail cell (1..100).</summary>
        private static readonly int[,] Snakes = { { 16, 6 }, { 47, 26 }, { 49, 11 }, { 56, 53 }, { 62, 19 }, { 64, 60 }, { 87, 24 }, { 93, 73 }, { 95, 75 }, { 98, 78 } };

        /// <summary>Creates the scene's objects, sets their fields and wires their buttons.</summary>
        public static void Build()
        {
            Debug.Log("Building scene Snake");
            GameController controller = SceneKit.Make<GameController>("GameController");
            Transform canvas = SceneKit.Make("Canvas").transform;

            // The board: path[i] is cell i + 1; every cell restacks its tokens (MultipleTokenHandler).
            Transform board = SceneKit.Make("Board", canvas).transform;
            GameObject[] path = new GameObject[100];
            for (int i = 0; i < path.Length; i++)
            {
                path[i] = SceneKit.Make("Cell" + (i + 1), board);
                Cell cell = path[i].AddComponent<Cell>();
                path[i].AddComponent<MultipleTokenHandler>();
                if (i == 99)
                {
                    SceneKit.Set(cell, "cellType", CellType.Winner);
                }
            }
            for (int l = 0; l < Ladders.GetLength(0); l++)
            {
                Cell foot = path[Ladders[l, 0] - 1].GetComponent<Cell>();
                SceneKit.Set(foot, "cellType", CellType.Ladder);
                SceneKit.Set(foot, "destinationCell", Ladders[l, 1] - 1);
            }
            for (int s = 0; s < Snakes.GetLength(0); s++)
            {
                Cell head = path[Snakes[s, 0] - 1].GetComponent<Cell>();
                SceneKit.Set(head, "cellType", CellType.Snake);
                SceneKit.Set(head, "destinationCell", Snakes[s, 1] - 1);
                SceneKit.Set(SceneKit.Make<TokenMovementOnSnake>("SnakeSlide", head.transform), "slideTime", 1f);
            }

            // Seats: [0] Color (Image, [0] Inner Image), [1] Name (first Text, Animator), [2] TurnTimer, [3] Token<n>.
            Image[] tokenImages = new Image[4];
            for (int k = 0; k < 4; k++)
            {
                SnakePlayer player = SceneKit.Make<SnakePlayer>("Player" + (k + 1), canvas);
                Image color = SceneKit.Image("Color", player.transform);
                SceneKit.Image("Inner", color.transform);
                SceneKit.Text("Name", player.transform).gameObject.AddComponent<Animator>();

                TurnTimer timer = SceneKit.Make<TurnTimer>("TurnTimer", player.transform);
                Image bar = SceneKit.Image("Fill", timer.transform);
                timer.bar = bar;
                timer.skippedImages = new[] { SceneKit.Image("Skip1", timer.transform), SceneKit.Image("Skip2", timer.transform), SceneKit.Image("Skip3", timer.transform) };

                GameObject tokenObject = SceneKit.Make("Token" + (k + 1), player.transform);
                Token token = tokenObject.AddComponent<Token>();
                SceneKit.Set(token, "tokenIndex", 0);
                SceneKit.Set(token, "playerIndex", k);
                SceneKit.Set(token, "tokenType", (TokenType)k);
                tokenObject.AddComponent<Button>();
                tokenObject.AddComponent<GraphicRaycaster>();
                tokenObject.AddComponent<Canvas>();
                tokenObject.AddComponent<HandleTokenClick>();
                tokenImages[k] = SceneKit.Image("Image", tokenObject.transform);
                tokenImages[k].gameObject.AddComponent<Animator>();
                TokenGlowAnimation glow = tokenImages[k].gameObject.AddComponent<TokenGlowAnimation>();
                glow.sprites = SceneKit.Sprites("TokenGlow", 2);
                glow.enabled = false;

                SceneKit.Set(player, "turnTimer", timer);
                SceneKit.Set(player, "tokens", new[] { token });
                SceneKit.Set(player, "path", path);
            }

            Button dice = SceneKit.Dice(canvas).GetComponent<Button>();
            dice.onClick.AddListener(controller.OnDiceClicked);

            // Seat sockets around the board: [0] Name (LocalizedText "P<n>"), [1] Glow (whose turn), [2] Avatar;
            // each with the pass-and-play "tap the dice" indicator.
            Image[] sockets = new Image[4];
            GameObject[] indicators = new GameObject[4];
            for (int k = 0; k < 4; k++)
            {
                sockets[k] = SceneKit.Image("Socket" + (k + 1), canvas);
                Localized(SceneKit.Text("Name", sockets[k].transform), "P" + (k + 1));
                SceneKit.Image("Glow", sockets[k].transform);
                SceneKit.Image("Avatar", sockets[k].transform);
                indicators[k] = SceneKit.Hidden("TapDiceIndicator", sockets[k].transform);
                indicators[k].AddComponent<Image>();
            }
            Text turnName = Localized(SceneKit.Text("TurnName", canvas), "P1");

            // Snake shows no power-up row; slot 2 (Redo) only holds the use timer a held roll waits on:
            // children [0] Glow, [1] Button, [2] Normal, [3] WatchVideo, [4] UseTimer (built inactive).
            PowerUpUI powerUpUI = SceneKit.Make<PowerUpUI>("PowerUps", canvas);
            GameObject redoSlot = SceneKit.Make("RedoSlot", powerUpUI.transform);
            PowerUpUIData redo = new PowerUpUIData { glow = SceneKit.Image("Glow", redoSlot.transform) };
            GameObject redoButton = SceneKit.Hidden("RedoButton", redoSlot.transform);
            redoButton.AddComponent<Image>();
            redo.button = redoButton.AddComponent<Button>();
            SceneKit.Hidden("Normal", redoSlot.transform);
            redo.watchVideo = SceneKit.Hidden("WatchVideo", redoSlot.transform);
            GameObject useTimer = SceneKit.Hidden("RedoUseTimer", redoSlot.transform);
            useTimer.AddComponent<Image>();
            useTimer.AddComponent<PowerUseTimer>().powerUpType = PowerUpType.Redo;
            powerUpUI.powerUpUIData = new[] { new PowerUpUIData(), new PowerUpUIData(), redo };
            GameObject powerUpHint = SceneKit.Hidden("PowerUpTutorialIndicator", canvas);
            powerUpHint.AddComponent<Image>();

            UIManager uiManager = SceneKit.Make<UIManager>("UIManager");
            SceneKit.Set(uiManager, "diceClick", dice);
            SceneKit.Set(uiManager, "diceGameObject", dice.transform);
            SceneKit.Set(uiManager, "powerUps", powerUpUI.gameObject);
            SceneKit.Set(uiManager, "powerUpTutorialIndicator", powerUpHint);
            SceneKit.Set(uiManager, "diceClickIndicator", indicators);
            SceneKit.Set(uiManager, "diceParents", new Transform[0]);
            SceneKit.Set(uiManager, "profileFrames", new RectTransform[0]);
            SceneKit.Set(uiManager, "names", new Text[0]);
            SceneKit.Set(uiManager, "snakeDiceText", new Text[0]);
            SceneKit.Set(uiManager, "profilePictures", new Image[0]);
            SceneKit.Set(uiManager, "crowns", new Image[0]);
            SceneKit.Set(uiManager, "diceSocketSprites", new Sprite[0]);
            SceneKit.Set(uiManager, "crownSprites", new Sprite[0]);
            SceneKit.Set(uiManager, "avtaarSprites", new Sprite[0]);

            SnakeColorManager colorManager = SceneKit.Make<SnakeColorManager>("SnakeColorManager");
            colorManager.tokenImages = tokenImages;
            colorManager.tokenSprites = SceneKit.Sprites("Token", 4);
            SceneKit.Set(colorManager, "diceSocketImages", sockets);
            SceneKit.Set(colorManager, "diceSocketSprites", SceneKit.Sprites("Socket", 4));
            SceneKit.Set(colorManager, "glowImages", SceneKit.Sprites("SocketGlow", 4));
            SceneKit.Set(colorManager, "playerName", turnName);

            // LudoColorManager's Snake branch finds Player1..Player4 (built above); the win code dims through it.
            LudoColorManager ludoColorManager = SceneKit.Make<LudoColorManager>("LudoColorManager");
            ludoColorManager.pocketSource = new LudoColorManager.PocketSource[0];
            ludoColorManager.dimming = new Image[0];
            SceneKit.Make<BackButtonHandler>("BackButtonHandler");

            // Online only: the overlay shown while the opponent gets ready.
            GameObject waiting = SceneKit.Hidden("WaitingScreen", canvas);
            SceneKit.Text("Text", waiting.transform, "Waiting for the opponent");
            controller.waitingScreen = waiting;
            SceneKit.Set(controller, "gameType", GameType.Snake);
            SceneKit.Set(controller, "players", new Player[4]);
            SceneKit.End();
        }

        /// <summary>Gives a label a LocalizedText with that key and one font size for every language group.</summary>
        private static Text Localized(Text text, string key)
        {
            LocalizedText localized = text.gameObject.AddComponent<LocalizedText>();
            localized.key = key;
            localized.fontSizes = new[] { 42, 42, 42 };
            return text;
        }
    }
}

// The start's builder for scene 2 "Ludo": creates the objects and components the scene's scripts look up.
using System.Collections.Generic;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Ludo.GamePlay;
using Com.Peltaria.Ludo.GamePlay.Powerups;
using Com.Peltaria.Ludo.Tutorials;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds scene 2 "Ludo": the board (a 52-cell ring, each seat's home column and winner cell),
    /// four seats with their tokens, the dice, the power-up row, the tutorial, chat and the panels.
    /// Seats go round the board in turn order; seat k starts on ring cell 13k.
    /// </summary>
    public static class LudoScene
    {
        /// <summary>
        /// The shared ring's length; ring indices wrap modulo this.
        /// </summary>
        private const int RingSize = 52;
        /// <summary>
        /// Distance between seat starts: seat k starts on cell 13k, i.e. 0, 13, 26 and 39.
        /// </summary>
        private const int SeatStride = 13;
        /// <summary>
        /// A star lies 8 cells past each start: cells 8, 21, 34 and 47.
        /// </summary>
        private const int StarOffset = 8;

        /// <summary>
        /// Indexed by seat for tokens and by colour for pocketSource; sprite names are built from
        /// these, e.g. "Blue" + "Home".
        /// </summary>
        private static readonly string[] ColorNames = { "Blue", "Red", "Green", "Yellow" };
        /// <summary>
        /// RGB colours in the same order as ColorNames.
        /// </summary>
        private static readonly Color[] SeatColors =
        {
            new Color(0f, 130f / 255f, 204f / 255f),
            new Color(212f / 255f, 32f / 255f, 28f / 255f),
            new Color(120f / 255f, 187f / 255f, 34f / 255f),
            new Color(246f / 255f, 229f / 255f, 0f)
        };
        /// <summary>
        /// Slot p is also cast to PowerUpType p, and MakePowerUpSlot compares p with
        /// (int)PowerUpType.Redo, so these names line up with those values by position.
        /// </summary>
        private static readonly string[] PowerUpNames = { "DoubleDice", "ForcedSix", "Redo" };

        /// <summary>What one seat's builder made, for the fields that point at it.</summary>
        private sealed class Seat
        {
            public LudoPlayer Player;
            public Image Color;
            public Text Name;
            public Image Pocket;
            public Image Dim;
            public Image Crown;
            /// <summary>
            /// Filled by MakeSeat, one entry per token index 0 to 3.
            /// </summary>
            public Token[] Tokens = new Token[4];
            public Image[] TokenImages = new Image[4];
            public TokenGlowAnimation[] Glows = new TokenGlowAnimation[4];
            /// <summary>
            /// DiceParent, DiceFrame, Timer and TapDiceHint are filled later by MakeDiceParent, so
            /// a Seat is complete only after both builders have run for it.
            /// </summary>
            public GameObject DiceParent;
            public Image DiceFrame;
            public TurnTimer Timer;
            public GameObject TapDiceHint;
        }

        /// <summary>Each seat's own cells: the home column, its winner cell and the arrow at its entrance.</summary>
        private sealed class Home
        {
            /// <summary>
            /// Path positions 51 to 55 of the owning seat.
            /// </summary>
            public Cell[] Column = new Cell[5];
            /// <summary>
            /// Path position 56, the last one.
            /// </summary>
            public Cell Win;
            public Image Arrow;
        }

        /// <summary>Creates the scene's objects, sets their fields and wires their buttons.</summary>
        public static void Build()
        {
            Debug.Log("Building scene Ludo");

            // Board: the shared ring, then per seat its home column, winner cell and arrow.
            GameObject board = SceneKit.Make("Board");
            Transform ring = SceneKit.Make("Ring", board.transform).transform;
            Cell[] ringCells = new Cell[RingSize];
            for (int i = 0; i < RingSize; i++)
            {
                // The modulo picks each cell's type: 0, 13, 26 and 39 are Start; 8, 21, 34 and 47
                // are Star; the rest are Normal. Only Start and Star cells get an Image, since
                // only they are recoloured.
                CellType type = i % SeatStride == 0 ? CellType.Start : i % SeatStride == StarOffset ? CellType.Star : CellType.Normal;
                ringCells[i] = MakeCell("Cell" + i.ToString("00"), ring, type, type != CellType.Normal);
            }
            Home[] homes = new Home[4];
            for (int k = 0; k < 4; k++)
            {
                Transform column = SceneKit.Make("Home" + k, board.transform).transform;
                homes[k] = new Home();
                for (int h = 0; h < 5; h++)
                {
                    // Home cells and the winner cell all carry Images because LudoColorManager
                    // recolours them.
                    homes[k].Column[h] = MakeCell("H" + h, column, CellType.Safe, true);
                }
                homes[k].Win = MakeCell("Win", column, CellType.Winner, true);
                homes[k].Arrow = SceneKit.Image("Arrow", column);
            }

            // Seats with tokens in their pockets, and the dice holders beside them.
            Seat[] seats = new Seat[4];
            // All seats are made before any dice holder, so End activates the four seats before
            // the four DiceParent roots.
            for (int k = 0; k < 4; k++)
            {
                seats[k] = MakeSeat(k);
            }
            for (int k = 0; k < 4; k++)
            {
                MakeDiceParent(k, seats[k]);
            }

            // The dice, with a canvas of its own so it draws over the seat it moves to.
            DiceRoll diceRoll = SceneKit.Dice(null);
            // SceneKit.Dice with a null parent makes the dice a root of its own.
            GameObject diceObject = diceRoll.gameObject;
            Button diceButton = diceObject.GetComponent<Button>();
            // "DiceImage" is the child SceneKit.Dice creates to carry the faces and the clip
            // animator.
            Image diceImage = diceObject.transform.Find("DiceImage").GetComponent<Image>();
            diceObject.AddComponent<Canvas>();

            // Power-ups (seat 0's): one slot per PowerUpType, children [0] glow, [1] button,
            // [2] normal look, [3] watch-video with its loading timer, [4] the use timer.
            GameObject powerUps = SceneKit.Make("PowerUps");
            // The PowerUps root is handed to both the first seat's player and UIManager below.
            PowerUpUI powerUpUI = powerUps.AddComponent<PowerUpUI>();
            PowerUpUIData[] powerUpData = new PowerUpUIData[3];
            for (int p = 0; p < 3; p++)
            {
                powerUpData[p] = MakePowerUpSlot(p, powerUps.transform, powerUpUI);
            }
            powerUpUI.powerUpUIData = powerUpData;
            // Only seat 0's player receives the power-up row.
            SceneKit.Set(seats[0].Player, "powerUpUI", powerUpUI);

            // Panels the scripts open: waiting screen, power-up hint and reload panel, turn-missed notices.
            GameObject panels = SceneKit.Make("Panels");
            GameObject waitingScreen = SceneKit.Hidden("WaitingScreen", panels.transform);
            SceneKit.Text("Message", waitingScreen.transform, "Waiting for opponent...");
            GameObject powerUpHint = SceneKit.Hidden("PowerUpHint", panels.transform);
            SceneKit.Text("Message", powerUpHint.transform, "Not happy with the roll? Tap Redo to roll again");
            GameObject reloadPanel = SceneKit.Hidden("PowerUpReloadPanel", panels.transform);
            SceneKit.Text("Message", reloadPanel.transform, "Watch a video to get 2 power-ups");
            Animator banner = SceneKit.Make<Animator>("TurnMissedBanner", panels.transform);
            // The banner's Animator starts disabled.
            banner.enabled = false;
            GameObject allTurnsMissed = SceneKit.Hidden("AllTurnsMissed", panels.transform);
            SceneKit.Text("Message", allTurnsMissed.transform, "You missed 3 turns");
            GameObject templates = SceneKit.Hidden("Templates", panels.transform);
            // The hidden chat-message Text becomes ChatService's msgParent in MakeChat.
            Text chatMessageTemplate = SceneKit.Text("ChatMessage", templates.transform);

            // Profile frames: [0] the local player, [1] the opponent (seat 2), whose avatar is shown.
            GameObject profiles = SceneKit.Make("Profiles");
            RectTransform playerFrame = SceneKit.Make("PlayerFrame", profiles.transform).GetComponent<RectTransform>();
            Image playerAvatar = SceneKit.Image("PlayerAvatar", playerFrame);
            // Only the local player's frame loads its picture through GetProfilePic.
            playerAvatar.gameObject.AddComponent<GetProfilePic>().onScreenPic = playerAvatar;
            RectTransform opponentFrame = SceneKit.Make("OpponentFrame", profiles.transform).GetComponent<RectTransform>();
            Image opponentAvatar = SceneKit.Image("OpponentAvatar", opponentFrame);

            GameObject gameControllerObject = SceneKit.Make("GameController");
            GameController gameController = gameControllerObject.AddComponent<GameController>();
            // SceneKit.Dice adds no listener of its own, so this is the dice button's only action.
            diceButton.onClick.AddListener(gameController.OnDiceClicked);
            SceneKit.Button("WatchVideo", reloadPanel.transform, gameController.ShowVideoPowerUp);
            SceneKit.Button("Close", reloadPanel.transform, () =>
            {
                reloadPanel.SetActive(false);
                // The panel is hidden before GameController.SetActiveFalse runs.
                gameController.SetActiveFalse();
            });

            // Seats: path, special cell, colours.
            Player[] players = new Player[4];
            for (int k = 0; k < 4; k++)
            {
                Seat seat = seats[k];
                // 51 ring cells, 5 home cells and the winner cell make 57. The ring wraps: for
                // seat 1, i = 0 is cell 13 and i = 50 is (13 + 50) % 52 = 11.
                GameObject[] path = new GameObject[57];
                for (int i = 0; i < 51; i++)
                {
                    path[i] = ringCells[(SeatStride * k + i) % RingSize].gameObject;
                }
                for (int h = 0; h < 5; h++)
                {
                    path[51 + h] = homes[k].Column[h].gameObject;
                }
                path[56] = homes[k].Win.gameObject;
                SceneKit.Set(seat.Player, "path", path);
                // The special cell is the ring cell just before the seat's start, which its path
                // never reaches: cell 51 for seat 0 and (39 + 51) % 52 = 38 for seat 3.
                SceneKit.Set(seat.Player, "specialCell", ringCells[(SeatStride * k + 51) % RingSize]);
                SceneKit.Set(seat.Player, "tokens", seat.Tokens);
                SceneKit.Set(seat.Player, "diceParent", seat.DiceParent);
                // turnTimer is set directly; the other fields go through SceneKit.Set by name.
                seat.Player.turnTimer = seat.Timer;
                players[k] = seat.Player;
            }
            // Players are stored in seat order, the same order as every per-seat array below
            // except pocketData.
            SceneKit.Set(gameController, "players", players);
            SceneKit.Set(gameController, "gameType", GameType.Ludo);
            gameController.waitingScreen = waitingScreen;

            // UIManager.
            UIManager uiManager = SceneKit.Make<UIManager>("UIManager");
            Transform[] diceParents = new Transform[4];
            Text[] names = new Text[4];
            Image[] crowns = new Image[4];
            GameObject[] tapDiceHints = new GameObject[4];
            for (int k = 0; k < 4; k++)
            {
                diceParents[k] = seats[k].DiceParent.transform;
                names[k] = seats[k].Name;
                crowns[k] = seats[k].Crown;
                tapDiceHints[k] = seats[k].TapDiceHint;
            }
            SceneKit.Set(uiManager, "diceParents", diceParents);
            SceneKit.Set(uiManager, "diceGameObject", diceObject.transform);
            SceneKit.Set(uiManager, "dice", diceImage);
            SceneKit.Set(uiManager, "diceClick", diceButton);
            SceneKit.Set(uiManager, "names", names);
            // Empty arrays leave these fields non-null in this scene.
            SceneKit.Set(uiManager, "snakeDiceText", new Text[0]);
            SceneKit.Set(uiManager, "diceSocketSprites", new Sprite[0]);
            // Only the opponent's avatar image is passed; the local avatar is filled by its own
            // GetProfilePic.
            SceneKit.Set(uiManager, "profilePictures", new[] { opponentAvatar });
            SceneKit.Set(uiManager, "crownSprites", SceneKit.Sprites("Crown", 4));
            SceneKit.Set(uiManager, "crowns", crowns);
            uiManager.powerUps = powerUps;
            SceneKit.Set(uiManager, "powerUpReloadPanel", reloadPanel);
            // Twelve blank avatar sprites named Avatar0 to Avatar11.
            SceneKit.Set(uiManager, "avtaarSprites", SceneKit.Sprites("Avatar", 12));
            SceneKit.Set(uiManager, "profileFrames", new[] { playerFrame, opponentFrame });
            SceneKit.Set(uiManager, "bannerNotification", banner);
            SceneKit.Set(uiManager, "allTurnMisssed", allTurnsMissed);
            SceneKit.Set(uiManager, "diceClickIndicator", tapDiceHints);
            uiManager.powerUpTutorialIndicator = powerUpHint;

            // LudoColorManager: pocket p belongs to seat (p + 1) % 4 (see GetSequence and the seat order).
            LudoColorManager colorManager = SceneKit.Make<LudoColorManager>("LudoColorManager");
            colorManager.pocketData = new LudoColorManager.PocketData[4];
            for (int p = 0; p < 4; p++)
            {
                // The seat is rotated by one: pocket 0 belongs to seat 1, 1 to 2, 2 to 3, and 3 to
                // seat 0.
                int k = (p + 1) % 4;
                Seat seat = seats[k];
                Cell[] column = homes[k].Column;
                Image[] homeImages = new Image[5];
                for (int h = 0; h < 5; h++)
                {
                    homeImages[h] = column[h].GetComponent<Image>();
                }
                // Each entry gathers that seat's recoloured parts: its colour image and start cell
                // (13k), its star (13k + 8), its home column and winner cell, arrow, pocket, token
                // looks, dice frame, glows and turn timer.
                colorManager.pocketData[p] = new LudoColorManager.PocketData
                {
                    imagesToChangeColor = new[] { seat.Color, ringCells[SeatStride * k].GetComponent<Image>() },
                    winHomeImage = homes[k].Win.GetComponent<Image>(),
                    homeImage = homeImages,
                    starImage = ringCells[SeatStride * k + StarOffset].GetComponent<Image>(),
                    pocketImage = seat.Pocket,
                    directionImage = homes[k].Arrow,
                    tokens = seat.TokenImages,
                    diceImage = seat.DiceFrame,
                    tokenGlowAnimation = seat.Glows,
                    turnTimer = seat.Timer
                };
            }
            colorManager.pocketSource = new LudoColorManager.PocketSource[4];
            for (int c = 0; c < 4; c++)
            {
                string colorName = ColorNames[c];
                // pocketSource is indexed by colour, not seat; TokenType and ColorType are cast
                // from that colour index.
                colorManager.pocketSource[c] = new LudoColorManager.PocketSource
                {
                    color = SeatColors[c],
                    homeColor = SeatColors[c],
                    homeSource = SceneKit.Sprite(colorName + "Home"),
                    starSource = SceneKit.Sprite(colorName + "Star"),
                    pocketImageSource = SceneKit.Sprite(colorName + "Pocket"),
                    directionImageSource = SceneKit.Sprite(colorName + "Arrow"),
                    token = SceneKit.Sprite(colorName + "Token"),
                    diceImage = SceneKit.Sprite(colorName + "Dice"),
                    tokenAnimationSprites = SceneKit.Sprites(colorName + "TokenGlow", 4),
                    tokenType = (TokenType)c,
                    colorType = (ColorType)c
                };
            }
            // Dimming stays in plain seat order, unlike pocketData.
            Image[] dimming = new Image[4];
            for (int k = 0; k < 4; k++)
            {
                dimming[k] = seats[k].Dim;
            }
            colorManager.dimming = dimming;

            // The tutorial's token step highlights seat 0's first token.
            MakeTutorial(seats[0].Tokens[0].gameObject, diceObject);
            MakeChat(gameController, chatMessageTemplate.transform);
            SceneKit.Make<BackButtonHandler>("BackButtonHandler");

            // Every root made during Build stays inactive until now and is activated in creation
            // order, so all the fields set above are in place first.
            SceneKit.End();
        }

        /// <summary>A path cell (its Awake makes the "Step(Clone)" child); cells that get recoloured carry an Image.</summary>
        private static Cell MakeCell(string name, Transform parent, CellType type, bool withImage)
        {
            GameObject go = SceneKit.Make(name, parent);
            // The Image is added before Cell and MultipleTokenHandler, and only for cells flagged
            // for recolouring.
            if (withImage)
            {
                go.AddComponent<Image>();
            }
            Cell cell = go.AddComponent<Cell>();
            SceneKit.Set(cell, "cellType", type);
            go.AddComponent<MultipleTokenHandler>();
            return cell;
        }

        /// <summary>
        /// Seat k: [0] Color (the seat colour Player reads), [1] Name (the first Text), [2] Pocket
        /// with the four slots and tokens S{k}T0..S{k}T3, then the crown and the dimming image.
        /// </summary>
        private static Seat MakeSeat(int k)
        {
            Seat seat = new Seat();
            GameObject go = SceneKit.Make("Seat" + k);
            seat.Player = go.AddComponent<LudoPlayer>();
            seat.Color = SceneKit.Image("Color", go.transform);

            // The default text reads "Player 1" to "Player 4", and the LocalizedText key is "P1"
            // to "P4" with the same font size in all three entries.
            seat.Name = SceneKit.Text("Name", go.transform, "Player " + (k + 1));
            seat.Name.gameObject.AddComponent<Animator>();
            LocalizedText localizedText = seat.Name.gameObject.AddComponent<LocalizedText>();
            localizedText.key = "P" + (k + 1);
            localizedText.fontSizes = new[] { 42, 42, 42 };
            // Seats 1 and 2 get UIFlippable on their name.
            if (k == 1 || k == 2)
            {
                seat.Name.gameObject.AddComponent<UIFlippable>();
            }
            // Only seat 2, whose avatar the opponent frame shows, gets LocalizeMultiplayerName,
            // and its key is "P2".
            if (k == 2)
            {
                LocalizeMultiplayerName multiplayerName = seat.Name.gameObject.AddComponent<LocalizeMultiplayerName>();
                multiplayerName.key = "P2";
            }

            seat.Pocket = SceneKit.Image("Pocket", go.transform);
            for (int j = 0; j < 4; j++)
            {
                GameObject slot = SceneKit.Make("Slot" + j, seat.Pocket.transform);
                // Tokens are named S{k}T{j}, e.g. "S2T3", and each sits in its own slot;
                // StartCellToHome receives that slot as its parent.
                GameObject tokenObject = SceneKit.Make("S" + k + "T" + j, slot.transform);
                Token token = tokenObject.AddComponent<Token>();
                // The token's type follows the seat index, while pocketSource's token type follows
                // the colour index.
                SceneKit.Set(token, "tokenType", (TokenType)k);
                SceneKit.Set(token, "tokenIndex", j);
                SceneKit.Set(token, "playerIndex", k);
                tokenObject.AddComponent<Button>();
                tokenObject.AddComponent<GraphicRaycaster>();
                tokenObject.AddComponent<Canvas>();
                StartCellToHome toHome = tokenObject.AddComponent<StartCellToHome>();
                SceneKit.Set(toHome, "parent", slot);
                tokenObject.AddComponent<HandleTokenClick>();

                GameObject look = SceneKit.Make("Image", tokenObject.transform);
                seat.TokenImages[j] = look.AddComponent<Image>();
                look.AddComponent<Animator>();
                TokenGlowAnimation glow = look.AddComponent<TokenGlowAnimation>();
                glow.enabled = false;
                // The glow frames use the same names as that colour's tokenAnimationSprites, e.g.
                // BlueTokenGlow0 to BlueTokenGlow3.
                glow.sprites = SceneKit.Sprites(ColorNames[k] + "TokenGlow", 4);
                seat.Glows[j] = glow;
                seat.Tokens[j] = token;
            }

            seat.Crown = SceneKit.Image("Crown", go.transform);
            // The crown and dim objects stay active; only their Image (and the crown's Animator)
            // start disabled.
            seat.Crown.enabled = false;
            seat.Crown.gameObject.AddComponent<Animator>().enabled = false;
            seat.Dim = SceneKit.Image("Dim", go.transform);
            seat.Dim.enabled = false;
            return seat;
        }

        /// <summary>
        /// DiceParent{k}: [0] Frame (Animator + Image) with [0] Glow, [1] TurnTimer with [0] Fill and
        /// three skipped-turn pins, [2] the pass-and-play "tap the dice" hint.
        /// </summary>
        private static void MakeDiceParent(int k, Seat seat)
        {
            // Each DiceParent is a root of its own, and the children are made in the order the
            // summary lists.
            GameObject go = SceneKit.Make("DiceParent" + k);
            GameObject frame = SceneKit.Make("Frame", go.transform);
            seat.DiceFrame = frame.AddComponent<Image>();
            frame.AddComponent<Animator>();
            SceneKit.Hidden("Glow", frame.transform);

            GameObject timerObject = SceneKit.Make("TurnTimer", go.transform);
            TurnTimer timer = timerObject.AddComponent<TurnTimer>();
            // Fill becomes the timer's bar, followed by three pins for skipped turns.
            timer.bar = SceneKit.Image("Fill", timerObject.transform);
            timer.skippedImages = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                timer.skippedImages[i] = SceneKit.Image("Pin" + i, timerObject.transform);
            }
            seat.Timer = timer;

            // The hint starts hidden.
            seat.TapDiceHint = SceneKit.Hidden("TapDiceHint", go.transform);
            SceneKit.Text("Message", seat.TapDiceHint.transform, "Tap the dice");
            seat.DiceParent = go;
        }

        /// <summary>One power-up slot (see Build) with its buttons wired to PowerUpUI.</summary>
        private static PowerUpUIData MakePowerUpSlot(int p, Transform parent, PowerUpUI powerUpUI)
        {
            string name = PowerUpNames[p];
            int index = p;
            GameObject slot = SceneKit.Make(name + "PowerUp", parent);
            PowerUpUIData data = new PowerUpUIData();
            data.glow = SceneKit.Image("Glow", slot.transform);
            // Each lambda passes this slot's index, so the buttons of slot 2 call
            // OnPowerUpClicked(2) and OnTimerClicked(2).
            data.button = SceneKit.Button(name, slot.transform, () => powerUpUI.OnPowerUpClicked(index));
            data.counter = SceneKit.Text("Counter", data.button.transform, "0");
            data.powerUpScaler = SceneKit.Make<PowerUpScaler>("Scaler", data.button.transform);
            GameObject normal = SceneKit.Make("Normal", slot.transform);
            Button watchVideo = SceneKit.Button(name + "WatchVideo", slot.transform, () => powerUpUI.OnTimerClicked(index));
            // The watch-video button and the use timer both carry the slot's PowerUpType.
            watchVideo.gameObject.AddComponent<PowerUpEnableTimer>().powerUpType = (PowerUpType)p;
            data.watchVideo = watchVideo.gameObject;
            GameObject useTimer = SceneKit.Hidden(name + "UseTimer", slot.transform);
            useTimer.AddComponent<Image>();
            useTimer.AddComponent<PowerUseTimer>().powerUpType = (PowerUpType)p;

            // Redo starts stocked (the game gives seat 0 three); the others start empty, loading.
            bool stocked = p == (int)PowerUpType.Redo;
            // For Redo, Normal shows and watch-video hides; the other two slots start the opposite
            // way.
            normal.SetActive(stocked);
            watchVideo.gameObject.SetActive(!stocked);
            return data;
        }

        /// <summary>
        /// TutorialHandler with four steps: 0 "tap the dice" and 1 "roll for a six" (the dice on the
        /// overlay; 1 is the token step, whose roll is a six), 2 "tap the token" (seat 0's first token,
        /// the only one that may move), 3 the tutorial message panel on the power-ups, whose OK ends the
        /// tutorial; and the overlay TutorialAlpha.
        /// </summary>
        private static void MakeTutorial(GameObject firstToken, GameObject dice)
        {
            GameObject go = SceneKit.Make("Tutorial");
            TutorialHandler handler = go.AddComponent<TutorialHandler>();
            // The overlay and every hint start hidden, and each hint has its own Canvas.
            GameObject alpha = SceneKit.Hidden("TutorialAlpha", go.transform);
            alpha.AddComponent<Image>();
            GameObject diceHint = SceneKit.Hidden("DiceHint", go.transform);
            diceHint.AddComponent<Canvas>();
            SceneKit.Text("Message", diceHint.transform, "Tap the dice to roll");
            GameObject sixHint = SceneKit.Hidden("SixHint", go.transform);
            sixHint.AddComponent<Canvas>();
            SceneKit.Text("Message", sixHint.transform, "Roll again: a six brings a token out");
            GameObject tokenHint = SceneKit.Hidden("TokenHint", go.transform);
            tokenHint.AddComponent<Canvas>();
            SceneKit.Text("Message", tokenHint.transform, "Tap your token to bring it out");

            GameObject messagePanel = SceneKit.Hidden("TutorialMessage", go.transform);
            messagePanel.AddComponent<Canvas>();
            TutorialMessageHandler messageHandler = messagePanel.AddComponent<TutorialMessageHandler>();
            TutorialMessageUI messageUI = new TutorialMessageUI
            {
                messageIcon = SceneKit.Image("Icon", messagePanel.transform),
                titleText = SceneKit.Text("Title", messagePanel.transform, "Power-ups"),
                messageText = SceneKit.Text("Message", messagePanel.transform, "Double Dice, Forced Six and Redo: tap one on your turn"),
                nextButton = SceneKit.Button("TutorialNext", messagePanel.transform, messageHandler.OnNextButtonClicked).gameObject,
                okButton = SceneKit.Button("TutorialOK", messagePanel.transform, messageHandler.OnOKButtonClicked).gameObject
            };
            SceneKit.Set(messageHandler, "tutorialMessageUI", messageUI);
            // An empty message list is set, leaving the fields above as the panel's content.
            SceneKit.Set(messageHandler, "messageList", new List<TutorialMessageData>());

            TutorialList list = new TutorialList();
            // The list order is the step order: 0 dice hint, 1 six hint, 2 token hint, 3 message
            // panel.
            SceneKit.Set(list, "_tutorialList", new List<TutorialData>
            {
                TutorialStep(diceHint, dice),
                TutorialStep(sixHint, dice),
                TutorialStep(tokenHint, firstToken),
                TutorialStep(messagePanel)
            });
            SceneKit.Set(list, "canvasAlpha", alpha);
            SceneKit.Set(handler, "tutorialList", list);
        }

        /// <summary>A step showing the hint; highlighted objects go on the overlay, which only they need.</summary>
        private static TutorialData TutorialStep(GameObject hint, params GameObject[] highlighted)
        {
            // The overlay is requested only when something is highlighted, so step 3 has none. The
            // powerButtons and interactibility lists start empty.
            return new TutorialData
            {
                listOfTutorials = new List<GameObject> { hint },
                listOfGameObjects = new List<GameObject>(highlighted),
                powerButtons = new List<GameObject>(),
                interactibility = new List<bool>(),
                transparentLayerNeeded = highlighted.Length > 0
            };
        }

        /// <summary>
        /// The chat (online only; ChatService hides it otherwise): the icon opens the window, whose
        /// buttons send, open the settings (block) and close it.
        /// </summary>
        private static void MakeChat(GameController gameController, Transform messageTemplate)
        {
            GameObject go = SceneKit.Make("Chat");
            ChatService chat = go.AddComponent<ChatService>();
            chat.gameController = gameController;
            // New chat messages use the hidden template under Panels/Templates as msgParent.
            chat.msgParent = messageTemplate;

            GameObject window = SceneKit.Hidden("ChatWindow", go.transform);
            chat.chatGroup = window;
            chat.chatPanel = SceneKit.Make<VerticalLayoutGroup>("Messages", window.transform).transform;
            chat.inputMessageField = SceneKit.Make<InputField>("MessageInput", window.transform);
            // Send passes the window's own input field to OnSendClick.
            chat.sendButton = SceneKit.Button("Send", window.transform, () => chat.OnSendClick(chat.inputMessageField));
            SceneKit.Button("ChatSettings", window.transform, chat.OnSettingsClicked);
            chat.block = SceneKit.Hidden("Block", window.transform);
            Button blockButton = SceneKit.Button("BlockUser", chat.block.transform, chat.BlockUser);
            // The block button's label is kept so ChatService can change its text.
            chat.blockText = SceneKit.Text("Text", blockButton.transform, "Block");
            SceneKit.Button("CloseChat", window.transform, chat.CloseChatWindow);

            Button icon = SceneKit.Button("ChatIcon", go.transform);
            chat.chatIcon = icon.gameObject;
            chat.notificationBadge = SceneKit.Hidden("Badge", icon.transform);
            chat.chatBubble = SceneKit.Make("ChatBubble", go.transform);
            chat.chatBubble.AddComponent<ContentSizeFitter>();
            SceneKit.Text("Text", chat.chatBubble.transform);
            // Opening hides the icon and its badge, then resets the window's auto-close.
            icon.onClick.AddListener(() =>
            {
                window.SetActive(true);
                icon.gameObject.SetActive(false);
                chat.notificationBadge.SetActive(false);
                chat.ResetAutoClose();
            });
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// Purpose : Game Play Controller.
    /// Drives a match. It handles dice rolls, token moves, turn switching, power-ups, the
    /// tutorial and the end-of-match paths for local, computer and online opponents.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        /// <summary>
        /// Indexed by seat number, the same index as gameLogic.CurrentPlayerTurn. For the snake
        /// board AssignPlayers refills the first four slots, so the array needs at least four
        /// entries. Seat 0 is the local player; AddPlayersToPlayerData takes the opponent from seat
        /// 1 on the snake board and seat 2 otherwise.
        /// </summary>
        [SerializeField]
        private Player[] players;
        /// <summary>
        /// Set only at the start of ProcessTurn; HandleTokenMovement reads it.
        /// </summary>
        private IPlayer currentPlayer;
        /// <summary>
        /// Token indexes the current seat may move with the current roll. ProcessTurn and the roll
        /// callback fill it, OnMultiplayerTokenClicked rejects remote indexes not in it, and
        /// ProcessTokenClick reads its Count, so it must be set before any token click is
        /// processed.
        /// </summary>
        private IList<int> validTokens;

        /// <summary>
        /// Chooses the game logic and the dice/glow handling; other branches read
        /// sceneData.GameType instead.
        /// </summary>
        [SerializeField]
        private GameType gameType;
        private GameLogic gameLogic;

        private UIManager uiManager;
        private GameObject msgPopUp;
        bool isMsgBox;
        SceneData sceneData;
        private LocalMultiplayerMessageBox localMutliplayerMessageBox;
        public Networking.INetwork iNetwork;

        private class Constants
        {
            /// <summary>
            /// Seconds a computer seat waits before rolling, outside FakeMultiplayer.
            /// </summary>
            public const float TIME_WAIT_OF_AI = 0.5f;
        }

        /// <summary>
        /// Holds a finished roll while the Redo offer in the roll callback is open;
        /// OnPowerUseTimeOver plays it when that window ends and sets it back to -1.
        /// </summary>
        private int lastDiceNumber = -1;
        /// <summary>
        /// Power-up chosen in OnPowerUpClicked, granted by VideoPowerUp once the ad video ends.
        /// </summary>
        private int m_powerUpType;
        /// <summary>
        /// Stack of opened panels; OnPowerUpUsed and OnPowerUpClicked push, SetActiveFalse pops the
        /// newest.
        /// </summary>
        List<GameObject> openPanels;
        bool isTutorialPowerUp;
        public GameObject waitingScreen;
        SnakeColorManager snakeColorManager;
        /// <summary>
        /// PlayerPrefs key for a 0/1 flag that marks whether the power-up hint was shown during the
        /// tutorial.
        /// </summary>
        private string powerUpPreference = "PowerUp";
        private double pauseTime;
        private System.DateTime pauseStartTime = System.DateTime.Now;
        /// <summary>
        /// Counts forward moves finished while DoubleDice is active. The first move replays the
        /// same roll; at 2 the power-up is spent, and the counter returns to 0 when the turn
        /// switches.
        /// </summary>
        private int counter;

        void Start()
        {
            // Per-match counters start at zero. The video-end subscription made here is removed in
            // OnDisable, and InitializeGame runs last, once audio and analytics state are reset.
            PlayerPrefs.SetInt("PowerUpCounter", 0);
            PlayerPrefs.SetInt("PowerUpUsedCounter", 0);
            PlayerPrefs.SetString("OnPowerUpClicked", "No");

            Audio.instance.PauseMusic();
            Audio.instance.EffectAudioSource.volume = Audio.EFFECT_VOLUME;
            //--------------------- Analytics Data
            AnalyticsData.CurrentScreen = Screens.GamePlay;
            AnalyticsData.sessionStartTime = Time.time;
            //-------------------------------------
            NSDK.instance.onVideoEnd += OnVideoEndHandler;
            openPanels = new List<GameObject>();
            AnalyticsData.isInternetErrorOccur = false;
            CMConstants.opponnetWantsToPlayAgain = false;
            InitializeGame();
        }

        /// <summary>
        /// Handles room-state changes from the network, and is also called by
        /// CheckForInternetConnection after five offline checks. It does nothing once the GameOver
        /// scene is active. OtherPlayerLeft records a win and CurrentPlayerLeft a loss plus a
        /// network-error flag; both pause every timer and show an OK box whose click loads
        /// GameOver.
        /// </summary>
        private void OnLeaveRoom(Networking.NetworkStateData networkStateData)
        {

            if (SceneManager.GetActiveScene().buildIndex != (int)SceneIndex.GameOver)
            {
                Debug.Log("Leave Room Method Call");
                SceneData sceneData = Utility.GetSceneData();
                // A fresh GameOverData is placed on the scene data before AddPlayersToPlayerData
                // appends the winner and then the loser to it.
                sceneData.GameOverData = new GameOverData();
                if (networkStateData.NetworkState.Equals(Networking.NetworkState.OtherPlayerLeft))
                {
                    sceneData.GameOverData.IsGameWon = true;
                    AddPlayersToPlayerData(sceneData, true);
                    CMConstants.isOpponentPlayerAvailable = false;
                    // Timers are paused so no turn timeout fires while the box waits for a click.
                    foreach (var player in players)
                    {
                        player.PauseTimer();
                    }
                    Audio.instance.StopEffect();
                    PritaRix.MessageBox.MessageBoxData data = new PritaRix.MessageBox.MessageBoxData();
                    data.Message = "Opponent Left";
                    data.MessageBoxType = PritaRix.MessageBox.MessageBoxType.OK;
                    data.Title = "Uh-No";
                    data.OnMessageBoxClicked = (PritaRix.MessageBox.MessageBoxEvent obj) =>
                    {
                        Audio.instance.PlayEffect(0);
                        Audio.instance.PlayEffect(5);
                        Audio.instance.StopEffect();                        
                        Audio.instance.PlayEffect(10);
                        // The scene change sits inside the click handler, so GameOver only loads
                        // after the player dismisses the box.
                        AutoFade.LoadLevel((int)SceneIndex.GameOver, .35f, 0.25f, Color.black);
                    };                    
                    Audio.instance.PlayEffect(3);
                    PritaRix.MessageBox.MessageBox.Show(data, true);
                }
                else if (networkStateData.NetworkState.Equals(Networking.NetworkState.CurrentPlayerLeft))
                {
                    CMConstants.currentPlayerConnected = false;
                    sceneData.GameOverData.IsGameWon = false;
                    AddPlayersToPlayerData(sceneData, false);
                    AnalyticsData.isInternetErrorOccur = true;
                    foreach (var player in players)
                    {
                        player.PauseTimer();
                    }
                    Audio.instance.StopEffect();
                    CMConstants.IS_NETWORK_ERROR = true;
                    PritaRix.MessageBox.MessageBox.Show(new PritaRix.MessageBox.MessageBoxData
                    {
                        Message = "Unable to connect",
                        MessageBoxType = PritaRix.MessageBox.MessageBoxType.OK,
                        Title = "Uh-No",
                        OnMessageBoxClicked = (PritaRix.MessageBox.MessageBoxEvent obj) =>
                        {
                            Audio.instance.PlayEffect(0);
                            Audio.instance.PlayEffect(5);
                            Audio.instance.StopEffect();                            
                            Audio.instance.PlayEffect(10);
                            AutoFade.LoadLevel((int)SceneIndex.GameOver, 0.35f, 0.25f, Color.black);
                        }
                    }, true);
                }
            }
        }

        /// <summary>
        /// Ends the match without a message box, used by ProcessTimeOver and MatchOver. The players
        /// are recorded even if the GameOver scene is already active, but the scene is loaded only
        /// when it is not.
        /// </summary>
        private void OnLeaveRoomOnTimeUp(SceneData sceneData, bool isWon)
        {
            Debug.LogError("OnLeaveRoomOnTimeUp");
            AddPlayersToPlayerData(sceneData, isWon);
            if (SceneManager.GetActiveScene().buildIndex != (int)SceneIndex.GameOver)
            {
                Audio.instance.StopEffect();
                Audio.instance.PlayEffect(10);
                AutoFade.LoadLevel((int)SceneIndex.GameOver, .35f, 0.25f, Color.black);
            }
        }

        /// <summary>
        /// Appends winner then loser to sceneData.GameOverData.PlayerData, which must already
        /// exist. The local seat is 0; the opponent is seat 1 on the snake board and seat 2
        /// otherwise. Example: a lost Ludo match records players[2] as winner and players[0] as
        /// loser.
        /// </summary>
        private void AddPlayersToPlayerData(SceneData sceneData, bool isWon)
        {
            int winnerIndex = -1;
            int loserIndex = -1;
            if (isWon)
            {
                winnerIndex = 0;
                loserIndex = (sceneData.GameType == GameType.Snake) ? 1 : 2;
            }
            else
            {
                winnerIndex = (sceneData.GameType == GameType.Snake) ? 1 : 2;
                loserIndex = 0;
            }

            Debug.LogError("Winner : " + players[winnerIndex].PlayerName);
            Debug.LogError("Losser : " + players[loserIndex].PlayerName);

            PlayerData playerData = new PlayerData
            {
                Name = players[winnerIndex].PlayerName
            };

            AddPlayer(sceneData, playerData);

            playerData = new PlayerData
            {
                Name = players[loserIndex].PlayerName
            };
            AddPlayer(sceneData, playerData);
        }

        private void AddPlayer(SceneData sceneData, PlayerData playerData)
        {
            sceneData.GameOverData.PlayerData.Add(playerData);
        }

        // ---------------------------------------------
        // Network Data Recieved in the form of Events.
        // ---------------------------------------------
        private void OnDataRecieved(string networkData)
        {
            // Parses one opponent event and replays it locally. A dice value outside 1 to 6 is
            // dropped; token indexes are checked in OnMultiplayerTokenClicked. TimeUp runs
            // ProcessTimeOver with the sender's skip count, Rematch only sets a flag, chat goes to
            // the chat panel if one is in the scene, and background status is only logged.
            Networking.NetworkData data = Utility.ConvertToNetworkData(networkData);
            Audio.instance.StopEffect();
            Debug.Log("Music Should Stop");
            switch (data.EventTypes)
            {
                case Networking.EventTypes.DiceClicked:
                    if (data.DiceNumber < 1 || data.DiceNumber > 6)
                    {
                        Debug.LogError("Invalid Dice Number Recieved " + data.DiceNumber);
                        break;
                    }
                    // Replayed as a forced roll so both devices show the same value; isForced also
                    // keeps RollTheDice from sending the roll back.
                    OnDiceClickSimulatedMultiplayer(true, data.DiceNumber);
                    Debug.Log("Dice Clicked" + data.DiceNumber + "\t" + data.TokenIndex);
                    break;
                case Networking.EventTypes.TokenCliked:
                    OnMultiplayerTokenClicked(data.TokenIndex);
                    Debug.Log("Token Clicked" + data.DiceNumber + "\t" + data.TokenIndex);
                    break;
                case Networking.EventTypes.TimeUp:
                    ProcessTimeOver(data.SkippedTurns);
                    Debug.Log("Token Clicked" + data.DiceNumber + "\t" + data.TokenIndex);
                    break;
                case Networking.EventTypes.Rematch:
                    Debug.Log("Opponant Wants To Rematch");
                    CMConstants.opponnetWantsToPlayAgain = true;
                    break;
                case Networking.EventTypes.Chat:
                    Debug.Log("Chat Recieved");
                    ChatService chatService = FindObjectOfType<ChatService>();
                    if (chatService)
                    {
                        chatService.AddChatMessageToChatPanel(data.chatMessage, true);
                    }
                    break;
                case Networking.EventTypes.AppBackgroudStatus:
                    Debug.Log("App Background Status Recieved" + data.isAppInBackground);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// When the opponent goes to the background, timers pause, the waiting screen shows and
        /// CheckForOpponent is polled once a second. On return the timers resume, polling stops and
        /// the wait counter is reset.
        /// </summary>
        void HandleAppInBackgroundResponse(bool isAppInBackground)
        {
            if (isAppInBackground)
            {
                foreach (var player in players)
                {
                    player.PauseTimer();
                }
                InvokeRepeating("CheckForOpponent", 0, 1);
                waitingScreen.SetActive(true);
            }
            else
            {
                foreach (var player in players)
                {
                    player.ResumeTimer();
                }
                waitingScreen.SetActive(false);
                CancelInvoke("CheckForOpponent");
                backgroundWaitTime = 0;
            }
        }

        void OnApplicationPause(bool isPause)
        {
        }

        /// <summary>
        /// Seconds counted by CheckForOpponent while the opponent is in the background.
        /// </summary>
        int backgroundWaitTime;

        /// <summary>
        /// Called once a second while waiting. The tenth call takes the count to 10, which passes
        /// the limit of 9, so after about ten seconds polling stops, the waiting screen closes and
        /// an OK box sends the player to the main menu.
        /// </summary>
        public void CheckForOpponent()
        {
            backgroundWaitTime += 1;
            if (backgroundWaitTime > 9)
            {
                foreach (var player in players)
                {
                    player.PauseTimer();
                }
                CancelInvoke("CheckForOpponent");
                backgroundWaitTime = 0;
                waitingScreen.SetActive(false);
                PritaRix.MessageBox.MessageBox.Show(new PritaRix.MessageBox.MessageBoxData
                {                    
                    Message = "Opponent is no longer available",
                    MessageBoxType = PritaRix.MessageBox.MessageBoxType.OK,
                    Title = "Sorry",
                    OnMessageBoxClicked = (PritaRix.MessageBox.MessageBoxEvent obj) =>
                    {
                        Audio.instance.PlayEffect(0);
                        Audio.instance.PlayEffect(5);
                        LoadLevel((int)SceneIndex.MainMenu);
                        CancelInvoke("StillWaitingForOpponant");
                    }
                }, true);
            }
        }

        void OnApplicationFocus(bool hasFocus)
        {
        }

        /// <summary>
        /// Removes the video-end subscription added in Start, so a later video does not call into a
        /// destroyed controller.
        /// </summary>
        private void OnDisable()
        {
            NSDK.instance.onVideoEnd -= OnVideoEndHandler;

        }
        /// <summary>
        /// Grants the power-up stored by OnPowerUpClicked when the ad video finishes.
        /// </summary>
        void OnVideoEndHandler()
        {
            Debug.Log("OnVideoEndHandler");
            VideoPowerUp(m_powerUpType);
        }
        /// <summary>
        /// Used only for the snake board. Fills seats 0 to 3 from scene objects named Player1 to
        /// Player4; GameObject.Find only finds active objects, so all four must be active when
        /// InitializeGame runs.
        /// </summary>
        private void AssignPlayers()
        {
            for (int i = 0; i < 4; ++i)
            {
                players[i] = GameObject.Find("Player" + (i + 1)).GetComponent<Snake.GamePlay.SnakePlayer>();
            }
        }
        // ------------------------------
        // Life Cycle
        // ------------------------------
        public void SendEventsForAnalytics()
        {
            AnalyticsData.SendEventsOfStart(sceneData, AnalyticsData.isRetry, true);
        }

        /// <summary>
        /// Order matters: the scene data and network handlers come first, the game logic is created
        /// before anything reads CurrentPlayerTurn, players are activated and their tokens disabled
        /// before the static callbacks are set, and the turn timers get their timeout handler last.
        /// </summary>
        private void InitializeGame()
        {
            checkCount = 0;
            Utility.isShowMenuAd = false;
            sceneData = Utility.GetSceneData();
            SendEventsForAnalytics();

            if (sceneData.GameMode.Equals(GameMode.RandomMultiplayer))
            {
                // Only RandomMultiplayer registers handlers here; ReadyToPlay later calls
                // SetUpForMultiplayerGame to choose who starts.
                iNetwork = Utility.GetNetworkManager();
                iNetwork.OnDataRecieved = OnDataRecieved;
                iNetwork.OnLeaveRoom = OnLeaveRoom;
                iNetwork.ReadyToPlay = SetUpForMultiplayerGame;
                Debug.LogError("Registration Done");
            }

            if (gameType.Equals(GameType.Ludo))
            {
                gameLogic = new Ludo.GamePlay.LudoGameLogic();
            }
            else
            {
                // The snake players must be in the array before the logic and the helpers below
                // index it.
                AssignPlayers();
                gameLogic = new Snake.GamePlay.SnakeGameLogic();
            }

            uiManager = FindObjectOfType<UIManager>();
            uiManager.SetNames(sceneData.Players);
            GameControllerHelper.InitializePlayers(players);

            if (gameType.Equals(GameType.Snake))
            {
                GameControllerHelper.SetPlayersActiveSnakeLadder(players, sceneData.Players, sceneData.GameMode);
                snakeColorManager = FindObjectOfType<SnakeColorManager>();
                // Needs the game logic created above, since the glow goes to the seat in
                // CurrentPlayerTurn.
                snakeColorManager.ActivateGlow(gameLogic.CurrentPlayerTurn, players[gameLogic.CurrentPlayerTurn]);

                Debug.Log("Player Count : " + sceneData.Players.Count);
                List<ColorType> colorTypesList = new List<ColorType>();
                List<string> playerNames = new List<string>();
                // Seat i takes the colour of scene player i, so the scene may list no more players
                // than the array holds.
                for (var i = 0; i < sceneData.Players.Count; i++)
                {
                    snakeColorManager.ChangeColor(sceneData.Players[i].ColorType, i);
                    colorTypesList.Add(sceneData.Players[i].ColorType);
                    playerNames.Add(players[i].PlayerName);
                }
                snakeColorManager.ChangeProfileImages(colorTypesList, playerNames, sceneData.Players.Count, sceneData);
                snakeColorManager.DisableOther(sceneData.Players.Count);
            }
            else
            {
                GameControllerHelper.SetPlayersActive(players, sceneData.Players, sceneData.GameMode);
            }

            // ---------------------
            // Disable Tokens.
            // ---------------------
            GameControllerHelper.DisableTokensOfAllPlayers(players);

            // ----------------------
            // Event Assignments.
            // ----------------------
            Token.onTokenMovementOver = OnTokenMovementOver;
            // These static callbacks are assigned, not added, so each new controller replaces the
            // previous one's handlers.
            Token.onTokenMovementStarted = OnTokenMovementStarted;
            HandleTokenClick.onTokenClicked = OnTokenClicked;
            Ludo.GamePlay.Powerups.PowerUpEnableTimer.onPowerUpLoadingTimeOver = OnPowerUpLoadingTimeOver;
            Ludo.GamePlay.Powerups.PowerUseTimer.onPowerUseTimeOver = OnPowerUseTimeOver;
            BackButtonHandler.onQuitCommand = OnQuitCommand;
            isMsgBox = false;
            if (sceneData.GameMode.Equals(GameMode.SinglePlayer))
            {
                if (sceneData.GameType != GameType.Snake)
                {
                    Debug.LogError("Is Tutorial Completed : " + Ludo.Tutorials.Tutorial.IsTutorialCompleted);
                    // While the tutorial is incomplete a set hint flag is cleared, so the roll
                    // callback shows the power-up hint again on the first tutorial roll.
                    if (!Ludo.Tutorials.Tutorial.IsTutorialCompleted && PlayerPrefs.GetInt(powerUpPreference) == 1)
                    {
                        PlayerPrefs.SetInt(powerUpPreference, 0);
                    }

                    Ludo.Tutorials.Tutorial.PlayNext();
                }
                Debug.LogError("Init Game : " + Ludo.Tutorials.Tutorial.IsTutorialCompleted);
                players[gameLogic.CurrentPlayerTurn].EnablePowerUp(Ludo.GamePlay.Powerups.PowerUpType.Redo);
                players[gameLogic.CurrentPlayerTurn].EnablePowerUp(Ludo.GamePlay.Powerups.PowerUpType.Redo);
                players[gameLogic.CurrentPlayerTurn].EnablePowerUp(Ludo.GamePlay.Powerups.PowerUpType.Redo);
                // With the tutorial done, DoubleDice and ForcedSix start interactive and Redo does
                // not.
                if (Ludo.Tutorials.Tutorial.IsTutorialCompleted)
                {
                    uiManager.powerUpsInteractibility(true, forceSixRequired: true, isRedoRequired: false);
                    uiManager.SetPowerUps(true);
                }
                else
                {
                    uiManager.SetPowerUps(false);
                }
            }
            else
            {
                uiManager.SetPowerUps(false);
            }
            localMutliplayerMessageBox = new LocalMultiplayerMessageBox(players);
            GameControllerHelper.ShowLocalMultiplayerMessageBox(localMutliplayerMessageBox, players, gameLogic, sceneData);

            // RandomMultiplayer signals readiness after 3 seconds and gives up after 10 unless
            // SetUpForMultiplayerGame cancels StillWaitingForOpponant first. FakeMultiplayer marks
            // the opponent present, shows the waiting screen for 2 seconds and starts the internet
            // check loop.
            if (sceneData.GameMode.Equals(GameMode.RandomMultiplayer))
            {
                AssignMultiplayerAction();
                Invoke("ReadyForGame", 3);
                waitingScreen.SetActive(true);
                Invoke("StillWaitingForOpponant", 10);
            }
            else if (sceneData.GameMode.Equals(GameMode.FakeMultiplayer))
            {
                CMConstants.isOpponentPlayerAvailable = true;
                OnWaitingForOpponantResponse();
                AssignMultiplayerAction();
                StartCoroutine(CheckForInternetConnection());
            }

            ChangeDiceColor();

            // The power-up bar calls ActivatePowerUp to use a power-up and OnPowerUpClicked to
            // offer one for a video.
            Ludo.GamePlay.Powerups.PowerUpUI.activatePowerUp = ActivatePowerUp;
            Ludo.GamePlay.Powerups.PowerUpUI.showVideoForPowerUp = OnPowerUpClicked;

            // Offline modes hide the timers. The timeout handler is still set for every seat, but
            // OnTimeOver ignores offline modes.
            if (sceneData.GameMode != GameMode.RandomMultiplayer && sceneData.GameMode != GameMode.FakeMultiplayer)
            {
                for (int i = 0; i < players.Length; i++)
                {
                    players[i].HideTimer();
                }
            }

            for (int i = 0; i < players.Length; i++)
            {
                players[i].TurnTimer.OnTimeOver = OnTimeOver;
            }
        }

        /// <summary>
        /// Invoked by name three seconds after InitializeGame in RandomMultiplayer.
        /// </summary>
        public void ReadyForGame()
        {
            iNetwork.ReadyForGame();
        }

        /// <summary>
        /// Runs ten seconds after InitializeGame and acts only if the waiting screen is still up,
        /// meaning ReadyToPlay never came; the OK button returns to the main menu.
        /// </summary>
        public void StillWaitingForOpponant()
        {
            if (waitingScreen.activeSelf)
            {
                waitingScreen.SetActive(false);
                PritaRix.MessageBox.MessageBox.Show(new PritaRix.MessageBox.MessageBoxData
                {
                    Message = "Opponent is no longer available",
                    MessageBoxType = PritaRix.MessageBox.MessageBoxType.OK,
                    Title = "Sorry",
                    OnMessageBoxClicked = (PritaRix.MessageBox.MessageBoxEvent obj) =>
                    {
                        Audio.instance.PlayEffect(0);
                        Audio.instance.PlayEffect(5);
                        CancelInvoke("StillWaitingForOpponant");
                        LoadLevel((int)SceneIndex.MainMenu);
                    }
                }, true);
            }
        }

        /// <summary>
        /// Shows the waiting screen for two seconds, after which AutoHide starts seat 0's timer and
        /// hides it.
        /// </summary>
        public void OnWaitingForOpponantResponse()
        {
            waitingScreen.SetActive(true);
            Invoke("AutoHide", 2);
        }

        void AutoHide()
        {
            players[0].StartTimer();
            HideWaitingWindow();
        }
        public void HideWaitingWindow()
        {
            waitingScreen.SetActive(false);
        }
        /// <summary>
        /// Called through ReadyToPlay once both clients are in. The master client takes seat 0's
        /// turn and starts its timer; the other client runs SwitchTurn instead, so it does not
        /// start on its local seat.
        /// </summary>
        private void SetUpForMultiplayerGame()
        {
            Debug.Log("Is Master Client : " + iNetwork.IsMasterClient);
            waitingScreen.SetActive(false);
            CancelInvoke("StillWaitingForOpponant");
            if (iNetwork.IsMasterClient)
            {
                gameLogic.CurrentPlayerTurn = 0;
                players[0].StartTimer();
            }
            else
            {
                SwitchTurn();
            }
        }

        /// <summary>
        /// If a chat panel exists, seat 0's timer closes it when time is running out.
        /// </summary>
        private void AssignMultiplayerAction()
        {
            ChatService chatService = FindObjectOfType<ChatService>();
            if (chatService)
            {
                Debug.LogError("Chat System");
                players[0].turnTimer.RunningOutOfTime = chatService.CloseChatWindow;
            }
        }

        int checkCount;

        /// <summary>
        /// Each pass waits one second and checks connectivity. Five offline results in a row end
        /// the match as a local disconnect; an online result resets the count. Example: offline on
        /// checks 1 to 4 then online sets the count back to 0, so five fresh offline checks are
        /// needed again. Each pass starts the next one as a new coroutine.
        /// </summary>
        IEnumerator CheckForInternetConnection()
        {
            yield return new WaitForSeconds(1);
            if (!NazaraUnityWrapper.NAZARASDK.Util.isOnline())
            {
                checkCount += 1;
                if (checkCount >= 5)
                {
                    SceneData sceneData = Utility.GetSceneData();
                    sceneData.GameOverData = new GameOverData();
                    sceneData.GameOverData.IsGameWon = false;
                    AnalyticsData.isInternetErrorOccur = true;
                    OnLeaveRoom(new Networking.NetworkStateData { NetworkState = Networking.NetworkState.CurrentPlayerLeft });
                    StopCoroutine(CheckForInternetConnection());
                }
                else
                {
                    StartCoroutine(CheckForInternetConnection());
                }
            }
            else
            {
                checkCount = 0;
                StartCoroutine(CheckForInternetConnection());
            }
        }

        /// <summary>
        /// Only the device whose seat 0 timed out handles it: it applies the timeout and sends
        /// TimeUp with the same skip count, so the opponent runs ProcessTimeOver with matching
        /// numbers. Timeouts of the opponent's seat are left to the opponent's event.
        /// </summary>
        private void OnTimeOver(int turnsSkipped)
        {
            if (sceneData.GameMode.Equals(GameMode.RandomMultiplayer) || sceneData.GameMode.Equals(GameMode.FakeMultiplayer))
            {
                Debug.Log("OnTimeOver" + turnsSkipped);
                Debug.Log("gameLogic.CurrentPlayerTurn" + gameLogic.CurrentPlayerTurn);
                if (gameLogic.CurrentPlayerTurn == 0)
                {
                    ProcessTimeOver(turnsSkipped);
                    string data = Utility.CreateNetworkData(Networking.EventTypes.TimeUp, 0, 0, turnsSkipped);
                    if (iNetwork != null)
                    {
                        iNetwork.Send(data);
                    }
                }
            }
        }

        /// <summary>
        /// A skip count of 1 or 2 skips the turn and passes it on; the first local skip also shows
        /// a banner. Example: skips 1 and 2 switch turns, and the third goes into the match-over
        /// branch.
        /// </summary>
        private void ProcessTimeOver(int turnsSkipped)
        {
            SceneData sceneData = Utility.GetSceneData();
            sceneData.GameOverData = new GameOverData();
            Debug.Log("turnsSkipped " + turnsSkipped);
            if (turnsSkipped > 2)
            {
                Debug.Log("<color=red>GameOver</color>" + gameLogic.CurrentPlayerTurn);
                // A third local timeout loses after a 1.5 second delay for the banner and sound. A
                // third remote timeout (seat 2 in Ludo, seat 1 in Snake) wins at once.
                if (gameLogic.CurrentPlayerTurn == 0)
                {
                    players[gameLogic.CurrentPlayerTurn].SkipTurn();
                    Audio.instance.PlayEffect(3);
                    uiManager.AllTurnMissed();
                    Invoke("MatchOver", 1.5f);
                    Debug.Log("My Turn");
                }
                else
                {
                    sceneData.GameOverData.IsGameWon = true;
                    Debug.Log("Other Turn");
                    OnLeaveRoomOnTimeUp(sceneData, true);
                }
            }
            else
            {
                if (gameLogic.CurrentPlayerTurn == 0 && turnsSkipped == 1)
                {
                    uiManager.ActivateBannerNotification();
                    Audio.instance.PlayEffect(3);
                }
                players[gameLogic.CurrentPlayerTurn].SkipTurn();
                // Set before SwitchTurn so the game logic can see the switch is forced;
                // DirectSwitchTurn clears it again.
                gameLogic.IsForcedSwitchTurn = true;
                uiManager.SetScaleEffectActive(players[gameLogic.CurrentPlayerTurn], validTokens, false);
                players[gameLogic.CurrentPlayerTurn].DisableTokens();
                SwitchTurn();
            }
        }

        /// <summary>
        /// Invoked by name 1.5 seconds after the local player's third timeout, and records a loss.
        /// </summary>
        private void MatchOver()
        {
            sceneData.GameOverData.IsGameWon = false;
            OnLeaveRoomOnTimeUp(sceneData, false);
        }

        /// <summary>
        /// When the active scene is named Snake, seats 1 and 3 are hidden.
        /// </summary>
        private void SetSnakePlayers()
        {
            if (SceneManager.GetActiveScene().name.Equals("Snake"))
            {
                players[1].gameObject.SetActive(false);
                players[3].gameObject.SetActive(false);
            }
        }

        public void SkipGameOver()
        {
            TokenMovementOverActionPlayerWon.SkipGameOver(players, gameLogic);
        }

        /// <summary>
        /// Back-button handler: the local multiplayer prompt is removed first so the quit box is
        /// not stacked on it, and the mode label from GetMode goes along for analytics.
        /// </summary>
        private void OnQuitCommand()
        {
            Debug.Log("OnQuitCommand");
            Audio.instance.PlayEffect(3);
            DestroyLocalMultiMessage();
            Utility.ShowQuitMessageBox(sceneData.GameMode, GetMode(sceneData.GameMode), sceneData.Players.Count);
        }

        /// <summary>
        /// Both online modes share one label; any mode not listed gives an empty string.
        /// </summary>
        string GetMode(GameMode gameMode)
        {
            switch (gameMode)
            {
                case GameMode.RandomMultiplayer:
                case GameMode.FakeMultiplayer:
                    return "Multiplayer_abandoned";
                case GameMode.SinglePlayer:
                    return "singleplayer_abandoned";
                case GameMode.LocalMultiplayer:
                    return "playtogether_abandoned";
            }
            return string.Empty;
        }

        /// <summary>
        /// When a power-up's loading timer ends, that power-up is enabled for seat 0.
        /// </summary>
        private void OnPowerUpLoadingTimeOver(Ludo.GamePlay.Powerups.PowerUpType powerUpType)
        {
            Debug.Log("<color=red>OnPowerUpLoadingTimeOver</color>");
            players[0].EnablePowerUp(powerUpType);
        }

        /// <summary>
        /// The Redo offer window closed without a choice, so the highlights are cleared and the
        /// held roll is played. ProcessTurn takes the value as an argument, so resetting
        /// lastDiceNumber afterwards does not change it.
        /// </summary>
        private void OnPowerUseTimeOver(Ludo.GamePlay.Powerups.PowerUpType powerUpType)
        {
            Debug.LogError("Current Dice Number : " + lastDiceNumber);
            IList<int> validTokens = gameLogic.GetValidTokens(players[gameLogic.CurrentPlayerTurn]);
            uiManager.SetScaleEffectActive(players[gameLogic.CurrentPlayerTurn], validTokens, false);
            StartCoroutine(ProcessTurn(lastDiceNumber, false));
            lastDiceNumber = -1;
        }

        /// <summary>
        /// Shows the PowerUp Used box once, guarded by a stored preference, and records the box in
        /// openPanels.
        /// </summary>
        void OnPowerUpUsed()
        {
            if (!PreferenceManager.IsPowerUpUsedShown)
            {
                PritaRix.MessageBox.MessageBox.Show(new PritaRix.MessageBox.MessageBoxData
                {
                    Flip = false,
                    Title = string.Empty,
                    Message = "PowerUp Used",
                    MessageBoxType = PritaRix.MessageBox.MessageBoxType.OK,
                    OnMessageBoxClicked = (PritaRix.MessageBox.MessageBoxEvent obj) =>

                    {
                        uiManager.PlayAudioEffect(0);
                        uiManager.PlayAudioEffect(5);
                    }
                }, true);
                msgPopUp = FindObjectOfType<PritaRix.MessageBox.MessageBoxController>().gameObject;
                openPanels.Add(msgPopUp);
                uiManager.PlayAudioEffect(3);
                PreferenceManager.IsPowerUpUsedShown = true;
            }
        }

        /// <summary>
        /// Returns every power-up scaler to its normal size; UsePowerUp calls it after each use.
        /// </summary>
        void ScaleDown()
        {
            Ludo.GamePlay.PowerUpScaler[] scales = FindObjectsOfType<Ludo.GamePlay.PowerUpScaler>();
            for (int i = 0; i < scales.Length; i++)
            {
                scales[i].ScaleBack();
            }
        }

        void OnApplicationQuit()
        {
            Debug.Log("OnApplicationQuit GameController");
        }

        /// <summary>
        /// Only in local multiplayer: listeners of onMessageBoxRemoved are told first, with
        /// IsDestructionNeeded set, and then the prompt's object is destroyed.
        /// </summary>
        void DestroyLocalMultiMessage()
        {
            if (sceneData.GameMode.Equals(GameMode.LocalMultiplayer))
            {
                PritaRix.MessageBox.MessageBoxController messageBoxController = FindObjectOfType<PritaRix.MessageBox.MessageBoxController>();
                if (messageBoxController != null)
                {
                    if (PritaRix.MessageBox.MessageBoxController.onMessageBoxRemoved != null)
                    {
                        PritaRix.MessageBox.MessageBoxController.onMessageBoxRemoved(new BackButtonObject
                        {
                            GameObject = messageBoxController.gameObject,
                            IsDestructionNeeded = true
                        });
                    }
                    Destroy(messageBoxController.gameObject);
                }
            }
        }

        /// <summary>
        /// Human dice button: hides hints, logs the tap, locks all three power-ups and rolls after
        /// a short delay.
        /// </summary>
        public void OnDiceClicked()
        {
            Debug.Log("OnDiceClicked");
            DestroyLocalMultiMessage();
            uiManager.HideAllIndecator();
            AnalyticsEvents.SendEvent(sceneData.GameMode, "Tab_dice", sceneData.Players.Count);
            uiManager.powerUpsInteractibility(doubleDiceRequired: false, forceSixRequired: false, isRedoRequired: false);
            StartCoroutine(RollDiceWithDelay());
        }

        /// <summary>
        /// Online turns pause the timer for the roll; ProcessTurn resumes it if a move is possible.
        /// In single-player Ludo the current tutorial step stops, and while the token tutorial runs
        /// the roll is forced to 6. The dice button and glow are turned off after the roll starts.
        /// </summary>
        IEnumerator RollDiceWithDelay(bool isForced = false, int forcedNumber = -1, AnimationType animationType = AnimationType.Simple)
        {
            Debug.Log("OnDiceClicked RollDiceWithDelay");
            if (sceneData.GameMode.Equals(GameMode.RandomMultiplayer) || sceneData.GameMode.Equals(GameMode.FakeMultiplayer))
            {
                players[gameLogic.CurrentPlayerTurn].PauseTimer();
            }
            if (sceneData.GameMode.Equals(GameMode.SinglePlayer) && sceneData.GameType != GameType.Snake)
            {
                Ludo.Tutorials.Tutorial.StopCurrent();
                if (!PreferenceManager.IsTutorialCompleted && Ludo.Tutorials.Tutorial.IsTokenTutorial)
                {
                    forcedNumber = 6;
                    isForced = true;
                    Debug.LogError("Forced Number : " + forcedNumber);
                }
            }
            yield return new WaitForSeconds(0.1f);
            RollTheDice(isForced, forcedNumber, animationType);
            uiManager.DisableGlow(gameLogic.CurrentPlayerTurn);
            uiManager.SetDice(false);
        }

        /// <summary>
        /// Cancels the current roll so the seat can roll again: the Redo flag is set, highlights
        /// and tokens are cleared and the dice is enabled. SwitchTurnCheckRedo and
        /// HandleTokenMovement stop and clear the flag when they see it.
        /// </summary>
        public void Redo()
        {
            gameLogic.Redo = true;
            uiManager.DisableGlow(gameLogic.CurrentPlayerTurn);
            IList<int> validTokens = gameLogic.GetValidTokens(players[gameLogic.CurrentPlayerTurn]);
            uiManager.SetScaleEffectActive(players[gameLogic.CurrentPlayerTurn], validTokens, false);
            players[gameLogic.CurrentPlayerTurn].DisableTokens();
            ChangeDiceColor();
            uiManager.SetDice(true);
            gameLogic.IsForcedSwitchTurn = false;
            uiManager.UpdatePowerUseCounter();
        }

        /// <summary>
        /// Computer roll, started by DirectSwitchTurn after the given delay.
        /// </summary>
        public IEnumerator OnDiceClickSimulated(float timeToWaitToThrowDice)
        {
            Debug.Log("OnDiceClickSimulated");
            yield return new WaitForSeconds(timeToWaitToThrowDice);
            uiManager.DisableGlow(gameLogic.CurrentPlayerTurn);
            RollTheDice();
        }

        /// <summary>
        /// Replays the opponent's roll with its number; called from OnDataRecieved.
        /// </summary>
        public void OnDiceClickSimulatedMultiplayer(bool isForced, int forcedNumber)
        {
            Debug.LogError("Dice Number Recieved " + forcedNumber);
            Debug.Log("OnDiceClickSimulatedMultiplayer");
            uiManager.DisableGlow(gameLogic.CurrentPlayerTurn);
            RollTheDice(isForced, forcedNumber);
        }

        public void OnDemandSixClicked()
        {
            gameLogic.IsOnDemandSixNeeded = true;
        }

        /// <summary>
        /// Local token click. Single player also hides the marker that the roll callback shows
        /// during a Redo offer. The move runs here, and the index is sent so the opponent replays
        /// it through OnMultiplayerTokenClicked.
        /// </summary>
        public void OnTokenClicked(int tokenIndex)
        {
            AnalyticsEvents.SendEvent(sceneData.GameMode, "Tab_token", sceneData.Players.Count);

            if (sceneData.GameMode.Equals(GameMode.SinglePlayer))
            {
                Ludo.Tutorials.Tutorial.StopCurrent();
                Ludo.GamePlay.Powerups.PowerUpUI powerUpUI = uiManager.powerUps.GetComponent<Ludo.GamePlay.Powerups.PowerUpUI>();
                powerUpUI.powerUpUIData[2].glow.transform.parent.GetChild(4).gameObject.SetActive(false);
            }

            ProcessTokenClick(tokenIndex);
            if (iNetwork != null)
            {
                string data = Utility.CreateNetworkData(Networking.EventTypes.TokenCliked, 0, tokenIndex);
                iNetwork.Send(data);
            }

        }

        /// <summary>
        /// The opponent's index is checked against the valid tokens this device worked out for the
        /// same roll before it is played.
        /// </summary>
        public void OnMultiplayerTokenClicked(int tokenIndex)
        {
            if (validTokens == null || !validTokens.Contains(tokenIndex))
            {
                Debug.LogError("Invalid Token Index Recieved " + tokenIndex);
                return;
            }
            ProcessTokenClick(tokenIndex);
        }

        /// <summary>
        /// The clicked index is stored as LastTokenClicked so a DoubleDice replay can move the same
        /// token again, then the token moves by CurrentDiceNumber.
        /// </summary>
        private void ProcessTokenClick(int tokenIndex)
        {
            Debug.LogError("On Token clicked " + validTokens.Count);
            players[gameLogic.CurrentPlayerTurn].StopTimer();
            uiManager.SetScaleEffectActive(players[gameLogic.CurrentPlayerTurn], validTokens, false);
            gameLogic.LastTokenClicked = tokenIndex;
            players[gameLogic.CurrentPlayerTurn].DisableTokens();
            players[gameLogic.CurrentPlayerTurn].MoveToken(gameLogic.CurrentDiceNumber, tokenIndex);
        }

        /// <summary>
        /// Passes the cell given by the moving token to its MultipleTokenHandler.
        /// </summary>
        public void OnTokenMovementStarted(GameObject cell)
        {
            cell.GetComponent<MultipleTokenHandler>().Handle();
        }

        /// <summary>
        /// On a forward move, the game logic picks an action for the landing cell, which runs
        /// before the turn decision. With DoubleDice active and fewer than two moves done, the same
        /// roll is replayed on the same token instead of switching. Example: roll 4 with DoubleDice
        /// moves 4 (counter 1), then ProcessTurn(4, true) moves LastTokenClicked 4 more (counter
        /// 2), the power-up is spent and the turn switches.
        /// </summary>
        public void OnTokenMovementOver(Token token, Direction direction)
        {
            Debug.Log("OnTokenMovementOver");
            if (direction.Equals(Direction.Forward))
            {
                Audio.instance.StopEffect();
                Cell cell = token.transform.parent.GetComponent<Cell>();
                ITokenMovementOverAction tokenMovementOverAction = gameLogic.OnTokenMovementOver(token, cell);
                tokenMovementOverAction.Perform(gameLogic, players, token, cell);

                if (IsDoubleDicePowerUp(gameLogic.CurrentDiceNumber))
                {
                    counter++;
                    if (counter == 2)
                    {
                        UseDoubleDicePowerUp();
                    }
                }

                if (tokenMovementOverAction.IsSwitchTurnNeeded())
                {
                    if (IsDoubleDicePowerUp(gameLogic.CurrentDiceNumber) && counter != 2)
                    {
                        StartCoroutine(ProcessTurn(gameLogic.CurrentDiceNumber, true));
                        return;
                    }
                    else
                    {
                        counter = 0;
                        SwitchTurn();
                        // The local multiplayer prompt is skipped when CurrentDiceNumber is 6.
                        if (gameLogic.CurrentDiceNumber != 6)
                        {
                            GameControllerHelper.ShowLocalMultiplayerMessageBox(localMutliplayerMessageBox, players, gameLogic, sceneData);
                        }
                    }
                }

                Dice.Reset();
            }
            else
            {
                // A move in any other direction switches the turn at once unless DoubleDice is
                // active.
                if (!IsDoubleDicePowerUp(gameLogic.CurrentDiceNumber))
                {
                    Dice.Reset();
                    SwitchTurn();
                }
            }
        }

        /// <summary>
        /// Scene change with the same fade used across this file.
        /// </summary>
        public void LoadLevel(int levelIndex)
        {
            AutoFade.LoadLevel(levelIndex, 0.35f, 0.25f, Color.black);
        }

        /// <summary>
        /// Ludo marks the turn with dice colour and name animation; the snake board uses the player
        /// glow.
        /// </summary>
        private void ChangeDiceColor()
        {
            if (gameType.Equals(GameType.Ludo))
            {
                uiManager.SetDice(gameLogic.CurrentPlayerTurn);
                players[gameLogic.CurrentPlayerTurn].AnimateName(true);
            }
            else
            {
                snakeColorManager.ActivateGlow(gameLogic.CurrentPlayerTurn, players[gameLogic.CurrentPlayerTurn]);
            }
        }

        /// <summary>
        /// Switches immediately; SwitchTurnCheckRedo is the delayed form that gives up when Redo
        /// was used.
        /// </summary>
        private void SwitchTurn()
        {
            Debug.LogError("SwitchTurn");

            DirectSwitchTurn();
        }

        /// <summary>
        /// After the wait, a pending Redo is consumed and the switch is skipped, so the same seat
        /// keeps the turn.
        /// </summary>
        IEnumerator SwitchTurnCheckRedo(float waitForSeconds)
        {
            yield return new WaitForSeconds(waitForSeconds);
            Debug.Log("<color=green>SwitchTurn</color>");
            if (gameLogic.Redo == true)
            {
                gameLogic.Redo = false;
                yield break;
            }

            DirectSwitchTurn();
        }


        /// <summary>
        /// The outgoing timer stops and the game logic picks the next seat, whose timer starts in
        /// online modes. A human seat gets the dice, with power-ups and tutorial steps only in
        /// single player; a computer seat rolls after 0.5 to 2 random seconds in FakeMultiplayer or
        /// 0.5 seconds otherwise; a remote seat gets no dice or power-ups and waits for network
        /// events.
        /// </summary>
        public void DirectSwitchTurn()
        {
            players[gameLogic.CurrentPlayerTurn].StopTimer();
            gameLogic.SwitchTurn(players);
            SceneData sceneData = Utility.GetSceneData();
            if (sceneData.GameMode == GameMode.FakeMultiplayer || sceneData.GameMode == GameMode.RandomMultiplayer)
            {
                players[gameLogic.CurrentPlayerTurn].StartTimer();
            }
            if (gameLogic.IsPlayersTurn(players))
            {
                uiManager.SetDice(true);
                if (sceneData.GameMode == GameMode.SinglePlayer)
                {
                    if (Ludo.Tutorials.Tutorial.IsTutorialCompleted)
                    {
                        uiManager.SetPowerUps(true);
                        uiManager.powerUpsInteractibility(true, true, false);
                    }
                    if (sceneData.GameType == GameType.Ludo && Ludo.Tutorials.Tutorial.IsStandardTutorialCompleted)
                    {
                        Debug.LogError("Play Next DirectSwitchTurn");
                        Ludo.Tutorials.Tutorial.PlayNext();
                    }
                }
                else
                {
                    uiManager.SetPowerUps(false);
                }
            }
            else if (gameLogic.IsComputersTurn(players))
            {
                if (sceneData.GameMode.Equals(GameMode.FakeMultiplayer))
                {
                    StartCoroutine(OnDiceClickSimulated(Random.Range(0.5f, 2f)));
                }
                else
                {
                    StartCoroutine(OnDiceClickSimulated(Constants.TIME_WAIT_OF_AI));
                }

                uiManager.powerUpsInteractibility(false, false, false);
            }
            else if (gameLogic.IsMultiplayersTurn(players))
            {
                uiManager.SetDice(false);
                uiManager.SetPowerUps(false);
            }
            ChangeDiceColor();
            gameLogic.IsForcedSwitchTurn = false;
        }

        /// <summary>
        /// Stores the roll and the current seat. If no token can move, the turn passes. Otherwise,
        /// after GetTimeToWait the timer resumes, a computer moves on its own, and a human either
        /// repeats a DoubleDice move, moves automatically when there is no real choice, or gets
        /// highlighted tokens and waits for a click.
        /// </summary>
        IEnumerator ProcessTurn(int diceNumber, bool forciblyMoveToken)
        {
            Debug.Log("Process Turn");
            gameLogic.CurrentDiceNumber = diceNumber;
            currentPlayer = players[gameLogic.CurrentPlayerTurn];

            if (gameLogic.IsTokenMovementPossible(currentPlayer))
            {
                float timeToWait = GetTimeToWait();
                yield return new WaitForSeconds(timeToWait);
                players[gameLogic.CurrentPlayerTurn].ResumeTimer();
                if (gameType.Equals(GameType.Snake))
                {
                    if (currentPlayer.PlayerType.Equals(PlayerType.Computer))
                    {
                        currentPlayer.MoveToken(gameLogic.CurrentDiceNumber);
                    }
                    else
                    {
                        // The snake board has a single token, index 0, for a human seat.
                        currentPlayer.MoveToken(gameLogic.CurrentDiceNumber, 0);
                    }
                }
                else
                {
                    if (currentPlayer.PlayerType.Equals(PlayerType.Computer))
                    {
                        currentPlayer.MoveToken(gameLogic.CurrentDiceNumber);
                    }
                    else
                    {
                        IList<int> validTokens = gameLogic.GetValidTokens(currentPlayer);
                        // A DoubleDice replay moves the previously clicked token again only if it
                        // is still valid; otherwise the normal rules below apply.
                        if (forciblyMoveToken && validTokens.Contains(gameLogic.LastTokenClicked))
                        {
                            ProcessTokenClick(gameLogic.LastTokenClicked);
                        }
                        else if (sceneData.GameMode.Equals(GameMode.SinglePlayer) && Ludo.Tutorials.Tutorial.IsTokenTutorial)
                        {
                            if (sceneData.GameType == GameType.Ludo)
                            {
                                Ludo.Tutorials.Tutorial.PlayNext();
                            }
                            // The token tutorial allows token 0 only; if token 0 cannot move, the
                            // list is empty and no token is enabled.
                            validTokens = validTokens.Where(i => i == 0).ToList();
                            this.validTokens = validTokens;
                            currentPlayer.EnableTokens(validTokens, gameLogic.CurrentDiceNumber);
                            uiManager.SetScaleEffectActive(currentPlayer, validTokens, true);
                        }
                        else
                        {
                            this.validTokens = validTokens;
                            // With one valid token, or all valid tokens on one cell, every choice
                            // gives the same move, so the first is moved without a click.
                            if (validTokens.Count == 1 || gameLogic.AreAllTokensOnSameCell(currentPlayer.Tokens, validTokens))
                            {
                                Debug.LogError("We have to wait here for few seconds");
                                players[gameLogic.CurrentPlayerTurn].DisableTokens();
                                players[gameLogic.CurrentPlayerTurn].MoveToken(gameLogic.CurrentDiceNumber, validTokens[0]);
                            }
                            else
                            {
                                currentPlayer.EnableTokens(gameLogic.GetValidTokens(currentPlayer), gameLogic.CurrentDiceNumber);
                                uiManager.SetScaleEffectActive(currentPlayer, validTokens, true);
                            }
                        }
                    }
                }
            }
            else
            {
                Audio.instance.StopEffect();
                Dice.Reset();
                // An unplayable roll disarms an active DoubleDice without spending it.
                if (IsDoubleDicePowerUp(diceNumber))
                {
                    players[gameLogic.CurrentPlayerTurn].DisablePowerUp(Ludo.GamePlay.Powerups.PowerUpType.DoubleDice);
                }
                // A six is cleared to 0 here, so anything reading CurrentDiceNumber during the
                // switch does not see a six.
                if (gameLogic.CurrentDiceNumber == 6)
                {
                    gameLogic.CurrentDiceNumber = 0;
                }
                SwitchTurn();
                GameControllerHelper.ShowLocalMultiplayerMessageBox(localMutliplayerMessageBox, players, gameLogic, sceneData);
            }
        }

        /// <summary>
        /// Stops and clears the flag if Redo was used. Otherwise it moves at once after waitTime
        /// when there is no real choice, or enables and highlights the valid tokens.
        /// </summary>
        private IEnumerator HandleTokenMovement(float waitTime)
        {
            if (gameLogic.Redo)
            {
                gameLogic.Redo = false;
                yield break;
            }

            Debug.LogError("Call Came Here" + gameLogic.Redo);
            if (validTokens.Count == 1 || gameLogic.AreAllTokensOnSameCell(currentPlayer.Tokens, validTokens))
            {
                Debug.LogError("We have to wait here for few seconds");
                yield return new WaitForSeconds(waitTime);
                players[gameLogic.CurrentPlayerTurn].DisableTokens();
                players[gameLogic.CurrentPlayerTurn].MoveToken(gameLogic.CurrentDiceNumber, validTokens[0]);
            }
            else
            {
                yield return new WaitForSeconds(0);
                currentPlayer.EnableTokens(gameLogic.GetValidTokens(currentPlayer), gameLogic.CurrentDiceNumber);
                uiManager.SetScaleEffectActive(currentPlayer, validTokens, true);
            }
        }

        /// <summary>
        /// Only a computer seat in FakeMultiplayer waits: none with one valid token, otherwise a
        /// random 1 to 2 seconds. All other cases return 0.
        /// </summary>
        float GetTimeToWait()
        {
            float timeToWait = 0;

            if (gameLogic.IsComputersTurn(players) && sceneData.GameMode.Equals(GameMode.FakeMultiplayer))
            {
                if (gameLogic.GetValidTokens(currentPlayer).Count == 1)
                {
                    timeToWait = 0;
                }
                else
                {
                    timeToWait = Random.Range(1f, 2f);
                }
            }
            return timeToWait;
        }

        /// <summary>
        /// Builds the roll request. An active ForcedSix overrides any forced number with 6 and is
        /// spent before rolling. Dice.Roll returns the number at once, while the roll-over callback
        /// runs later. The number is sent unless the isForced argument was true, so a ForcedSix
        /// roll is still sent and the opponent replays it as forced.
        /// </summary>
        private void RollTheDice(bool isForced = false, int forcedNumber = -1, AnimationType animationType = AnimationType.Simple)
        {
            Debug.Log("Roll The Dice");
            Audio.instance.PlayEffect(1);
            players[gameLogic.CurrentPlayerTurn].AnimateName(false);
            if (sceneData.GameType.Equals(GameType.Snake))
            {
                snakeColorManager.ActivateGlow(gameLogic.CurrentPlayerTurn, players[gameLogic.CurrentPlayerTurn]);
            }
            DiceData diceData = new DiceData();
            diceData.CurrentPlayerIndex = gameLogic.CurrentPlayerTurn;
            diceData.IsForced = isForced;
            diceData.ForcedNumber = forcedNumber;
            Debug.Log("Roll The Dice 1st : " + forcedNumber);

            if (sceneData.GameMode == GameMode.SinglePlayer)
            {
                diceData.IsTutorialRunning = !Ludo.Tutorials.Tutorial.IsTutorialCompleted;
                Debug.LogError("Running : " + diceData.IsTutorialRunning);
            }

            diceData.AnimationType = animationType;
            Debug.Log("Animation Type Assigned : " + animationType);

            if (players[gameLogic.CurrentPlayerTurn].IsPowerUpActive(Ludo.GamePlay.Powerups.PowerUpType.ForcedSix))
            {
                diceData.IsForced = true;
                diceData.ForcedNumber = 6;
                UsePowerUp(Ludo.GamePlay.Powerups.PowerUpType.ForcedSix);
            }
            diceData.Players = players;
            // Only a human seat in single player can stop here; all other rolls go straight to
            // ProcessTurn.
            diceData.OnDiceRollOver = (int diceNumber) =>
            {
                Debug.Log("Dice Roll Over : " + diceNumber);
                if (sceneData.GameMode == GameMode.SinglePlayer)
                {
                    if (gameLogic.IsPlayersTurn(players))
                    {
                        Debug.LogError("Tutorial Status : " + diceData.IsTutorialRunning);
                        if (diceData.IsTutorialRunning)
                        {
                            // The first human Ludo roll while the tutorial runs shows the power-up
                            // hint once and does not play the roll. Other rolls play normally.
                            if (PlayerPrefs.GetInt(powerUpPreference) == 0 && sceneData.GameType != GameType.Snake)
                            {
                                PlayerPrefs.SetInt(powerUpPreference, 1);
                                uiManager.powerUpTutorialIndicator.SetActive(true);
                                uiManager.SetPowerUps(true);
                                uiManager.powerUpsInteractibility(doubleDiceRequired: false, forceSixRequired: false, isRedoRequired: true);
                                Ludo.GamePlay.Powerups.PowerUpUI powerUpUI = uiManager.powerUps.GetComponent<Ludo.GamePlay.Powerups.PowerUpUI>();
                                powerUpUI.powerUpUIData[2].glow.transform.parent.GetChild(4).gameObject.SetActive(false);
                            }
                            else
                            {
                                Debug.LogError("Tutorial is Running");
                                StartCoroutine(ProcessTurn(diceNumber, false));
                            }
                        }
                        else
                        {
                            // When the seat still holds some of its third power-up entry, the roll
                            // is held instead of played: Redo becomes the only interactive
                            // power-up, the roll is stored in lastDiceNumber, and the valid tokens
                            // are enabled so the player can either click a token or use Redo.
                            uiManager.powerUpTutorialIndicator.SetActive(false);
                            if (players[gameLogic.CurrentPlayerTurn].PowerUps.PowerUp[2].Value > 0)
                            {
                                Debug.LogError("If Condition");
                                Debug.LogError("Tutorial Running " + !diceData.IsTutorialRunning);
                                if (!diceData.IsTutorialRunning)
                                {
                                    // -----------------------------------------
                                    // Show Power Up
                                    // -----------------------------------------
                                    uiManager.SetPowerUps(true);
                                    uiManager.powerUpsInteractibility(doubleDiceRequired: false, forceSixRequired: false, isRedoRequired: true);
                                    lastDiceNumber = diceNumber;
                                    Ludo.GamePlay.Powerups.PowerUpUI powerUpUI = uiManager.powerUps.GetComponent<Ludo.GamePlay.Powerups.PowerUpUI>();
                                    powerUpUI.powerUpUIData[2].glow.transform.parent.GetChild(4).gameObject.SetActive(true);
                                    gameLogic.CurrentDiceNumber = diceNumber;
                                    IList<int> validTokens = gameLogic.GetValidTokens(players[gameLogic.CurrentPlayerTurn]);
                                    this.validTokens = validTokens;
                                    players[gameLogic.CurrentPlayerTurn].EnableTokens(validTokens, gameLogic.CurrentDiceNumber);
                                    uiManager.SetScaleEffectActive(players[gameLogic.CurrentPlayerTurn], validTokens, true);
                                }
                                else
                                {
                                    StartCoroutine(ProcessTurn(diceNumber, false));
                                }
                            }
                            else
                            {
                                StartCoroutine(ProcessTurn(diceNumber, false));
                            }
                        }
                    }
                    else
                    {
                        StartCoroutine(ProcessTurn(diceNumber, false));
                    }
                }
                else
                {
                    StartCoroutine(ProcessTurn(diceNumber, false));
                }
            };
            Debug.LogError("Dice Number To send" + diceData.ForcedNumber);
            int diceNumberToSend = Dice.Roll(diceData);
            Debug.LogError("Dice Number To send" + diceNumberToSend);
            if (!isForced && iNetwork != null)
            {
                iNetwork.Send(Utility.CreateNetworkData(Networking.EventTypes.DiceClicked, diceNumberToSend));
            }
            Debug.Log("DiceNumberToSend " + diceNumberToSend);
        }

        #region PowerUp Calls
        /// <summary>
        /// The result of the player's UsePowerUp is not used; the scalers are reset either way.
        /// </summary>
        private void UsePowerUp(Ludo.GamePlay.Powerups.PowerUpType powerUpType)
        {
            if (players[gameLogic.CurrentPlayerTurn].UsePowerUp(powerUpType))
            {

            }
            ScaleDown();
        }

        /// <summary>
        /// Called when the ad video ends. The stored int is cast to a power-up type and enabled
        /// twice for seat 0, its timer is hidden, all power-up buttons are locked and the
        /// PowerUpCounter preference, zeroed in Start, goes up by one.
        /// </summary>
        private void VideoPowerUp(int powerUpType)
        {
            Ludo.GamePlay.Powerups.PowerUpType type = (Ludo.GamePlay.Powerups.PowerUpType)powerUpType;
            Debug.Log(powerUpType);
            players[0].EnablePowerUp(type);
            players[0].EnablePowerUp(type);
            Ludo.GamePlay.Powerups.PowerUpUI powerUpUI = uiManager.powerUps.GetComponent<Ludo.GamePlay.Powerups.PowerUpUI>();
            powerUpUI.HideTimerOnVideo(powerUpType);
            uiManager.powerUpsInteractibility(false, false, false);

            PlayerPrefs.SetInt("PowerUpCounter", PlayerPrefs.GetInt("PowerUpCounter") + 1);

        }

        /// <summary>
        /// Only checks whether DoubleDice is active for the current seat; the dice number argument
        /// plays no part.
        /// </summary>
        public bool IsDoubleDicePowerUp(int diceNumber)
        {
            Debug.Log("<color=red>IsDoubleDicePowerUp</color>");
            if (players[gameLogic.CurrentPlayerTurn].IsPowerUpActive(Ludo.GamePlay.Powerups.PowerUpType.DoubleDice))
            {
                Debug.Log("<color=red>IsDoubleDicePowerUp</color>");
                return true;
            }
            return false;
        }

        public void UseDoubleDicePowerUp()
        {
            UsePowerUp(Ludo.GamePlay.Powerups.PowerUpType.DoubleDice);
        }
        #endregion


        #region VideoCall
        /// <summary>
        /// Stores the chosen type for OnVideoEndHandler, opens the power-up menu and pushes it on
        /// openPanels; ShowVideoPowerUp then closes the menu and plays the video.
        /// </summary>
        public void OnPowerUpClicked(int powerUpType)
        {
            m_powerUpType = powerUpType;
            uiManager.SetPowerUpMenuActive(true);
            uiManager.PlayAudioEffect(3);
            openPanels.Add(uiManager.GetPowerUpMenu());
        }

        /// <summary>
        /// Pops the newest panel if any are open, and makes DoubleDice and ForcedSix interactive
        /// again with Redo off.
        /// </summary>
        public void SetActiveFalse()
        {
            if (openPanels.Count > 0)
            {
                openPanels.RemoveAt(openPanels.Count - 1);
            }
            uiManager.powerUpsInteractibility(doubleDiceRequired: true, forceSixRequired: true, isRedoRequired: false);
        }

        /// <param name="numberOfTimes"> Counter For Power Up Used</param>
        private void ActivatePowerUp(int powerUpIndex, int numberOfTimes)
        {
            // The index is cast to a power-up type and logged under its name, with Redo logged as
            // roll_back. A non-Redo power-up rolls with AnimationType cast from index plus one,
            // for example index 1 gives value 2. Redo is spent, the roll is cancelled through Redo
            // and the dice rolls again at once.
            Ludo.GamePlay.Powerups.PowerUpType type = (Ludo.GamePlay.Powerups.PowerUpType)powerUpIndex;
            Debug.Log("<color=red>" + type.ToString() + "</color>");
            if (type == Ludo.GamePlay.Powerups.PowerUpType.Redo)
            {
                AnalyticsEvents.OnPowerUsed("roll_back", numberOfTimes);
            }
            else
            {
                AnalyticsEvents.OnPowerUsed(type.ToString(), numberOfTimes);
            }
            players[0].ActivatePowerUp(type);
            Debug.LogError("Power Used Time sabdahjsb : " + numberOfTimes);
            if (type != Ludo.GamePlay.Powerups.PowerUpType.Redo)
            {

                StartCoroutine(RollDiceWithDelay(animationType: (AnimationType)(powerUpIndex + 1)));
            }
            else
            {
                UsePowerUp(Ludo.GamePlay.Powerups.PowerUpType.Redo);
                Redo();
                StartCoroutine(RollDiceWithDelay());
            }
        }

        /// <summary>
        /// With a video ready it plays, and its end grants the power-up through OnVideoEndHandler.
        /// Online without a video shows a Sorry box; offline shows the offline popup.
        /// </summary>
        public void ShowVideoPowerUp()
        {
            uiManager.SetPowerUpMenuActive(false);
            if (NSDK.instance.isVideoAvailable())
            {
                NSDK.instance.ShowVideo(true);
            }
            else if (NazaraUnityWrapper.NAZARASDK.Util.isOnline())
            {
                Audio.instance.PlayEffect(0);
                Audio.instance.PlayEffect(3);
                PritaRix.MessageBox.MessageBox.Show(new PritaRix.MessageBox.MessageBoxData()
                {
                    Message = "No Ad Available",
                    MessageBoxType = PritaRix.MessageBox.MessageBoxType.OK,
                    Title = "Sorry",
                    OnMessageBoxClicked = (PritaRix.MessageBox.MessageBoxEvent obj) =>
                    {
                        if(obj == PritaRix.MessageBox.MessageBoxEvent.Pressed_OK)
                        {
                            Audio.instance.PlayEffect(0);
                            Audio.instance.PlayEffect(5);
                        }
                    }
                }, true);
            }
            else
            {
                Utility.ShowOfflinePopUp();
            }
        }

        /// <summary>
        /// For each cell, compares the Token components under it with the cell's ListOfTokens
        /// count; on a mismatch it logs the cell and calls Debug.Break, which pauses play in the
        /// Unity editor.
        /// </summary>
        private void CheckCellValidity()
        {
            Cell[] cells = FindObjectsOfType<Cell>();
            for (int i = 0; i < cells.Length; i++)
            {
                if (cells[i].GetComponentsInChildren<Token>().Length != cells[i].ListOfTokens.Count)
                {
                    Debug.LogError(cells[i].name + "has invalid tokens");
                    Debug.Break();
                }
            }
            Debug.Log(cells.Length);
        }
        #endregion
    }
}

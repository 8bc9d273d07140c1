/*
 * Runs the end-of-game screen. Start reads the shared scene data and logs an analytics event. It
 * then branches on the game mode to fill the single-player, local multiplayer or online result
 * view. For online and bot matches it hooks the network callbacks and runs a rematch handshake:
 * this player's request sets wantToPlayAgain, and the opponent's wish arrives in the static
 * CMConstants.opponnetWantsToPlayAgain flag. CheckForOpponant polling, TimerStop, an Accept event
 * or an accepted prompt loads the board once both sides agree. The Checking counter, the buttons,
 * Escape and OnDisable withdraw the request and clear both flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Com.Peltaria.Networking;
using Com.Peltaria.Common.Menu;
using Com.Peltaria.Common.GamePlay;
using Com.PritaRix.MessageBox;
using Com.Peltaria.Common;
using com.peltaria.localization;

namespace Com.Peltaria.Common.Menu
{
    /// <summary>
    /// Result screen wired in the inspector; Start and the handlers dereference the serialized
    /// references directly, so each one used for the active mode must be assigned in the scene.
    /// </summary>
    public class ResultManager : MonoBehaviour
    {
        [SerializeField]
        private Sprite winSprite;

        [SerializeField]
        private Sprite loseSprite;

        /// <summary>
        /// Indexed directly by sceneData.OpponentAvtarIndex, so it needs an entry for every index
        /// the match can report, or the lookup throws IndexOutOfRangeException.
        /// </summary>
        [SerializeField]
        private Sprite[] avatarImages;

        [SerializeField]
        private Image resultMsgImage;

        [SerializeField]
        private Image[] playerProfileImages;

        [SerializeField]
        private Text winScoreText;

        [SerializeField]
        private Text loseScoreText;

        /// <summary>
        /// Online-only result line; HandleBanner sets it to the win or lose text and localizes it.
        /// </summary>
        [SerializeField]
        private Text randomMultiplayerScoreText;

        [SerializeField]
        private GameObject crown;

        [SerializeField]
        private GameObject winPanel;

        [SerializeField]
        private GameObject losePanel;

        /// <summary>
        /// Deactivated on a loss in both HandleBanner branches and on no other path.
        /// </summary>
        [SerializeField]
        private GameObject particleCamera;

        [SerializeField]
        private Text mainText;

        /// <summary>
        /// Panel with the single-player totals: shown for single player, hidden for local
        /// multiplayer.
        /// </summary>
        [SerializeField]
        private GameObject score;

        /// <summary>
        /// Four rows for local multiplayer; a row past the shown player count is hidden through the
        /// text's grandparent object.
        /// </summary>
        [SerializeField]
        private Text[] scores;

        [SerializeField]
        private GameObject localCrownGameObject;

        /// <summary>
        /// Spacing is set from the player count: 150 for two players, 100 otherwise.
        /// </summary>
        [SerializeField]
        private VerticalLayoutGroup localMultiplayerResultLayout;

        [SerializeField]
        private GameObject localMultiplayerText;

        [SerializeField]
        private GameObject randomMultiplayerScreen;

        /// <summary>
        /// Two name labels; index 0 always gets this player's name and is localized with the
        /// player's language, index 1 with the opponent's.
        /// </summary>
        [SerializeField]
        private Text[] multiplayerTexts;

        [SerializeField]
        private GameObject upperBanner;

        [SerializeField]
        private GameObject shareButton;

        [SerializeField]
        private GameObject menuButton;

        [SerializeField]
        private GameObject rematchButton;

        [SerializeField]
        private GameObject multiplayerMenuButton;
        [SerializeField]
        private GameObject multiplayerNewMatchButton;

        /// <summary>
        /// Rematch countdown: activated by OnMultiplayerRematchButtonClicked, and its Timer
        /// component is stopped on a decline, an agreement or StartRematch.
        /// </summary>
        [SerializeField]
        private GameObject timer;

        /// <summary>
        /// Shown when the countdown ends while only this side wants a rematch.
        /// </summary>
        [SerializeField]
        private GameObject onTimerCompletionMsgBox;

        /// <summary>
        /// Two profile slots whose anchored positions are swapped on a loss; slot 1 always receives
        /// the opponent avatar.
        /// </summary>
        [SerializeField]
        private RectTransform[] playerProfile;

        [SerializeField]
        private GameObject[] crowns;

        /// <summary>
        /// Moved vertically per mode in Start: -168 for single player, -335 for local multiplayer,
        /// -316 for online and bot matches.
        /// </summary>
        [SerializeField]
        private GameObject floatUnitAd;

        /// <summary>
        /// Local multiplayer result list, taken from GameOverData.PlayerData in
        /// OnLocalMultiplayerGameOver.
        /// </summary>
        private List<PlayerData> players;

        /// <summary>
        /// True from this player's rematch request until it is resolved or withdrawn; OnLeaveRoom,
        /// the Accept event, CheckForOpponant and TimerStop act only while it is set.
        /// </summary>
        bool wantToPlayAgain;
        private static bool isVideoAdType = false;
        /// <summary>
        /// Seconds counted by Checking; reset by CheckWaitingTime, by the timeout itself and by
        /// OnRematchButtonClicked.
        /// </summary>
        private int count = 0;

        private void OnEnable()
        {
        }

        public void ResetMyPreferences()
        {
            // Withdraws this side's rematch intent. The cast below throws InvalidCastException
            // unless the network manager is a NakamaNetworkManager. It is reached from the
            // Checking timeout and from Escape while the timer is visible.
            wantToPlayAgain = false;
            multiplayerNewMatchButton.GetComponent<Button>().interactable = false;
            ((NakamaNetworkManager)(Utility.GetNetworkManager())).StopMatchMaking();
        }

        private void OnDisable()
        {
            // The string must match the method name exactly, because InvokeRepeating and
            // CancelInvoke find FireworkAudio by name; renaming the method silently stops the
            // cancel.
            CancelInvoke("FireworkAudio");
            Audio.instance.StopEffect(); // Stop Firework Audio
            // CMConstants is static and outlives this screen, so clearing the opponent flag here
            // keeps a stale rematch wish from prompting on the next result screen.
            wantToPlayAgain = false;
            CMConstants.opponnetWantsToPlayAgain = false;
            Debug.Log("opponnetWantsToPlayAgain_OnDisable");
        }

        // Handling Result
        void Start()
        {
            Utility.isRematchAd = false;

            // Plain assignment replaces any earlier handler on the static delegate, so only this
            // screen's TimerStop runs when the countdown ends.
            Timer.OnTimerStop = TimerStop;
            AnalyticsData.CurrentScreen = Screens.ResultScreen;
            // Both audio sources are reset to the standard volumes and music is unpaused before
            // any result sound plays.
            Audio.instance.MusicAudioSource.volume = Audio.MUSIC_VOLUME;
            Audio.instance.EffectAudioSource.volume = Audio.EFFECT_VOLUME;
            Audio.instance.UnPauseMusic();
            SceneData sceneData = Utility.GetSceneData();
            // The analytics event is sent before the mode branches, so every mode logs exactly one
            // result event.
            GameOverEvent(sceneData);
            Debug.Log(sceneData);
            Debug.Log(sceneData.GameOverData);
            Debug.Log(sceneData.GameOverData.ScoreManager);
            if (sceneData.GameMode == GameMode.SinglePlayer)
            {
                floatUnitAd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -168);
                ScoreManager scoreManager = sceneData.GameOverData.ScoreManager;
                OnSinglePlayerGameOver(sceneData, scoreManager);
                ShowAd();

            }
            // Local Multi Player
            else if (sceneData.GameMode == GameMode.LocalMultiplayer)
            {
                floatUnitAd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -335);
                OnLocalMultiplayerGameOver(sceneData);
                ShowAd();
            }
            else if (sceneData.GameMode == GameMode.RandomMultiplayer || sceneData.GameMode == GameMode.FakeMultiplayer)
            {
                // Replacing the network manager's callbacks routes the opponent's rematch, decline
                // and accept messages to OnDataRecieved, and a room exit to OnLeaveRoom.
                Utility.GetNetworkManager().OnDataRecieved = OnDataRecieved;
                Utility.GetNetworkManager().ReadyToPlay = ReadyToPlay;
                Utility.GetNetworkManager().OnLeaveRoom = OnLeaveRoom;
                floatUnitAd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -316);
                OnRandomMultiplayerGameOver(sceneData);
                // Passing false shows the multiplayer menu and new-match buttons and hides share,
                // menu and rematch.
                ChangeButtonVisibility(false);
                // Starts the roughly 60-second window during which a rematch can be arranged.
                CheckWaitingTime();
                // Online and bot matches show an interstitial directly rather than using ShowAd's
                // video-first choice.
                NSDK.instance.ShowInterstitial(0f);
            }
            // Only real online matches check for a rematch request that arrived before this scene
            // started; the flag is already set, so the prompt opens at once.
            if (sceneData.GameMode == GameMode.RandomMultiplayer)
            {
                Debug.LogError("Random Multip[layer" + CMConstants.opponnetWantsToPlayAgain);
                if (!wantToPlayAgain && CMConstants.opponnetWantsToPlayAgain == true)
                {
                    wantToPlayAgain = false;
                    MessageBox.Show(new MessageBoxData()
                    {
                        Message = "Opponent wants to rematch.\n Do you want to Rematch ?",
                        MessageBoxType = MessageBoxType.YES_NO,
                        Title = "Rematch Request",
                        OnMessageBoxClicked = (MessageBoxEvent obj) =>
                        {
                            if (obj == MessageBoxEvent.YES)
                            {
                                // As in the live-event path in OnDataRecieved, the opponent is
                                // told of the accept before StartRematch.
                                Utility.GetNetworkManager().AcceptRematchRequest();
                                StartRematch();
                            }
                            else if (obj == MessageBoxEvent.NO)
                            {
                                // Declining tells the opponent and disables this side's new-match
                                // button, so no further request can be sent from this screen.
                                Utility.GetNetworkManager().DeclinedRematchRequest();
                                multiplayerNewMatchButton.GetComponent<Button>().interactable = false;
                            }
                        }
                    }, true);
                }
            }
            // Runs for every mode: if the opponent is gone or this player is disconnected, the
            // new-match button is disabled.
            if (!CMConstants.isOpponentPlayerAvailable || !CMConstants.currentPlayerConnected)
            {
                multiplayerNewMatchButton.GetComponent<Button>().interactable = false;
            }
        }

        private void ReadyToPlay()
        {

        }
        private void OnLeaveRoom(NetworkStateData nData)
        {
            // A room exit matters only while this side waits for a rematch; otherwise the prompt
            // is skipped.
            if (!wantToPlayAgain)
            {
                return;
            }
            MessageBox.Show(new MessageBoxData()
            {
                Message = "Opponent is no longer available",
                MessageBoxType = MessageBoxType.OK,
                Title = "Sorry",
                OnMessageBoxClicked = (MessageBoxEvent obj) =>
                {
                    if (obj == MessageBoxEvent.OK)
                    {
                        // Confirming plays two effects, disables the new-match button, clears the
                        // request, stops the CheckForOpponant polling and hides the countdown.
                        Audio.instance.PlayEffect(0);
                        Audio.instance.PlayEffect(5);
                        multiplayerNewMatchButton.GetComponent<Button>().interactable = false;
                        wantToPlayAgain = false;
                        CancelInvoke("CheckForOpponant");
                        timer.SetActive(false);
                    }
                }
            }, true);
        }

        private void GameOverEvent(SceneData sceneData)
        {
            // Sends one event per mode, with the session length in seconds as Time.time minus
            // AnalyticsData.sessionStartTime. For example, 512.4 minus 212.4 gives a 300-second
            // session.
            if (sceneData.GameMode == GameMode.RandomMultiplayer || sceneData.GameMode == GameMode.FakeMultiplayer)
            {
                // Random multiplayer is reported as a real opponent; the bot mode is reported as a
                // bot.
                string opponentType = sceneData.GameMode == GameMode.RandomMultiplayer ? "Real User" : "Bot";
                AnalyticsEvents.OnMultiPlayerWonLost(AnalyticsData.isRetry, Time.time - AnalyticsData.sessionStartTime, sceneData.GameOverData.IsGameWon, false, AnalyticsData.isInternetErrorOccur, opponentType);
            }
            else if (sceneData.GameMode == GameMode.SinglePlayer)
            {
                AnalyticsEvents.OnSinglePlayerWonLost(AnalyticsData.isRetry, Time.time - AnalyticsData.sessionStartTime, sceneData.GameOverData.IsGameWon, false);
            }
            else if (sceneData.GameMode == GameMode.LocalMultiplayer)
            {
                // The local event also carries the number of players in the scene data.
                AnalyticsEvents.OnLocalPlayerWonLost(AnalyticsData.isRetry, Time.time - AnalyticsData.sessionStartTime, sceneData.GameOverData.IsGameWon, false, sceneData.Players.Count);
            }
        }
        private void ShowAd()
        {
            // Prefers a video ad when the SDK reports one available and falls back to an
            // interstitial.
            if (NSDK.instance.isVideoAvailable())
            {
                NSDK.instance.ShowVideo(false);
            }
            else
            {
                NSDK.instance.ShowInterstitial(0);
            }
        }
        public void CheckWaitingTime()
        {
            count = 0;
            // Cancelling first keeps repeated calls from stacking two repeating invokes; both
            // would increment count and halve the window.
            CancelInvoke("Checking");
            // The first tick runs immediately, then one tick per second.
            InvokeRepeating("Checking", 0, 1);
        }
        private void Checking()
        {
            count++;
            // The first tick at 0 s makes count 1, so the 60th tick at about 59 s passes this test
            // and ends the window.
            if (count > 59)
            {
                count = 0;
                CancelInvoke("Checking");
                // Destroys any open message box, such as a pending rematch prompt, so an expired
                // request cannot be accepted.
                MessageBoxController toast = FindObjectOfType<MessageBoxController>();
                if (toast)
                {
                    Destroy(toast.gameObject);
                }
                wantToPlayAgain = false;
                CMConstants.opponnetWantsToPlayAgain = false;
                multiplayerNewMatchButton.GetComponent<Button>().interactable = false;
                // Besides clearing the flags, this stops matchmaking on the network manager.
                ResetMyPreferences();
            }
        }

        //Recieved Data
        private void OnDataRecieved(string networkData)
        {
            // The raw string is parsed into NetworkData; event types other than the three below
            // are ignored.
            NetworkData data = Utility.ConvertToNetworkData(networkData);
            switch (data.EventTypes)
            {
                // A rematch request from the opponent opens a yes/no prompt. YES sends the accept
                // and loads the board through StartRematch; NO sends the decline.
                case EventTypes.Rematch:
                    Debug.Log("Opponant Wants To Rematch");
                    MessageBox.Show(new MessageBoxData()
                    {
                        Message = "Opponent wants to rematch.\n Do you want to Rematch ?",
                        MessageBoxType = MessageBoxType.YES_NO,
                        Title = "Rematch Request",
                        OnMessageBoxClicked = (MessageBoxEvent obj) =>
                        {
                            if (obj == MessageBoxEvent.YES)
                            {
                                Utility.GetNetworkManager().AcceptRematchRequest();
                                StartRematch();
                            }
                            else if (obj == MessageBoxEvent.NO)
                            {
                                Utility.GetNetworkManager().DeclinedRematchRequest();
                                multiplayerNewMatchButton.GetComponent<Button>().interactable = false;
                            }
                        }
                    }, true);
                    break;
                // The opponent declined: both intent flags are cleared, the countdown is stopped
                // and the new-match button disabled before telling the player.
                case EventTypes.Decline:
                    Debug.Log("Opponant Wants To Rematch");
                    CMConstants.opponnetWantsToPlayAgain = false;
                    wantToPlayAgain = false;
                    timer.GetComponent<Timer>().StopTimer();
                    multiplayerNewMatchButton.GetComponent<Button>().interactable = false;

                    MessageBox.Show(new MessageBoxData()
                    {
                        Message = "Opponent declined the request",
                        MessageBoxType = MessageBoxType.OK,
                        Title = "Uh-No",
                        OnMessageBoxClicked = (MessageBoxEvent obj) =>
                        {

                        }
                    }, true);
                    break;
                // An accept is acted on only while this side still wants a rematch; one that
                // arrives after a timeout or cancel does nothing.
                case EventTypes.Accept:
                    Debug.LogError("Wow User Has Accepted the request");
                    if (wantToPlayAgain == true)
                    {
                        StartRematch();
                    }
                    break;
                default: break;
            }
        }
        private void ChangeButtonVisibility(bool isVisible)
        {
            // The two button groups are always opposite: true shows the share, menu and rematch
            // buttons and hides the two multiplayer buttons.
            shareButton.SetActive(isVisible);
            menuButton.SetActive(isVisible);
            rematchButton.SetActive(isVisible);
            multiplayerMenuButton.SetActive(!isVisible);
            multiplayerNewMatchButton.SetActive(!isVisible);
        }
        private void OnSinglePlayerGameOver(SceneData sceneData, ScoreManager scoreManager)
        {
            Debug.Log("OnSinglePlayerGameOver");
            // Ludo reads the Ludo win and loss totals; every other game type reads the Snake
            // totals.
            if (sceneData.GameType == Common.GamePlay.GameType.Ludo)
            {
                SetScore(ScoreManager.LudoWin, ScoreManager.LudoLose);
            }
            else
            {
                SetScore(ScoreManager.SnakeWin, ScoreManager.SnakeLose);
            }
            localMultiplayerText.SetActive(false);
            score.SetActive(true);
            HandleBanner(sceneData);
            // Runs after every single-player game, won or lost, and whatever the game type.
            UnlockAchievement();
        }
        // For Shortcut - Esc for MainMenu
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // FindObjectOfType returns only active objects, so once the timer is hidden below,
                // the next Escape takes the main-menu branch.
                Timer timer = FindObjectOfType<Timer>();
                // When the rematch timer is shown, Escape only cancels the rematch wait and hides
                // the timer. The screen changes to the main menu only when no timer is found.
                if (timer)
                {
                    ResetMyPreferences();
                    timer.gameObject.SetActive(false);

                }
                else
                {
                    // Plays two effects, records the menu analytics, then fades to the main menu
                    // scene.
                    PlaySoundEffect(0);
                    PlaySoundEffect(2);
                    ShowMainMenuAd();
                    LoadLevel((int)SceneIndex.MainMenu);
                }
            }
        }

        // Handling Banner - win - lose
        private void HandleBanner(SceneData sceneData)
        {
            // The panel is used only in the non-online branch, where SetResultActive reveals it
            // after a delay.
            GameObject gameOverPanel = sceneData.GameOverData.IsGameWon ? winPanel : losePanel;
            Debug.Log("HandleBanner" + gameOverPanel.name + " \t " + sceneData.GameOverData.IsGameWon);

            LocalizedText text = mainText.GetComponent<LocalizedText>();
            Debug.LogError("Game Mode : " + sceneData.GameMode);
            if (sceneData.GameMode == GameMode.RandomMultiplayer || sceneData.GameMode == GameMode.FakeMultiplayer)
            {

                if (sceneData.GameOverData.IsGameWon)
                {
                    // The firework effect plays at once and then every 40 s until OnDisable
                    // cancels it.
                    InvokeRepeating("FireworkAudio", 0f, 40f);
                    resultMsgImage.sprite = winSprite;
                    LocalizationManager.instance.UpdateKeyValue(text, "Congrats");
                    mainText.text = "Congratulations";
                    // The online win uses font size 70 for the title; the online loss below uses
                    // 42.
                    ConvertToHindi(mainText, "Congrats", 70);
                    text = randomMultiplayerScoreText.GetComponent<LocalizedText>();
                    LocalizationManager.instance.UpdateKeyValue(text, "YouWin");
                    randomMultiplayerScoreText.text = "You Won";
                    LocalizationManager.instance.ConvertToHindi(randomMultiplayerScoreText, "YouWin", 70);

                }
                else
                {
                    particleCamera.SetActive(false);
                    resultMsgImage.sprite = loseSprite;
                    LocalizationManager.instance.UpdateKeyValue(text, "GameOver");
                    mainText.text = "Game Over";
                    LocalizationManager.instance.ConvertToHindi(mainText, "GameOver", 42);
                    text = randomMultiplayerScoreText.GetComponent<LocalizedText>();
                    LocalizationManager.instance.UpdateKeyValue(text, "YouLose");
                    randomMultiplayerScoreText.text = "You Lose";
                    LocalizationManager.instance.ConvertToHindi(randomMultiplayerScoreText, "YouLose", 70);
                }
                // Online modes show the upper banner immediately; the other modes show it from
                // SetResultActive after its delay.
                upperBanner.SetActive(true);
            }
            else
            {
                // The text is set now, while the panel, the sprite and the banner follow 0.6 s
                // later. On a single-player loss, for example, the title is converted with size 70
                // here, and the coroutine then converts it again with 42.
                StartCoroutine(SetResultActive(sceneData.GameOverData.IsGameWon, gameOverPanel));
                if (sceneData.GameOverData.IsGameWon)
                {
                    mainText.text = "Congratulations";
                    LocalizationManager.instance.UpdateKeyValue(text, "Congrats");
                    ConvertToHindi(mainText, "Congrats", 70);
                    InvokeRepeating("FireworkAudio", 0f, 40f);
                }
                else
                {
                    mainText.text = "Game Over";
                    LocalizationManager.instance.UpdateKeyValue(text, "GameOver");
                    ConvertToHindi(mainText, "GameOver", 70);
                    particleCamera.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Forwards to LocalizationManager; callers that omit the size pass 42.
        /// </summary>
        public void ConvertToHindi(Text textToUpdate, string key, int fontSize = 42)
        {
            LocalizationManager.instance.ConvertToHindi(textToUpdate, key, fontSize);
        }

        // Handling Game Result for Random Multi Player Game Mode
        private void OnRandomMultiplayerGameOver(SceneData sceneData)
        {
            // Requires GameOverData.PlayerData to have at least two entries, and playerProfile,
            // crowns and multiplayerTexts to have two each, because indexes 0 and 1 are read
            // unchecked.
            HandleBanner(sceneData);
            randomMultiplayerScreen.SetActive(true);
            Debug.LogError(sceneData.Players.Count);
            Debug.Log("Name 1 " + sceneData.GameOverData.PlayerData[0].Name);
            Debug.Log("Name 2 " + sceneData.GameOverData.PlayerData[1].Name);
            // The profile slots and crowns are laid out for a win. PlayerData lists the winner
            // first, so on a loss the two slots swap positions, the crown moves to slot 1, and
            // slot 0 still gets this player's name (PlayerData[1]).
            if (!sceneData.GameOverData.IsGameWon)
            {
                Debug.Log("Swapping");
                Vector2 tempPos = playerProfile[0].anchoredPosition;
                playerProfile[0].anchoredPosition = playerProfile[1].anchoredPosition;
                playerProfile[1].anchoredPosition = tempPos;
                crowns[1].SetActive(true);
                crowns[0].SetActive(false);
                multiplayerTexts[0].text = sceneData.GameOverData.PlayerData[1].Name;
                multiplayerTexts[1].text = sceneData.GameOverData.PlayerData[0].Name;
                multiplayerTexts[0].GetComponent<LocalizeMultiplayerName>().UpdateText(com.peltaria.localization.Utility.playerCurrentLanguage);
                multiplayerTexts[1].GetComponent<LocalizeMultiplayerName>().UpdateText(com.peltaria.localization.Utility.opponentCurrentLanguage);


            }
            else
            {
                // On a win the winner-first order already matches the slots, so names are copied
                // index for index and the crown stays on slot 0.
                crowns[0].SetActive(true);
                crowns[1].SetActive(false);
                for (int i = 0; i < 2; i++)
                {
                    multiplayerTexts[i].text = sceneData.GameOverData.PlayerData[i].Name;
                }
                multiplayerTexts[0].GetComponent<LocalizeMultiplayerName>().UpdateText(com.peltaria.localization.Utility.playerCurrentLanguage);
                multiplayerTexts[1].GetComponent<LocalizeMultiplayerName>().UpdateText(com.peltaria.localization.Utility.opponentCurrentLanguage);
            }
            Debug.Log("Avtar : " + sceneData.OpponentAvtarIndex);
            // The avatar goes to slot 1 in both cases; after a swap on a loss, slot 1 sits where
            // slot 0 was.
            playerProfile[1].Find("ProfilePicture").GetComponent<Image>().sprite = avatarImages[sceneData.OpponentAvtarIndex];
        }

        // Handling Result For Local Multiplayer
        private void OnLocalMultiplayerGameOver(SceneData sceneData)
        {
            // Local multiplayer always shows the celebration (win sprite, congratulations text,
            // fireworks), and the crown appears after 0.5 s.
            StartCoroutine(SetLocalMultiplayerResult());
            resultMsgImage.gameObject.SetActive(true);
            LocalizedText text = mainText.GetComponent<LocalizedText>();
            LocalizationManager.instance.UpdateKeyValue(text, "Congrats");
            ConvertToHindi(mainText, "Congrats", 70);
            resultMsgImage.sprite = winSprite;
            localMultiplayerText.SetActive(true);
            InvokeRepeating("FireworkAudio", 0f, 40f);
            score.SetActive(false);
            players = sceneData.GameOverData.PlayerData;
            // Example: two players get 150 spacing; three or four get 100.
            if (players.Count == 2)
            {
                localMultiplayerResultLayout.spacing = 150f;
            }
            else if (players.Count == 3)
            {
                localMultiplayerResultLayout.spacing = 100f;
            }
            else
            {
                localMultiplayerResultLayout.spacing = 100f;
            }
            ResultTextProperty[] resultTextProperty = GetResultTextProperty();
            // players.Count must be 2 to 4, because GetSequence indexes its table with Count - 2.
            int[] sequence = GetSequence(players.Count);
            int totalCount = players.Count;
            // At most three rows are filled. With 4 players, rows 0 to 2 show players[0] to
            // players[2] and row 3 is hidden; with 2 players, rows 2 and 3 are hidden.
            if (players.Count == 4)
            {
                totalCount = 3;
            }
            // The loop assumes scores has four entries.
            for (int i = 0; i < 4; i++)
            {
                if (i >= totalCount)
                {
                    scores[i].transform.parent.parent.gameObject.SetActive(false);
                    continue;
                }
                // Each shown row gets that player's name and is localized with the player's
                // current language.
                scores[i].text = CreateText(players, resultTextProperty, sequence, i);
                Debug.LogError(com.peltaria.localization.Utility.playerCurrentLanguage);
                scores[i].GetComponent<LocalizeMultiplayerName>().UpdateText(com.peltaria.localization.Utility.playerCurrentLanguage);
            }
        }

        public void LoadLevel(int index)
        {
            Debug.Log("LoadLevel");
            // All scene changes here go through AutoFade with the same 0.35 and 0.25 arguments and
            // black.
            AutoFade.LoadLevel(index, 0.35f, 0.25f, Color.black);
        }
        // Re Load to Game
        public void ReloadGame()
        {
            Debug.Log("Reload Gamer");
            SceneData sceneData = Utility.GetSceneData();
            // GameOverData is cleared so the next game starts without the last result.
            sceneData.GameOverData = null;
            // Ludo Game
            if (sceneData.GameType == GamePlay.GameType.Ludo)
            {
                Audio.instance.PauseMusic();
                // Online and bot Ludo games reload scene 1, and other Ludo games reload scene 2;
                // every other game type loads scene 3. Music is paused before each load.
                if (
                    sceneData.GameMode == GameMode.RandomMultiplayer || sceneData.GameMode == GameMode.FakeMultiplayer
                )
                {
                    AutoFade.LoadLevel(1, 0.35f, 0.25f, Color.black);
                }
                else
                {
                    AutoFade.LoadLevel(2, 0.35f, 0.25f, Color.black);
                }
            }
            else
            {
                Audio.instance.PauseMusic();
                AutoFade.LoadLevel(3, 0.35f, 0.25f, Color.black);
            }
        }
        public void PlaySoundEffect(int effectIndex)
        {
            Audio.instance.PlayEffect(effectIndex);
        }
        public void ShowRematchAd()
        {
        }

        // Send To Main Menu game Mode
        public void ShowMainMenuAd()
        {
            // Marks the opponent unavailable, sends a Menu analytics event with the player count,
            // and sets Utility.isShowMenuAd for a later screen to act on.
            CMConstants.isOpponentPlayerAvailable = false;
            SceneData sceneData = Utility.GetSceneData();
            AnalyticsEvents.SendEvent(sceneData.GameMode, "Menu", sceneData.Players.Count);
            Utility.isShowMenuAd = true;
        }

        public void OnRematchButtonClicked()
        {
            // Stops the Checking window so its timeout cannot fire after the rematch starts.
            count = 0;
            CancelInvoke("Checking");
            SceneData sceneData = Utility.GetSceneData();
            Debug.Log("sceneData.GameOverData.IsGameWon " + sceneData);
            Utility.isFakePlayerAdded = false;
            if (sceneData.GameMode == GameMode.RandomMultiplayer || sceneData.GameMode == GameMode.FakeMultiplayer)
            {
                // For online and bot modes the last entry of Players is removed before the player
                // count is sent to analytics.
                Utility.GetSceneData().Players.RemoveAt(Utility.GetSceneData().Players.Count - 1);
            }
            AnalyticsEvents.SendEvent(sceneData.GameMode, "Rematch", sceneData.Players.Count);
            AnalyticsData.SetAnalyticsPreferences(sceneData.GameMode);
            // This handler loads no scene itself.
            AnalyticsData.isRetry = true;
        }
        public void OnMultiplayerRematchButtonClicked()
        {
            SceneData sceneData = Utility.GetSceneData();
            AnalyticsEvents.SendEvent(sceneData.GameMode, "Rematch", 2);
            AnalyticsData.SetAnalyticsPreferences(sceneData.GameMode);
            sceneData.GameOverData = null;
            Debug.Log(sceneData.GameMode);
            // Bot matches need no handshake. isFakePlayerAdded is set and, for Ludo, scene 2 loads
            // immediately.
            if (sceneData.GameMode == GameMode.FakeMultiplayer)
            {
                Utility.isFakePlayerAdded = true;
                Debug.Log(sceneData.Players.Count);
                if (sceneData.GameType == GameType.Ludo)
                {
                    LoadLevel(2);
                }
                return;
            }

            // A real online rematch starts the wait: the flag is set, CheckForOpponant polls every
            // second, the countdown is shown and Replay notifies the network manager.
            wantToPlayAgain = true;
            CancelInvoke("CheckForOpponant");
            InvokeRepeating("CheckForOpponant", 0f, 1f);
            timer.SetActive(true);
            Audio.instance.PlayEffect(3);
            Utility.GetNetworkManager().Replay();
            AnalyticsData.isRetry = true;
        }
        private void CheckForOpponant()
        {
            // Both flags are cleared before the load, so a later poll or TimerStop cannot trigger
            // a second scene load.
            if (CMConstants.opponnetWantsToPlayAgain == true && wantToPlayAgain == true)
            {
                wantToPlayAgain = false;
                CMConstants.opponnetWantsToPlayAgain = false;
                Debug.Log("opponnetWantsToPlayAgain_CheckForOpponant");
                timer.GetComponent<Timer>().StopTimer();
                CancelInvoke("CheckForOpponant");
                Debug.LogError("Both Wants To Play Wow..");
                LoadLevel(Utility.GetSceneData().GameType == GameType.Ludo ? 2 : 3);
            }
        }
        private void StartRematch()
        {
            // The path for an agreed rematch from a prompt or an Accept event; analytics records a
            // two-player rematch.
            SceneData sceneData = Utility.GetSceneData();
            AnalyticsEvents.SendEvent(sceneData.GameMode, "Rematch", 2);
            AnalyticsData.SetAnalyticsPreferences(sceneData.GameMode);
            sceneData.GameOverData = null;
            Debug.Log(sceneData.GameMode);
            // Both intent flags and the new-match button are reset before loading, so no other
            // handshake path can also fire.
            wantToPlayAgain = false;
            CMConstants.opponnetWantsToPlayAgain = false;
            multiplayerNewMatchButton.GetComponent<Button>().interactable = false;
            timer.GetComponent<Timer>().StopTimer();
            // The board of the game just played: Ludo 2, Snakes and Ladders 3.
            LoadLevel(sceneData.GameType == GameType.Ludo ? 2 : 3);
            Audio.instance.PlayEffect(3);
            AnalyticsData.isRetry = true;
        }
        private void TimerStop()
        {
            Debug.Log("Timer Stop " + CMConstants.opponnetWantsToPlayAgain + "Opponent Status");
            // When the countdown ends, one of three cases applies. If both sides agreed, the board
            // loads; if only this side asked, the completion box shows; otherwise only a log line
            // is written.
            if (wantToPlayAgain && CMConstants.opponnetWantsToPlayAgain)
            {
                wantToPlayAgain = false;
                CMConstants.opponnetWantsToPlayAgain = false;
                Debug.Log("opponnetWantsToPlayAgain_TimerStop");
                timer.GetComponent<Timer>().StopTimer();
                CancelInvoke("CheckForOpponant");
                Debug.LogError("Both Wants To Play Wow..");
                LoadLevel(Utility.GetSceneData().GameType == GameType.Ludo ? 2 : 3);
            }
            else if (wantToPlayAgain && !CMConstants.opponnetWantsToPlayAgain)
            {
                // Only this side asked for a rematch before time ran out, so the completion
                // message box is shown with an effect.
                onTimerCompletionMsgBox.SetActive(true);
                Audio.instance.PlayEffect(3);
            }
            else
            {
                Debug.LogError("Sorry No condition Matched");
            }
        }

        // Create Result Text
        private string CreateText(List<PlayerData> players, ResultTextProperty[] resultTextProperties, int[] sequence, int index)
        {
            // The returned row text is players[index].Name.
            string rank = resultTextProperties[index].Rank;
            string name = players[index].Name;
            string text = string.Format("{0, -10} {1, 1} {2, -10}", rank, ResultTextProperty.SEPERATOR, name);
            Debug.Log(text.Length);
            return players[index].Name;
        }
        private int[] GetSequence(int numberofPlayers)
        {
            int[][] sequences = new int[3][];
            sequences[0] = new int[] { 0, 3, 1, 2 };
            sequences[1] = new int[] { 0, 1, 3, 2 };
            sequences[2] = new int[] { 0, 1, 2, 3 };
            // The table is indexed by numberofPlayers - 2: 2 players give {0,3,1,2}, 3 give
            // {0,1,3,2}, and 4 give {0,1,2,3}; any other count throws IndexOutOfRangeException.
            return sequences[numberofPlayers - 2];
        }
        private ResultTextProperty[] GetResultTextProperty()
        {
            // Builds a new four-entry array on each call, with ranks 1st to 4th at indexes 0 to 3.
            ResultTextProperty[] resultTextProperties = new ResultTextProperty[4];
            resultTextProperties[0] = new ResultTextProperty()
            {
                Rank = "1st",
                Color = "#4CDC0FFF"
            };
            resultTextProperties[1] = new ResultTextProperty()
            {
                Rank = "2nd",
                Color = "#4CDC0FFF"
            };
            resultTextProperties[2] = new ResultTextProperty()
            {
                Rank = "3rd",
                Color = "#4CDC0FFF"
            };
            resultTextProperties[3] = new ResultTextProperty()
            {
                Rank = "4th",
                Color = "#4CDC0FFF"
            };
            return resultTextProperties;
        }
        IEnumerator SetResultActive(bool isWin, GameObject gameOverPanel)
        {
            // Waits 0.6 s before revealing the panel; the Unity null check skips a panel that is
            // unassigned or destroyed.
            yield return new WaitForSeconds(0.6f);
            if (gameOverPanel)
            {
                gameOverPanel.SetActive(true);
            }
            Debug.LogError("Code Came Herer");
            if (isWin)
            {
                resultMsgImage.sprite = winSprite;
                // Upperbanner SetTrue
                upperBanner.SetActive(true);
                ConvertToHindi(mainText, "Congrats", 70);
                // On a win the crown appears a further 0.5 s later, 1.1 s after the coroutine
                // started.
                yield return new WaitForSeconds(0.5f);
                crown.SetActive(true);

            }
            else
            {
                resultMsgImage.sprite = loseSprite;
                ConvertToHindi(mainText, "GameOver", 42);
                upperBanner.SetActive(true);
            }
        }
        IEnumerator SetLocalMultiplayerResult()
        {
            yield return new WaitForSeconds(0.5f);
            localCrownGameObject.SetActive(true);
        }

        private void SetScore(int winScore, int loseScore)
        {
            // Concatenating with string.Empty turns the integer into its decimal text, so 7
            // becomes "7".
            winScoreText.text = string.Empty + winScore;
            loseScoreText.text = string.Empty + loseScore;
        }
        private void FireworkAudio()
        {
            Debug.Log("Now Playing FireWorks Audio");
            // Called only by name through InvokeRepeating and CancelInvoke with "FireworkAudio",
            // so the method name and those strings must stay in step.
            Audio.instance.PlayEffect(12);
        }


        // Unlocks Ludo achievements for consecutive and total wins
        private void UnlockAchievement()
        {
            // The streak checks use equality. A streak of exactly 5 or exactly 15 unlocks, but 6
            // unlocks no streak achievement. The total-win checks are cumulative, so 20 wins
            // request both the first-win and 15-win achievements on every call.
            if (PreferenceManager.LudoConsecutiveWin == 5)
            {
                LeaderBoardHandler.UnlockAchievement("<LUDO_5_CONSECUTIVE_WINS_ACHIEVEMENT_ID>");
            }
            else if (PreferenceManager.LudoConsecutiveWin == 15)
            {
                LeaderBoardHandler.UnlockAchievement("<LUDO_15_CONSECUTIVE_WINS_ACHIEVEMENT_ID>");
            }
            // for noamal win
            if (PreferenceManager.LudoWin >= 1)
            {
                LeaderBoardHandler.UnlockAchievement("<LUDO_FIRST_WIN_ACHIEVEMENT_ID>");
            }
            if (PreferenceManager.LudoWin >= 15)
            {
                LeaderBoardHandler.UnlockAchievement("<LUDO_15_WINS_ACHIEVEMENT_ID>");
            }
            if (PreferenceManager.LudoWin >= 50)
            {
                LeaderBoardHandler.UnlockAchievement("<LUDO_50_WINS_ACHIEVEMENT_ID>");
            }

        }
    }
}

/*
 * Drives the main menu scene. Button handlers use the inspector-assigned panels, sprites and
 * toggles to pick a game (Ludo or Snake and Ladders), a mode and a token, write the player list
 * into the shared scene data, then fade into a game scene. Start asks for permissions on the first
 * run of the process and restores the glow, music and sound settings. It also registers the
 * back-button and local-player callbacks and polls connectivity every two seconds to grey out
 * multiplayer. Single and online play pass through TokenClickCommonCall before LoadGame picks a
 * scene. Local play skips that path and goes through OnLocalPlayerInitializationCompleted. The
 * gameType field is copied into the scene data whenever it changes or a game loads.
 */
using System.Collections.Generic;
using Com.Peltaria.Networking;
using Com.PritaRix.MessageBox;
using static NazaraUnityWrapper.NAZARASDK;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Common.Menu
{
	public class MenuManager : MonoBehaviour
	{
	#region Private Variables

		[SerializeField]
		private Image menuBg;
		
		[SerializeField]
		private Image menuLogo;
		
		[SerializeField]
		private Image toggleImage;
		
		[SerializeField]
		private Sprite luddoToggleSprite;
		
		[SerializeField]
		private Sprite ludoBgSprite;
		
		[SerializeField]
		private Sprite ludoLogoSprite;
		
		[SerializeField]
		private Text switchText;
		
		[SerializeField]
		private Text googlePlayText;
		
		[SerializeField]
		private Sprite snakeToggleSprite;
		
		[SerializeField]
		private Sprite snakeBgSprite;
		
		[SerializeField]
		private Sprite snakeLogoSprite;
		
		[SerializeField]
		private Animator logoAnimator;
		
		[SerializeField]
		private Animator selectionScreenAnimator;

		[SerializeField]
		private GameObject googlePlayIcon;

		[SerializeField]
		private GameObject settingsPanel;

		[SerializeField]
		private GameObject splashPanel;

		[SerializeField]
		private GameObject tokenSelectionPanel;

		[SerializeField]
		private GameObject aboutPanel;

		[SerializeField]
		private GameObject passPlayPopUp;

		[SerializeField]
		private GameObject messagePopUp;
		
		[SerializeField]
		private GameObject avatarSelection;

		[SerializeField]
		private GameObject blackScreen;

		[SerializeField]
		private GameObject permissionPopUp;

		[SerializeField]
		private Toggle musicToggle;

		[SerializeField]
		private Toggle soundToggle;

		[SerializeField]
		private GameObject localMultiplayerSelectionScreen;

		[SerializeField]
		private NetworkType networkType;

		[SerializeField]
		private InputField userName;

		[SerializeField]
		private Image multiplayerButton;

		[SerializeField]
		private Image multiplayerIcon;

		[SerializeField]
		private Text multiplayerText;

		[SerializeField]
		private Text userInfoMsg;
		[SerializeField]
		private AvatarSelectionHandler avatarSelectionHandler;

		/// <summary>
		/// Cached in Start from Utility.GetSceneData; handlers that read it, such as SwitchGameMenu
		/// or StartSinglePlayer, depend on Start having run first.
		/// </summary>
		private GamePlay.SceneData sceneData;

		/// <summary>
		/// The menu's current game, changed by SwitchGameMenu and SetGameSelection. Start calls
		/// SwitchGameMenu when the stored type is Snake, so the field reaches Snake there only if
		/// it held Ludo at that point.
		/// </summary>
		private GamePlay.GameType gameType;

		/// <summary>
		/// Colour index of the chosen token, cast straight to ColorType; the computer opponent
		/// takes the next index modulo 4.
		/// </summary>
		private int tokenIndex;
		
		public GameObject profileParent;

		/// <summary>
		/// Created in Start before the play-button branch adds the token panel to it.
		/// </summary>
		private List<GameObject> openPanels;

		public GameObject avatarGlow;

		#endregion


	#region Functions

		public void SetFirstTimePreferences()
		{
			AnalyticsData.SetAnalyticsPreferences(sceneData.GameMode);
		}

		private static bool isPermissionAsked = false;

		private void OnApplicationQuit()
		{
			Debug.Log("Menu Quit");
		}

		private void OnEnable()
		{
			// Subscribed here and removed in OnDisable so the static event never calls back into a
			// disabled or destroyed menu.
			LeaderBoardHandler.onAuthentication += OnAuthenticationHandler;
		}

		private void OnDisable()
		{
			LeaderBoardHandler.onAuthentication -= OnAuthenticationHandler;
			// Stops the two-second connectivity poll that Start begins.
			CancelInvoke("CheckForInternetConnection");
		}


		private void Start()
		{
			// isPermissionAsked is static, so the permission check runs once per app process, not
			// each time the menu scene reloads.
			if (!isPermissionAsked)
			{
				// If any of the four permissions is missing, the popup and black screen are shown
				// and the request waits for the user; only when all four are already granted does
				// AskPermissions run at once.
				if (!NazaraUnityWrapper.NAZARASDK.Util.hasPermissionGranted("android.permission.RECORD_AUDIO") ||
				    !NazaraUnityWrapper.NAZARASDK.Util.hasPermissionGranted("android.permission.WRITE_EXTERNAL_STORAGE") ||
				    !NazaraUnityWrapper.NAZARASDK.Util.hasPermissionGranted("android.permission.ACCESS_COARSE_LOCATION") ||
				    !NazaraUnityWrapper.NAZARASDK.Util.hasPermissionGranted("android.permission.ACCESS_FINE_LOCATION"))
				{
					blackScreen.SetActive(true);
					permissionPopUp.SetActive(true);
				}
				else
				{
					AskPermissions();
				}

				// Set in both branches, so a declined popup is not shown again until the process
				// restarts.
				isPermissionAsked = true;
			}


			/*Hide Button if glow is not required*/
			if (PlayerPrefs.GetInt(CMConstants.GLOW_PREFERENCES) == 1)
			{
				avatarGlow.SetActive(false);
			}
			else
			{
				if (profileParent.activeSelf)
				{
					avatarGlow.SetActive(false);
				}
				else
				{
					avatarGlow.SetActive(true);
				}
			}

			Application.runInBackground = true;
			sceneData = Utility.GetSceneData();
			SetFirstTimePreferences();
			BackButtonHandler.onQuitCommand = OnQuitCommand;
			openPanels = new List<GameObject>();
			// Reads the scene data afresh rather than the cached field; when the stored type is
			// Snake, the toggle flips the menu art to Snake.
			if (Utility.GetSceneData().GameType == GamePlay.GameType.Snake)
			{
				SwitchGameMenu();
			}

			// The flag is cleared after use, so a later reload of the menu shows the token panel
			// only if something sets it again.
			if (sceneData.IsPlayButtonClicked)
			{
				PlaySoundEffect(3);
				tokenSelectionPanel.SetActive(true);
				openPanels.Add(tokenSelectionPanel);
				sceneData.IsPlayButtonClicked = false;
			}
			else
			{
				tokenSelectionPanel.SetActive(false);
			}

			AnalyticsData.CurrentScreen = Screens.MenuScreen;
			AnalyticsData.isRetry = false;
			// PreferenceManager uses 0 for on and 1 for off; calling MusicToggle after setting the
			// toggle makes the audio state match the stored value.
			if (PreferenceManager.Music == 0)
			{
				musicToggle.isOn = true;
				MusicToggle(true);
			}
			else
			{
				musicToggle.isOn = false;
				MusicToggle(false);
			}

			if (PreferenceManager.Sound == 0)
			{
				soundToggle.isOn = true;
				SoundToggle(true);
			}
			else
			{
				soundToggle.isOn = false;
				SoundToggle(false);
			}

			Audio.instance.MusicAudioSource.volume = Audio.MUSIC_VOLUME;
			Audio.instance.EffectAudioSource.volume = Audio.EFFECT_VOLUME;

			// Plain assignment, so this replaces any handler a previous menu instance registered.
			ModeSelectionHandler.onIntializationCompleted = OnLocalPlayerInitializationCompleted;

			Utility.SetNetworkType(networkType);

			int avatarIndex = PlayerPrefs.GetInt("AvtarIndex",Random.Range(0,12));

			if (NSDK.instance)
			{
				CancelInvoke("CheckForInternetConnection");
				// Any pending poll is cancelled first so a second Start cannot stack two repeating
				// invokes; the first check runs immediately.
				InvokeRepeating("CheckForInternetConnection", 0, 2f);
				
			}
		}

		/// <summary>
		/// Runs 0.1 s after AskPermissions schedules it.
		/// </summary>
		private void DelayPermission()
		{
			NSDK.instance.AskPermissions();
			CancelInvoke("DelayPermission");
		}
		
		public void AskPermissions()
		{
				// After the first start is over, the black screen is dropped; otherwise it stays
				// up and the language window opens.
				if (PreferenceManager.IsFirstStartOver)
				{
					blackScreen.SetActive(false);
				}
				else
				{
					blackScreen.SetActive(true);
					avatarSelectionHandler.EnableLanguageWindow();
				}

				Invoke("DelayPermission",.1f);
		}

		public void StartSinglePlayer()
		{
			sceneData.GameMode = GameMode.SinglePlayer;
			// Builds the player pair from the last chosen token before the scene data is read by
			// LoadGame.
			SetSceneDataForSinglePlayer(tokenIndex);
			PlaySoundEffect((int)Sounds.gameStart);
			LoadGame();
		}

		public void CheckForInternetConnection()
		{
			if (NSDK.instance)
			{
				DoTaskWhenConnection(NazaraUnityWrapper.NAZARASDK.Util.isOnline());
			}
		}

		/// <summary>
		/// Online makes the multiplayer button white and clickable and hides the info message.
		/// Offline greys it to 0.392 on each channel, about 100 out of 255, and shows the message.
		/// </summary>
		public void DoTaskWhenConnection(bool isConnection)
		{
			multiplayerButton.GetComponent<Button>().interactable = isConnection;
			userInfoMsg.gameObject.SetActive(!isConnection);
			
			if (isConnection)
			{
				multiplayerButton.color = new Color(1, 1, 1);
				multiplayerIcon.color = new Color(1, 1, 1);
				multiplayerText.color = new Color(1, 1, 1);
			}
			else
			{
				multiplayerButton.color = new Color(0.392f, 0.392f, 0.392f);
				multiplayerIcon.color = new Color(0.392f, 0.392f, 0.392f);
				multiplayerText.color = new Color(0.392f, 0.392f, 0.392f);
			}
		}

		private void OnQuitCommand()
		{
			QuitGamePopUp();
		}

		public void SetGameSelection(int selection)
		{
			// 0 selects Ludo and any other value selects Snake; the button text always names the
			// other game.
			if (selection == 0)
			{
				SetMenu(ludoBgSprite, ludoLogoSprite, luddoToggleSprite, "Switch to\nSnake and Ladders");
				gameType = GamePlay.GameType.Ludo;
			}
			else
			{
				SetMenu(snakeBgSprite, snakeLogoSprite, snakeToggleSprite, "Switch to\nLudo");
				gameType = GamePlay.GameType.Snake;
			}

			sceneData.GameType = gameType;
			selectionScreenAnimator.SetTrigger("Alpha");
		}

		/// <summary>
		/// Builds a one-entry list from the saved name and token colour for random multiplayer; the
		/// typed field text is only logged.
		/// </summary>
		public void SetPlayerData()
		{
			List<PlayerData> players = new List<PlayerData>();
			Debug.Log("User Name : " + userName.text);
			string playerName = PlayerPrefs.GetString(com.peltaria.localization.Utility.playerCurrentLanguage + "PlayerId");
			Debug.Log("NAME : "+playerName);
			players.Add(new PlayerData()
				{Name = playerName, ColorType = (ColorType) tokenIndex});
			Debug.Log("Player Added: Name : "+(int)players[0].ColorType);
			SetSceneData(players);
		}

		public void LoadGame()
		{
			WindowCloseEventHandler windowCloseEventHandlerScript =
				FindObjectOfType<WindowCloseEventHandler>();
			if (windowCloseEventHandlerScript)
			{
				// Marks the window-close handler so it can tell that play was clicked.
				windowCloseEventHandlerScript.isDisabledFromPlayclick = true;
			}
			Debug.Log("LoadGame");
			sceneData.GameType = gameType;
			Debug.Log(gameType);
			// The name is saved before the branches below, because SetPlayerData and
			// SetSceneDataForSinglePlayer read it back from PlayerPrefs.
			if (!CMConstants.IsEmpty(userName.text))
			{
				PlayerPrefs.SetString(com.peltaria.localization.Utility.playerCurrentLanguage + "PlayerId", userName.text);
				PlayerPrefs.Save();
				LocalizationManager.instance.SetDefaults();
			}

			if (sceneData.GameMode == GameMode.RandomMultiplayer)
			{
                SetPlayerData();
			}
			else
			{
				// Rebuilds the player list from tokenIndex for non-online modes and pauses menu
				// music before the fade.
				TokenClicked(tokenIndex);
				Audio.instance.PauseMusic();
			}

			if (gameType == GamePlay.GameType.Ludo)
			{
				AutoFade.LoadLevel(GetSceneIndex(gameType, sceneData.GameMode), .35f, .25f, Color.black);
			}
			else
			{
				AutoFade.LoadLevel(GetSceneIndex(gameType, sceneData.GameMode), .35f, .25f, Color.black);
			}

		}

		/// <summary>
		/// Maps mode and game to a build index: random multiplayer gives 1, otherwise Ludo gives 2
		/// and Snake gives 3. Every branch assigns, so the initial -1 is never returned.
		/// </summary>
		int GetSceneIndex(GamePlay.GameType gameType,GameMode gameMode)
		{
			int sceneIndex = -1;
			/*
			 * Multiplayer case
			 */
			if (gameMode == GameMode.RandomMultiplayer)
			{
				sceneIndex = 1;
			}
			else
			{
				OnSinglePlayerGameStarted();
				if (gameType == GamePlay.GameType.Ludo)
				{
					sceneIndex = 2;
				}
				else
				{
					sceneIndex = 3;
				}
			}

			return sceneIndex;
		}

		private void SetSceneDataForSinglePlayer(int tokenIndex)
		{
			this.tokenIndex = tokenIndex;
			Debug.Log("SetSceneDataForSinglePlayer");
			List<PlayerData> players = new List<PlayerData>();
			// The saved name, which LoadGame has set from a non-empty field before this runs.
			string playerName = PlayerPrefs.GetString(com.peltaria.localization.Utility.playerCurrentLanguage + "PlayerId");
			players.Add(new PlayerData()
				{Name = playerName, ColorType = (ColorType) tokenIndex});

			players.Add(new PlayerData()
				{Name = "Comp", ColorType = (ColorType) ((tokenIndex + 1) % 4)});
			// Rewrites the P2 localization key to the computer label in each language;
			// OnLocalPlayerButtonClicked sets it back to player-two labels.
			LocalizationManager.instance.ResetKey("P2", "कंप्यूटर", "Comp", "Comp","ਕੰਪਿਊਟਰ","कंप्यूटर", "કમ્પ્યુટર" );
			SetSceneData(players);
		}

		private void SetSceneDataForMultiPlayer(int tokenIndex)
		{
			this.tokenIndex = tokenIndex;
		}

		/// <summary>
		/// Works on a local SceneData from Utility.GetSceneData, not on the cached field. It clears
		/// GameOverData, replaces Players, and fixes the count at two.
		/// </summary>
		void SetSceneData(List<PlayerData> players)
		{
			GamePlay.SceneData sceneData = Utility.GetSceneData();
			sceneData.GameOverData = null;
			sceneData.Players = players;
			sceneData.GameType = gameType;
			sceneData.NumberOfPlayers = 2;
		}


		public void LoadLevel(int levelIndex)
		{
			AutoFade.LoadLevel(levelIndex, .35f, .25f, Color.black);
		}

		public void OnTokenClicked(int tokenIndex)
		{
			Debug.Log("OnTokenClicked" + tokenIndex);
			AnalyticsEvents.SendEvent(sceneData.GameMode, "Token_select", 0);
			TokenClickCommonCall(tokenIndex);
		}

		private void TokenClicked(int tokenIndex)
		{
			Debug.Log("TokenClicked" + tokenIndex);
			TokenClickCommonCall(tokenIndex);
		}

		/// <summary>
		/// Online mode only records the token index, with players built later by SetPlayerData;
		/// other modes build the player pair at once. A click sound follows either way.
		/// </summary>
		private void TokenClickCommonCall(int tokenIndex)
		{
			GamePlay.SceneData sceneData = Utility.GetSceneData();
			if (sceneData.GameMode == GameMode.RandomMultiplayer)
			{
				SetSceneDataForMultiPlayer(tokenIndex);
			}
			else
			{
				SetSceneDataForSinglePlayer(tokenIndex);
			}

			Audio.instance.PlayEffect(0);
		}

		public void PlaySoundEffect(int effectIndex)
		{
			Audio.instance.PlayEffect(effectIndex);
		}


		/// <summary>
		/// On stores 0 and unpauses; off pauses first and stores 1.
		/// </summary>
		public void MusicToggle(bool isOn)
		{
			if (isOn)
			{
				PreferenceManager.Music = 0;
				Audio.instance.UnPauseMusic();
			}
			else
			{
				Audio.instance.PauseMusic();
				PreferenceManager.Music = 1;
			}
		}

		public void SoundToggle(bool isOn)
		{
			if (isOn)
			{
				PreferenceManager.Sound = 0;
			}
			else
			{
				// Turning sound off also cuts any effect already playing.
				Audio.instance.StopEffect();
				PreferenceManager.Sound = 1;
			}
		}

		/// <summary>
		/// Callback set in Start for the local-multiplayer setup screen. The player count comes
		/// from the list and pass-play is flagged, then the same scene indices as GetSceneIndex are
		/// used: 2 for Ludo, 3 otherwise.
		/// </summary>
		public void OnLocalPlayerInitializationCompleted(List<PlayerData> players)
		{
			GamePlay.SceneData sceneData = Utility.GetSceneData();
			Debug.Log(players.Count);
			sceneData.Players = players;
			sceneData.GameMode = GameMode.LocalMultiplayer;
			sceneData.NumberOfPlayers = sceneData.Players.Count;
			sceneData.GameOverData = null;
			PreferenceManager.IsPassPlay = 1;

			if (gameType == GamePlay.GameType.Ludo)
			{
				AutoFade.LoadLevel(2, 0.35f, .25f, Color.black);
			}
			else
			{
				AutoFade.LoadLevel(3, 0.35f, .25f, Color.black);
			}
		}

		/// <summary>
		/// Flips between the two games, swapping background, logo, toggle art and button text, and
		/// copies the result into the cached scene data.
		/// </summary>
		public void SwitchGameMenu()
		{
			logoAnimator.SetTrigger("Logo");
			if (gameType == GamePlay.GameType.Ludo)
			{
				SetMenu(snakeBgSprite, snakeLogoSprite, snakeToggleSprite, "Switch to\nLudo");
				gameType = GamePlay.GameType.Snake;
			}
			else
			{
				SetMenu(ludoBgSprite, ludoLogoSprite, luddoToggleSprite, "Switch to\nSnake and Ladders");
				gameType = GamePlay.GameType.Ludo;
			}

			sceneData.GameType = gameType;
		}

		public void OnLocalPlayerButtonClicked()
		{
			ShowAd();
			LocalizationManager.instance.ResetKey("P2", "खिलाड़ी 2", "Player 2", "Pemain 2","ਖਿਡਾਰੀ 2","खेळाडू 2", "ખેલાડી ૨" );
			localMultiplayerSelectionScreen.SetActive(true);

			// Registered with a false destruction flag, so the back button closes the screen
			// without destroying it.
			AndroidBackButton.Add(new BackButtonObject()
			{
				GameObject = localMultiplayerSelectionScreen.gameObject, IsDestructionNeeded = false
			});
			AnalyticsEvents.OnFirstHomeScreenTap("PlayTogether");
			AnalyticsEvents.OnFirstSinglePlayer("PlayTogether");
		}


		public void OnSinglePlayerButtonClicked()
		{
			ShowAd();

			AndroidBackButton.Add(new BackButtonObject()
				{GameObject = tokenSelectionPanel.gameObject, IsDestructionNeeded = false});

			AnalyticsEvents.OnFirstHomeScreenTap("SinglePlayer");
			AnalyticsEvents.OnFirstSinglePlayer("SinglePlayer");
			sceneData.GameMode = GameMode.SinglePlayer;
			// Preselects token 0 so the scene data already holds a player pair before the user
			// picks a colour.
			TokenClickCommonCall(0);
		}

		public void OnAvatarSelectionClicked()
		{
			PlayerPrefs.SetInt("IsAvatarGlowRequired", 1);
			avatarGlow.SetActive(false);
		}

		public void OnMultiPlayerButtonClicked()
		{
			CMConstants.currentPlayerConnected = true;
			ShowAd();
			AnalyticsEvents.OnFirstHomeScreenTap("MultiPlayer");
			AnalyticsEvents.OnFirstMultiPlayer("Multiplayer");
			// Checks connectivity directly instead of trusting the last poll result.
			if (NazaraUnityWrapper.NAZARASDK.Util.isOnline())
			{
				Audio.instance.PlayEffect(3);

				tokenSelectionPanel.SetActive(true);

				AndroidBackButton.Add(new BackButtonObject()
				{
					GameObject = tokenSelectionPanel.gameObject, IsDestructionNeeded = false
				});

				sceneData.GameMode = GameMode.RandomMultiplayer;
				TokenClickCommonCall(0);
			}
			else
			{
				Utility.ShowOfflinePopUp();
			}
		}

		public void OnPlayWithFriendsClicked()
		{
			ShowAd();
			// The first-tap event is sent only once, since the flag is cleared right after.
			if (AnalyticsData.IsFisrtStart)
			{
				AnalyticsEvents.OnFirstHomeScreenTap("PlayWithFriend");
				AnalyticsData.IsFisrtStart = false;
			}
		}

		public void OnLeaderboardsButtonClicked()
		{
			AnalyticsEvents.OnFirstHomeScreenTap("leaderboard");
		}

		public void OnAchievementsButtonClicked()
		{
			AnalyticsEvents.OnFirstHomeScreenTap("acheivements");
		}

		public void OnShareButtonClicked()
		{
			AnalyticsEvents.OnFirstHomeScreenTap("share");
		}

		public void OnSettingsButtonClicked()
		{
			// Refreshes the sign-in label before the settings panel is shown.
			CheckSignIn();
			AndroidBackButton.Add(new BackButtonObject()
				{GameObject = settingsPanel.gameObject, IsDestructionNeeded = false});
			AnalyticsData.CurrentScreen = Screens.Settings;
			AnalyticsEvents.OnFirstHomeScreenTap("settings");
		}

		public void OnAboutClicked()
		{
			AndroidBackButton.Add(new BackButtonObject()
				{GameObject = aboutPanel.gameObject, IsDestructionNeeded = false});
		}

		public void OnPassPlayClicked()
		{
			AndroidBackButton.Add(new BackButtonObject()
				{GameObject = localMultiplayerSelectionScreen.gameObject, IsDestructionNeeded = false});
		}

		public void OnSinglePlayerGameStarted()
		{
		}

		public void OnMultiPlayerGameStarted()
		{
		}

		public void OnLocalPlayerGameStarted()
		{
		}

		/// <summary>
		/// Logs out, then switches the label to the sign-in state with the icon shown, if the
		/// handler no longer reports an authenticated user.
		/// </summary>
		public void SetSignIn()
		{
			LeaderBoardHandler.Logout();
			if (!LeaderBoardHandler.IsUserAuthenticated())
			{
                googlePlayText.rectTransform.anchoredPosition = new Vector2(45, 2);
                googlePlayIcon.SetActive(true);
                googlePlayText.text = "Sign In";
                LocalizationManager.instance.UpdateKeyValue(googlePlayText.GetComponent<LocalizedText>(), "Sign In");
            }
		}

		private void DestroyNetworkInstance()
		{
			NakamaNetworkManager networkManager = FindObjectOfType<NakamaNetworkManager>();
			if (networkManager)
			{
				Destroy(networkManager.gameObject);
			}
		}

		/// <summary>
		/// After any level load while this object exists, a lingering network manager object is
		/// destroyed.
		/// </summary>
		private void OnLevelWasLoaded(int level)
		{
			DestroyNetworkInstance();
		}

		private void SetMenu(Sprite bgSprite, Sprite logoSprite, Sprite toggleSprite, string text)
		{
			menuBg.sprite = bgSprite;
			menuLogo.sprite = logoSprite;
			toggleImage.sprite = toggleSprite;
			switchText.text = text;
		}

		/// <summary>
		/// Sends the Android activity to the background through the Unity player's current activity
		/// instead of ending the process.
		/// </summary>
		private void CustomApplicationQuit()
		{
			using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				activity.Call<bool>("moveTaskToBack", true);
			}
		}

		/// <summary>
		/// Stops music, shows the splash, and reloads the menu scene after two seconds.
		/// </summary>
		void CustomSplash()
		{
			Audio.instance.StopMusic();
			splashPanel.SetActive(true);
			Invoke("Reload", 2);
		}

		void Reload()
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene((int)SceneName.Menu);
			CancelInvoke("Reload");
		}

		private void QuitGamePopUp()
		{
			Audio.instance.PlayEffect(0);
			Audio.instance.PlayEffect(3);
			// A yes answer logs the tap and quits; any other answer plays two effects if the audio
			// instance still exists.
			MessageBox.Show(new MessageBoxData()
			{
				Title = "Exit Game",
				Message = "Are you sure ?",
				MessageBoxType = MessageBoxType.YES_NO,
				OnMessageBoxClicked = obj =>
				{
					if (obj == MessageBoxEvent.YES)
					{
						AnalyticsEvents.OnFirstHomeScreenTap("Quit");
                        Application.Quit();
					}
					else
					{
						if(Audio.instance != null)							
						{
							Audio.instance.PlayEffect(0);
							Audio.instance.PlayEffect(5);	
						}						
					}
				}
			}, true);
		}

		/// <summary>
		/// Only a successful authentication refreshes the label; a failure leaves it as it is.
		/// </summary>
		void OnAuthenticationHandler(bool status)
		{
			if (status)
			{
				CheckSignIn();
			}
		}

		void CheckSignIn()
		{
			if (LeaderBoardHandler.IsUserAuthenticated())
			{
				googlePlayIcon.SetActive(false);
				// Without the icon the text sits at x 0; with the icon shown it shifts to x 45 to
				// leave room.
				googlePlayText.rectTransform.anchoredPosition = new Vector2(0, 2);
				googlePlayText.text = "Sign Out";
				LocalizationManager.instance.UpdateKeyValue(googlePlayText.GetComponent<LocalizedText>(), "Sign Out");
			}
			else
			{
				googlePlayText.rectTransform.anchoredPosition = new Vector2(45, 2);
				googlePlayIcon.SetActive(true);
				googlePlayText.text = "Sign In";
				LocalizationManager.instance.UpdateKeyValue(googlePlayText.GetComponent<LocalizedText>(), "Sign In");
			}
		}

		void ShowAd()
		{
			// Shows the interstitial at index 0 before each mode starts.
			NSDK.instance.ShowInterstitial(0);
		}

		public void AdjustTextFieldOnEndEdit(InputField nameField)
		{
			Debug.Log("OnEndEdit");
			// In Hindi, an empty field after editing gets its localized text back.
			if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.HINDI && nameField.text.Length <= 0)
			{
				nameField.GetComponent<LocalizedInputField>().UpdateText();
			}
		}

		public void OnStartEdit(InputField nameField)
		{
			if (com.peltaria.localization.Utility.playerCurrentLanguage == SupportedLanguages.HINDI && nameField.isFocused)
			{
			}
		}
	}

	#endregion
	
}

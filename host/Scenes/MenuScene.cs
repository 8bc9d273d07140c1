// The start's builder for scene 0 "Menu": creates the objects and components the scene's scripts look up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Common.Menu;
using Com.Peltaria.Networking;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds scene 0 "Menu": the kept objects (only while they do not exist yet; the LocalizationManager,
    /// whose Awake picks the survivor, at every load), the menu with its
    /// buttons, the colour panel, the pass-and-play screen, the profile and language panel, settings,
    /// about and the pop-ups.
    /// </summary>
    public static class MenuScene
    {
        /// <summary>Names of the 13 effect clips, by the index Audio.PlayEffect takes.</summary>
        private static readonly string[] EffectNames =
        {
            "Click", "Dice", "Start", "PopUp", "TokenStep", "Close", "PowerUp",
            "Star", "Cut", "TokenHome", "GameOver", "TimerLow", "Fireworks"
        };

        /// <summary>The six language names in the dropdown, in SupportedLanguages order.</summary>
        private static readonly string[] LanguageNames =
        {
            "English", "हिंदी", "Bahasa Indonesia", "ਪੰਜਾਬੀ", "मराठी", "ગુજરાતી"
        };

        private static readonly string[] ColourNames = { "Blue", "Red", "Green", "Yellow" };

        private static readonly List<LocalizedText> localizedTexts = new List<LocalizedText>();
        private static readonly List<LocalizedInputField> localizedFields = new List<LocalizedInputField>();

        /// <summary>Creates the scene's objects, sets their fields and wires their buttons.</summary>
        public static void Build()
        {
            // The static lists below carry over between loads, so they are cleared before any
            // Label or NameField call of this build adds to them.
            Debug.Log("Building scene Menu");
            // Without this, the LocalizationManager would also be handed the LocalizedText
            // components of an earlier build of this scene, whose objects may no longer exist.
            localizedTexts.Clear();
            localizedFields.Clear();
            // The LocalizationManager is made early, but its arrays are filled only at the end of
            // Build, once every label and name field exists.
            LocalizationManager localization = BuildKeptObjects();

            // This one handler is passed to every CloseButton below, so each panel's close button
            // runs the back key's action.
            BackButtonHandler backButton = SceneKit.Make<BackButtonHandler>("BackButtonHandler");
            LeaderBoardManager leaderBoard = SceneKit.Make<LeaderBoardManager>("LeaderBoardManager");
            // The id ScoreManager submits the Ludo wins under.
            SceneKit.Set(leaderBoard, "leaderboardId", "LEADERBOARD_ID_PLACEHOLDER");
            // SetSceneDataForSinglePlayer renames the manager's object, so it sits on a root of its own.
            MenuManager menu = SceneKit.Make<MenuManager>("MenuManager");

            // Every panel and pop-up is parented under this canvas, in the order made here.
            GameObject canvasObject = SceneKit.Make("Canvas");
            canvasObject.AddComponent<Canvas>();
            Transform canvas = canvasObject.transform;
            Image background = SceneKit.Image("Background", canvas);
            // Holds the menu's own buttons. The panels are siblings of it, not children.
            Transform home = SceneKit.Make("Menu", canvas).transform;

            // The panels come after the menu, over it; made before its buttons, which name them.
            GameObject tokenSelectionPanel = SceneKit.Hidden("TokenSelectionPanel", canvas);
            GameObject passAndPlayScreen = SceneKit.Hidden("PassAndPlayScreen", canvas);
            GameObject settingsPanel = SceneKit.Hidden("SettingsPanel", canvas);
            GameObject aboutPanel = SceneKit.Hidden("AboutPanel", canvas);
            GameObject splashPanel = SceneKit.Hidden("SplashPanel", canvas);
            // Unlike the other panels, the splash panel and black screen get an Image on their own
            // object. MenuManager receives both further down.
            splashPanel.AddComponent<Image>();
            GameObject messagePopUp = SceneKit.Hidden("MessagePopUp", canvas);
            GameObject blackScreen = SceneKit.Hidden("BlackScreen", canvas);
            blackScreen.AddComponent<Image>();
            GameObject avatarSelection = SceneKit.Hidden("AvatarSelection", canvas);
            GameObject permissionPopUp = SceneKit.Hidden("PermissionPopUp", canvas);
            // The handler exists before the avatar button, the settings language button and
            // BuildAvatarSelection, because all three take it. Its fields are assigned in
            // BuildAvatarSelection.
            AvatarSelectionHandler avatarHandler = avatarSelection.AddComponent<AvatarSelectionHandler>();

            // The menu.
            Image logo = SceneKit.Image("Logo", home);
            // This Animator is handed to MenuManager as logoAnimator.
            Animator logoAnimator = logo.gameObject.AddComponent<Animator>();

            Button avatarButton = SceneKit.Button("AvatarButton", home);
            // The button's own Image serves as the on-screen profile picture. It is given to
            // GetProfilePic here and to the avatar handler as onScreenPic later.
            Image onScreenPic = avatarButton.GetComponent<Image>();
            GetProfilePic profilePic = avatarButton.gameObject.AddComponent<GetProfilePic>();
            profilePic.onScreenPic = onScreenPic;
            // The glow is a child of the avatar button and is given to both MenuManager and the
            // avatar handler.
            GameObject avatarGlow = SceneKit.Image("AvatarGlow", avatarButton.transform).gameObject;
            // Three listeners are added in this order: the panel is activated first, then the
            // handler and MenuManager are called.
            avatarButton.onClick.AddListener(() => avatarSelection.SetActive(true));
            avatarButton.onClick.AddListener(avatarHandler.OnAvatarIconClick);
            avatarButton.onClick.AddListener(menu.OnAvatarSelectionClicked);

            GameObject gameSelection = SceneKit.Make("GameSelection", home);
            Animator selectionAnimator = gameSelection.AddComponent<Animator>();
            // The two games are told apart by index: Ludo passes 0 and Snake passes 1.
            SceneKit.Button("LudoButton", gameSelection.transform, () => menu.SetGameSelection(0));
            SceneKit.Button("SnakeButton", gameSelection.transform, () => menu.SetGameSelection(1));

            // Each menu button's first listener plays effect 0, which is "Click" by the
            // EffectNames order.
            Button switchButton = SceneKit.Button("SwitchGameButton", home, () => menu.PlaySoundEffect(0));
            switchButton.onClick.AddListener(menu.SwitchGameMenu);
            // This text object is handed to MenuManager as switchText.
            Text switchText = SceneKit.Text("SwitchText", switchButton.transform, "Switch to\nSnake and Ladders");

            // Vs Computer opens the colour and name panel, then tells MenuManager single play was
            // chosen.
            Button vsComputer = SceneKit.Button("VsComputerButton", home, () => menu.PlaySoundEffect(0));
            vsComputer.onClick.AddListener(() => tokenSelectionPanel.SetActive(true));
            vsComputer.onClick.AddListener(menu.OnSinglePlayerButtonClicked);
            Label("Label", vsComputer.transform, "Vs Computer");

            Button passAndPlay = SceneKit.Button("PassAndPlayButton", home, () => menu.PlaySoundEffect(0));
            passAndPlay.onClick.AddListener(menu.OnLocalPlayerButtonClicked);
            Label("Label", passAndPlay.transform, "Pass N Play");

            Button online = SceneKit.Button("OnlineButton", home, () => menu.PlaySoundEffect(0));
            online.onClick.AddListener(menu.OnMultiPlayerButtonClicked);
            Image onlineIcon = SceneKit.Image("OnlineIcon", online.transform);
            Text onlineText = Label("OnlineText", online.transform, "Play Online");
            // The no-internet notice is a child of the menu, not of the online button. It starts
            // hidden, and MenuManager gets it as userInfoMsg.
            Text noInternet = Label("NoInternetText", home, "No Internet");
            noInternet.gameObject.SetActive(false);

            Button settings = SceneKit.Button("SettingsButton", home, () => menu.PlaySoundEffect(0));
            settings.onClick.AddListener(() => settingsPanel.SetActive(true));
            settings.onClick.AddListener(menu.OnSettingsButtonClicked);
            Label("Label", settings.transform, "Settings");

            Button about = SceneKit.Button("AboutButton", home, () => menu.PlaySoundEffect(0));
            about.onClick.AddListener(() => aboutPanel.SetActive(true));
            about.onClick.AddListener(menu.OnAboutClicked);
            Label("Label", about.transform, "About");

            Button leaderboardButton = SceneKit.Button("LeaderboardButton", home, () => menu.PlaySoundEffect(0));
            leaderboardButton.onClick.AddListener(menu.OnLeaderboardsButtonClicked);
            leaderboardButton.onClick.AddListener(leaderBoard.ShowLeaderboardUI);
            Label("Label", leaderboardButton.transform, "Leaderboard");

            Button achievements = SceneKit.Button("AchievementsButton", home, () => menu.PlaySoundEffect(0));
            achievements.onClick.AddListener(menu.OnAchievementsButtonClicked);
            achievements.onClick.AddListener(leaderBoard.ShowAchievementUI);
            Label("Label", achievements.transform, "Achievements");

            // ShareContent is internal to the game's assembly: added by type and called by name, as
            // the inspector's persistent listener does.
            Button share = SceneKit.Button("ShareButton", home, () => menu.PlaySoundEffect(0));
            // With throwOnError true, a missing type throws TypeLoadException and the build stops
            // rather than adding nothing.
            share.gameObject.AddComponent(typeof(MenuManager).Assembly.GetType("com.Pritarix.Sharing.ShareContent", true));
            share.onClick.AddListener(menu.OnShareButtonClicked);
            // SendMessage only reaches components on the same GameObject, which is why the sharing
            // component was added to the share button itself.
            share.onClick.AddListener(() => share.gameObject.SendMessage("Share"));
            Label("Label", share.transform, "Share");
            // Called here so the weekly board's open button joins the menu after the other
            // buttons.
            BuildWeeklyBoard(home, canvas, menu);

            // The returned name field goes to MenuManager as userName.
            InputField userName = BuildTokenSelection(tokenSelectionPanel, menu, backButton);
            GameObject passPlayPopUp = BuildPassAndPlay(passAndPlayScreen, backButton);
            // The sign-in text and icon are created inside the settings panel but are needed by
            // MenuManager, so they come back through out parameters.
            BuildSettings(settingsPanel, menu, avatarHandler, backButton, out Text googlePlayText, out GameObject googlePlayIcon);
            BuildAbout(aboutPanel, backButton);
            BuildAvatarSelection(avatarSelection, avatarHandler, onScreenPic, avatarGlow, blackScreen, backButton);

            // "PermissionText" is the localization key, so this label is registered like every
            // other Label.
            Label("Text", permissionPopUp.transform, "PermissionText");
            // OK first hides the pop-up, then asks MenuManager for permissions.
            Button permissionOk = SceneKit.Button("OkButton", permissionPopUp.transform, () => permissionPopUp.SetActive(false));
            permissionOk.onClick.AddListener(menu.AskPermissions);
            Label("Label", permissionOk.transform, "OK");

            // The message uses SceneKit.Text, not Label, so it has no LocalizedText and is not in
            // localizedTexts.
            SceneKit.Text("Message", messagePopUp.transform);
            SceneKit.Button("OkButton", messagePopUp.transform, () => messagePopUp.SetActive(false));

            // Fields are named as strings here. Each name must match a MenuManager field as
            // spelled, including luddoToggleSprite.
            SceneKit.Set(menu, "menuBg", background);
            SceneKit.Set(menu, "menuLogo", logo);
            SceneKit.Set(menu, "toggleImage", switchButton.GetComponent<Image>());
            SceneKit.Set(menu, "luddoToggleSprite", SceneKit.Sprite("LudoToggle"));
            SceneKit.Set(menu, "ludoBgSprite", SceneKit.Sprite("LudoBackground"));
            SceneKit.Set(menu, "ludoLogoSprite", SceneKit.Sprite("LudoLogo"));
            SceneKit.Set(menu, "snakeToggleSprite", SceneKit.Sprite("SnakeToggle"));
            SceneKit.Set(menu, "snakeBgSprite", SceneKit.Sprite("SnakeBackground"));
            SceneKit.Set(menu, "snakeLogoSprite", SceneKit.Sprite("SnakeLogo"));
            SceneKit.Set(menu, "switchText", switchText);
            SceneKit.Set(menu, "googlePlayText", googlePlayText);
            SceneKit.Set(menu, "googlePlayIcon", googlePlayIcon);
            SceneKit.Set(menu, "logoAnimator", logoAnimator);
            SceneKit.Set(menu, "selectionScreenAnimator", selectionAnimator);
            SceneKit.Set(menu, "settingsPanel", settingsPanel);
            SceneKit.Set(menu, "splashPanel", splashPanel);
            SceneKit.Set(menu, "tokenSelectionPanel", tokenSelectionPanel);
            SceneKit.Set(menu, "aboutPanel", aboutPanel);
            SceneKit.Set(menu, "passPlayPopUp", passPlayPopUp);
            SceneKit.Set(menu, "messagePopUp", messagePopUp);
            SceneKit.Set(menu, "avatarSelection", avatarSelection);
            SceneKit.Set(menu, "blackScreen", blackScreen);
            SceneKit.Set(menu, "permissionPopUp", permissionPopUp);
            SceneKit.Set(menu, "localMultiplayerSelectionScreen", passAndPlayScreen);
            // MenuManager is set to the Nakama network type.
            SceneKit.Set(menu, "networkType", NetworkType.Nakama);
            SceneKit.Set(menu, "userName", userName);
            SceneKit.Set(menu, "multiplayerButton", online.GetComponent<Image>());
            SceneKit.Set(menu, "multiplayerIcon", onlineIcon);
            SceneKit.Set(menu, "multiplayerText", onlineText);
            SceneKit.Set(menu, "userInfoMsg", noInternet);
            SceneKit.Set(menu, "avatarSelectionHandler", avatarHandler);
            // These two are assigned directly, unlike the fields set through SceneKit.Set above.
            menu.profileParent = avatarSelection;
            menu.avatarGlow = avatarGlow;

            // This must come after every Label and NameField call, or the arrays would miss the
            // components made later.
            localization.localizableText = localizedTexts.ToArray();
            localization.localizedInputField = localizedFields.ToArray();
            SceneKit.End();
        }

        /// <summary>
        /// SceneData, Audio, NSDK and AvtaarCollection, each built only when it is not kept from an
        /// earlier visit, and the scene's LocalizationManager, built every time: its Awake keeps the
        /// first one and hands the kept one this scene's labels. Returns the new LocalizationManager.
        /// </summary>
        private static LocalizationManager BuildKeptObjects()
        {
            // Only an existing SceneData stops a new one being made, so a kept one is not
            // duplicated on a later load.
            if (UnityEngine.Object.FindObjectOfType<SceneData>() == null)
            {
                SceneKit.Make<SceneData>("SceneData");
            }

            if (Audio.instance == null)
            {
                Audio audio = SceneKit.Make<Audio>("Audio");
                AudioSource music = SceneKit.Make<AudioSource>("Music", audio.transform);
                // The music source is given one looping clip named MenuMusic.
                music.clip = new AudioClip { name = "MenuMusic" };
                music.loop = true;
                // Play On Awake, the inspector's default for the music source.
                music.Play();
                AudioSource effects = SceneKit.Make<AudioSource>("Effects", audio.transform);
                // The clip array is indexed exactly like EffectNames, so 13 clips and
                // audioClips[0] is "Click".
                AudioClip[] clips = new AudioClip[EffectNames.Length];
                for (int i = 0; i < clips.Length; i++)
                {
                    clips[i] = new AudioClip { name = EffectNames[i] };
                }
                SceneKit.Set(audio, "musicAudioSource", music);
                SceneKit.Set(audio, "effectAudioSource", effects);
                SceneKit.Set(audio, "audioClips", clips);
            }

            if (NSDK.instance == null)
            {
                SceneKit.Make<NSDK>("NSDK");
            }

            LocalizationManager localization = SceneKit.Make<LocalizationManager>("LocalizationManager");
            // The three fonts come in the same order as the three fontSizes Label sets: Indic,
            // English, Indonesian.
            localization.fontFiles = new[]
            {
                new Font { name = "Chanakya" }, new Font { name = "English" }, new Font { name = "Indonesian" }
            };
            Array languages = Enum.GetValues(typeof(SupportedLanguages));
            // The array is sized by the enum count and indexed by each value's int. Every
            // SupportedLanguages value must therefore lie in 0 to count minus 1, or the store
            // below throws.
            TextAsset[] files = new TextAsset[languages.Length];
            foreach (SupportedLanguages language in languages)
            {
                // For a value such as English, the path is
                // BaseDirectory/Resources/Languages/English.json. File.ReadAllText throws if that
                // file is missing, stopping the build.
                string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", language + ".json");
                files[(int)language] = new TextAsset(File.ReadAllText(path)) { name = language.ToString() };
            }
            localization.jsonFileToLoad = files;

            if (AvtaarCollection.instance == null)
            {
                AvtaarCollection avatars = SceneKit.Make<AvtaarCollection>("AvtaarCollection");
                // There are twelve avatar sprites, one for each of the twelve toggles in
                // BuildAvatarSelection.
                avatars.avtaars = SceneKit.Sprites("Avatar", 12);
            }
            return localization;
        }

        /// <summary>The colour and name panel for single and online play; returns its name field.</summary>
        private static InputField BuildTokenSelection(GameObject panel, MenuManager menu, BackButtonHandler backButton)
        {
            Transform t = panel.transform;
            // The close event name is set on the WindowCloseEventHandler of this panel.
            panel.AddComponent<WindowCloseEventHandler>().eventName = "TokenSelection_Close";
            Label("Title", t, "Choose Colour");
            // The field starts from the key "P1" through its LocalizedInputField.
            InputField userName = NameField("NameField", t, "P1");
            // The edited string is ignored. MenuManager is given the field itself.
            userName.onEndEdit.AddListener(_ => menu.AdjustTextFieldOnEndEdit(userName));
            for (int i = 0; i < ColourNames.Length; i++)
            {
                // A C# for variable is shared by all iterations. Without this copy, every colour
                // button would call OnTokenClicked(4), the value of i after the loop.
                int colour = i;
                SceneKit.Button(ColourNames[i], t, () => menu.OnTokenClicked(colour));
            }
            // Play calls MenuManager.LoadGame directly, without the click sound the menu buttons
            // play.
            Button play = SceneKit.Button("PlayButton", t, menu.LoadGame);
            Label("Label", play.transform, "Play");
            CloseButton(t, backButton);
            return userName;
        }

        /// <summary>The pass-and-play screen: player count, four rows of name and token, help; returns the help pop-up.</summary>
        private static GameObject BuildPassAndPlay(GameObject screen, BackButtonHandler backButton)
        {
            Transform t = screen.transform;
            // The close event name is set on the WindowCloseEventHandler of this screen.
            screen.AddComponent<WindowCloseEventHandler>().eventName = "PassPlay_Close";
            ModeSelectionHandler mode = screen.AddComponent<ModeSelectionHandler>();
            Label("Title", t, "Pass N Play");

            Button[] countButtons = new Button[3];
            string[] countNames = { "TwoPlayersButton", "ThreePlayersButton", "FourPlayersButton" };
            // Index 0 to 2 maps to labels "2 Players" to "4 Players" through i + 2.
            // ModeSelectionHandler receives the index, so two players arrive as 0.
            for (int i = 0; i < countButtons.Length; i++)
            {
                int index = i;
                countButtons[i] = SceneKit.Button(countNames[i], t, () => mode.OnButtonclicked(index));
                Label("Label", countButtons[i].transform, (i + 2) + " Players");
            }

            InputField[] names = new InputField[4];
            TokenGroup[] groups = new TokenGroup[4];
            Image[] blockers = new Image[4];
            // There are four rows, named Player1 to Player4, with name keys P1 to P4.
            for (int row = 0; row < 4; row++)
            {
                Transform player = SceneKit.Make("Player" + (row + 1), t).transform;
                names[row] = NameField("NameField", player, "P" + (row + 1));
                TokenGroup group = SceneKit.Make<TokenGroup>("Tokens", player);
                // groupId equals the row, so group 0 is the first player's tokens.
                group.groupId = row;
                group.modeSelectionHandler = mode;
                // Each group holds four token buttons, one for each ColourNames entry in the same
                // order.
                group.tokens = new Button[4];
                for (int j = 0; j < 4; j++)
                {
                    // The copy gives each lambda its own slot index, as in the colour buttons
                    // above.
                    int token = j;
                    // The slot's Image is the highlight; the button inside it is the token.
                    Transform slot = SceneKit.Image("Slot" + j, group.transform).transform;
                    group.tokens[j] = SceneKit.Button(ColourNames[j], slot, () => group.SelectedToken(token));
                }
                groups[row] = group;
                // The blocker is made after the tokens, so it is a later sibling and draws over
                // them.
                blockers[row] = SceneKit.Image("Blocker", player);
            }

            mode.playerButton = countButtons;
            // These two are set to empty arrays, not left null.
            mode.tokenSelectionScreens = new GameObject[0];
            mode.blockerImages = blockers;
            mode.playerSelectionManager = new PlayerSelectionManager[0];
            mode.tokenGroups = groups;
            mode.playerNames = names;

            Button play = SceneKit.Button("PlayButton", t, mode.Play);
            Label("Label", play.transform, "Play");

            GameObject help = SceneKit.Hidden("HelpPopUp", t);
            // The help pop-up's PopUpBackButton is pointed at the pop-up itself.
            help.AddComponent<PopUpBackButton>().popUpWindow = help;
            Label("Text", help.transform, "PassPlayHelp");
            // OK runs PopUpBackButton.OnOK first, then hides the pop-up.
            Button helpOk = SceneKit.Button("OkButton", help.transform, help.GetComponent<PopUpBackButton>().OnOK);
            helpOk.onClick.AddListener(() => help.SetActive(false));
            Label("Label", helpOk.transform, "OK");
            SceneKit.Button("HelpButton", t, () => help.SetActive(true));

            CloseButton(t, backButton);
            // The help pop-up is what MenuManager receives as passPlayPopUp.
            return help;
        }

        /// <summary>Settings: music and sound toggles, sign-in, language.</summary>
        private static void BuildSettings(GameObject panel, MenuManager menu, AvatarSelectionHandler avatarHandler,
            BackButtonHandler backButton, out Text googlePlayText, out GameObject googlePlayIcon)
        {
            Transform t = panel.transform;
            Label("Title", t, "Settings");
            Toggle music = MakeToggle("MusicToggle", t, "Music");
            music.onValueChanged.AddListener(menu.MusicToggle);
            // The toggles exist only inside this method, so they are handed to MenuManager here.
            SceneKit.Set(menu, "musicToggle", music);
            Toggle sound = MakeToggle("SoundToggle", t, "Sound");
            sound.onValueChanged.AddListener(menu.SoundToggle);
            SceneKit.Set(menu, "soundToggle", sound);

            Button signIn = SceneKit.Button("SignInButton", t, () => menu.PlaySoundEffect(0));
            signIn.onClick.AddListener(menu.SetSignIn);
            // Both out parameters are assigned before the method returns, as C# requires.
            googlePlayIcon = SceneKit.Image("SignInIcon", signIn.transform).gameObject;
            googlePlayText = Label("SignInText", signIn.transform, "Sign In");

            Button language = SceneKit.Button("LanguageButton", t, () => menu.PlaySoundEffect(0));
            // The language button opens the language window through the avatar handler, not
            // through MenuManager.
            language.onClick.AddListener(avatarHandler.EnableLanguageWindow);
            Label("Label", language.transform, "Language");
            CloseButton(t, backButton);
        }

        /// <summary>
        /// The weekly rewards board, opened from the menu: the week's countdown (RewardTimerHandler), ten
        /// rows and the player's own row (LeaderboardPlayer each), filled by RewardsInitilization when shown.
        /// </summary>
        private static void BuildWeeklyBoard(Transform home, Transform canvas, MenuManager menu)
        {
            // The board hangs off the canvas, not the menu. Only its open button is on the menu.
            GameObject board = SceneKit.Hidden("WeeklyBoard", canvas);
            Transform t = board.transform;
            Label("Title", t, "Leaderboard");
            RewardTimerHandler timer = SceneKit.Make<RewardTimerHandler>("Countdown", t);
            // The countdown's four Text fields are children of the timer's own object.
            timer.days = SceneKit.Text("Days", timer.transform);
            timer.hours = SceneKit.Text("Hours", timer.transform);
            timer.minutes = SceneKit.Text("Minutes", timer.transform);
            timer.seconds = SceneKit.Text("Seconds", timer.transform);
            // Com.Peltaria.Rewards is named in full: its Time class would hide UnityEngine.Time here.
            Com.Peltaria.Rewards.LeaderboardPlayer[] rows = new Com.Peltaria.Rewards.LeaderboardPlayer[11];
            // Eleven rows are made. Indices 0 to 9 become Row1 to Row10, and index 10 becomes
            // OwnRow.
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = SceneKit.Make<Com.Peltaria.Rewards.LeaderboardPlayer>(i < 10 ? "Row" + (i + 1) : "OwnRow", t);
                SceneKit.Set(rows[i], "rank", SceneKit.Text("Rank", rows[i].transform));
                SceneKit.Set(rows[i], "playerName", SceneKit.Text("Name", rows[i].transform));
                SceneKit.Set(rows[i], "scores", SceneKit.Text("Score", rows[i].transform));
            }
            RewardsInitilization rewards = board.AddComponent<RewardsInitilization>();
            // The first ten rows are the top players, and rows[10] is the player's own row.
            SceneKit.Set(rewards, "topPlayers", rows.Take(10).ToArray());
            SceneKit.Set(rewards, "currentPlayer", rows[10]);
            // This close button hides the board directly, not through the back handler.
            SceneKit.Button("CloseButton", t, () => board.SetActive(false));

            Button open = SceneKit.Button("WeeklyBoardButton", home, () => menu.PlaySoundEffect(0));
            open.onClick.AddListener(() => board.SetActive(true));
            // The button label uses SceneKit.Text, so it is not localized.
            SceneKit.Text("Label", open.transform, "Weekly Rewards");
        }

        /// <summary>About: a title, a text and a close button.</summary>
        private static void BuildAbout(GameObject panel, BackButtonHandler backButton)
        {
            Label("Title", panel.transform, "About");
            // "AboutText" is the localization key for the body text.
            Label("Text", panel.transform, "AboutText");
            CloseButton(panel.transform, backButton);
        }

        /// <summary>The profile and language panel: language dropdown, language window, profile window.</summary>
        private static void BuildAvatarSelection(GameObject panel, AvatarSelectionHandler handler, Image onScreenPic,
            GameObject avatarGlow, GameObject blackScreen, BackButtonHandler backButton)
        {
            Transform t = panel.transform;
            Dropdown dropdown = SceneKit.Make<Dropdown>("LanguageDropdown", t);
            dropdown.captionText = SceneKit.Text("Label", dropdown.transform);
            // The option order follows LanguageNames, so the index OnlanguageSelection receives
            // matches SupportedLanguages order. For example, 1 is हिंदी.
            dropdown.AddOptions(new List<string>(LanguageNames));
            dropdown.onValueChanged.AddListener(handler.OnlanguageSelection);

            GameObject languageWindow = SceneKit.Hidden("LanguageWindow", t);
            Label("Title", languageWindow.transform, "Select Language");
            // OK in the language window hides the whole profile and language panel and then the
            // black screen.
            Button ok = SceneKit.Button("OkButton", languageWindow.transform, () => panel.SetActive(false));
            ok.onClick.AddListener(() => blackScreen.SetActive(false));
            Label("Label", ok.transform, "OK");

            GameObject profileWindow = SceneKit.Hidden("ProfileWindow", t);
            Transform p = profileWindow.transform;
            Label("Title", p, "Profile");
            Image profilePic = SceneKit.Image("ProfilePic", p);
            Text playerName = SceneKit.Text("PlayerName", p);
            GameObject avatars = SceneKit.Make("Avatars", p);
            ToggleGroup group = avatars.AddComponent<ToggleGroup>();
            // There are twelve toggles, matching the twelve avatar sprites. The ToggleGroup lets
            // only one be on at a time.
            Toggle[] toggles = new Toggle[12];
            for (int i = 0; i < toggles.Length; i++)
            {
                // The copy keeps each toggle's own index for SelectPlayer.
                int index = i;
                GameObject go = SceneKit.Make("Avatar" + i, avatars.transform);
                go.AddComponent<Image>();
                toggles[i] = go.AddComponent<Toggle>();
                toggles[i].group = group;
                // The bool is ignored, so SelectPlayer runs on every change of this toggle,
                // whether it turns on or off.
                toggles[i].onValueChanged.AddListener(_ => handler.SelectPlayer(index));
            }
            InputField nameInput = NameField("NameField", p, "P1");
            Button done = SceneKit.Button("DoneButton", p, handler.OnDoneClicked);
            Label("Label", done.transform, "Done");
            CloseButton(p, backButton);

            handler.dropDown = dropdown;
            // NameField adds a LocalizedInputField to the field's own object, so GetComponent
            // finds it there.
            handler.localizationInputField = nameInput.GetComponent<LocalizedInputField>();
            handler.profilePic = profilePic;
            handler.onScreenPic = onScreenPic;
            handler.avtaar = toggles;
            handler.playerNameInput = nameInput;
            handler.playerName = playerName;
            handler.profileWindow = profileWindow;
            handler.languageWindow = languageWindow;
            handler.avatarGlow = avatarGlow;
        }

        /// <summary>A Text with a LocalizedText (sizes for Indic, English, Indonesian) showing the key's value.</summary>
        private static Text Label(string name, Transform parent, string key)
        {
            // The key is also passed as the Text's string.
            Text text = SceneKit.Text(name, parent, key);
            LocalizedText localized = text.gameObject.AddComponent<LocalizedText>();
            localized.key = key;
            // There are three sizes: 46 for Indic scripts, 40 for English and 40 for Indonesian.
            localized.fontSizes = new[] { 46, 40, 40 };
            // Registering the label here is what puts it into localization.localizableText at the
            // end of Build.
            localizedTexts.Add(localized);
            return text;
        }

        /// <summary>A Toggle with a localized label.</summary>
        private static Toggle MakeToggle(string name, Transform parent, string key)
        {
            GameObject go = SceneKit.Make(name, parent);
            // The toggle's object gets an Image, and its localized label is a child.
            go.AddComponent<Image>();
            Toggle toggle = go.AddComponent<Toggle>();
            Label("Label", go.transform, key);
            return toggle;
        }

        /// <summary>A name field whose LocalizedInputField shows the key's value (a player name).</summary>
        private static InputField NameField(string name, Transform parent, string key)
        {
            GameObject go = SceneKit.Make(name, parent);
            go.AddComponent<Image>();
            InputField field = go.AddComponent<InputField>();
            Text placeholder = SceneKit.Text("Placeholder", go.transform);
            Text text = SceneKit.Text("Text", go.transform);
            // The entered text shows in the child "Text", which the LocalizedInputField also
            // receives as textField.
            field.textComponent = text;
            LocalizedInputField localized = go.AddComponent<LocalizedInputField>();
            localized.key = key;
            localized.placeHolder = placeholder;
            localized.textField = text;
            // The two fonts are made anew for each field, named like the first two of the
            // LocalizationManager's fontFiles.
            localized.hindiFont = new Font { name = "Chanakya" };
            localized.englishFont = new Font { name = "English" };
            // Registering the field here is what puts it into localization.localizedInputField at
            // the end of Build.
            localizedFields.Add(localized);
            return field;
        }

        /// <summary>A close button: the back key's action, which closes the panel on top of the back stack.</summary>
        private static void CloseButton(Transform parent, BackButtonHandler backButton)
        {
            // Each panel's close button runs the back handler's OnBackButtonPressed.
            SceneKit.Button("CloseButton", parent, backButton.OnBackButtonPressed);
        }
    }
}

// The start's builder for scene 4 "GameOver": creates the objects and components the scene's scripts look up.
using Com.Peltaria.Common.Menu;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds scene 4 "GameOver": the result screen of ResultManager with its offline panels
    /// (single player score, pass-and-play ranking rows) and its online panel (both profiles,
    /// new-match button, rematch timer). The kept objects come from scene 0.
    /// </summary>
    public static class GameOverScene
    {
        /// <summary>Creates the scene's objects, sets their fields and wires their buttons.</summary>
        public static void Build()
        {
            Debug.Log("Building scene GameOver");
            ResultManager result = SceneKit.Make<ResultManager>("ResultManager");
            Transform canvas = SceneKit.Make("Canvas").transform;

            GameObject particleCamera = SceneKit.Make("ParticleCamera", canvas);
            SceneKit.Image("Background", canvas);

            // The title: its art and text; a win banner and the crown appear after the delay.
            Image resultMsgImage = SceneKit.Image("ResultMessage", canvas);
            Text mainText = Localized(SceneKit.Text("MainText", resultMsgImage.transform), "GameOver", 70);
            GameObject upperBanner = SceneKit.Hidden("UpperBanner", canvas);
            upperBanner.AddComponent<Image>();
            GameObject crown = SceneKit.Hidden("Crown", canvas);
            crown.AddComponent<Image>();

            // Single player: the win or lose panel and the session's win / loss count.
            GameObject winPanel = SceneKit.Hidden("WinPanel", canvas);
            Localized(SceneKit.Text("WinText", winPanel.transform), "YouWin", 70);
            GameObject losePanel = SceneKit.Hidden("LosePanel", canvas);
            Localized(SceneKit.Text("LoseText", losePanel.transform), "YouLose", 70);
            GameObject score = SceneKit.Hidden("Score", canvas);
            Localized(SceneKit.Text("WinLabel", score.transform), "Wins", 42);
            Text winScoreText = SceneKit.Text("WinScore", score.transform);
            Localized(SceneKit.Text("LoseLabel", score.transform), "Losses", 42);
            Text loseScoreText = SceneKit.Text("LoseScore", score.transform);

            // Pass and play: four ranking rows (row / name plate / name); row 1 carries the crown.
            GameObject localMultiplayerText = SceneKit.Hidden("LocalMultiplayerResult", canvas);
            VerticalLayoutGroup layout = SceneKit.Make<VerticalLayoutGroup>("Ranking", localMultiplayerText.transform);
            Text[] scores = new Text[4];
            GameObject localCrown = null;
            string[] ranks = { "1st", "2nd", "3rd", "4th" };
            for (int i = 0; i < 4; i++)
            {
                GameObject row = SceneKit.Make("Row" + (i + 1), layout.transform);
                SceneKit.Text("Rank", row.transform, ranks[i]);
                Image plate = SceneKit.Image("NamePlate", row.transform);
                scores[i] = SceneKit.Text("Name", plate.transform);
                scores[i].gameObject.AddComponent<LocalizeMultiplayerName>();
                if (i == 0)
                {
                    localCrown = SceneKit.Hidden("Crown", row.transform);
                    localCrown.AddComponent<Image>();
                }
            }

            // Online: both profiles (the local player's avatar from its preference, the
            // opponent's set by ResultManager), each with a name and a crown.
            GameObject randomMultiplayerScreen = SceneKit.Hidden("RandomMultiplayerResult", canvas);
            Text randomMultiplayerScoreText = Localized(SceneKit.Text("ResultText", randomMultiplayerScreen.transform), "YouWin", 70);
            RectTransform[] playerProfile = new RectTransform[2];
            Image[] profileImages = new Image[2];
            Text[] multiplayerTexts = new Text[2];
            GameObject[] crowns = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                playerProfile[i] = (RectTransform)SceneKit.Make("PlayerProfile" + (i + 1), randomMultiplayerScreen.transform).transform;
                profileImages[i] = SceneKit.Image("ProfilePicture", playerProfile[i]);
                multiplayerTexts[i] = SceneKit.Text("Name", playerProfile[i]);
                multiplayerTexts[i].gameObject.AddComponent<LocalizeMultiplayerName>();
                crowns[i] = SceneKit.Hidden("Crown", playerProfile[i]);
                crowns[i].AddComponent<Image>();
            }
            SceneKit.Set(playerProfile[0].gameObject.AddComponent<GetProfilePic>(), "onScreenPic", profileImages[0]);

            // Offline buttons.
            GameObject rematchButton = Labelled(SceneKit.Button("PlayAgainButton", canvas, () =>
            {
                result.OnRematchButtonClicked();
                result.ReloadGame();
            }), "Play Again");
            GameObject menuButton = Labelled(SceneKit.Button("MenuButton", canvas, () =>
            {
                result.PlaySoundEffect(0);
                result.ShowMainMenuAd();
                result.LoadLevel(0);
            }), "Menu");
            // ShareContent is internal to the game's assembly: added by type and called by name, as
            // the inspector's persistent listener does.
            Button share = SceneKit.Button("ShareButton", canvas);
            share.gameObject.AddComponent(typeof(ResultManager).Assembly.GetType("com.Pritarix.Sharing.ShareContent", true));
            share.onClick.AddListener(() => share.gameObject.SendMessage("Share"));
            GameObject shareButton = Labelled(share, "Share");

            // Online buttons, shown by ResultManager in online modes.
            Button multiplayerMenu = SceneKit.Button("MultiplayerMenuButton", canvas, () =>
            {
                result.ResetMyPreferences();
                result.ShowMainMenuAd();
                result.LoadLevel(0);
            });
            multiplayerMenu.gameObject.SetActive(false);
            GameObject multiplayerMenuButton = Labelled(multiplayerMenu, "Menu");
            Button newMatch = SceneKit.Button("NewMatchButton", canvas, result.OnMultiplayerRematchButtonClicked);
            newMatch.gameObject.SetActive(false);
            GameObject multiplayerNewMatchButton = Labelled(newMatch, "New Match");

            // The rematch countdown (its OnEnable starts it) and the box shown when it runs out.
            GameObject timer = SceneKit.Hidden("RematchTimer", canvas);
            SceneKit.Set(timer.AddComponent<Timer>(), "timerText", SceneKit.Text("TimerText", timer.transform));
            GameObject onTimerCompletionMsgBox = SceneKit.Hidden("NoResponseBox", canvas);
            onTimerCompletionMsgBox.AddComponent<Image>();
            Localized(SceneKit.Text("Message", onTimerCompletionMsgBox.transform), "No Response", 42);
            Labelled(SceneKit.Button("OkButton", onTimerCompletionMsgBox.transform, () => onTimerCompletionMsgBox.SetActive(false)), "OK");

            // The GreedyGame float unit; it hides itself when no campaign gives a texture.
            GameObject floatUnitAd = SceneKit.Make("FloatUnitAd", canvas);
            floatUnitAd.AddComponent<Image>();
            ShowFloatUnit floatUnit = floatUnitAd.AddComponent<ShowFloatUnit>();
            SceneKit.Set(floatUnit, "floatUnitId", "gameover-float-unit");
            floatUnitAd.AddComponent<Button>().onClick.AddListener(floatUnit.ShowEnagagementWindow);
            // The GreedyGame native unit; it too hides itself without a texture.
            GameObject nativeUnitAd = SceneKit.Make("NativeUnitAd", canvas);
            nativeUnitAd.AddComponent<Image>();
            SceneKit.Set(nativeUnitAd.AddComponent<ShowNativeUnit>(), "nativeUnitId", "gameover-native-unit");

            SceneKit.Set(result, "winSprite", SceneKit.Sprite("WinMessage"));
            SceneKit.Set(result, "loseSprite", SceneKit.Sprite("LoseMessage"));
            SceneKit.Set(result, "avatarImages", SceneKit.Sprites("Avatar", 12));
            SceneKit.Set(result, "resultMsgImage", resultMsgImage);
            SceneKit.Set(result, "playerProfileImages", profileImages);
            SceneKit.Set(result, "winScoreText", winScoreText);
            SceneKit.Set(result, "loseScoreText", loseScoreText);
            SceneKit.Set(result, "randomMultiplayerScoreText", randomMultiplayerScoreText);
            SceneKit.Set(result, "crown", crown);
            SceneKit.Set(result, "winPanel", winPanel);
            SceneKit.Set(result, "losePanel", losePanel);
            SceneKit.Set(result, "particleCamera", particleCamera);
            SceneKit.Set(result, "mainText", mainText);
            SceneKit.Set(result, "score", score);
            SceneKit.Set(result, "scores", scores);
            SceneKit.Set(result, "localCrownGameObject", localCrown);
            SceneKit.Set(result, "localMultiplayerResultLayout", layout);
            SceneKit.Set(result, "localMultiplayerText", localMultiplayerText);
            SceneKit.Set(result, "randomMultiplayerScreen", randomMultiplayerScreen);
            SceneKit.Set(result, "multiplayerTexts", multiplayerTexts);
            SceneKit.Set(result, "upperBanner", upperBanner);
            SceneKit.Set(result, "shareButton", shareButton);
            SceneKit.Set(result, "menuButton", menuButton);
            SceneKit.Set(result, "rematchButton", rematchButton);
            SceneKit.Set(result, "multiplayerMenuButton", multiplayerMenuButton);
            SceneKit.Set(result, "multiplayerNewMatchButton", multiplayerNewMatchButton);
            SceneKit.Set(result, "timer", timer);
            SceneKit.Set(result, "onTimerCompletionMsgBox", onTimerCompletionMsgBox);
            SceneKit.Set(result, "playerProfile", playerProfile);
            SceneKit.Set(result, "crowns", crowns);
            SceneKit.Set(result, "floatUnitAd", floatUnitAd);
            SceneKit.End();
        }

        /// <summary>Gives a label a LocalizedText with that key and one font size for every language group.</summary>
        private static Text Localized(Text text, string key, int fontSize)
        {
            LocalizedText localized = text.gameObject.AddComponent<LocalizedText>();
            localized.key = key;
            localized.fontSizes = new[] { fontSize, fontSize, fontSize };
            return text;
        }

        /// <summary>Gives a button a localized label child "Text"; returns the button's object.</summary>
        private static GameObject Labelled(Button button, string key)
        {
            Localized(SceneKit.Text("Text", button.transform), key, 42);
            return button.gameObject;
        }
    }
}

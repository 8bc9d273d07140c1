// The start's builder for scene 1 "MultiPlayer": creates the objects and components the scene's scripts look up.
using Com.Peltaria.Networking;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds scene 1 "MultiPlayer": the network manager (first, so MatchMakingUI finds it when it is enabled),
    /// then the matchmaking screen with the two player slots, the searching strip, the loading text and the
    /// countdown screen.
    /// </summary>
    public static class MultiPlayerScene
    {
        /// <summary>Creates the scene's objects, sets their fields and wires their buttons.</summary>
        public static void Build()
        {
            Debug.Log("Building scene MultiPlayer");
            SceneKit.Make<NakamaNetworkManager>("NakamaNetworkManager");

            GameObject canvas = SceneKit.Make("MatchMakingCanvas");
            Transform root = canvas.transform;
            MatchMakingUI ui = canvas.AddComponent<MatchMakingUI>();
            ui.logoImage = SceneKit.Image("Logo", root);
            ui.gameLogos = new[] { SceneKit.Sprite("LudoLogo"), SceneKit.Sprite("SnakeLogo") };
            ui.avtaarImages = SceneKit.Sprites("Avatar", 12);
            ui.multiplayerUI = new[] { Slot("Player1", root), Slot("Player2", root) };
            LocalizeMultiplayerName opponentName = ui.multiplayerUI[1].playerName.gameObject.AddComponent<LocalizeMultiplayerName>();
            opponentName.key = "P2";
            ui.waitingText = SceneKit.Text("WaitingText", root);

            PlayerSearch search = SceneKit.Make<PlayerSearch>("PlayerSearch", ui.multiplayerUI[1].playerImage.transform);
            for (int i = 0; i < 6; i++)
            {
                SceneKit.Image("SearchAvatar" + i, search.transform).sprite = ui.avtaarImages[i];
            }
            ui.playerSearch = search;

            Text loadingText = SceneKit.Text("Loading", root, "Waiting For Opponent");
            LocalizedText localized = loadingText.gameObject.AddComponent<LocalizedText>();
            localized.key = "Waiting For Opponent";
            localized.fontSizes = new[] { 45, 42, 42 };
            Loading loading = loadingText.gameObject.AddComponent<Loading>();
            SceneKit.Set(loading, "loading", loadingText);
            loading.matchMakingUI = ui;

            GameObject timerScreen = SceneKit.Hidden("TimerScreen", root);
            Timer timer = SceneKit.Make<Timer>("Timer", timerScreen.transform);
            timer.timerText = SceneKit.Text("Count", timer.transform);
            timer.startValue = 3;
            ui.timerScreen = timerScreen;

            SceneKit.Button("BackButton", root, () => ui.LoadLevel(0));
            SceneKit.End();
        }

        /// <summary>A player slot: avatar image and name text.</summary>
        private static MutiplayerUI Slot(string name, Transform parent)
        {
            Transform slot = SceneKit.Make(name, parent).transform;
            return new MutiplayerUI { playerImage = SceneKit.Image("Avatar", slot), playerName = SceneKit.Text("Name", slot) };
        }
    }
}

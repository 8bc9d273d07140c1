/*
 * Drives the result screen (scene 4) by setting up, by hand, the SceneData the menu keeps across
 * scenes, then loading the scene and checking what it shows. Each test resets the engine, loads
 * the menu to obtain the kept SceneData, fills its GameOverData, loads scene 4 and advances engine
 * time before asserting.
 */
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Ludo.Tests
{
    /// <summary>
    /// Scene 4 "GameOver" as the host builds it, entered from the menu's kept objects with the
    /// result data the board leaves behind.
    /// </summary>
    public class GameOverTests
    {
        /// <summary>Starts at the menu and returns its kept SceneData set for a match of that mode.</summary>
        private static SceneData AfterMatch(GameMode mode)
        {
            // Reset must come first, since it installs fresh preferences, seed 7 and the host's
            // scene builders; the short Run lets the menu's objects start before SceneData is
            // looked up.
            TestGame.Reset();
            EngineLoop.LoadFirstScene();
            EngineLoop.Run(0.1f);
            SceneData sceneData = Utility.GetSceneData();
            sceneData.GameMode = mode;
            sceneData.GameType = GameType.Ludo;
            // A new GameOverData replaces whatever the menu left, so each test sets only the
            // fields it checks.
            sceneData.GameOverData = new GameOverData();
            return sceneData;
        }

        [Fact]
        public void SinglePlayerWinCountsAndShowsTheWinPanel()
        {
            SceneData sceneData = AfterMatch(GameMode.SinglePlayer);
            ScoreManager scoreManager = new ScoreManager(GameType.Ludo);
            sceneData.GameOverData.IsGameWon = true;
            scoreManager.SetScore(true);
            sceneData.GameOverData.ScoreManager = scoreManager;
            // From the second start a video plays on the result screen, with nothing subscribed.
            PreferenceManager.AdsCount = 2;
            NSDK.instance.AskPermissions();
            SceneManager.LoadScene(4);
            EngineLoop.Run(1.5f);
            Assert.True(GameObject.Find("WinPanel").activeInHierarchy);
            // LosePanel is looked up through the host's FindObject because it is expected to be
            // inactive, and GameObject.Find returns only active objects.
            Assert.False(Host.Program.FindObject("LosePanel").activeSelf);
            Assert.Equal(ScoreManager.LudoWin.ToString(), GameObject.Find("WinScore").GetComponent<Text>().text);
            // Clicking MenuButton is expected to bring back the menu, build index 0, after one
            // more second.
            Host.Program.Execute("click MenuButton");
            EngineLoop.Run(1);
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void PassAndPlayOfFourRanksTheFirstThreeFinishers()
        {
            SceneData sceneData = AfterMatch(GameMode.LocalMultiplayer);
            foreach (string name in new[] { "Cid", "Ann", "Dee", "Bob" })
            {
                // Both lists get the same four names in the same order; the rows are expected to
                // show the first three of them in order, with Row4 hidden.
                sceneData.Players.Add(new PlayerData { Name = name });
                sceneData.GameOverData.PlayerData.Add(new PlayerData { Name = name });
            }
            SceneManager.LoadScene(4);
            EngineLoop.Run(1);
            Assert.Equal("Cid", GameObject.Find("Ranking/Row1/NamePlate/Name").GetComponent<Text>().text);
            Assert.Equal("Ann", GameObject.Find("Ranking/Row2/NamePlate/Name").GetComponent<Text>().text);
            Assert.Equal("Dee", GameObject.Find("Ranking/Row3/NamePlate/Name").GetComponent<Text>().text);
            Assert.False(Host.Program.FindObject("Row4").activeSelf);
            Assert.True(Host.Program.FindObject("Row1/Crown").activeInHierarchy);
        }
    }
}

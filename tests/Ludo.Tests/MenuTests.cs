/*
 * Drives the menu scene through host commands. After a reset and one frame, the single-player
 * first-time flag must still be set. Clicking vs-computer, a colour and play, then running one
 * more frame, must land in build index 2. The scene data there must describe a single-player game
 * with the chosen colour in seat 0 and the computer in seat 1.
 */
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Ludo.Tests
{
    /// <summary>
    /// The menu (scene 0) as the host builds it, driven through its buttons.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void VsComputerThenColourThenPlayLoadsLudoAgainstTheComputer()
        {
            TestGame.Reset();
            SceneManager.LoadScene(0);
            EngineLoop.Run(1);
            Assert.True(AnalyticsData.isFirstTime(AnalyticsData.FIRST_TIME_SINGLEPLAYER));

            Host.Program.Execute("click VsComputerButton");
            Host.Program.Execute("click TokenSelectionPanel/Red");
            Host.Program.Execute("click TokenSelectionPanel/PlayButton");
            // A scene load requested by the play button takes effect on a later frame, so one
            // frame is run before the active scene is read.
            EngineLoop.Run(1);

            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            SceneData sceneData = Object.FindObjectOfType<SceneData>();
            Assert.Equal(GameMode.SinglePlayer, sceneData.GameMode);
            Assert.Equal(ColorType.Red, sceneData.Players[0].ColorType);
            Assert.Equal("Comp", sceneData.Players[1].Name);
        }
    }
}

/*
 * Tests the power-ups, the rewarded video and the tutorial on the Ludo board against the computer,
 * plus the PowerUps stock rules on their own. Start resets the game and sets the tutorial flag and
 * the PowerUpTimer preference, then passes through the menu, asks permissions and loads scene 2.
 * The timer is set back to 30 once the board is up. Helpers click by object path, read the dice
 * face from the name of its active child, and put a seat-0 token on Cell00 so it has somewhere to
 * move.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Ludo.GamePlay.Powerups;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Ludo.Tests.TestGame;

namespace Ludo.Tests
{
    /// <summary>
    /// The power-ups, the rewarded video and the first-run tutorial of scene 2 against the computer.
    /// </summary>
    public class PowerUpTests
    {
        /// <summary>
        /// Menu (the permission asked, as the menu does, so the ad SDK is set up), then Ludo against
        /// the computer; with refill, a 1 s cooldown first gives one DoubleDice and one ForcedSix.
        /// </summary>
        private static void Start(bool tutorialDone, bool refill = false)
        {
            TestGame.Reset();
            PreferenceManager.IsTutorialCompleted = tutorialDone;
            // With 1 s the first cooldown can finish inside the 1.5 s run below; with 30 s it
            // cannot.
            PlayerPrefs.SetFloat("PowerUpTimer", refill ? 1f : 30f);
            TestGame.MenuThenVsComputer(GameType.Ludo, new PlayerData { Name = "Bot", ColorType = ColorType.Blue });
            NSDK.instance.AskPermissions();
            SceneManager.LoadScene(2);
            EngineLoop.Run(1.5f);
            PlayerPrefs.SetFloat("PowerUpTimer", 30f);
        }

        private static bool Click(string name) => Host.Program.Click(name);

        private static bool Active(string name) => Host.Program.FindObject(name).activeInHierarchy;

        /// <summary>
        /// The human player, who sits in seat 0.
        /// </summary>
        private static Player Me => Seat(0);

        private static int Count(PowerUpType type) => Me.PowerUps.GetPowerUpCount(type);

        /// <summary>The number the dice shows.</summary>
        private static int Face() =>
            int.Parse(Host.Program.FindObject("DiceImage").transform.Cast<Transform>().First(c => c.gameObject.activeSelf).name.Substring(4));

        /// <summary>A token of seat 0 out on its start cell.</summary>
        private static Token Out(string name)
        {
            Token token = T(name);
            // Zero moves marks the token as standing on its start cell.
            token.Moves = 0;
            token.transform.SetParent(Host.Program.FindObject("Cell00").transform);
            // The token is both parented under Cell00 and registered with that Cell, so the board
            // sees it there.
            token.transform.parent.GetComponent<Cell>().AddToken(token);
            return token;
        }

        [Fact]
        public void NoneLeftOpensTheReloadPanelWithoutARollAndAVideoGivesTwo()
        {
            // Without a refill no DoubleDice is in stock.
            Start(true);
            Assert.True(Click("DoubleDicePowerUp/DoubleDice"));
            EngineLoop.Run(1.5f);
            Assert.True(Active("PowerUpReloadPanel"));
            // The dice still shows 1, so no roll happened.
            Assert.Equal(1, Face());
            // Watching the video stocks two and closes the panel.
            Assert.True(Click("PowerUpReloadPanel/WatchVideo"));
            Assert.Equal(2, Count(PowerUpType.DoubleDice));
            Assert.False(Active("PowerUpReloadPanel"));
        }

        [Fact]
        public void DoubleDiceMovesTheSameTokenTwiceThenIsSpent()
        {
            Start(true, true);
            Token token = Out("S0T0");
            Assert.Equal(1, Count(PowerUpType.DoubleDice));
            Assert.True(Click("DoubleDicePowerUp/DoubleDice"));
            EngineLoop.Run(1.2f);
            // The face is read from the sprite name starting at character 10, which counts from
            // zero, so one is added; a name ending in 3 means a face of 4.
            int dice = int.Parse(Host.Program.FindObject("DiceImage").GetComponent<UnityEngine.UI.Image>().sprite.name.Substring(10)) + 1;
            Assert.True(Click("S0T0"));
            // Each step is taken as 0.35 s; a face of 4 doubles to 8 steps, so 8 × 0.35 + 1 = 3.8
            // s is run.
            EngineLoop.Run(2 * dice * 0.35f + 1);
            Assert.Equal(2 * dice, token.Moves);
            Assert.Equal(0, Count(PowerUpType.DoubleDice));
            Assert.False(Me.IsPowerUpActive(PowerUpType.DoubleDice));
        }

        [Fact]
        public void ForcedSixGivesOneSixAndIsSpent()
        {
            Start(true, true);
            Out("S0T0");
            Assert.True(Click("ForcedSixPowerUp/ForcedSix"));
            EngineLoop.Run(1.2f);
            // The armed ForcedSix makes this roll a six.
            Assert.Equal(6, Face());
            Assert.Equal(0, Count(PowerUpType.ForcedSix));
            Assert.False(Me.IsPowerUpActive(PowerUpType.ForcedSix));
            // Once the stock is spent, its watch-video button is shown.
            Assert.True(Active("ForcedSixPowerUp/ForcedSixWatchVideo"));
        }

        [Fact]
        public void AHeldRollIsThrownAgainByRedo()
        {
            Start(true);
            // The game starts with three Redo.
            Assert.Equal(3, Count(PowerUpType.Redo));
            Assert.True(Click("Dice"));
            EngineLoop.Run(1.2f);
            // After a roll, the Redo timer shows while the roll can still be redone.
            Assert.True(Active("RedoPowerUp/RedoUseTimer"));
            // Using Redo spends one and throws the dice again, which brings the timer back.
            Assert.True(Click("RedoPowerUp/Redo"));
            Assert.Equal(2, Count(PowerUpType.Redo));
            EngineLoop.Run(1.2f);
            Assert.True(Active("RedoPowerUp/RedoUseTimer"));
            EngineLoop.Run(2.5f);
            // Once the timer runs out unused, it hides and the dice stays unclickable, so the roll
            // is kept.
            Assert.False(Active("RedoPowerUp/RedoUseTimer"));
            Assert.False(Host.Program.FindObject("Dice").GetComponent<UnityEngine.UI.Button>().interactable);
        }

        [Fact]
        public void TutorialTokenStepRollsASixForTokenZeroOnlyThenOkEndsIt()
        {
            Start(false);
            Assert.True(Active("DiceHint"));
            Click("Dice");
            EngineLoop.Run(1.2f);
            Assert.True(Active("PowerUpHint"));
            Click("RedoPowerUp/Redo");
            // Eight seconds carry the tutorial from the power-up hint on to its six step.
            EngineLoop.Run(8);
            Assert.True(Active("SixHint"));
            Click("Dice");
            EngineLoop.Run(1.2f);
            Assert.Equal(6, Face());
            Assert.True(Active("TokenHint"));
            // Only token 0 may be moved in this step.
            Assert.False(Click("S0T1"));
            Assert.True(Click("S0T0"));
            EngineLoop.Run(2);
            Assert.True(Active("TutorialMessage"));
            Assert.True(Click("TutorialOK"));
            Assert.True(PreferenceManager.IsTutorialCompleted);
            // The tutorial's move is not kept once it ends.
            Assert.Equal(0, T("S0T0").Moves);
        }

        /// <summary>Records the stock each power-up's row last showed.</summary>
        private sealed class Ui : IPowerUpUI
        {
            /// <summary>
            /// Stock last shown for each power-up; a key is missing until its row has been updated.
            /// </summary>
            public readonly Dictionary<PowerUpType, int> Shown = new Dictionary<PowerUpType, int>();

            public void UpdateUI(PowerUpType powerUpType, PowerUp powerUp) => Shown[powerUpType] = powerUp.Value;
        }

        [Fact]
        public void OnlyAnArmedPowerUpIsSpentAndDisarmingKeepsTheStock()
        {
            Ui ui = new Ui();
            PowerUps powerUps = new PowerUps(3) { PowerUpUI = ui };
            powerUps.EnablePowerUp(PowerUpType.ForcedSix);
            // After EnablePowerUp the stock is 1 (checked below), yet UsePowerUp refuses because
            // the power-up is not armed.
            Assert.False(powerUps.UsePowerUp(PowerUpType.ForcedSix));
            powerUps.ActivatePowerUp(PowerUpType.ForcedSix);
            // Disarming keeps the one in stock.
            powerUps.DisablePowerUp(PowerUpType.ForcedSix);
            Assert.Equal(1, powerUps.GetPowerUpCount(PowerUpType.ForcedSix));
            powerUps.ActivatePowerUp(PowerUpType.ForcedSix);
            Assert.True(powerUps.IsPowerUpActive(PowerUpType.ForcedSix));
            // Once armed, UsePowerUp succeeds, spends it and disarms it.
            Assert.True(powerUps.UsePowerUp(PowerUpType.ForcedSix));
            Assert.False(powerUps.IsPowerUpActive(PowerUpType.ForcedSix));
            Assert.Equal(0, powerUps.GetPowerUpCount(PowerUpType.ForcedSix));
            Assert.Equal(0, powerUps.GetPowerUpCount(PowerUpType.Redo));
            // The spend also went to the UI, which last showed 0.
            Assert.Equal(0, ui.Shown[PowerUpType.ForcedSix]);
        }
    }
}

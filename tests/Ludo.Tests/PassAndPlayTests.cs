/*
 * Drives pass and play from the menu with host commands into a three-player board, then checks
 * seating, turn rotation and the finishing order. StartThree gives seats 0 to 2 Blue, Green and
 * Red and leaves seat 3 inactive. The first test plays twelve rounds by rolling for whoever holds
 * the dice and clicking all of that seat's tokens. The second calls the player-won action directly
 * for two players, then checks the crowns, the game-over ranking and the results scene.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Ludo.GamePlay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Ludo.Tests.TestGame;
using Utility = Com.Peltaria.Common.Utility;

namespace Ludo.Tests
{
    /// <summary>
    /// Pass and play: the menu's local multiplayer screen as the host builds it, the board it opens, the finishing order.
    /// </summary>
    public class PassAndPlayTests
    {
        /// <summary>From the menu: three players, Ravi takes Red from Chen, who moves to Ravi's Green.</summary>
        private static void StartThree()
        {
            TestGame.Reset();
            // Marked done so the board opens without the first-run tutorial.
            PreferenceManager.IsTutorialCompleted = true;
            SceneManager.LoadScene(0);
            EngineLoop.Run(1);
            foreach (string line in new[] { "click PassAndPlayButton", "wait 1", "click ThreePlayersButton",
                "type Player1/NameField Asha", "type Player2/NameField Chen", "type Player3/NameField Ravi",
                "click Player3/Tokens/Slot1/Red", "click PassAndPlayScreen/PlayButton", "wait 2" })
            {
                Host.Program.Execute(line);
            }
        }

        [Fact]
        public void ThreePlayersSitInSeatsZeroToTwoAndTheTurnPassesAmongThemOnly()
        {
            StartThree();
            SceneData data = Utility.GetSceneData();
            Assert.Equal(GameMode.LocalMultiplayer, data.GameMode);
            Assert.Equal(new[] { ColorType.Blue, ColorType.Green, ColorType.Red }, data.Players.Select(p => p.ColorType));
            Assert.Equal(new[] { "Asha", "Chen", "Ravi" }, Enumerable.Range(0, 3).Select(k => Seat(k).PlayerName));
            Assert.False(Seat(3).IsActive);
            Assert.Equal("Asha tap the dice", GameObject.Find("MessageBoxController/Message").GetComponent<Text>().text);

            HashSet<string> turns = new HashSet<string>();
            for (int round = 0; round < 12; round++)
            {
                // The dice sits under the current player's DiceParent<seat> object, so removing
                // that prefix from its parent's name gives the seat that should roll.
                string seat = Host.Program.FindObject("Dice").transform.parent.name.Replace("DiceParent", "");
                turns.Add(seat);
                Host.Program.Execute("click Dice");
                EngineLoop.Run(1.5f);
                // All four tokens of that seat are clicked, so whichever one can play the roll is
                // moved.
                Enumerable.Range(0, 4).ToList().ForEach(j => Host.Program.Execute("click S" + seat + "T" + j));
                EngineLoop.Run(2.5f);
            }
            // After twelve rounds the dice must have visited seats 0, 1 and 2, and never seat 3.
            Assert.Equal(new[] { "0", "1", "2" }, turns.OrderBy(s => s));
        }

        [Fact]
        public void FinishersGetCrownsInOrderAndTheLastLeftCompletesTheRanking()
        {
            StartThree();
            IPlayer[] seats = Enumerable.Range(0, 4).Select(k => (IPlayer)Seat(k)).ToArray();
            LudoGameLogic logic = new LudoGameLogic();
            TokenMovementOverActionPlayerWon won = new TokenMovementOverActionPlayerWon();
            List<bool> goesOn = new List<bool>();
            // Seat 1 finishes first and seat 0 second. Play goes on after the first finish; after
            // the second, only one player is left, so no turn switch is needed.
            foreach (int k in new[] { 1, 0 })
            {
                Token token = (Token)Seat(k).Tokens[0];
                Cell win = Host.Program.FindObject("Home" + k + "/Win").GetComponent<Cell>();
                // The action is called directly, so the token is first placed on its home's win
                // cell by hand.
                token.transform.SetParent(win.transform);
                // A fresh logic is given the finishing seat as the current turn.
                logic.CurrentPlayerTurn = k;
                won.Perform(logic, seats, token, win);
                goesOn.Add(won.IsSwitchTurnNeeded());
            }
            Assert.Equal(new[] { true, false }, goesOn);
            Image[] crowns = { Seat(1).transform.Find("Crown").GetComponent<Image>(), Seat(0).transform.Find("Crown").GetComponent<Image>() };
            // The first finisher's crown shows Crown0 and the second's shows Crown1.
            Assert.Equal(new[] { "Crown0", "Crown1" }, crowns.Select(c => c.enabled ? c.sprite.name : null));
            // The ranking lists finishers in order, with the player left on the board last.
            Assert.Equal(new[] { "Chen", "Asha", "Ravi" }, Utility.GetSceneData().GameOverData.PlayerData.Select(p => p.Name));

            // One more second moves the game to build index 4, where the third ranking row holds
            // the last player.
            EngineLoop.Run(1);
            Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal("Ravi", GameObject.Find("Ranking/Row3/NamePlate/Name").GetComponent<Text>().text);
        }
    }
}

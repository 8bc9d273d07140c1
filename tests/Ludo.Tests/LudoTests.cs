/*
 * Plays scene 2 through the host's clicks and commands, then checks the Ludo rules by calling the
 * game logic, the computer player and the dice directly on tokens and cells found by their scene
 * names. Each test starts with TestGame.Reset, most through StartVsComputer, because tokens,
 * cells, preferences and the engine loop are shared objects that earlier tests leave changed.
 * Field reads private state of a seat by reflection so the computer can be given the same path and
 * special cell the seat uses.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Ludo.GamePlay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Ludo.Tests.TestGame;

namespace Ludo.Tests
{
    /// <summary>
    /// Scene 2 "Ludo" as the host builds it, and the rules it rests on.
    /// </summary>
    public class LudoTests
    {
        /// <summary>Scene 0 for the kept objects, then scene 2: Ann (Red) against the computer (Blue).</summary>
        private static void StartVsComputer()
        {
            TestGame.Reset();
            // Set after Reset and before the menu builds the match, so the match starts with the
            // tutorial marked completed.
            PreferenceManager.IsTutorialCompleted = true;
            TestGame.MenuThenVsComputer(GameType.Ludo, new PlayerData { Name = "Bot", ColorType = ColorType.Blue });
            SceneManager.LoadScene(2);
            EngineLoop.Run(1);
        }

        /// <summary>
        /// Names may carry a parent path, as in "Ring/Cell00" or "Home0/Win".
        /// </summary>
        private static Cell C(string name) => Host.Program.FindObject(name).GetComponent<Cell>();

        /// <summary>
        /// The lookup goes through typeof(Player) because GetField with NonPublic on a derived type
        /// does not return private fields declared on its base; a renamed field makes GetField
        /// return null and the call throw.
        /// </summary>
        private static object Field(LudoPlayer seat, string name) =>
            typeof(Player).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(seat);

        [Fact]
        public void VsComputerASixTakesTheClickedTokenOutOfThePocket()
        {
            StartVsComputer();
            Assert.Same(AvtaarCollection.instance.avtaars[PlayerPrefs.GetInt("AvtarIndex")],
                Host.Program.FindObject("PlayerAvatar").GetComponent<Image>().sprite);
            // Before any roll the token's button is not interactable, so Click returns false and
            // nothing moves.
            Assert.False(Host.Program.Click("S0T2"));
            // Rolls until the token's button becomes usable; the 1.5 seconds let the roll and any
            // computer turn finish, and the cap of 20 ends the loop so the assert below fails
            // instead of hanging.
            for (int turn = 0; turn < 20 && !T("S0T2").GetComponent<Button>().interactable; turn++)
            {
                Host.Program.Execute("click Dice");
                EngineLoop.Run(1.5f);
            }
            Assert.True(Host.Program.Click("S0T2"));
            EngineLoop.Run(1);

            // Moves 0 means the token just left the pocket and stands alone on the start cell
            // Ring/Cell00.
            Assert.Equal(0, T("S0T2").Moves);
            Assert.Equal(new IToken[] { T("S0T2") }, C("Ring/Cell00").ListOfTokens);
            Assert.True(Host.Program.FindObject("Dice").GetComponent<Button>().interactable);
        }

        [Fact]
        public void CaptureOnlyOnOpenCellsWinnerCellNeedsTheExactRoll()
        {
            StartVsComputer();
            // A fresh logic object, separate from the scene's, so its dice number and flags are
            // set only by this test.
            LudoGameLogic logic = new LudoGameLogic();
            Token red = T("S0T0");
            Cell open = C("Cell05"), star = C("Cell08");
            foreach (Cell cell in new[] { open, star })
            {
                cell.AddToken(T("S2T0"));
                cell.AddToken(red);
            }
            // Alone with one Blue token on an open cell, Red captures; on Cell08 the same pair
            // gives no action.
            Assert.IsType<TokenMovementOverActionLudoCrossed>(logic.OnTokenMovementOver(red, open));
            Assert.IsType<TokenMovementOverActionNoAction>(logic.OnTokenMovementOver(red, star));
            open.AddToken(T("S2T1"));
            // Two Blue tokens on the open cell: no capture.
            Assert.IsType<TokenMovementOverActionNoAction>(logic.OnTokenMovementOver(red, open));

            // With 51 moves a six overshoots, so only pocket tokens 1 to 3 are valid; a five
            // reaches the winner cell exactly and pocket tokens need a six.
            red.Moves = 51;
            logic.CurrentDiceNumber = 6;
            Assert.Equal(new[] { 1, 2, 3 }, logic.GetValidTokens(Seat(0)));
            logic.CurrentDiceNumber = 5;
            Assert.Equal(new[] { 0 }, logic.GetValidTokens(Seat(0)));
            Cell win = C("Home0/Win");
            win.AddToken(red);
            Assert.IsType<TokenMovementOverActionLudoTokenReachedWinnerCell>(logic.OnTokenMovementOver(red, win));
            new[] { 1, 2, 3 }.ToList().ForEach(j => win.AddToken(T("S0T" + j)));
            // Once all four Red tokens are on the winner cell the move wins the game.
            Assert.IsType<TokenMovementOverActionPlayerWon>(logic.OnTokenMovementOver(red, win));
        }

        [Fact]
        public void SixOrCaptureKeepsTheTurnOtherwiseTheNextActiveSeatPlays()
        {
            StartVsComputer();
            IPlayer[] seats = Enumerable.Range(0, 4).Select(k => (IPlayer)Seat(k)).ToArray();
            LudoGameLogic logic = new LudoGameLogic { CurrentDiceNumber = 6 };
            // A six keeps seat 0 playing.
            logic.SwitchTurn(seats);
            Assert.Equal(0, logic.CurrentPlayerTurn);
            logic.CurrentDiceNumber = 3;
            // A capture keeps the turn even with a three.
            logic.WasLastActionCrossed = true;
            logic.SwitchTurn(seats);
            Assert.Equal(0, logic.CurrentPlayerTurn);
            // The next switch passes the turn, skipping seat 1, which has no player in this
            // two-seat match.
            logic.SwitchTurn(seats);
            Assert.Equal(2, logic.CurrentPlayerTurn);
        }

        [Fact]
        public void ComputerPrefersACaptureToItsSafestMove()
        {
            StartVsComputer();
            LudoPlayer bot = Seat(2);
            ICell[] path = ((GameObject[])Field(bot, "path")).Select(g => (ICell)g.GetComponent<Cell>()).ToArray();
            T("S2T0").Moves = 10;
            C("Cell36").AddToken(T("S2T0"));
            T("S2T1").Moves = 0;
            C("Cell26").AddToken(T("S2T1"));
            C("Cell29").AddToken(T("S0T0"));

            LudoComputer computer = new LudoComputer(AILevel.Hard);
            Cell special = (Cell)Field(bot, "specialCell");

            // Token 1 stands on Cell26 and a three lands on Cell29, where Red stands, so the
            // capture wins over moving token 0.
            Assert.Equal(1, computer.WhichTokenToMove(bot.Tokens, 3, path, special));
            C("Cell29").RemoveToken(T("S0T0"));
            // With nothing to capture, token 0 is picked.
            Assert.Equal(0, computer.WhichTokenToMove(bot.Tokens, 3, path, special));

            // A threat two cells behind the start cell (path[50]): with a six the token beside the
            // start flees rather than a new token leaving the pocket.
            T("S2T1").Moves = 1;
            C("Cell24").AddToken(T("S0T0"));
            Assert.Equal(1, computer.WhichTokenToMove(bot.Tokens, 6, path, special));
        }

        /// <summary>An opening that hands out the given rolls.</summary>
        private sealed class Opening : IStartingDice
        {
            /// <summary>
            /// Dequeue throws when the queue is empty, so a roll beyond those given fails the test.
            /// </summary>
            private readonly Queue<int> rolls;

            public Opening(params int[] rolls) => this.rolls = new Queue<int>(rolls);

            public int GetDiceNumberToStart(int playerIndex) => rolls.Dequeue();
        }

        [Fact]
        public void DiceThrowsAThirdSixAgainAndHonoursForcedAndTutorialRolls()
        {
            TestGame.Reset();
            LudoDice dice = new LudoDice(new RandomGenerator(), new Opening(6, 6, 6, 2, 6, 4));
            DiceData data = new DiceData();
            // The third six in a row is thrown again, which takes the 2 from the queue.
            Assert.Equal(new[] { 6, 6, 2 }, new[] { dice.Roll(data), dice.Roll(data), dice.Roll(data) });
            Assert.Equal(5, dice.Roll(new DiceData { IsForced = true, ForcedNumber = 5 }));
            Assert.Equal(4, dice.Roll(new DiceData { IsTutorialRunning = true }));
        }
    }
}

using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Snake.GamePlay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Ludo.Tests
{
    /// <summary>
    /// Scene 3 "Snake" as the host builds it, and the Snakes and Ladders rules it rests on.
    /// </summary>
    public class SnakeTests
    {
        /// <summary>Scene 0 for the kept objects, then scene 3 on a first run: Ann (Red) against the computer.</summary>
        private static void StartVsComputer()
        {
            TestGame.Reset();
            TestGame.MenuThenVsComputer(GameType.Snake, new PlayerData { Name = "Comp", ColorType = ColorType.Green });
            SceneManager.LoadScene(3);
            EngineLoop.Run(1);
        }

        private static Token T(int seat) => Host.Program.FindObject("Token" + seat).GetComponent<Token>();

        private static Cell C(int number) => Host.Program.FindObject("Cell" + number).GetComponent<Cell>();

        private static SnakePlayer Seat(int seat) => GameObject.Find("Player" + seat).GetComponent<SnakePlayer>();

        private static int HumanRoll()
        {
            Button dice = Host.Program.FindObject("Dice").GetComponent<Button>();
            for (int i = 0; i < 40 && !dice.interactable; i++)
            {
                EngineLoop.Run(0.5f);
            }
            Host.Program.Execute("click Dice");
            EngineLoop.Run(1.5f);
            int rolled = Object.FindObjectOfType<DiceRoll>().diceNumberToSend;
            EngineLoop.Run(2);
            return rolled;
        }

        [Fact]
        public void FirstRunRollIsPlayedAndALadderFootClimbs()
        {
            StartVsComputer();
            // Seed 7: Ann rolls 2 (cell 2), then 2 again onto the ladder foot at cell 4 (up to 14).
            Assert.Equal(2, HumanRoll());
            Assert.Equal(1, T(1).Moves);
            Assert.Equal(2, HumanRoll());
            Assert.Equal(13, T(1).Moves);
            Assert.Same(C(14).transform, T(1).transform.parent);
        }

        [Fact]
        public void TooLargeRollIsNotPlayedLadderSnakeAndCell100Act()
        {
            StartVsComputer();
            // Seed 7: Ann's roll of 2 takes her token from cell 45 onto the snake's head at cell 47;
            // it rides the head's TokenMovementOnSnake down to the tail (cell 26).
            T(1).Moves = 44;
            T(1).transform.SetParent(C(45).transform);
            C(45).AddToken(T(1));
            Assert.Equal(2, HumanRoll());
            Assert.Equal(25, T(1).Moves);
            Assert.Same(C(26).transform, T(1).transform.parent);

            SnakeGameLogic logic = new SnakeGameLogic { CurrentDiceNumber = 4 };
            T(1).Moves = 96;
            Assert.False(logic.IsTokenMovementPossible(Seat(1)));
            Assert.Empty(logic.GetValidTokens(Seat(1)));
            logic.CurrentDiceNumber = 3;
            Assert.Equal(new[] { 0 }, logic.GetValidTokens(Seat(1)));

            Assert.IsType<TokenMovementOverActionLadderEncountered>(logic.OnTokenMovementOver(T(1), C(28)));
            Assert.Equal(83, C(28).DestinationCell);
            Assert.IsType<TokenMovementOverActionPlayerWon>(logic.OnTokenMovementOver(T(1), C(100)));
            Assert.IsType<TokenMovementOverActionNoAction>(logic.OnTokenMovementOver(T(1), C(99)));
        }
    }
}

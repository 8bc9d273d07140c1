using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Ludo.GamePlay;
using UnityEngine;
using Xunit;

namespace Ludo.Tests
{
    /// <summary>
    /// Cells and tokens of the game's own code on the engine stand-in.
    /// </summary>
    public class BoardTests
    {
        private static Token MakeToken(string name, TokenType type, Transform parent)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent, false);
            new GameObject("Image", typeof(RectTransform), typeof(Animator)).transform.SetParent(go.transform, false);
            go.AddComponent<Canvas>();
            Token token = go.AddComponent<Token>();
            token.TokenType = type;
            return token;
        }

        [Fact]
        public void TokenMovingOntoAnotherColourIsACapture()
        {
            TestGame.Reset();
            PreferenceManager.Sound = 1;
            new GameObject("Audio").AddComponent<Audio>();
            Transform board = new GameObject("Board").transform;
            GameObject[] path = new GameObject[4];
            for (int i = 0; i < path.Length; i++)
            {
                path[i] = new GameObject("Cell" + i, typeof(RectTransform));
                path[i].transform.SetParent(board, false);
                path[i].AddComponent<Cell>();
            }
            Token blue = MakeToken("Blue", TokenType.Blue, board);
            Token red = MakeToken("Red", TokenType.Red, board);
            Token.onTokenMovementStarted = cell => { };
            Token.onTokenMovementOver = (token, direction) => { };
            EngineLoop.Step();

            red.Move(3, path);
            EngineLoop.Run(2);
            blue.Move(3, path);
            EngineLoop.Run(2);

            Cell target = path[2].GetComponent<Cell>();
            Assert.Equal(2, blue.Moves);
            Assert.Same(path[2].transform, blue.transform.parent);
            Assert.Equal(new IToken[] { red, blue }, target.ListOfTokens);
            Assert.Empty(path[1].GetComponent<Cell>().ListOfTokens);
            Assert.IsType<TokenMovementOverActionLudoCrossed>(new LudoGameLogic().OnTokenMovementOver(blue, target));
        }
    }
}

/*
 * Static helpers that prepare the player array for a match and run per-seat actions on it.
 * InitializePlayers marks every slot inactive and stores its array index. SetPlayersActive or
 * SetPlayersActiveSnakeLadder then activates seats from the PlayerData list, copies names and
 * picks Computer or Multiplayer types by game mode. SetPlayersActive also hides the tokens of
 * seats nobody uses. GameLogic.SwitchTurn relies on the IsActive flags set here to skip empty
 * seats.
 */
namespace Com.Peltaria.Common.GamePlay
{
    public class GameControllerHelper
    {
        /// <summary>
        /// Call this before the SetPlayersActive methods: all slots start inactive, so only the
        /// seats those methods activate later get turns.
        /// </summary>
        public static void InitializePlayers(IPlayer[] players)
        {
            for (int i = 0; i < players.Length; i++)
            {
                players[i].IsActive = false;
                players[i].PlayerIndex = i;
            }
        }

        public static void SetPlayersActive(IPlayer[] players, System.Collections.Generic.IList<PlayerData> playerData, GameMode gameMode)
        {
            // With two players, SetPlayersActive puts the second player in slot 2, the seat
            // opposite slot 0. For example, data [A, B] gives slot 0 = A and slot 2 = B, so slots
            // 1 and 3 stay inactive and their tokens and dice parents are hidden.
            if (playerData.Count == 2)
            {
                players[0].IsActive = true;
                players[0].PlayerName = playerData[0].Name;

                players[2].IsActive = true;
                players[2].PlayerName = playerData[1].Name;

                // Only these modes change slot 2's type; any other mode leaves whatever PlayerType
                // the slot already had.
                if (gameMode == GameMode.SinglePlayer || gameMode == GameMode.FakeMultiplayer)
                {
                    players[2].PlayerType = PlayerType.Computer;
                }

                if (gameMode == GameMode.RandomMultiplayer)
                {
                    players[2].PlayerType = PlayerType.Multiplayer;
                }

                players[1].SetObjectsFalse();
                players[3].SetObjectsFalse();

                players[1].SetDiceParent(false);
                players[3].SetDiceParent(false);
            }
            else
            {
                // With three or four players, the seats are filled in order from slot 0 to
                // Count-1. In single-player mode every seat after the first becomes Computer.
                bool isSinglePlayer = gameMode == GameMode.SinglePlayer;
                for (int i = 0; i < playerData.Count; i++)
                {
                    players[i].IsActive = true;
                    players[i].PlayerName = playerData[i].Name;

                    if (i > 0 && isSinglePlayer)
                    {
                        players[i].PlayerType = PlayerType.Computer;
                    }
                }

                // With three players slot 3 is unused, so its tokens are hidden; its dice parent
                // is left as is.
                if (playerData.Count == 3)
                {
                    players[3].SetObjectsFalse();
                }
            }

            // This runs after either branch, so name flipping applies whatever the player count.
            if (gameMode == GameMode.LocalMultiplayer)
            {
                FlipNames(players);
            }
        }

        public static void SetPlayersActiveSnakeLadder(IPlayer[] players, System.Collections.Generic.IList<PlayerData> playerData, GameMode gameMode)
        {
            // Here the two players take adjacent slots 0 and 1 instead of opposite seats, and no
            // unused seat is hidden in this branch.
            if (playerData.Count == 2)
            {
                players[0].IsActive = true;
                players[0].PlayerName = playerData[0].Name;

                players[1].IsActive = true;
                players[1].PlayerName = playerData[1].Name;

                if (gameMode == GameMode.SinglePlayer || gameMode == GameMode.FakeMultiplayer)
                {
                    players[1].PlayerType = PlayerType.Computer;
                }

                if (gameMode == GameMode.RandomMultiplayer)
                {
                    players[1].PlayerType = PlayerType.Multiplayer;
                }
            }
            else
            {
                bool isSinglePlayer = gameMode == GameMode.SinglePlayer;
                for (int i = 0; i < playerData.Count; i++)
                {
                    players[i].IsActive = true;
                    players[i].PlayerName = playerData[i].Name;

                    if (i > 0 && isSinglePlayer)
                    {
                        players[i].PlayerType = PlayerType.Computer;
                    }
                }

                if (playerData.Count == 3)
                {
                    players[3].SetObjectsFalse();
                }
            }
        }
        private static void FlipNames(IPlayer[] players)
        {
            // The loop starts at 1 and stops before the last index, so with four slots only slots
            // 1 and 2 are flipped.
            for (int i = 1; i < players.Length - 1; i++)
            {
                players[i].FlipName();
            }
        }

        public static void DisableTokensOfAllPlayers(IPlayer[] players)
        {
            for (int i = 0; i < players.Length; i++)
            {
                players[i].DisableTokens();
            }
        }

        public static void ShowLocalMultiplayerMessageBox(LocalMultiplayerMessageBox localMultiplayerMessageBox,
                                                          IPlayer[] players, IGameLogic gameLogic,
                                                          SceneData sceneData)
        {
            // The box is shown only in LocalMultiplayer. CurrentPlayerTurn must be a valid index
            // into players, because it picks the name shown.
            if (sceneData.GameMode == GameMode.LocalMultiplayer)
            {
                UnityEngine.Debug.LogError($"Player Index : {gameLogic.CurrentPlayerTurn}");
                localMultiplayerMessageBox.Show(players[gameLogic.CurrentPlayerTurn].PlayerName,
                                                gameLogic.CurrentPlayerTurn);
            }
        }
    }
}

/*
 * Movement-end action run when a player finishes. It marks the player inactive, disables their
 * colour and appends them to the finishing order in the shared game-over data. While two or more
 * players are still active it asks for one turn switch. Otherwise it settles the result and loads
 * the game-over scene with a fade. A static entry point fills the data with placeholder players
 * and loads the same scene directly.
 */
using System;
using System.Linq;
using UnityEngine;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using Com.Peltaria.Common.GamePlay;

namespace Com.Peltaria.Common
{
	public class TokenMovementOverActionPlayerWon : ITokenMovementOverAction
	{
		/// <summary>
		/// One-shot flag: set by Perform when play continues, and cleared by the first
		/// IsSwitchTurnNeeded call that returns true.
		/// </summary>
		bool isSwitchTurnNeeded; 

		public bool IsSwitchTurnNeeded()
		{
			// Reading the flag clears it, so a second call without a new Perform returns false.
			if(isSwitchTurnNeeded)
			{
				isSwitchTurnNeeded = false;
				return true;
			}

			return false;
		}

		public void Perform(IGameLogic gameLogic, IPlayer[] players, Token token, ICell cell)
		{
			token.transform.parent.GetComponent<MultipleTokenHandler>().Handle();
			// OnPlayerWon must run first: it marks the winner inactive, and CanGameContinue counts
			// only active players. With four players the first finisher leaves three, so play
			// continues. When the second-to-last player finishes, one remains and the game ends.
			OnPlayerWon(players, gameLogic);
			Debug.Log("Perform");

			if (CanGameContinue(players))
			{
				isSwitchTurnNeeded = true;
			}
			else
			{
				Debug.Log("OnGameOver");
				OnGameOver(players, gameLogic);
			}
		}

		/// <summary>
		/// Fills GameOverData with four placeholder entries and loads the game-over scene without
		/// looking at the players or game logic it is given. In single player it records a win.
		/// </summary>
		public static void SkipGameOver(IPlayer[] players, IGameLogic gameLogic)
		{
			SceneData sceneData = Utility.GetSceneData();
			if(sceneData.GameOverData == null)
				sceneData.GameOverData = new GameOverData();

			PlayerData dummyPlayer = new PlayerData(){Name = "Alex Reed"};				
			sceneData.GameOverData.PlayerData.Add(dummyPlayer);
			dummyPlayer = new PlayerData(){Name = "Sam Quinn"};
			sceneData.GameOverData.PlayerData.Add(dummyPlayer);
			dummyPlayer = new PlayerData(){Name = "Jordan Lake"};
			sceneData.GameOverData.PlayerData.Add(dummyPlayer);
			dummyPlayer = new PlayerData(){Name = "Casey Moor"};
			sceneData.GameOverData.PlayerData.Add(dummyPlayer);

			GameOverData gameOverData = sceneData.GameOverData;
			// Unlike OnGameOver, this scoreManager is not stored on GameOverData.
			ScoreManager scoreManager = new ScoreManager(sceneData.GameType);
			if (sceneData.GameMode == GameMode.SinglePlayer)
			{
				gameOverData.IsGameWon = true;
				scoreManager.SetScore(true);
				Audio.instance.PlayEffect(10);
			}
			else
			{
				Audio.instance.PlayEffect(10);
			}

			// The game-over scene is loaded with a 0.35 s fade out and a 0.25 s fade in to black,
			// matching OnGameOver.
			AutoFade.LoadLevel((int)SceneIndex.GameOver, 0.35f, 0.25f, Color.black);
		}

		/// <summary>
		/// In single player the result depends on whether the first player in the array is the one
		/// whose turn just ended in a finish. In other modes only a sound plays, and IsGameWon
		/// keeps whatever OnPlayerWon set.
		/// </summary>
		private void OnGameOver(IPlayer[] players, IGameLogic gameLogic)
		{
            Debug.Log("1");
            SceneData sceneData = Utility.GetSceneData();
            if (sceneData.GameMode == GameMode.SinglePlayer)
            {
                Debug.Log("2");
                if (sceneData.GameOverData == null)
                {
                    Debug.Log("3");
                    sceneData.GameOverData = new GameOverData();
                }

                ScoreManager scoreManager = new ScoreManager(sceneData.GameType);
                Debug.Log("4");

                // Comparing against CurrentPlayerTurn works because OnPlayerWon has just marked
                // that same player as the finisher.
                if (players[0].PlayerIndex == gameLogic.CurrentPlayerTurn)
                {
                    sceneData.GameOverData.IsGameWon = true;
                    scoreManager.SetScore(true);
                    Audio.instance.PlayEffect(10);
                    Debug.Log("5");
                }
                else
                {
                    Debug.Log("6");
                    sceneData.GameOverData.IsGameWon = false;
                    scoreManager.SetScore(false);
                }
                Debug.Log("7");
                sceneData.GameOverData.ScoreManager = scoreManager;
            }
            else
            {
                Audio.instance.PlayEffect(10);
            }

            AutoFade.LoadLevel((int)SceneIndex.GameOver, 0.35f, 0.25f, Color.black);
        }

        private bool CanGameContinue(IPlayer[] players)
		{
			// Play continues only while more than one player is still active.
			return GetActivePlayersCount(players) > 1;
		}

		private int GetActivePlayersCount(IPlayer[] players)
		{
			IPlayer[] activePlayers = players.Where(p => p.IsActive).ToArray();
			return activePlayers.Length;
		}
		
		private IPlayer GetCurrentPlayer(IPlayer[] players, IGameLogic gameLogic)
		{
			return players[gameLogic.CurrentPlayerTurn];
		}

		/// <summary>
		/// Each finisher is appended to GameOverData.PlayerData, so the list records finishing
		/// order. When the game ends, the one remaining player is appended last. With finishers A,
		/// B and C and remaining player D, the list is A, B, C, D.
		/// </summary>
		private void OnPlayerWon(IPlayer[] players, IGameLogic gameLogic)
		{
			IPlayer currentPlayer = GetCurrentPlayer(players, gameLogic);
			Debug.Log("<color=red>Winner player : " + currentPlayer.PlayerName + "</color>");
			currentPlayer.IsActive = false;
            // Requires a LudoColorManager in the scene; the call throws if none is found.
            LudoColorManager ludoColorManager = UnityEngine.Object.FindObjectOfType<LudoColorManager>();
			ludoColorManager.DisablePlayer(currentPlayer.PlayerIndex);

			SceneData sceneData = Utility.GetSceneData();
			if(sceneData.GameOverData == null)
				sceneData.GameOverData = new GameOverData();

			PlayerData playerData = new PlayerData() {Name = currentPlayer.PlayerName};
			sceneData.GameOverData.PlayerData.Add(playerData); 
			
			if (sceneData.GameMode == GameMode.LocalMultiplayer)
			{
				// The crown index is the finisher's place counted from zero: the first finisher
				// gets 0 and the second gets 1.
				UnityEngine.Object.FindObjectOfType<UIManager>().SetCrown(currentPlayer.PlayerIndex, sceneData.GameOverData.PlayerData.Count -1);
			}

			if (!CanGameContinue(players))
			{
				IPlayer lastPlayer = GetLostPlayer(players);
				playerData = new PlayerData() {Name = lastPlayer.PlayerName};
				sceneData.GameOverData.PlayerData.Add(playerData);
			}

			// Each finish overwrites IsGameWon here, so the value passed to the game-over scene
			// comes from the last player to finish. It is true only when that player has index 0.
			if(sceneData.GameMode == GameMode.RandomMultiplayer || sceneData.GameMode == GameMode.FakeMultiplayer)
			{
				if(currentPlayer.PlayerIndex == 0)
				{
					sceneData.GameOverData.IsGameWon = true;
					
				}
				else
				{
					sceneData.GameOverData.IsGameWon = false;
				}
			}
		}

		/// <summary>
		/// Called only after CanGameContinue fails, when at most one player is active. With no
		/// active player left, First throws InvalidOperationException.
		/// </summary>
		private IPlayer GetLostPlayer(IPlayer[] players)
		{
			return players.First(p => p.IsActive);
		}
	}
}

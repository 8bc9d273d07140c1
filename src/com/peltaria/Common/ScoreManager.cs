/*
 * Records a game's win or loss in static counters for the chosen game type. For Ludo it also
 * updates persisted totals and the consecutive-win streak, and submits a leaderboard score.
 */
using Com.Peltaria.Common.GamePlay;

namespace Com.Peltaria.Common
{
	public class ScoreManager
	{
		GameType gameType;

		/// <summary>
		/// These counters are static, so every ScoreManager instance adds to the same totals.
		/// </summary>
		public static int LudoWin { get; set;  }
		public static int SnakeWin { get; set; }
		public static int LudoLose{ get; set; }
		public static int SnakeLose { get; set; }

		public ScoreManager(GameType gameType)
		{
			this.gameType = gameType;
		}

		public void SetScore(bool isGameWon)
		{
			if (isGameWon)
			{
				SetWinScore();
			}
			else
			{
				SetLoseScore();
			}
		}

		void SetWinScore()
		{
			if (gameType == GameType.Ludo)
			{
				++LudoWin;
				++PreferenceManager.LudoWin;
				++PreferenceManager.LudoConsecutiveWin;
				// The submitted score is the persisted Ludo win total times 100, so a seventh win
				// submits 700.
				LeaderBoardHandler.SubmitScore(PreferenceManager.LudoWin * 100L, "LEADERBOARD_ID_PLACEHOLDER");
			}
			else
			{
				++SnakeWin;
			}
		}

		void SetLoseScore()
		{
			if (gameType == GameType.Ludo)
			{
				++LudoLose;
				// A Ludo loss clears the streak but leaves the persisted win total as it is.
				PreferenceManager.LudoConsecutiveWin = 0;				
			}
			else
				++SnakeLose;
		}
	}
}

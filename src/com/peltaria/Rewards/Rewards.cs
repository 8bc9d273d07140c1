using System;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

namespace Com.Peltaria.Rewards
{
	/// <summary>	Values that represent Status.	</summary>
	public enum Status
	{
		/// <summary>	An enum constant representing the success option.	</summary>
		Success,
		/// <summary>	An enum constant representing the fail option.	</summary>
		Fail,
		/// <summary>	An enum constant representing the processing option.	</summary>
		Processing,
		/// <summary>	An enum constant representing the default option.	</summary>
		Default
	}
	
	/// <summary>
	/// Only the handler from the latest Load is kept, because every call overwrites it.
	/// </summary>
	public class Rewards
	{
		/// <summary>	The handler called when the leaderboard data is loaded.	</summary>
		private static Action<RewardsData> _onDataLoaded;

		/// <summary>	Loads.	</summary>
		/// <param name="onDataLoaded">	The on data loaded event handler.   </param>
		public static void Load(Action<RewardsData> onDataLoaded)
		{
			_onDataLoaded = onDataLoaded;

			// Asks for the top 10 public weekly scores.
			LeaderBoardHandler.LoadScoreAndUsers(LeaderboardStart.TopScores, 10, LeaderboardCollection.Public, LeaderboardTimeSpan.Weekly, (scoreData, userProfiles) => { OnDataReceived(scoreData, userProfiles); });
		}

		/// <summary>	Executes the 'data received' action.	</summary>
		/// <param name="scoreData">  	Information describing the score.	</param>
		/// <param name="userProfiles">	Information describing the user profiles.   </param>
		private static void OnDataReceived(LeaderboardScoreData scoreData, IUserProfile[] userProfiles)
		{
			List<RewardsPlayer> topPlayers = new List<RewardsPlayer>();
			RewardsData rewardsData = new RewardsData();

			// userProfiles is indexed in step with Scores and must be at least as long.
			for (int i = 0; i < scoreData.Scores.Length; i++)
			{
				Debug.Log(scoreData.Scores[i].rank + " " + userProfiles[i].userName + " " + scoreData.Scores[i].formattedValue);
				RewardsPlayer player = new RewardsPlayer();
				
				// The signed-in player's own row is labeled "You" instead of showing their user
				// name.
				if(userProfiles[i].id != scoreData.PlayerScore.userID)
				{
					player.Name = userProfiles[i].userName;
				}
				else
				{
					player.Name = "You";
				}
				player.Rank = scoreData.Scores[i].rank;
				player.Score = scoreData.Scores[i].formattedValue;
				topPlayers.Add(player);
			}
			rewardsData.TopPlayers = topPlayers;
			rewardsData.CurrentPlayer = new RewardsPlayer()
			{
				Name = "You ",
				Score = scoreData.PlayerScore.formattedValue,
				Rank = scoreData.PlayerScore.rank
			};
			// Throws if Load was given a null handler.
			_onDataLoaded(rewardsData);
		}
		
		/// <summary>	Sets a dummy data.	</summary>
		private static void SetDummyData()
		{
		}
	}

	public class RewardsData
	{
		public RewardsData()
		{
			TopPlayers = new List<RewardsPlayer>();
		}
		public Status Status { get; set; }
		public Time Time { get; set; }
		public IList<RewardsPlayer> TopPlayers { get; set; }
		public RewardsPlayer CurrentPlayer { get; set; }
		public override string ToString()
		{
			return string.Format("[RewardsData: Status={0}, Time={1}, TopPlayers={2}, CurrentPlayer={3}]", Status, Time, TopPlayers, CurrentPlayer);
		}

		
	}
}

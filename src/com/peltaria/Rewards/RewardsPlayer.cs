using UnityEngine;

namespace Com.Peltaria.Rewards
{
	/// <summary>
	/// Score keeps the leaderboard's formatted text, so it is displayed as given and is not
	/// compared as a number.
	/// </summary>
	public class RewardsPlayer  {
		
		/// <summary>	Gets or sets the player's rank.	</summary>
		/// <value>	The rank.	</value>
		public int Rank { get; set; }
		/// <summary>	Gets or sets the name.	</summary>
		/// <value>	The name.	</value>
		public string Name { get; set; }
		/// <summary>	Gets or sets the player's score.	</summary>
		/// <value>	The score.	</value>
		public string Score { get; set; }

		/// <summary>	Returns a string that represents the current object.	</summary>
		/// <returns>	A string that represents the current object.	</returns>
		public override string ToString()
		{
			return string.Format("[RewardsPlayer: Rank={0}, Name={1}, Score={2}]", Rank, Name, Score);
		}
	}
}

/*
 * Shows one leaderboard row: SetData writes a player's rank, name and score into the row's three
 * Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Rewards
{
	public class LeaderboardPlayer : MonoBehaviour
	{
		[SerializeField] private Text rank,
		playerName,
		scores;

		public void SetData(RewardsPlayer player)
		{
			rank.text = player.Rank.ToString();
			playerName.text = player.Name;
			scores.text = player.Score.ToString();
		}
	}
}

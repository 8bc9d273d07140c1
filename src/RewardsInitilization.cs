using Com.Peltaria.Rewards;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// On the weekly rewards board: each time the board opens it loads the week's top ten and the
/// player's own row (Rewards.Load) and shows them on its rows; rows with no player are hidden.
/// </summary>
public class RewardsInitilization : MonoBehaviour {

	[SerializeField] private LeaderboardPlayer[] topPlayers;
	[SerializeField] private LeaderboardPlayer currentPlayer;

	void OnEnable () {
		Rewards.Load(OnDataLoaded);
	}

	void OnDataLoaded (RewardsData data) {
		Debug.Log("Weekly board: " + data.TopPlayers.Count + " players, you: " + data.CurrentPlayer);
		for (int i = 0; i < topPlayers.Length; i++) {
			topPlayers[i].gameObject.SetActive(i < data.TopPlayers.Count);
			if (i < data.TopPlayers.Count)
				topPlayers[i].SetData(data.TopPlayers[i]);
		}
		currentPlayer.SetData(data.CurrentPlayer);
	}

	void Start () {
	}

	void Update () {
	}
}

using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Start and Update are empty, so attaching this component adds no behavior.
/// </summary>
public class RewardsInitilization : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}

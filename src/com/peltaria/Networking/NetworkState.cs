namespace Com.Peltaria.Networking
{
	/// <summary>
	/// Why an online match ended early: the opponent left, or this player lost the connection.
	/// </summary>
	public enum NetworkState
	{
		OtherPlayerLeft,
		CurrentPlayerLeft
	}
}

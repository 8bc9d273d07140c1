namespace Com.Peltaria.Common
{
	/// <summary>
	/// How a match is played: none chosen yet, against the computer, on one device, online against
	/// a real player, online against a bot, or in a private online room.
	/// </summary>
	public enum GameMode
	{
		None,
		SinglePlayer,
		LocalMultiplayer,
		RandomMultiplayer,
		FakeMultiplayer,
		PrivateMultiplayer
	}
}

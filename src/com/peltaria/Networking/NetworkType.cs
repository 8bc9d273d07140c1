namespace Com.Peltaria.Networking
{
	/// <summary>
	/// The online back end; Nakama (the default) is the only one.
	/// </summary>
	public enum NetworkType
	{
		Nakama = 0
	}
}

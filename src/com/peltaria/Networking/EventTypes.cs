namespace Com.Peltaria.Networking
{
	/// <summary>
	/// What a NetworkData message carries. It travels as a number inside the JSON, so both sides
	/// must keep this order.
	/// </summary>
	public enum EventTypes
	{
		DiceClicked,
		TokenCliked,
		TimeUp,
		Rematch,
		Chat,
		AppBackgroudStatus,
		Accept,
		Decline,
		ReadyForGamePlay
	}
}

namespace Com.Peltaria.Rewards
{
	/// <summary>
	/// The time part of the rewards data (RewardsData.Time); nothing fills it yet.
	/// </summary>
	public class Time
	{
	}
}

namespace Com.Peltaria.Common
{
	/// <summary>
	/// Scenes named by build index for loading by number.
	/// </summary>
	public enum SceneName
	{
		Menu = 0
	}
}

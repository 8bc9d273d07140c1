namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// Which rewards screen to show; carried in SceneData, where nothing sets it yet.
    /// </summary>
    public enum RewardsScreenType
    {
        None = 0
    }
}

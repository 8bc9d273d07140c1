namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// Build indices of the scenes loaded by number from the board scenes.
    /// </summary>
    public enum SceneIndex
    {
        MainMenu = 0,
        GameOver = 4
    }
}

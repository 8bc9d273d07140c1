/// <summary>
/// The screen the player is on, reported with the analytics events.
/// </summary>
public enum Screens
{
    HomeScreen,
    MenuScreen,
    Settings,
    ResultScreen,
    GamePlay
}

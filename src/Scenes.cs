/// <summary>
/// Scenes NSDK knows by name, as build indices: the quick match is the online scene (1) and the
/// single player game the Ludo board (2). This game has no star reward scene, so StarReward is an
/// index no scene has.
/// </summary>
public enum Scenes
{
    QuickMatch = 1,
    SinglePlayer = 2,
    StarReward = 5
}

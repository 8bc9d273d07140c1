/// <summary>
/// Other named sounds, as indices into Audio's effect clips: gameStart is the clip played when a
/// scene change starts (2).
/// </summary>
public enum Sounds
{
    gameStart = 2
}

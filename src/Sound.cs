/// <summary>
/// Chat sounds, as indices into Audio's effect clips: MessageOpen is the pop-up clip (3),
/// MessageClose the close clip (5) and Message the tap clip (0).
/// </summary>
public enum Sound
{
    Message = 0,
    MessageOpen = 3,
    MessageClose = 5
}

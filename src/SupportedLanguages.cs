/// <summary>
/// The languages of the game. The value indexes the language files, the fonts and the language
/// dropdown, and bots pick from the first three.
/// </summary>
public enum SupportedLanguages
{
    ENGLISH = 0,
    HINDI,
    INDONESIAN,
    PUNJABI,
    MARATHI,
    GUJARATI
}

using UnityEngine;

/// <summary>
/// The player's settings and progress, kept in PlayerPrefs so they last between runs. Flags are
/// stored as 0 or 1.
/// </summary>
public static class PreferenceManager
{
    private class Keys
    {
        public const string MUSIC = "Music";
        public const string SOUND = "Sound";
        public const string ADS_COUNT = "AdsCount";
        public const string LUDO_WIN = "LudoWin";
        public const string LUDO_CONSECUTIVE_WIN = "LudoConsecutiveWin";
        public const string IS_PASS_PLAY = "IsPassPlay";
        public const string IS_FIRST_START_OVER = "IsFirstStartOver";
        public const string IS_FETCH_SCORE = "IsFetchScore";
        public const string IS_POWER_UP_USED_SHOWN = "IsPowerUpUsedShown";
        public const string IS_POWER_UP_ZERO_SHOWN = "IsPowerUpZeroShown";
        public const string IS_TUTORIAL_COMPLETED = "IsTutorialCompleted";
        public const string IS_SNAKE_TUTORIAL_COMPLETED = "IsSnakeTutorialCompleted";
        public const string POWER_UP_TIMER = "PowerUpTimer";
    }

    /// <summary>
    /// Seconds a used power-up takes to load again when nothing has set it.
    /// </summary>
    private const float DEFAULT_POWER_UP_TIMER = 30f;

    /// <summary>
    /// 0 is on (the default), 1 is off.
    /// </summary>
    public static int Music
    {
        get { return PlayerPrefs.GetInt(Keys.MUSIC, 0); }
        set { SetInt(Keys.MUSIC, value); }
    }

    /// <summary>
    /// 0 is on (the default), 1 is off.
    /// </summary>
    public static int Sound
    {
        get { return PlayerPrefs.GetInt(Keys.SOUND, 0); }
        set { SetInt(Keys.SOUND, value); }
    }

    /// <summary>
    /// Launches counted for ads, capped at 2 by NSDK; ads show once it is 2.
    /// </summary>
    public static int AdsCount
    {
        get { return PlayerPrefs.GetInt(Keys.ADS_COUNT, 0); }
        set { SetInt(Keys.ADS_COUNT, value); }
    }

    /// <summary>
    /// Ludo games won.
    /// </summary>
    public static int LudoWin
    {
        get { return PlayerPrefs.GetInt(Keys.LUDO_WIN, 0); }
        set { SetInt(Keys.LUDO_WIN, value); }
    }

    /// <summary>
    /// Ludo games won in a row; a loss sets it back to 0.
    /// </summary>
    public static int LudoConsecutiveWin
    {
        get { return PlayerPrefs.GetInt(Keys.LUDO_CONSECUTIVE_WIN, 0); }
        set { SetInt(Keys.LUDO_CONSECUTIVE_WIN, value); }
    }

    /// <summary>
    /// 1 once a pass-and-play game has been chosen.
    /// </summary>
    public static int IsPassPlay
    {
        get { return PlayerPrefs.GetInt(Keys.IS_PASS_PLAY, 0); }
        set { SetInt(Keys.IS_PASS_PLAY, value); }
    }

    /// <summary>
    /// True once the first start (avatar and name) is done.
    /// </summary>
    public static bool IsFirstStartOver
    {
        get { return GetBool(Keys.IS_FIRST_START_OVER); }
        set { SetBool(Keys.IS_FIRST_START_OVER, value); }
    }

    /// <summary>
    /// True once the leaderboard score has been fetched.
    /// </summary>
    public static bool IsFetchScore
    {
        get { return GetBool(Keys.IS_FETCH_SCORE); }
        set { SetBool(Keys.IS_FETCH_SCORE, value); }
    }

    /// <summary>
    /// True once the "PowerUp Used" message has been shown.
    /// </summary>
    public static bool IsPowerUpUsedShown
    {
        get { return GetBool(Keys.IS_POWER_UP_USED_SHOWN); }
        set { SetBool(Keys.IS_POWER_UP_USED_SHOWN, value); }
    }

    /// <summary>
    /// True once the "no power-ups left" message has been shown.
    /// </summary>
    public static bool IsPowerUpZeroShown
    {
        get { return GetBool(Keys.IS_POWER_UP_ZERO_SHOWN); }
        set { SetBool(Keys.IS_POWER_UP_ZERO_SHOWN, value); }
    }

    /// <summary>
    /// True once the Ludo tutorial is finished.
    /// </summary>
    public static bool IsTutorialCompleted
    {
        get { return GetBool(Keys.IS_TUTORIAL_COMPLETED); }
        set { SetBool(Keys.IS_TUTORIAL_COMPLETED, value); }
    }

    /// <summary>
    /// True once the Snakes and Ladders tutorial is finished.
    /// </summary>
    public static bool IsSnakeTutorialCompleted
    {
        get { return GetBool(Keys.IS_SNAKE_TUTORIAL_COMPLETED); }
        set { SetBool(Keys.IS_SNAKE_TUTORIAL_COMPLETED, value); }
    }

    /// <summary>
    /// Seconds a used power-up takes to load again.
    /// </summary>
    public static float PowerUpTimer
    {
        get { return PlayerPrefs.GetFloat(Keys.POWER_UP_TIMER, DEFAULT_POWER_UP_TIMER); }
    }

    private static void SetInt(string key, int value)
    {
        Debug.Log("PreferenceManager " + key + " = " + value);
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    private static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    private static void SetBool(string key, bool value)
    {
        SetInt(key, value ? 1 : 0);
    }
}

/*
 * Holds analytics state: first-time flags stored in PlayerPrefs, timing values, and the current
 * screen. It also sends game-start events to AnalyticsEvents by game mode. Flags work in two ways.
 * GetValueByPrefs sets its key to 1 on every read, so those properties return true only once.
 * GetKeyStatus only reads, so a key stays "first time" until SetKeyStatus writes a nonzero value.
 * A missing key reads as 0, which counts as first time everywhere.
 */
using UnityEngine;
public class AnalyticsData {

    /// <summary>
    /// AnalyticsEvents subtracts this from Time.time to fill Game_Time in the first-time events, so
    /// it must be set when the session begins.
    /// </summary>
    public static float sessionStartTime = 0;

    //Bool values of the first time
    public const string GOOGLE_PLAY_SERVICE = "GOOGLE_PLAY_SERVICE";
    /// <summary>
    /// These are PlayerPrefs key names, not values; SetAnalyticsPreferences and
    /// AnalyticsEvents.OnFirstHomeScreenTap write 1 to them once the action has happened.
    /// </summary>
    public const string FIRST_TIME_SINGLEPLAYER = "FIRST_TIME_SINGLEPLAYER";
    public const string FIRST_TIME_MULTIPLAYER = "FIRST_TIME_MULTIPLAYER";
    public const string FIRST_TIME_LOCALMULTIPLAYER = "FIRST_TIME_LOCALMULTIPLAYER";
    public const string FIRST_TIME_HOMESCREEN = "FIRST_TIME_HOMESCREEN";
    public const string FIRST_TIME_HOMESCREEN_TAP = "FIRST_TIME_HOMESCREEN_TAP";


    /// <summary>
    /// Read by GetAdImpact to decide whether the screen the user was on counts as an ad screen.
    /// </summary>
    public static Screens CurrentScreen{set;get;}


	//Getting the values of the corresponding first time
	public static bool IsHomeScreenFirstTime
	{
		// Each read also marks the flag as used, so the first read returns true and every later
		// read returns false, until ClearPreferences deletes the key.
		get 
		{
			return GetValueByPrefs ("IsHomeScreenFirstTime");
		}
	}

	public static bool IsSinglePlayerFirstTime
	{
		get 
		{
			return GetValueByPrefs ("IsSinglePlayerFirstTime");
		}
	}

    public static bool IsGooglePlayFirstTime
    {
        get
        {
            return GetValueByPrefs("IsGooglePlayFirstTime");
        }
    }

    /// <summary>
    /// Deletes the home screen and single player keys read by GetValueByPrefs, so those properties
    /// return true again on their next read; the other keys are left as they are.
    /// </summary>
    public static void ClearPreferences()
    {
        PlayerPrefs.DeleteKey("IsSinglePlayerFirstTime");
        PlayerPrefs.DeleteKey("IsHomeScreenFirstTime");
    }

    //For result events
    public static bool isInternetErrorOccur = false;
    public static bool isRetry = false;

    //To indicate first start of the game
    public static bool IsFisrtStart
    {
        get
        {
            // Stored inverted: 0 or a missing key means first start, and assigning false writes 1;
            // unlike GetValueByPrefs, reading does not change the stored value.
            int count = PlayerPrefs.GetInt("IsFisrtStart", 0);
            if (count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("IsFisrtStart", 0);
            }
            else
            {
                PlayerPrefs.SetInt("IsFisrtStart", 1);
            }
        }
    }

    /// <summary>
    /// Same result as GetKeyStatus; it reads the flag without marking it.
    /// </summary>
    public static bool isFirstTime(string key)
    {
        return GetKeyStatus(key);
    }

    //Bool operations inside Pref
    public static bool GetKeyStatus(string key)
    {

        // PlayerPrefs.GetInt returns 0 for a missing key, so a key that was never set counts as
        // first time, and any nonzero value returns false.
        if (PlayerPrefs.GetInt(key) == 0)
        {
            return true;
        }
        else {
            return false;
        }
    }

    //Set Bool value
    public static void SetKeyStatus(string key, int value)
    {
        // Writing 1 marks the action as done for GetKeyStatus; writing 0 makes it count as first
        // time again.
        PlayerPrefs.SetInt(key, value);
    }


    //When game starts
    public static void SetAnalyticsPreferences(Com.Peltaria.Common.GameMode gameMode)
    {
        // The three network modes all write FIRST_TIME_MULTIPLAYER, so playing any one of them
        // ends the first-time state for all three; Debug.LogError is used here only to print the
        // mode.
        if(gameMode == Com.Peltaria.Common.GameMode.SinglePlayer)
        {
            Debug.LogError("SinglePlayer Mode");
            AnalyticsData.SetKeyStatus(FIRST_TIME_SINGLEPLAYER, 1);
        }
        else if(gameMode == Com.Peltaria.Common.GameMode.LocalMultiplayer)
        {
            Debug.LogError("LocalMultiplayer Mode");
            AnalyticsData.SetKeyStatus(FIRST_TIME_LOCALMULTIPLAYER, 1);
        }
        else if(gameMode == Com.Peltaria.Common.GameMode.FakeMultiplayer)
        {
            Debug.LogError("FakeMultiplayer Mode");
            AnalyticsData.SetKeyStatus(FIRST_TIME_MULTIPLAYER, 1);
        }
        else if(gameMode == Com.Peltaria.Common.GameMode.RandomMultiplayer)
        {
            Debug.LogError("RandomMultiplayer Mode");
            AnalyticsData.SetKeyStatus(FIRST_TIME_MULTIPLAYER, 1);
        }
        else if(gameMode == Com.Peltaria.Common.GameMode.PrivateMultiplayer)
        {
            Debug.LogError("PrivateMultiplayer Mode");            
            AnalyticsData.SetKeyStatus(FIRST_TIME_MULTIPLAYER, 1);            
        }
        else
        {
            Debug.Log("No Mode Set");
            
        }
    }

    /// <summary>
    /// Only the setter is public, and GetTotalTimeSpent is the only reader; if it is never set it
    /// stays 0, and the total then covers the time since the app started.
    /// </summary>
    public static float StartTime
    {
        private get;
        set;
    }

    /// <summary>
    /// Subtracts StartTime from Time.realtimeSinceStartup and returns the result as a string; for
    /// example, StartTime 12.5 and a current time of 100 give "87.5".
    /// </summary>
    public static string GetTotalTimeSpent()
    {
        float endTime = Time.realtimeSinceStartup;
        return (endTime - StartTime).ToString();
    }

	public static bool GetAdImpact()
	{
		// Ad impact is true only for the home screen and the result screen.
		if (CurrentScreen == Screens.HomeScreen || CurrentScreen == Screens.ResultScreen)
			return true;
		return false;
	}


	private static bool GetValueByPrefs(string preference)
	{
		// Reads the flag before writing 1, so the returned value shows whether this was the first
		// read.
		int count = PlayerPrefs.GetInt (preference, 0);
		PlayerPrefs.SetInt (preference, 1);
		if(count == 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

    public static void SendEventsOfStart(Com.Peltaria.Common.GamePlay.SceneData sceneData, bool isRetry, bool isGameStart)
    {
        // Sends a start event with game time 0 and a loss status, which OnGameStart turns into
        // "N/A" when isGameStart is true. Fake matches are labelled "Bot" and random ones "Real
        // User". The local mode passes the player count. PrivateMultiplayer and any other mode
        // send nothing.
        switch (sceneData.GameMode)
        {
            case Com.Peltaria.Common.GameMode.FakeMultiplayer:
                AnalyticsEvents.OnMultiPlayerWonLost(isRetry, 0, false, isGameStart, false,"Bot");
                break;
            case Com.Peltaria.Common.GameMode.RandomMultiplayer:
                AnalyticsEvents.OnMultiPlayerWonLost(isRetry, 0, false, isGameStart, false,"Real User");
                break;
            case Com.Peltaria.Common.GameMode.LocalMultiplayer:
                AnalyticsEvents.OnLocalPlayerWonLost(isRetry, 0, false, isGameStart, sceneData.Players.Count);
                break;
            case Com.Peltaria.Common.GameMode.SinglePlayer:
                AnalyticsEvents.OnSinglePlayerWonLost(isRetry, 0, false, isGameStart);                
                break;
            default:
                break;
        }
    }
}

/*
 * Builds string dictionaries of event parameters and logs each one through
 * NAZARASDK.Analytics.TDLogEvent. Most events repeat the same base fields: a date from
 * ConvertDateFormat, plus app version, user id and session id from the SDK Util. The first-time
 * events send only while AnalyticsData.isFirstTime reports the mode's key as unset.
 * OnFirstHomeScreenTap is the only one here that sets its key after sending. The three *WonLost
 * methods all call OnGameStart, which adds fields for each mode by comparing the event name with
 * Constants.
 */
using System.Collections.Generic;
using System;
using Com.Peltaria.Common;
using UnityEngine;

public class AnalyticsEvents  {
    /// <summary>
    /// OnGameStart compares its eventString with these names to pick the extra fields, so a new
    /// game-start event needs a constant here and a branch there.
    /// </summary>
    private static class Constants
    {
        //Event string constants
        public const string SINGLE_PLAYER_WON_LOST = "Singleplayer_Start_won_lost";
        public const string MULTI_PLAYER_WON_LOST = "Multiplayer_Start_won_lost";
        public const string LOCAL_PLAYER_WON_LOST = "PlayTogether_Start_won_lost";
        public const string POWER_UP_USED = "PowerUp_Used";
    }

    #region first time Google Play user

    //Fires when user starts the game
    public static void OnFirstGooglePlayServices(string action)
    {
        // Dictionary.Add throws on a duplicate key, so every key in one event must differ; keys
        // are case-sensitive, so "Session_id" here and "session_id" in OnGameStart are different
        // keys.
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("Date", ConvertDateFormat(System.DateTime.Now));
        parameters.Add("app_version", NazaraUnityWrapper.NAZARASDK.Util.getAppVersion());
        parameters.Add("user_id", NazaraUnityWrapper.NAZARASDK.Util.getUserId());
        parameters.Add("Session_id", NazaraUnityWrapper.NAZARASDK.Util.getSessionID());
        parameters.Add("Action", action);

        NazaraUnityWrapper.NAZARASDK.Analytics.TDLogEvent("First_google_play_services", parameters);
    }
    #endregion

    #region ProfileSelection
    /// <summary>
    /// The avatar index is sent as a number string, and the language is sent exactly as the caller
    /// passes it.
    /// </summary>
    public static void OnProfileSelection(string action, int selectedAvatar, string languageChoosen)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("Date", ConvertDateFormat(System.DateTime.Now));
        parameters.Add("app_version", NazaraUnityWrapper.NAZARASDK.Util.getAppVersion());
        parameters.Add("user_id", NazaraUnityWrapper.NAZARASDK.Util.getUserId());
        parameters.Add("Session_id", NazaraUnityWrapper.NAZARASDK.Util.getSessionID());
        parameters.Add("Choose Language", languageChoosen);
        parameters.Add("Select_avatar", selectedAvatar.ToString());
        parameters.Add("Action", action);
        NazaraUnityWrapper.NAZARASDK.Analytics.TDLogEvent("Profile_Selection", parameters);

    }
    #endregion

    #region On Play Game
    //When any game starts
    public static void SendEvent(Com.Peltaria.Common.GameMode gameMode, string actionName,int playerCount = 0)
    {
        // Sends the first-time event for a mode. PrivateMultiplayer and unknown modes send
        // nothing, and playerCount is used only for LocalMultiplayer.
        switch(gameMode)
        {
            case Com.Peltaria.Common.GameMode.SinglePlayer:
                OnFirstSinglePlayer(actionName);
                break;
            case Com.Peltaria.Common.GameMode.RandomMultiplayer:
            case Com.Peltaria.Common.GameMode.FakeMultiplayer:
                OnFirstMultiPlayer(actionName);
                break;
            case Com.Peltaria.Common.GameMode.PrivateMultiplayer:
                break;
            case Com.Peltaria.Common.GameMode.LocalMultiplayer:
                OnFirstPlayTogether(actionName,playerCount);
                break;
            default:
                break;
        }
    }
    #endregion

    #region first time Homescreen

    public static void OnFirstHomeScreenTap(string action)
    {
        // The first-tap event is sent once and the key is then set to 1, so later calls skip it.
        if (AnalyticsData.isFirstTime(AnalyticsData.FIRST_TIME_HOMESCREEN_TAP))
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Date", ConvertDateFormat(System.DateTime.Now));
            parameters.Add("app_version", NazaraUnityWrapper.NAZARASDK.Util.getAppVersion());
            parameters.Add("user_id", NazaraUnityWrapper.NAZARASDK.Util.getUserId());
            parameters.Add("Session_id", NazaraUnityWrapper.NAZARASDK.Util.getSessionID());
            parameters.Add("Action", action);
            NazaraUnityWrapper.NAZARASDK.Analytics.TDLogEvent("First_Homescreen_tap", parameters);
            AnalyticsData.SetKeyStatus(AnalyticsData.FIRST_TIME_HOMESCREEN_TAP, 1);
        }
        // The regular tap event runs on every call, including the first one, so the first tap
        // produces two events.
        OnHomeScreenTap(action);

    }
    #endregion

    #region first time SinglePlayer

    public static void OnFirstSinglePlayer(string action)
    {
        // Unlike the home screen tap, this does not set its key, so it sends again on each call
        // until FIRST_TIME_SINGLEPLAYER is written elsewhere, for example by
        // AnalyticsData.SetAnalyticsPreferences.
        if (AnalyticsData.isFirstTime(AnalyticsData.FIRST_TIME_SINGLEPLAYER))
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // Time.time minus the stored session start; for example, 75.5 minus 10 gives "65.5".
            parameters.Add("Game_Time", (Time.time - AnalyticsData.sessionStartTime).ToString());
            parameters.Add("Date", ConvertDateFormat(System.DateTime.Now));
            parameters.Add("app_version", NazaraUnityWrapper.NAZARASDK.Util.getAppVersion());
            parameters.Add("user_id", NazaraUnityWrapper.NAZARASDK.Util.getUserId());
            parameters.Add("Session_id", NazaraUnityWrapper.NAZARASDK.Util.getSessionID());
            parameters.Add("Action", action);
            parameters.Add("Power_up", string.Empty);
            parameters.Add("Power_up_type", string.Empty);
            parameters.Add("Power_up_times", string.Empty);
            NazaraUnityWrapper.NAZARASDK.Analytics.TDLogEvent("First_Singleplayer", parameters);
        }
    }
    #endregion

    //To cinvert the date
    public static string ConvertDateFormat(DateTime dTime)
    {
        // In a .NET custom format ":" is the culture's time separator, so the output uses the
        // current culture's separator between a two-digit day, a two-digit month and a four-digit
        // year, with no time part.
        return dTime.ToString("dd:MM:yyyy");
    }

    #region first time Multiplayer into First Time
    public static void OnFirstMultiPlayer(string action)
    {
        // Same check-only pattern as OnFirstSinglePlayer; the event name is sent exactly as
        // written, including its space.
        if (AnalyticsData.isFirstTime(AnalyticsData.FIRST_TIME_MULTIPLAYER))
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Game_Time", (Time.time - AnalyticsData.sessionStartTime).ToString());
            parameters.Add("Date", ConvertDateFormat(System.DateTime.Now));
            parameters.Add("app_version", NazaraUnityWrapper.NAZARASDK.Util.getAppVersion());
            parameters.Add("user_id", NazaraUnityWrapper.NAZARASDK.Util.getUserId());
            parameters.Add("Session_id", NazaraUnityWrapper.NAZARASDK.Util.getSessionID());
            parameters.Add("Action", action);
            NazaraUnityWrapper.NAZARASDK.Analytics.TDLogEvent("First _Multiplayer", parameters);
        }
    }
    #endregion

    #region first time LocalMultiplayer into First Time
    public static void OnFirstPlayTogether(string action, int playerCount)
    {
        // Sends until FIRST_TIME_LOCALMULTIPLAYER is set elsewhere; the player count comes from
        // the caller, and SendEvent passes 0 when none is given.
        if (AnalyticsData.isFirstTime(AnalyticsData.FIRST_TIME_LOCALMULTIPLAYER))
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Game_Time", (Time.time - AnalyticsData.sessionStartTime).ToString());
            parameters.Add("Date", ConvertDateFormat(System.DateTime.Now));
            parameters.Add("app_version", NazaraUnityWrapper.NAZARASDK.Util.getAppVersion());
            parameters.Add("user_id", NazaraUnityWrapper.NAZARASDK.Util.getUserId());
            parameters.Add("Session_id", NazaraUnityWrapper.NAZARASDK.Util.getSessionID());
            parameters.Add("Number_of_players", playerCount.ToString());
            parameters.Add("Action", action);
            NazaraUnityWrapper.NAZARASDK.Analytics.TDLogEvent("First _play_together", parameters);
        }
    }
    #endregion

    #region Start Session
    //Start Session event for Analytics
    public static void OnSessionStart()
    {
        // Session_Time is fixed at "0" here, while OnSessionEnd takes a measured time from its
        // caller.
        Debug.Log(ConvertDateFormat(DateTime.Now));
        Dictionary<string, string> parameters = new Dictionary<string, string>();

        parameters.Add("Session_Time", "0");
        parameters.Add("Date", ConvertDateFormat(DateTime.Now));
        parameters.Add("Time", NazaraUnityWrapper.NAZARASDK.Util.getCurrentTime());
        parameters.Add("app_version", NazaraUnityWrapper.NAZARASDK.Util.getAppVersion());
        parameters.Add("user_id", NazaraUnityWrapper.NAZARASDK.Util.getUserId());
        parameters.Add("FB_id", string.Empty);
        parameters.Add("Lifetime_Session_Number", NazaraUnityWrapper.NAZARASDK.Util.getLifeTimeSessionNumber().ToString());
        parameters.Add("Lifetime_Day", NazaraUnityWrapper.NAZARASDK.Util.getLifeTimeDay().ToString());
        parameters.Add("Session_id", NazaraUnityWrapper.NAZARASDK.Util.getSessionID());
        // bool.ToString gives "True" or "False", unlike OnHomeScreenTap, which sends "online" or
        // "offline".
        parameters.Add("User Status", NazaraUnityWrapper.NAZARASDK.Util.isOnline().ToString());

        NazaraUnityWrapper.NAZARASDK.Analytics.TDLogEvent("Start_session", parameters);

    }

    #endregion

    #region End Session
    //End Session event for Analytics
    public static void OnSessionEnd(string previousPage,bool adImpactOnPreviousPage,string sessionTime)
    {
        // All three arguments are sent as given; they match the results of
        // AnalyticsData.GetAdImpact and AnalyticsData.GetTotalTimeSpent.
        Dictionary<string, string> parameters = new Dictionary<string, string>();

        parameters.Add("Date", ConvertDateFormat(DateTime.Now));
        parameters.Add("Time", NazaraUnityWrapper.NAZARASDK.Util.getCurrentTime());
        parameters.Add("app_version", NazaraUnityWrapper.NAZARASDK.Util.getAppVersion());
        parameters.Add("user_id", NazaraUnityWrapper.NAZARASDK.Util.getUserId());
        parameters.Add("FB_id", string.Empty);
        parameters.Add("Lifetime_Session_Number", NazaraUnityWrapper.NAZARASDK.Util.getLifeTimeSessionNumber().ToString());
        parameters.Add("Lifetime_Day", NazaraUnityWrapper.NAZARASDK.Util.getLifeTimeDay().ToString());
        parameters.Add("Session_id", NazaraUnityWrapper.NAZARASDK.Util.getSessionID());
        parameters.Add("Session_Time", sessionTime);
        parameters.Add("Previous_page_of_user_before_exit", previousPage);
        parameters.Add("Ad_Impact", adImpactOnPreviousPage.ToString());

        NazaraUnityWrapper.NAZARASDK.Analytics.TDLogEvent("Game_End_Session", parameters);
    }
    #endregion

    #region Power Used
    //Any powerup used event for Analytics
    public static void OnPowerUsed(string powerUpType,int numberOfTimesUsed)
    {
        // power_up is always "Yes", and the count is sent as the caller passes it without being
        // checked.
        Debug.LogError("OnPowerUsed" + numberOfTimesUsed);
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("power_up", "Yes");
        parameters.Add("power_up_type", powerUpType);
        parameters.Add("power_up_times", numberOfTimesUsed.ToString());
        NazaraUnityWrapper.NAZARASDK.Analytics.TDLogEvent(Constants.POWER_UP_USED, parameters);
    }
    #endregion

    #region Singleplayer game Start
    //Fires when Singleplayer game starts
	public static void OnSinglePlayerWonLost(bool isRetry, float gameTime, bool winStatus, bool isGameStart = true)
    {
        // No player count is passed, so the default 2 applies, but OnGameStart adds it only for
        // the local event.
        OnGameStart(Constants.SINGLE_PLAYER_WON_LOST, isRetry, gameTime, winStatus, isGameStart);
    }
    #endregion

    #region Multiplayer or Bot game start
    //Fires when Multilayer game including Bot starts
    public static void OnMultiPlayerWonLost(bool isRetry, float gameTime, bool winStatus, bool isGameStart = true,bool isInternetError = false, string playingType = "")
    {
        // A fixed 2 is passed for the player count, but only the playing type and the internet
        // error flag are added for this event.
        OnGameStart(Constants.MULTI_PLAYER_WON_LOST, isRetry, gameTime, winStatus, isGameStart, 2, isInternetError, playingType);
    }
    #endregion

    #region Local Player game start
    //Fires when local multiplayer game starts
    public static void OnLocalPlayerWonLost(bool isRetry, float gameTime, bool winStatus, bool isGameStart = true ,int numberOfPlayers = 2)
    {
        OnGameStart(Constants.LOCAL_PLAYER_WON_LOST, isRetry, gameTime, winStatus, isGameStart, numberOfPlayers);
    }
    #endregion

    #region Analytics Events Calling

    /// <summary>
    /// First adds the base fields shared by all three game events, then the attempt type, game time
    /// and result. It ends with fields chosen by eventString, so the same call serves both match
    /// start and match end.
    /// </summary>
    static void OnGameStart(string eventString,bool isRetry, float gameTime, bool winStatus, bool isGameStart = true ,int numberOfPlayers = 2, bool isInternetError = false, string playingType = "")
    {
        Dictionary<string,string > parameters = new Dictionary<string, string>();
        parameters.Add("Date", ConvertDateFormat(DateTime.Now));
        parameters.Add("Time", NazaraUnityWrapper.NAZARASDK.Util.getCurrentTime());
        parameters.Add("app_version", NazaraUnityWrapper.NAZARASDK.Util.getAppVersion());
        parameters.Add("user_id", NazaraUnityWrapper.NAZARASDK.Util.getUserId());
        parameters.Add("FB_id", string.Empty);
        parameters.Add("Lifetime_Session_Number", NazaraUnityWrapper.NAZARASDK.Util.getLifeTimeSessionNumber().ToString());
        parameters.Add("Lifetime_Day", NazaraUnityWrapper.NAZARASDK.Util.getLifeTimeDay().ToString());
        parameters.Add("session_id", NazaraUnityWrapper.NAZARASDK.Util.getSessionID());

        // A retry is sent as "Play_Again" and a first attempt as "New".
        string type_attempt = isRetry ? "Play_Again" : "New";
        parameters.Add("Type Attempt", type_attempt);

        parameters.Add("Game_Time", gameTime.ToString());

        // isGameStart takes priority over winStatus: a start always gives "N/A", and an end gives
        // "Win" or "Lose".
        string game_result = isGameStart ? "N/A" : (winStatus ? "Win" : "Lose");
        
        parameters.Add("Game_result", game_result);

        // An eventString that matches none of the constants gets no extra fields and is still
        // logged.
        if (eventString == Constants.LOCAL_PLAYER_WON_LOST)
        {
            Debug.Log("Local Player Case");
            parameters.Add("no_of_players", numberOfPlayers.ToString());
        }
        else if (eventString == Constants.MULTI_PLAYER_WON_LOST)
        {
            Debug.Log("MULTIPLAYER CASE");
            parameters.Add("Playing_type", playingType);
            parameters.Add("Internet_error_message", isInternetError ? "Yes" : "No");
        }
        else if (eventString == Constants.SINGLE_PLAYER_WON_LOST)
        {
            Debug.Log("Single Player CASE");
            // A missing PowerUpCounter reads as 0. At match end a count of 3 gives
            // power_up_times_by_video "3" and Power_up_by_video "Yes", and 0 gives "No".
            int powerUpCount = PlayerPrefs.GetInt("PowerUpCounter");
            if (isGameStart)
            {
                parameters.Add("power_up", "No");
                parameters.Add("Power_up_by_video", "No");
                parameters.Add("power_up_times_by_video", "0");
            }
            else
            {
                // Sends the stored OnPowerUpClicked string, which is empty if that key was never
                // saved.
                parameters.Add("power_up", PlayerPrefs.GetString("OnPowerUpClicked"));
                parameters.Add("power_up_times_by_video", (powerUpCount).ToString());

                if (powerUpCount > 0)
                {
                    parameters.Add("Power_up_by_video", "Yes");
                }
                else
                {
                    parameters.Add("Power_up_by_video", "No");
                }
            }
            // Added for every single player event, both at start and at end.
            parameters.Add("power_up_type_by_video", "roll_back");
        }
        // Joining a Dictionary to a string logs only its type name, not the entries.
        Debug.LogError("Parameters" + parameters);
        NazaraUnityWrapper.NAZARASDK.Analytics.TDLogEvent(eventString,parameters);
    }

    static void OnHomeScreenTap(string action)
    {

        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("Date", ConvertDateFormat(System.DateTime.Now));
        parameters.Add("app_version", NazaraUnityWrapper.NAZARASDK.Util.getAppVersion());
        parameters.Add("user_id", NazaraUnityWrapper.NAZARASDK.Util.getUserId());
        parameters.Add("Session_id", NazaraUnityWrapper.NAZARASDK.Util.getSessionID()); 
        // Unlike OnSessionStart, the online state is sent as "online" or "offline" rather than as
        // a bool string.
        parameters.Add("User_Type", NazaraUnityWrapper.NAZARASDK.Util.isOnline() ? "online" : "offline");
        parameters.Add("Action", action);
        NazaraUnityWrapper.NAZARASDK.Analytics.TDLogEvent("Homescreen_tap", parameters);
    }
    #endregion
}

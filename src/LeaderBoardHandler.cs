using static NazaraUnityWrapper.NAZARASDK;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Static wrapper around PlayGamesPlatform with shared state. Every operation except sign-in checks
/// Social.localUser.authenticated first.
/// </summary>
public class LeaderBoardHandler
{
    /// <summary>
    /// Invoked with the outcome of each sign-in attempt. It may be null, so callers check it before
    /// invoking.
    /// </summary>
    public static Action<bool> onAuthentication;
    private static string[] userIds;
    private static LeaderboardScoreData scoreData;
    private static IUserProfile[] userProfile;
    /// <summary>
    /// Only the most recent callback is kept. A second LoadScoreAndUsers call before the first
    /// finishes sends the first result to the newer callback.
    /// </summary>
    private static Action<LeaderboardScoreData, IUserProfile[]> _onScoreFetched;

    /// <summary>
    /// This is the function you should call first.
    /// Note : If the Google Play is not available in your current
    /// device then it will force the authentication required
    /// false.
    /// </summary>
    public static void EnableLeaderboard()
    {
        // Activate must run before any Social.localUser check, because it makes this plugin the
        // active Social platform.
        PlayGamesPlatform.DebugLogEnabled = false;
        PlayGamesPlatform.Activate();
        // When offline, sign-in is attempted silently, so no prompt appears and "Popup Close" is
        // never logged.
        if (Util.isOnline())
        {
            if (AnalyticsData.isFirstTime(AnalyticsData.GOOGLE_PLAY_SERVICE))
            {
                AnalyticsEvents.OnFirstGooglePlayServices("Popup Shown");
            }
            Authenticate(false);
        }
        else
        {
            Authenticate(true);
        }
    }

    /// <summary>
    /// Authenticates the local user if not already authenticated.
    /// </summary>
    /// <param name="silent"></param>
    public static void Authenticate(bool silent = false)
    {
        if (!Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.Authenticate((success) =>
            {
                if (success)
                {
                    if (AnalyticsData.isFirstTime(AnalyticsData.GOOGLE_PLAY_SERVICE))
                    {
                        AnalyticsEvents.OnFirstGooglePlayServices("SignInCompleted");
                    }
                    if (onAuthentication != null)
                        onAuthentication(true);
                    // The saved win count is imported on the first successful sign-in only. The
                    // flag is set as soon as the request starts, not when the scores arrive.
                    if (!PreferenceManager.IsFetchScore)
                    {
                        UpdateLocalPlayerScore();
                        PreferenceManager.IsFetchScore = true;
                    }
                }
                else
                {
                    if (onAuthentication != null)
                        onAuthentication(false);
                    if (AnalyticsData.isFirstTime(AnalyticsData.GOOGLE_PLAY_SERVICE))
                    {
                        AnalyticsEvents.OnFirstGooglePlayServices("SignInNotCompleted");
                    }
                }

                // Logged only for interactive attempts, and it must come before the key status is
                // set below.
                if (!silent && AnalyticsData.isFirstTime(AnalyticsData.GOOGLE_PLAY_SERVICE))
                {

                    AnalyticsEvents.OnFirstGooglePlayServices("Popup Close");
                }

                // Set after every attempt, whatever the outcome, so the first-time events above
                // are tied to the first completed callback.
                AnalyticsData.SetKeyStatus(AnalyticsData.GOOGLE_PLAY_SERVICE, 1);

            }, silent);


        }
    }


    /// <summary>
    /// This function is used to submit the score to the leaderboard.
    /// Score is not incremented in case if player has low score than
    /// current player's score.
    /// </summary>
    /// <param name="score"></param>
    public static void SubmitScore(long score, string leaderboardID)
    {
        if (Social.localUser.authenticated)
        {
            // The result callback is empty, so success or failure of the submission is not
            // reported to callers.
            PlayGamesPlatform.Instance.ReportScore(score, leaderboardID,
               (success) =>
               {
               });
        }
    }

    /// <summary>
    /// This function is used to unlock the achievement only
    /// if achievement is not done previously.
    /// </summary>
    /// <param name="achievementID"></param>
    public static void UnlockAchievement(string achievementID)
    {
        if (Social.localUser.authenticated)
        {
            // A value of 100 marks the achievement as fully complete.
            PlayGamesPlatform.Instance.ReportProgress(achievementID, 100,
                (success) =>
                {
                });
        }
    }


    /// <summary>
    /// This fucntion is used to display the leaderboard for this game.
    /// </summary>
    public static void ShowLeaderBoardByID(string LeaderboardID = null)
    {
        // When signed out, an interactive sign-in starts instead and the screen is not shown. The
        // user has to request it again.
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardID);
        }
        else
        {
            Authenticate(false);
        }
    }


    public static void ShowAchievementUI()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            Authenticate(false);
        }
    }

    /// <summary>
    /// This function is used to load the scores and users based on the 
    /// defined parameter by the user. This function will also provide the
    /// user profile for the users we are going to fetch.
    /// </summary>
    /// <param name="start"></param>
    /// <param name="count"></param>
    /// <param name="collection"></param>
    /// <param name="timeSpan"></param>
    /// <param name="onScoreFetched"></param>
    public static void LoadScoreAndUsers(LeaderboardStart start,
        int count,
        LeaderboardCollection collection,
        LeaderboardTimeSpan timeSpan,
        Action<LeaderboardScoreData, IUserProfile[]> onScoreFetched)
    {
        // Stored before the authentication check, so the callback is replaced even when only a
        // sign-in is started.
        _onScoreFetched = onScoreFetched;
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.LoadScores(
               "LEADERBOARD_ID_PLACEHOLDER",
                start,
                count,
                collection,
                timeSpan,
                (LeaderboardScoreData data) =>
                {
                    // The IDs keep the order of data.Scores.
                    userIds = new string[data.Scores.Length];
                    for (int i = 0; i < data.Scores.Length; i++)
                    {
                        userIds[i] = data.Scores[i].userID;
                    }
                    scoreData = data;
                    GetUsersFromIds();
                });
        }
        else
        {
            Authenticate(false);
        }
    }


    /// <summary>
    /// This function is used to validate if the user 
    /// is authenticated or not.
    /// </summary>
    public static bool IsUserAuthenticated()
    {
        return Social.localUser.authenticated;
    }


    public static void Logout()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.SignOut();
        }
        else if (Util.isOnline())
        {
            Authenticate(false);
        }
        else
        {
            Com.Peltaria.Common.Utility.ShowOfflinePopUp();
        }
    }

    /// <summary>
    /// Loads profiles for the IDs from the latest score load, then hands both results to the stored
    /// callback.
    /// </summary>
    private static void GetUsersFromIds()
    {
        PlayGamesPlatform.Instance.LoadUsers(userIds, (userData) =>
        {
            userProfile = userData;
            _onScoreFetched(scoreData, userProfile);
        });
    }

    /// <summary>
    /// Get player score.
    /// </summary>
    static void UpdateLocalPlayerScore()
    {
        long playerScore = 0;

        // The count is 0 and the request is centred on the player. Only PlayerScore is read from
        // the result.
        PlayGamesPlatform.Instance.LoadScores(
            "LEADERBOARD_ID_PLACEHOLDER",
            LeaderboardStart.PlayerCentered,
            0,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
            (LeaderboardScoreData data) =>
            {
                playerScore = data.PlayerScore != null ? data.PlayerScore.value : 0;
                // The cast comes before the division. For example, a stored value of 1250 adds 12
                // wins, because integer division drops the remainder.
                PreferenceManager.LudoWin += (int)playerScore/100;
                Debug.Log("Local Player Score: " + PreferenceManager.LudoWin);
            });
    }
}

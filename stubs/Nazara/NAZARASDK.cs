// Stand-in for the Nazara ad and analytics SDK facade (NazaraUnityWrapper.NAZARASDK): plain, called members
// only. Interstitials: once Mediation.init has run, one is ready while the device is online (the ad network
// fills every request), so showAd "shows" it (printed) whenever the game asks. Rewarded videos likewise:
// once Mediation.init has run one is ready while online, and showVideo plays it to its end at once
// (onShowVideo, onVideoFinished, onVideoClosed, as the SDK's VideoCallback gets them), so the game's reward
// runs; watching an ad is no purchase. Offline (NAZARA_OFFLINE=1) there is no video and no interstitial.
// There are no reward campaigns. Analytics events are printed with their values.
// The SDK answers through the callback proxies the game hands in (AndroidJavaProxy.Invoke, as a call from Java).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace NazaraUnityWrapper
{
    /// <summary>
    /// The SDK facade: Util, Analytics, Api, Mediation and RewardMerchandise.
    /// </summary>
    public static class NAZARASDK
    {
        /// <summary>
        /// Device and session facts, and runtime permissions.
        /// </summary>
        public static class Util
        {
            private static readonly string sessionId = Guid.NewGuid().ToString("N");
            private static bool sessionCounted;

            /// <summary>True unless the environment variable NAZARA_OFFLINE is 1.</summary>
            public static bool isOnline()
            {
                return Environment.GetEnvironmentVariable("NAZARA_OFFLINE") != "1";
            }

            /// <summary>Whether askPermission has granted the app's permissions: kept in PlayerPrefs, as Android keeps a grant.</summary>
            public static bool hasPermissionGranted(string permission)
            {
                return PlayerPrefs.GetInt("NAZARA_PERMISSIONS_GRANTED") == 1;
            }

            /// <summary>Asks for the app's permissions: the user grants them; the observer's onAskPermission gets true.</summary>
            public static void askPermission(AndroidJavaObject context, AndroidJavaProxy observer)
            {
                PlayerPrefs.SetInt("NAZARA_PERMISSIONS_GRANTED", 1);
                observer.Invoke("onAskPermission", new object[] { true });
            }

            /// <summary>Today's date, yyyy-MM-dd.</summary>
            public static string getCurrentDate()
            {
                return DateTime.Now.ToString("yyyy-MM-dd");
            }

            /// <summary>The time now, HH:mm:ss.</summary>
            public static string getCurrentTime()
            {
                return DateTime.Now.ToString("HH:mm:ss");
            }

            /// <summary>The app's version: the version of the program that runs the game.</summary>
            public static string getAppVersion()
            {
                return (Assembly.GetEntryAssembly() ?? typeof(NAZARASDK).Assembly).GetName().Version.ToString();
            }

            /// <summary>The SDK user id, made once and kept in PlayerPrefs.</summary>
            public static string getUserId()
            {
                string id = PlayerPrefs.GetString("NAZARA_USER_ID");
                if (string.IsNullOrEmpty(id))
                {
                    id = Guid.NewGuid().ToString("N");
                    PlayerPrefs.SetString("NAZARA_USER_ID", id);
                }
                return id;
            }

            /// <summary>This run's session id.</summary>
            public static string getSessionID()
            {
                return sessionId;
            }

            /// <summary>How many sessions (runs) this install has had, this one included.</summary>
            public static int getLifeTimeSessionNumber()
            {
                if (!sessionCounted)
                {
                    sessionCounted = true;
                    PlayerPrefs.SetInt("NAZARA_SESSIONS", PlayerPrefs.GetInt("NAZARA_SESSIONS", 0) + 1);
                }
                return PlayerPrefs.GetInt("NAZARA_SESSIONS", 0);
            }

            /// <summary>Days since the first session (the first day is 1).</summary>
            public static int getLifeTimeDay()
            {
                string first = PlayerPrefs.GetString("NAZARA_FIRST_DAY");
                if (string.IsNullOrEmpty(first))
                {
                    first = getCurrentDate();
                    PlayerPrefs.SetString("NAZARA_FIRST_DAY", first);
                }
                return (int)(DateTime.Today - DateTime.Parse(first)).TotalDays + 1;
            }
        }

        /// <summary>
        /// Event analytics.
        /// </summary>
        public static class Analytics
        {
            /// <summary>Logs an event with its values (printed).</summary>
            public static void TDLogEvent(string eventName, Dictionary<string, string> parameters)
            {
                Debug.Log("Analytics " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
            }
        }

        /// <summary>
        /// SDK start-up.
        /// </summary>
        public static class Api
        {
            /// <summary>Initialises the SDK; the observer's onApiInit gets (true, message).</summary>
            public static void apiInit(AndroidJavaProxy observer)
            {
                observer.Invoke("onApiInit", new object[] { true, "API initialised" });
            }
        }

        /// <summary>
        /// Interstitial and rewarded video ads.
        /// </summary>
        public static class Mediation
        {
            private static AndroidJavaProxy videoCallback;
            private static AndroidJavaProxy interstitialCallback;

            /// <summary>Sets mediation up with the callbacks that video and interstitial events go to.</summary>
            public static void init(AndroidJavaObject context, AndroidJavaProxy videoCallback, AndroidJavaProxy interstitialCallback)
            {
                Mediation.videoCallback = videoCallback;
                Mediation.interstitialCallback = interstitialCallback;
            }

            /// <summary>True when init has run and the device is online: an interstitial is in stock.</summary>
            public static bool isAdReady()
            {
                return interstitialCallback != null && Util.isOnline();
            }

            /// <summary>True when init has run and the device is online: a video is in stock.</summary>
            public static bool isVideoAvailable()
            {
                return videoCallback != null && Util.isOnline();
            }

            /// <summary>Shows an interstitial: shown, closed; or an error when none is ready.</summary>
            public static void showAd()
            {
                if (!isAdReady())
                {
                    Debug.Log("Nazara: no interstitial available");
                    interstitialCallback?.Invoke("onAdErrorReceived", new object[] { null });
                    return;
                }
                Debug.Log("Nazara: interstitial shown");
                interstitialCallback.Invoke("onShowAd", new object[] { null });
                interstitialCallback.Invoke("onAdClosed", new object[] { null });
            }

            /// <summary>Plays a rewarded video to its end: shown, finished, closed; or an error when none is ready.</summary>
            public static void showVideo()
            {
                if (!isVideoAvailable())
                {
                    Debug.Log("Nazara: no video available");
                    videoCallback?.Invoke("onVideoErrorReceived", new object[] { null });
                    return;
                }
                Debug.Log("Nazara: rewarded video played");
                videoCallback.Invoke("onShowVideo", new object[] { null });
                videoCallback.Invoke("onVideoFinished", new object[] { null });
                videoCallback.Invoke("onVideoClosed", new object[] { null });
            }
        }

        /// <summary>
        /// Reward-merchandise campaigns: there are none, so every check answers "not a winner".
        /// </summary>
        public static class RewardMerchandise
        {
            /// <summary>Sets the campaigns up for the game id (printed).</summary>
            public static void init(AndroidJavaObject context, string gameId, bool isDebug, bool isTestMode)
            {
                Debug.Log("Nazara rewards: init for game " + gameId);
            }

            /// <summary>Whether a campaign runs: none does.</summary>
            public static bool isCampaignsAvailable()
            {
                return false;
            }

            /// <summary>The campaigns as JSON: an empty list.</summary>
            public static string getCampaignsResponse()
            {
                return "{\"campaigns\":[]}";
            }

            /// <summary>Checks for a win: the observer's onFailure gets no campaign window.</summary>
            public static void checkIsUserWinner(AndroidJavaProxy observer)
            {
                observer.Invoke("onFailure", new object[] { null, null, -1L });
            }

            /// <summary>Submits winner details: the observer's onWinnerDetailsSubmitted gets false.</summary>
            public static void submitWinnerDetails(AndroidJavaProxy observer)
            {
                observer.Invoke("onWinnerDetailsSubmitted", new object[] { false });
            }

            /// <summary>Submits a winner's contact details: the observer's onWinnerDetailsSubmitted gets false.</summary>
            public static void submitWinnerRewardsDetails(string campaignId, string typeGame, string username, string email, string mobile, AndroidJavaProxy observer)
            {
                observer.Invoke("onWinnerDetailsSubmitted", new object[] { false });
            }

            /// <summary>Checks a win for the game: the observer's onFailure gets the reason.</summary>
            public static void isUserWinner(string gameId, AndroidJavaProxy observer)
            {
                observer.Invoke("onFailure", new object[] { "no campaign for game " + gameId });
            }

            /// <summary>Checks a level win: the observer's onFailure gets the reason.</summary>
            public static void checkIfUserIsLevelBaseWinner(string campaignId, string giftId, string level, AndroidJavaProxy observer)
            {
                observer.Invoke("onFailure", new object[] { "no campaign " + campaignId });
            }

            /// <summary>Fetches leaderboard rewards: the observer's onFailure gets the reason.</summary>
            public static void getLeaderboardRewards(string campaignId, AndroidJavaProxy observer)
            {
                observer.Invoke("onFailure", new object[] { "no campaign " + campaignId });
            }

            /// <summary>Fetches level rewards: the observer's onFailure gets the reason.</summary>
            public static void getLevelBaseRewards(string campaignId, AndroidJavaProxy observer)
            {
                observer.Invoke("onFailure", new object[] { "no campaign " + campaignId });
            }
        }
    }
}

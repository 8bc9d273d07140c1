using System;
using System.Collections.Generic;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using NazaraUnityWrapper;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// NAZARA SDK  functions
/// </summary>
public class NSDK : MonoBehaviour
{
    /// <summary>
    /// Log tag constant; nothing in this class reads it, so renaming it changes nothing here.
    /// </summary>
    public static string TAG = "NazUnity";
    /// <summary>
    /// Current Android activity, fetched in Start; every SDK call that takes a context depends on
    /// Start having run first.
    /// </summary>
    public static AndroidJavaObject context;
    public static string levelToLoad;
    /// <summary>
    /// Singleton set in Awake and again in Start; all Java proxy callbacks route through it, so it
    /// must exist before any SDK call returns.
    /// </summary>
    public static NSDK instance;
    /// <summary>
    /// Game id passed to RewardMerchandise.init; kept as a string because the SDK call takes one.
    /// </summary>
    private static string RM_GAME_ID = "8";
    /// <summary>
    /// Set by the caller before ShowVideo; onVideoFinished invokes it only when something is
    /// subscribed.
    /// </summary>
    public Action onVideoEnd;
    public static bool showAdsFlag;
    public static bool draw;
    public static int callCount;
    //For Testing
    Rect rect1 = new Rect(50, 50, 100, 100);
    Rect rect2 = new Rect(200, 50, 100, 100);
    Rect rect3 = new Rect(350, 50, 100, 100);

    //For Reward
    // Needs to be enabled before enabling the Rewards SDK
    bool isRewardOn = true;

    /// <summary>
    /// Keeps one persistent NSDK across scene loads; a second copy created by reloading the scene
    /// destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Turns off all Unity logging, so every Debug.Log below is silent while this stays false.
        Debug.logger.logEnabled = false; // Nazara, set false on RELEASE GAME
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
            // Runs only for the first instance in a process, so AdsCount rises once per launch,
            // not once per scene load.
            SetAdFirstTime();
        }
        else if (this != instance)
            Destroy(gameObject);
    }

    /// <summary>
    /// AdsCount counts launches and caps at 2; the first launch leaves it at 1, so ad display,
    /// which requires exactly 2, starts from the second launch.
    /// </summary>
    private void SetAdFirstTime()
    {
        PreferenceManager.AdsCount++;
        if (PreferenceManager.AdsCount >= 2)
        {
            // Clamps so the stored count never passes 2, which the equality checks elsewhere rely
            // on.
            PreferenceManager.AdsCount = 2;
        }
    }

    // Asks for permissions; the result arrives in onAskPermission
    public void AskPermissions()
    {
        AskPermissionObserver askPermission = new AskPermissionObserver();
        // Uses the static context, which is null until Start has run.
        NAZARASDK.Util.askPermission(context, askPermission);
    }

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("===== NSDK Start");
        // Reassigns the singleton without Awake's duplicate check; a copy that Awake has destroyed
        // is gone before Start would run.
        instance = this;

        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Only valid on an Android device, where UnityPlayer exists.
        context = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        Debug.Log("PowerUp Timer Value: " + PreferenceManager.PowerUpTimer);

        if (isRewardOn)
        {
            // RewardMerchandise.init is called first because its not dependent on asKPermission and onApiInit callbacks.
            // API key should be already set in NAZARASDK initialisation
            NAZARASDK.RewardMerchandise.init(context, RM_GAME_ID, true, false);
            //Start the campaigns
            Invoke("CallRewards", 5f);
        }
    }

    //Json parsing

    private float GetValueFromJson(string jsonData, string key)
    {
        // Returns 120 seconds when the key is missing, unparsable or not above zero; otherwise
        // converts minutes to seconds, e.g. 3 gives 180.
        SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(jsonData);
        float requestValidTime = N[key].AsFloat;

        // Check if the 'key' is valid is not
        return requestValidTime > 0 ? requestValidTime * 60 : 120f;
    }

    //For reward campaigns
    private void CallRewards()
    {
        // Campaign check started by Invoke 5 seconds after Start; the result comes back through
        // CheckIfWinnerObserver to onRewardMerchandise.
        NAZARASDK.RewardMerchandise.checkIsUserWinner(new CheckIfWinnerObserver());
    }

    // Callback of Ask permission called in AskPermissions() function
    public void onAskPermission(bool success)
    {
        // API init runs whatever the permission result, so denial does not block ads.
        InitApiObserver initApi = new InitApiObserver();
        NAZARASDK.Api.apiInit(initApi);
    }

    private void OnDestroy()
    {
    }

    #region NSDK CALLBACKS
    //ASKPERMISSION CALL BACK
    public void onApiInit(bool success, string message)
    {
        Debug.Log("===== NSDK onApiInit " + success + " " + message);
        // Mediation is only set up after API init, so IsReady and isVideoAvailable report false
        // until this callback has run.
        NAZARASDK.Mediation.init(context, new VideoCallback(), new InterstitialCallback());
    }
    #endregion

    #region INTERSTITIAL
    /// <summary>
    /// This is to display interstitial
    /// </summary> 
    /// <param name="delay">Delay in seconds before the interstitial is shown</param>
       

    public bool ShowInterstitial(float delay = 0.0f)
    {
        // Returns true even when no ad is ready and nothing is scheduled; the return value does
        // not report whether an ad will show.
        if (IsReady())
        {
            // Invoke takes the method name as a string, so renaming DelayInterstitial silently
            // stops interstitials.
            Invoke("DelayInterstitial", delay);
        }
        return true;
    }

    private void DelayInterstitial()
    {
        // Readiness was checked before the delay, so the ad may have gone by the time this runs.
        if (PreferenceManager.AdsCount == 2)
        {
            NAZARASDK.Mediation.showAd();
        }
        // Clears any other pending interstitial invokes so several queued calls show at most one
        // ad.
        CancelInvoke("DelayInterstitial");
    }

    public bool IsReady()
    {
        return NAZARASDK.Mediation.isAdReady();
    }

    #endregion

    #region VIDEO

    /// <summary>
    /// This is to show a video ad
    /// </summary> 
    /// <param name="isPowerUp">Whether the video is shown for a power up</param>
    public void ShowVideo(bool isPowerUp = false)
    {
        // Non-power-up videos follow the same launch gate as interstitials; power-up videos always
        // try to play.
        if (isPowerUp == false)
        {
            if (PreferenceManager.AdsCount == 2)
            {
                NAZARASDK.Mediation.showVideo();
            }
        }
        else
        {
            // Availability is only logged; showVideo is called whether or not a video is loaded.
            Debug.Log("Nazara Video is " + isVideoAvailable());
            NAZARASDK.Mediation.showVideo();
        }
    }

    /// <summary>
    /// This is to check video availability or is loaded
    /// </summary> 
    /// <returns>
    /// success Whether video is loaded or available or not
    /// </returns>
    public bool isVideoAvailable()
    {
        return NAZARASDK.Mediation.isVideoAvailable();
    }
#endregion

        public void onVideoDownloadCompleted(Dictionary<string, string> dic)
    {
    }

    public void onVideoFinished(Dictionary<string, string> dic)
    {
        // No callback fires on the StarReward scene, nor where nothing is subscribed to onVideoEnd.
        if (SceneManager.GetActiveScene().buildIndex != (int)Scenes.StarReward && onVideoEnd != null)
        {
                onVideoEnd.Invoke();
        }
    }

    public void onVideoClosed(Dictionary<string, string> dic)
    {
    }

    public void onVideoErrorReceived(Dictionary<string, string> dic)
    {
    }

    public void onShowVideo(Dictionary<string, string> dic)
    {
    }

    public void onAdStarted(Dictionary<string, string> dic)
    {
    }

    public void onAdCompleted(Dictionary<string, string> dic)
    {
    }

    public void onAdSkipped(Dictionary<string, string> dic)
    {
    }

    public void onAdLoaded(Dictionary<string, string> dic)
    {
    }

    public void onAdClicked(Dictionary<string, string> dic)
    {
    }

    public void onAdErrorReceived(Dictionary<string, string> dic)
    {
    }

    public void onAdClosed(Dictionary<string, string> dic)
    {
    }

    public void onShowAd(Dictionary<string, string> dic)
    {
    }

    public void onAdRequestSend(Dictionary<string, string> dic)
    {
    }

    public void onAdOpened(Dictionary<string, string> dic)
    {
    }


    #region REARRANGE

    private void ReLoadGame()
    {
        SceneData sceneInfo = Utility.GetSceneData();
        // Only reloads after a rematch ad on the StarReward scene; picks the single-player or
        // quick-match scene from the saved game type.
        if (SceneManager.GetActiveScene().buildIndex == (int)Scenes.StarReward && Utility.isRematchAd)
        {
            if (sceneInfo.GameType == GameType.Single)
            {
                AutoFade.LoadLevel((int)Scenes.SinglePlayer, 0.35f,
                    0.25f, Color.black);
            }
            else
            {
                AutoFade.LoadLevel((int)Scenes.QuickMatch, 0.35f,
                    0.25f, Color.black);
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
    }

    #endregion


    #region NAZARA REWARDS
    public bool hasPermissionGranted(string permission)
    {
        return NAZARASDK.Util.hasPermissionGranted(permission);
    }

    #region CALLBACKS

    public void onRewardMerchandise(bool success, string startDate, string endDate, long remainingTime)
    {   
        Debug.Log("onRewardMerchandise");
        Debug.Log("Success " + success);
        Debug.Log("startDate " + startDate);
        Debug.Log("endDate " + endDate);
        Debug.Log("remainingTime " + remainingTime);
        if (success)
        {
            // Winner details go out only when the check succeeds; start date, end date and time
            // left are logged and otherwise ignored.
            NAZARASDK.RewardMerchandise.submitWinnerDetails(new CheckWinnerDetailsSubmitted());
        }
    }

    public void onWinnerDeclared(bool isWinnerDeclared)
    {
    }

    #endregion

    //For reporting device parameters at the start of the game like time, date, game ID and version
    public void TDLogEvent()
    {
        Dictionary<string, string> additionalParameters = new Dictionary<string, string>();
        additionalParameters.Add("game_date", NAZARASDK.Util.getCurrentDate());
        additionalParameters.Add("game_time", NAZARASDK.Util.getCurrentTime());
        additionalParameters.Add("game_version", NAZARASDK.Util.getAppVersion());
        additionalParameters.Add("user_id", NAZARASDK.Util.getUserId());
        // user_type holds the online flag as the text "True" or "False".
        additionalParameters.Add("user_type", NAZARASDK.Util.isOnline().ToString());
        // Adding a key twice to this dictionary throws, so each parameter name must stay unique.
        NAZARASDK.Analytics.TDLogEvent("First_NazaraSplash_Screen_Open", additionalParameters);
    }

    public void checkIsUserWinner()
    {

        NAZARASDK.RewardMerchandise.checkIsUserWinner(new CheckIfWinnerObserver());
    }

    public void submitWinnerDetails()
    {     
        NAZARASDK.RewardMerchandise.submitWinnerDetails(new CheckWinnerDetailsSubmitted());
    }

    public bool isCampaignsAvailable()
    { 
        return NAZARASDK.RewardMerchandise.isCampaignsAvailable();
    }

    public string getCampaignsResponse()
    { 
        return NAZARASDK.RewardMerchandise.getCampaignsResponse();
    }

    public void isUserWinner(string gameId)
    { 
        NAZARASDK.RewardMerchandise.isUserWinner(gameId, new IsWinnerObserver());
    }

    public void checkIfUserIsLevelBaseWinner(string campaignID, string giftId, string level)
    {     
        NAZARASDK.RewardMerchandise.checkIfUserIsLevelBaseWinner(campaignID, giftId, level, new LevelBaseWinnerObserver());
    }

    public void getLeaderboardRewards(string campaignId)
    { 
        NAZARASDK.RewardMerchandise.getLeaderboardRewards(campaignId, new LeaderboardRewardsObserver());
    }

    public void getLevelBaseRewards(string campaignId)
    {      
        NAZARASDK.RewardMerchandise.getLevelBaseRewards(campaignId, new LevelBaseRewardsObserver());
    }

    public void submitWinnerRewardsDetails(string campaignId, string type_game, string username, string email, string mobile)
    { 
        // Reuses the CheckWinnerDetailsSubmitted observer, so the result only shows up as a log
        // line.
        NAZARASDK.RewardMerchandise.submitWinnerRewardsDetails(campaignId, type_game, username, email, mobile, new CheckWinnerDetailsSubmitted());
    }

    #endregion
}

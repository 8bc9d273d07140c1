using UnityEngine;
using SimpleJSON;


namespace NazaraUnityWrapper
{
    //Calls the NSDK
    #region APP_ATTRIBUTES

    /// <summary>
    /// For fetching app attributes
    /// </summary>
    public class AppAttributeObserver : AndroidJavaProxy
    {
        /// <summary>
        /// Every proxy's base string must match the Java interface name exactly, or the SDK cannot
        /// bind the callback.
        /// </summary>
        public AppAttributeObserver() : base("in.co.cc.nsdk.network.observers.AppAttributeObserver")
        {
            Debug.Log("AppAttributeObserver");
        }

        //For AppAttributeObserver
        /// <summary>
        /// callback for fetching app attributes
        /// </summary>
        /// <param name="success">boolean returned by the NSDK</param>
        /// <param name="error">error string returned</param>
        public void onAppAttributeFetched(bool success, string error)
        {
            Debug.Log("onAppAttributeFetched success:" + success + " error:" + error);
        }
    }

    #endregion

    #region ASK_PERMISSION

    /// <summary>
    /// For asking permissions from user
    /// </summary>
    public class AskPermissionObserver : AndroidJavaProxy
    {
        /// <summary>
        /// The permission result goes to NSDK.instance before any game subscribers.
        /// </summary>
        public AskPermissionObserver() : base("in.co.cc.nsdk.network.observers.AskPermissionObserver")
        {
            Debug.Log("AskPermissionObserver constructor");
        }

        /// <summary>
        /// the callback for the permission result
        /// </summary>
        /// <param name="success"></param>
        public delegate void AskPermission(bool success);

        /// <summary>
        /// Optional hook for game code; it fires after NSDK has started API init.
        /// </summary>
        public event AskPermission onAskPermissionCalled;

        //For AskPermissionObserver
        /// <summary>
        /// The callback returned
        /// </summary>
        /// <param name="success">boolean based on the success of callback</param>
        public void onAskPermission(bool success)
        {
            // Say to the platfrom
            NSDK.instance.onAskPermission(success);

            // Say to the game
            if (onAskPermissionCalled != null)
            {
                // Null check because the event has no subscribers by default.
                onAskPermissionCalled(success);
            }
        }
    }

    #endregion

    #region CHECK_API

    public class CheckApiObserver : AndroidJavaProxy
    {
        public CheckApiObserver() : base("in.co.cc.nsdk.rewardmerchandise.RewardsCheckApiObserver")
        {
            Debug.Log("RewardsCheckApiObserver constructor");
        }

        public void onSuccess(string message)
        {
        }

        public void onFailure(string message)
        {
        }
    }

    #endregion

    #region CHECK_IF_WINNER

    /// <summary>
    /// For checking whether the user is winner or not
    /// </summary>
    public class CheckIfWinnerObserver : AndroidJavaProxy
    {
        /// <summary>
        /// Success carries no dates, so onRewardMerchandise gets nulls and -1 as the remaining
        /// time.
        /// </summary>
        public CheckIfWinnerObserver() : base("com.nazara.rewardsmodule.CheckIfWinnerObserver")
        {
            Debug.Log("CheckIfWinnerObserver constructor");
        }

        //For CheckIfWinnerObserver
        /// <summary>
        /// callback when the user is a winner
        /// </summary>
        public void onSuccess()
        {
            Debug.Log("CheckIfWinnerObserver onSuccess");
            NSDK.instance.onRewardMerchandise(true, null, null, -1);
        }

        public void onFailure(string startDate, string endDate, long remainingTime)
        {
            Debug.Log("CheckIfWinnerObserver onFailure");
            // On failure the SDK passes the campaign window and remaining time, which are
            // forwarded unchanged.
            NSDK.instance.onRewardMerchandise(false, startDate, endDate, remainingTime);
        }
    }

    #endregion

    #region CHECK_WINNER_REQUEST

    /// <summary>
    /// for checking whether winner request is approved or not
    /// </summary>
    public class CheckWinnerDetailsSubmitted : AndroidJavaProxy
    {
        public CheckWinnerDetailsSubmitted() : base("com.nazara.rewardsmodule.CheckWinnerDetailsSubmitted")
        {
            Debug.Log("CheckWinnerDetailsSubmitted constructor");
        }

        //For CheckWinnerDetailsSubmitted
        public void onWinnerDetailsSubmitted(bool success)
        {
            Debug.Log("CheckWinnerDetailsSubmitted onWinnerDetailsSubmitted " + success);
        }
    }

    #endregion

    #region DELETE_APP

    public class DeleteAppObserver : AndroidJavaProxy
    {
        public DeleteAppObserver() : base("in.co.cc.nsdk.network.observers.DeleteAppObserver")
        {
            Debug.Log("DeleteAppObserver constructor");
        }

        //For DeleteAppObserver
        /// <summary>
        /// callback for deleting the app
        /// </summary>
        /// <param name="success">boolean</param>
        /// <param name="message">success message returned</param>
        public void onAppDeleted(bool success, string message)
        {
            Debug.Log("onAppDeleted success:" + success + " message:" + message);
        }
    }

    #endregion

    #region GCM_ID

    public class GCMIdObserver : AndroidJavaProxy
    {
        public GCMIdObserver() : base("in.co.cc.nsdk.utils.GCMUtil$GCMIdObserver")
        {
            Debug.Log("GCMIdObserver constructor");
        }

        //For GCMIdObserver
        /// <summary>
        /// Callback for GCM listener
        /// </summary>
        /// <param name="success"></param>
        /// <param name="id"></param>
        public void onGCMIdObtained(bool success, string id)
        {
            Debug.Log("GCMListener success:" + success + " Id:" + id);
        }
    }

    #endregion

    #region GCM_LISTENER

    public class GCMListener : AndroidJavaProxy
    {
        public GCMListener() : base("in.co.cc.nsdk.gcm.GCMListener")
        {
            Debug.Log("GCMListener constructor");
        }

        //For GCMListener
        /// <summary>
        /// Called when notification is rreceived
        /// </summary>
        /// <param name="type"></param>
        /// <param name="senderId"></param>
        /// <param name="b"></param>
        public void onNotificationRecieved(string type, string senderId, AndroidJavaObject b)
        {
            Debug.Log("GCMListener type:" + type + " senderId:" + senderId);
        }
    }

    #endregion

    #region GET_NOTIFICATION

    public class GetNotificaitonObserver : AndroidJavaProxy
    {
        public GetNotificaitonObserver() : base("in.co.cc.nsdk.network.observers.GetNotificaitonObserver")
        {
            Debug.Log("GetNotificaitonObserver constructor");
        }

        /// <summary>
        /// For GetNotificationObserver
        /// </summary>
        /// <param name="success"></param>
        /// <param name="error"></param>
        public void onNotificationFetched(bool success, string error)
        {
            Debug.Log("onNotificationFetched success:" + success + " message:" + error);
        }
    }

    #endregion

    #region GOOGLE_TOKEN_VALID

    /// <summary>
    /// For googletokenvalidobserver
    /// </summary>
    public class GoogleTokenValidObserver : AndroidJavaProxy
    {
        public GoogleTokenValidObserver() : base("in.co.cc.nsdk.network.observers.GoogleTokenValidObserver")
        {
            Debug.Log("GoogleTokenValidObserver constructor");
        }

        //For GoogleTokenValidObserver
        /// <summary>
        /// Callback for token verification
        /// </summary>
        /// <param name="success">boolean</param>
        /// <param name="error">error string</param>
        public void onTokenVerified(bool success, string error)
        {
            Debug.Log("onTokenVerified Success:" + success + "Error:" + error);
        }
    }

    #endregion

    #region INCREMENT

    public class IncrementObserver : AndroidJavaProxy
    {
        public IncrementObserver() : base("in.co.cc.nsdk.network.observers.achievemnts.IncrementObserver")
        {
            Debug.Log("IncrementObserver constructor");
        }

        //For IncrementObserver
        /// <summary>
        /// Callback for incrementing game parameters
        /// </summary>
        /// <param name="success">boolean returned</param>
        /// <param name="a"></param>
        /// <param name="response">succcess message returned response</param>
        public void onIncremented(bool success, AndroidJavaObject a, string response)
        {
            Debug.Log("onIncremented success:" + success + " response:" + response);
        }
    }

    #endregion

    #region INIT_API

    public class InitApiObserver : AndroidJavaProxy
    {
        public InitApiObserver() : base("in.co.cc.nsdk.network.observers.InitApiObserver")
        {
            Debug.Log("InitApiObserver constructor");
        }

        //For InitApiObserver

        public delegate void ApiInit(bool success, string message);

        /// <summary>
        /// Raised after NSDK.onApiInit, so mediation init has already been requested when
        /// subscribers run.
        /// </summary>
        public event ApiInit onApiInitCalled;

        /// <summary>
        /// Init api is getting called
        /// </summary>
        /// <param name="success">success of API call</param>
        /// <param name="message">Returns a message</param>
        public void onApiInit(bool success, string message)
        {
            Debug.Log("onAPiInit success:" + success + " message:" + message);

            // Say to the platfrom
            NSDK.instance.onApiInit(success, message);

            // Say to the game
            if (onApiInitCalled != null)
            {
                onApiInitCalled(success, message);
            }
        }
    }

    #endregion

    #region IS_WINNER

    /// <summary>
    /// Call backs returned by nsdk for is winner call
    /// </summary>
    public class IsWinnerObserver : AndroidJavaProxy
    {
        public IsWinnerObserver() : base("com.nazara.rewardsmodule.IsWinnerObserver")
        {
            Debug.Log("IsWinnerObserver constructor");
        }

        public void onSuccess(string message)
        {
            Debug.Log("IsWinnerObserver onSuccess " + message);
        }

        public void onFailure(string message)
        {
            Debug.Log("IsWinnerObserver onFailure " + message);
        }
    }

    #endregion

    #region LEADERBOARD_REWARDS

    /// <summary>
    /// Class fro displaying leadrboard rewards
    /// </summary>
    public class LeaderboardRewardsObserver : AndroidJavaProxy
    {
        public LeaderboardRewardsObserver() : base("com.nazara.rewardsmodule.LeaderboardRewardsObserver")
        {
            Debug.Log("LeaderboardRewardsObserver constructor");
        }

        /// <summary>
        /// For callback of leaderboard rewards
        /// </summary>
        /// <param name="message">message returned</param>

        public void onSuccess(string message)
        {
            Debug.Log("LeaderboardRewardsObserver onSuccess " + message);
        }

        /// <summary>
        /// To cal callback on the failure of leaderboard rewards observer
        /// </summary>
        /// <param name="message">message returned</param>

        public void onFailure(string message)
        {
            Debug.Log("LeaderboardRewardsObserver onFailure " + message);
        }
    }

    #endregion

    #region LEVEL_BASE_REWARDS

    /// <summary>
    /// For callback for level base rewards
    /// </summary>
    public class LevelBaseRewardsObserver : AndroidJavaProxy
    {
        public LevelBaseRewardsObserver() : base("com.nazara.rewardsmodule.LevelBaseRewardsObserver")
        {
            Debug.Log("LevelBaseRewardsObserver constructor");
        }

        /// <summary>
        /// To call back whether level rewards was on success or not
        /// </summary>
        /// <param name="message">message sent</param>

        public void onSuccess(string message)
        {
            Debug.Log("LevelBaseRewardsObserver onSuccess " + message);
        }

        /// <summary>
        /// To call back whether level rewards apperaed failure or not
        /// </summary>
        /// <param name="message">message send for failure</param>
         
        public void onFailure(string message)
        {
            Debug.Log("LevelBaseRewardsObserver onFailure " + message);
        }
    }

    #endregion

    #region LEVEL_BASE_WINNER

    public class LevelBaseWinnerObserver : AndroidJavaProxy
    {
        public LevelBaseWinnerObserver() : base("com.nazara.rewardsmodule.LevelBaseWinnerObserver")
        {
            Debug.Log("LevelBaseWinnerObserver constructor");
        }

        //For LevelBaseWinnerObserver
        public void onSuccess(string message)
        {
            Debug.Log("LevelBaseWinnerObserver onSuccess " + message);
        }

        public void onFailure(string message)
        {
            Debug.Log("LevelBaseWinnerObserver onFailure " + message);
        }
    }

    #endregion

    #region NAZARA_POKKET_CALLBACKS

    public class NazaraPokktCallBacks : AndroidJavaProxy
    {
        public NazaraPokktCallBacks() : base("in.co.cc.nsdk.ad.pokkt.NazaraPokktCallBacks")
        {
            Debug.Log("NazaraPokktCallBacks constructor");
        }

        //For NazaraPokktCallBacks
        public void onDownloadCompleted(float v)
        {
            Debug.Log("onDownloadCompleted :" + v);
        }

        //For NazaraPokktCallBacks
        public void onDownloadFailed(string s)
        {
            Debug.Log("onDownloadFailed :" + s);
        }

        //For NazaraPokktCallBacks
        public void onVideoClosed(bool b)
        {
            Debug.Log("onVideoClosed :" + b);
        }

        //For NazaraPokktCallBacks
        public void onVideoCompleted()
        {
            Debug.Log("onVideoCompleted");
        }

        //For NazaraPokktCallBacks
        public void onVideoDisplayed()
        {
            Debug.Log("onVideoDisplayed");
        }

        //For NazaraPokktCallBacks
        public void onVideoGratified(AndroidJavaObject videoResponse)
        {
            Debug.Log("onVideoGratified");
        }

        //For NazaraPokktCallBacks
        public void onVideoSkipped()
        {
            Debug.Log("onVideoSkipped :");
        }
    }

    #endregion

    #region NEAR_BY

    public class NearByObserver : AndroidJavaProxy
    {
        public NearByObserver() : base("in.co.cc.nsdk.network.observers.NearByObserver")
        {
            Debug.Log("NearByObserver constructor");
        }

        public void onNearByFetched(bool success, string nearByData)
        {
            Debug.Log("NearByObserver success:" + success + " message:" + nearByData);
        }
    }

    #endregion

    #region NOTIFICATION_SUBSCRIBE

    public class NotificationSubscribeObserver : AndroidJavaProxy
    {
        public NotificationSubscribeObserver() : base("in.co.cc.nsdk.network.observers.NotificationSubscribeObserver")
        {
            Debug.Log("NotificationSubscribeObserver constructor");
        }

        //For NotificationSubscribeObserver
        public void onTopicSubscribed(bool success, string message)
        {
            Debug.Log("onTopicSubscribed success:" + success + " message:" + message);
        }
    }

    #endregion

    #region NOTIFICATION_TOGGLE_LISTENER

    public class NotificationToggleListener : AndroidJavaProxy
    {
        public NotificationToggleListener() : base("in.co.cc.nsdk.network.observers.NotificationToggleListener")
        {
            Debug.Log("NotificationToggleListener constructor");
        }

        //For NotificationToggleListener
        /// <summary>
        /// Callback when notifications are toggled
        /// </summary>
        /// <param name="success"></param>
        /// <param name="isEnable"></param>
        /// <param name="message"></param>
        public void onNotificationToggle(bool success, bool isEnable, string message)
        {
            Debug.Log("onNotificationToggle success:" + success + " isEnable " + isEnable + " message:" + message);
        }
    }

    #endregion

    #region NOFICATION_UNSBSCRIBE

    public class NotificationUnSubscribeObserver : AndroidJavaProxy
    {
        public NotificationUnSubscribeObserver() : base(
            "in.co.cc.nsdk.network.observers.NotificationUnSubscribeObserver")
        {
            Debug.Log("NotificationUnSubscribeObserver constructor");
        }

        public void onTopicUnSubscribed(bool success, string message)
        {
            Debug.Log("onTopicUnSubscribed success:" + success + " message:" + message);
        }
    }

    #endregion

    #region POST_NOTIFICATION

    /// <summary>
    /// For callback for posting notifications
    /// </summary>
    public class PostNotificationObserver : AndroidJavaProxy
    {
        public PostNotificationObserver() : base("in.co.cc.nsdk.network.observers.PostNotificationObserver")
        {
            Debug.Log("PostNotificationObserver constructor");
        }

        /// <summary>
        /// The callback for post notification observer
        /// </summary>
        /// <param name="success">Sucxcess of the callback</param>
        /// <param name="message">message returned </param>
        public void onNotificationPushed(bool success, string message)
        {
            Debug.Log("onNotificationPushed success:" + success + " message:" + message);
        }
    }

    #endregion

    #region REWARD_MERCHANDISE

    /// <summary>
    /// Sends results to the same onRewardMerchandise as CheckIfWinnerObserver, so both paths can
    /// trigger winner submission.
    /// </summary>
    public class RewardMerchandiseObserver : AndroidJavaProxy
    {
        public RewardMerchandiseObserver() : base("in.co.cc.nsdk.rewardmerchandise.RewardMerchandiseCallback")
        {
            Debug.Log("RewardMerchandiseObserver constructor");
        }

        //For RewardMerchandiseObserver
        public void onSuccess()
        {
            // Passes -1 because success carries no remaining time.
            NSDK.instance.onRewardMerchandise(true, null, null, -1);
        }

        //For RewardMerchandiseObserver
        public void onFailure(string startDate, string endDate, long remainingTime)
        {
            NSDK.instance.onRewardMerchandise(false, startDate, endDate, remainingTime);
        }
    }

    #endregion

    #region SEVENTY_NINE

    public class SeventyNineCallback : AndroidJavaProxy
    {
        public SeventyNineCallback() : base("in.co.cc.nsdk.ad.seventynine.SeventyNineCallback")
        {
            Debug.Log("SeventyNineCallback constructor");
        }

        //For SeventyNineCallback
        public void onAdStarted()
        {
            Debug.Log("onAdStarted");
        }

        //For SeventyNineCallback
        public void onVideoView25()
        {
            Debug.Log("onVideoView25 ");
        }

        //For SeventyNineCallback
        public void onVideoView50()
        {
            Debug.Log("onVideoView50");
        }

        //For SeventyNineCallback
        public void onVideoView75()
        {
            Debug.Log("oonVideoView75");
        }

        //For SeventyNineCallback
        public void onAdFinished()
        {
            Debug.Log("onAdFinished");
        }

        //For SeventyNineCallback
        public void onClosed()
        {
            Debug.Log("onClosed");
        }

        //For SeventyNineCallback
        public void onAdClicked()
        {
            Debug.Log("onAdClicked");
        }

        //For SeventyNineCallback
        public void onSkipEnabled()
        {
            Debug.Log("onSkipEnabled");
        }

        //For SeventyNineCallback
        public void onErrorReceived()
        {
            Debug.Log("onErrorReceived");
        }
    }

    #endregion

    #region SUBMIT_WINNER

    /// <summary>
    /// For calling submit winner java proxy
    /// </summary>
    public class SubmitWinnerObserver : AndroidJavaProxy
    {
        public SubmitWinnerObserver() : base("in.co.cc.nsdk.rewardmerchandise.SubmitWinnerListener")
        {
            Debug.Log("SubmitWinnerObserver constructor");
        }

        /// <summary>
        /// Call back to whether a winner is declared or not
        /// </summary>
        /// <param name="isWinnerDeclared">boolean</param>
        public void onWinnerDeclared(bool isWinnerDeclared)
        {
            // onWinnerDeclared in NSDK is empty, so the flag is dropped.
            NSDK.instance.onWinnerDeclared(isWinnerDeclared);
        }
    }

    #endregion

    #region TERMINATE

    /// <summary>
    /// For the termination callback
    /// </summary>
    public class TerminateObserver : AndroidJavaProxy
    {
        public TerminateObserver() : base("in.co.cc.nsdk.network.observers.TerminateObserver")
        {
            Debug.Log("TerminateObserver constructor");
        }

        //For TerminateObserver
        public void onTerminated(bool success, string message)
        {
            Debug.Log("onTerminated success:" + success + " message:" + message);
        }
    }

    #endregion

    #region UNLOCK

    /// <summary>
    /// For unlocking an achievement
    /// </summary>
    public class UnlockObserver : AndroidJavaProxy
    {
        public UnlockObserver() : base("in.co.cc.nsdk.network.observers.achievemnts.UnlockObserver")
        {
            Debug.Log("UnlockObserver constructor");
        }

        //For UnlockObserver
        public void onUnlocked(bool success, AndroidJavaObject a, string response)
        {
            Debug.Log("onUnlocked success:" + success + " response:" + response);
        }
    }

    #endregion

    #region APP_UPDATE

    /// <summary>
    /// For updating a game app
    /// </summary>
    public class UpdateAppObserver : AndroidJavaProxy
    {
        public UpdateAppObserver() : base("in.co.cc.nsdk.network.observers.UpdateAppObserver")
        {
            Debug.Log("UpdateAppObserver constructor");
        }

        //For UpdateAppObserver
        public void onAppUpdated(bool success, string message)
        {
            Debug.Log("onAppUpdated success:" + success + " message:" + message);
        }
    }

    #endregion

    #region UPDATE_USER

    /// <summary>
    /// For updating a user profile details 
    /// </summary>
    public class UpdateUserProfileObserver : AndroidJavaProxy
    {
        public UpdateUserProfileObserver() : base("in.co.cc.nsdk.network.observers.UpdateUserProfileObserver")
        {
            Debug.Log("UpdateUserProfileObserver constructor");
        }

        //For UpdateUserProfileObserver
        public void onUserUpdated(bool success, string message)
        {
            Debug.Log("onUserUpdated success:" + success + " message:" + message);
        }
    }

    #endregion

    #region UPLOAD_PHONE_CONTRACT

    /// <summary>
    /// For uploading phone contacts
    /// </summary>
    public class UploadPhoneContactsObserver : AndroidJavaProxy
    {
        public UploadPhoneContactsObserver() : base("in.co.cc.nsdk.network.observers.UploadPhoneContactsObserver")
        {
            Debug.Log("UploadPhoneContactsObserver constructor");
        }

        //For UploadPhoneContactsObserver
        public void onPhoneContactsUploaded(bool success, string message)
        {
            Debug.Log("onPhoneContactsUploaded success:" + success + " message:" + message);
        }
    }

    #endregion

    #region USER_LEADBOARD

    public class UserLeaderBoardObserver : AndroidJavaProxy
    {
        public UserLeaderBoardObserver() : base("in.co.cc.nsdk.network.observers.UserLeaderBoardObserver")
        {
            Debug.Log("UserLeaderBoardObserver constructor");
        }

        //For UserLeaderBoardObserver
        public void onUserLeaderBoardFetched(bool success, string message)
        {
            Debug.Log("UserLeaderBoardObserver success:" + success + " message:" + message);
        }
    }

    #endregion

    #region USER_PROFILE

    /// <summary>
    /// For calling back userprofiler view
    /// </summary>
    public class UserProfileObserver : AndroidJavaProxy
    {
        public UserProfileObserver() : base("in.co.cc.nsdk.network.observers.UserProfileObserver")
        {
            Debug.Log("UserProfileObserver");
        }

        /// <summary>
        /// Callback tyo fetch logic for uuser data
        /// </summary>
        /// <param name="success">boolean</param>
        /// <param name="error">error string</param>
        public void onUserFetched(bool success, string error)
        {
            Debug.Log("onUserFetched callback Called " + success + "error:" + error);
        }
    }

    #endregion

    #region WEBVIEW_LISTNER

    /// <summary>
    /// For returning the webview listener
    /// </summary>
    public class WebViewListener : AndroidJavaProxy
    {
        public WebViewListener() : base("in.co.cc.nsdk.reward.WebViewListener")
        {
            Debug.Log("WebViewListener");
        }

        /// <summary>
        /// Webviewlistener instance has been closed
        /// </summary>
        /// <param name="success">return boolean when called success callback</param>
        /// <param name="result">returns the result of the webview if closed</param>
        /// <param name="userTotalPoints">returns the userpoints of user</param>
        public void onWebViewClosed(bool success, string result, string userTotalPoints)
        {
            Debug.Log("onWebViewClosed Succces: " + success + "result:" + result + " UserTotalPoints" + userTotalPoints);
        }
    }

    #endregion
}

using System.Collections.Generic;
using UnityEngine;

namespace NazaraUnityWrapper
{
    #region VIDEO_CALLBACK

    /// <summary>
    /// Video ad callbacks from the mediation SDK, handed on to NSDK.
    /// </summary>
    public class VideoCallback : AndroidJavaProxy
    {
        /// <summary>
        /// Implements the SDK's video callback interface.
        /// </summary>
        public VideoCallback() : base("in.co.cc.nsdk.ad.VideoCallback")
        {
            Debug.Log("VideoCallback constructor");
        }

        /// <summary>
        /// A video finished downloading.
        /// </summary>
        public void onVideoDownloadCompleted(AndroidJavaObject data)
        {
            Debug.Log("onVideoDownloadCompleted");
            NSDK.instance.onVideoDownloadCompleted(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// The video was watched to the end; NSDK gives the reward.
        /// </summary>
        public void onVideoFinished(AndroidJavaObject data)
        {
            Debug.Log("onVideoFinished");
            NSDK.instance.onVideoFinished(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// The video was closed.
        /// </summary>
        public void onVideoClosed(AndroidJavaObject data)
        {
            Debug.Log("onVideoClosed");
            NSDK.instance.onVideoClosed(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// The video could not be loaded or played.
        /// </summary>
        public void onVideoErrorReceived(AndroidJavaObject data)
        {
            Debug.Log("onVideoErrorReceived");
            NSDK.instance.onVideoErrorReceived(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// The video is being shown.
        /// </summary>
        public void onShowVideo(AndroidJavaObject data)
        {
            Debug.Log("onShowVideo");
            NSDK.instance.onShowVideo(JavaMap.ToDictionary(data));
        }
    }

    #endregion

    #region INTERSTITIAL_CALLBACK

    /// <summary>
    /// Interstitial ad callbacks from the mediation SDK, handed on to NSDK.
    /// </summary>
    public class InterstitialCallback : AndroidJavaProxy
    {
        /// <summary>
        /// Implements the SDK's interstitial callback interface.
        /// </summary>
        public InterstitialCallback() : base("in.co.cc.nsdk.ad.InterstitialCallback")
        {
            Debug.Log("InterstitialCallback constructor");
        }

        /// <summary>
        /// The interstitial started.
        /// </summary>
        public void onAdStarted(AndroidJavaObject data)
        {
            Debug.Log("onAdStarted");
            NSDK.instance.onAdStarted(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// The interstitial played to the end.
        /// </summary>
        public void onAdCompleted(AndroidJavaObject data)
        {
            Debug.Log("onAdCompleted");
            NSDK.instance.onAdCompleted(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// The interstitial was skipped.
        /// </summary>
        public void onAdSkipped(AndroidJavaObject data)
        {
            Debug.Log("onAdSkipped");
            NSDK.instance.onAdSkipped(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// An interstitial is ready.
        /// </summary>
        public void onAdLoaded(AndroidJavaObject data)
        {
            Debug.Log("onAdLoaded");
            NSDK.instance.onAdLoaded(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// The interstitial was tapped.
        /// </summary>
        public void onAdClicked(AndroidJavaObject data)
        {
            Debug.Log("onAdClicked");
            NSDK.instance.onAdClicked(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// The interstitial could not be loaded or shown.
        /// </summary>
        public void onAdErrorReceived(AndroidJavaObject data)
        {
            Debug.Log("onAdErrorReceived");
            NSDK.instance.onAdErrorReceived(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// The interstitial was closed.
        /// </summary>
        public void onAdClosed(AndroidJavaObject data)
        {
            Debug.Log("onAdClosed");
            NSDK.instance.onAdClosed(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// The interstitial is being shown.
        /// </summary>
        public void onShowAd(AndroidJavaObject data)
        {
            Debug.Log("onShowAd");
            NSDK.instance.onShowAd(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// An interstitial was requested.
        /// </summary>
        public void onAdRequestSend(AndroidJavaObject data)
        {
            Debug.Log("onAdRequestSend");
            NSDK.instance.onAdRequestSend(JavaMap.ToDictionary(data));
        }

        /// <summary>
        /// The interstitial opened.
        /// </summary>
        public void onAdOpened(AndroidJavaObject data)
        {
            Debug.Log("onAdOpened");
            NSDK.instance.onAdOpened(JavaMap.ToDictionary(data));
        }
    }

    #endregion

    /// <summary>
    /// Reads the java.util.Map the SDK sends with a callback.
    /// </summary>
    internal static class JavaMap
    {
        /// <summary>
        /// The map's entries as strings; empty when there is no map or it has no keys.
        /// </summary>
        public static Dictionary<string, string> ToDictionary(AndroidJavaObject map)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (map == null)
            {
                return dictionary;
            }

            AndroidJavaObject[] keys = map.Call<AndroidJavaObject>("keySet").Call<AndroidJavaObject[]>("toArray");
            if (keys == null)
            {
                return dictionary;
            }

            foreach (AndroidJavaObject key in keys)
            {
                string name = key.Call<string>("toString");
                dictionary[name] = map.Call<AndroidJavaObject>("get", name).Call<string>("toString");
            }
            return dictionary;
        }
    }
}

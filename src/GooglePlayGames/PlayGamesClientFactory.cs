using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
#if UNITY_ANDROID
using GooglePlayGames.Android;
using GooglePlayGames.Native;
#elif (UNITY_IPHONE || UNITY_STANDALONE_OSX || GOOGLE_PLAY_GAMES)
using GooglePlayGames.IOS;
using GooglePlayGames.Native;
#elif UNITY_WP8
using GooglePlayGames.WP8;
#elif UNITY_WEBGL
#endif
using UnityEngine;
using Logger = GooglePlayGames.OurUtils.Logger;

namespace GooglePlayGames
{
    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient(PlayGamesClientConfiguration config)
        {
            if (Application.isEditor)
            {
                Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }

#if UNITY_ANDROID

            Logger.d("Creating Android IPlayGamesClient Client");

            return new NativeClient(config, new AndroidClient());

#elif (UNITY_IPHONE || UNITY_STANDALONE_OSX || GOOGLE_PLAY_GAMES)

            return new NativeClient(config, new IOSClient());

#elif UNITY_WP8

            return new WindowsClient();

#elif UNITY_WEBGL

            return new DummyClient();

#else
        Debug.Log("Creating IPlayGamesClient: Not Supported Right Now");
        return null;
#endif
        }
    }
}

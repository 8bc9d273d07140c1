/*
 * Static helpers shared across scenes: global flags, the network manager lookup, JSON conversion
 * of network messages, the scene data lookup, random ids and names, and the quit and offline
 * dialogs. The lookups call FindObjectOfType on every call, so they return null when no such
 * object is loaded. ShowQuitMessageBox drives the quit flow: on YES it records analytics,
 * including GameQuitEvent, plays sounds, fades to the menu and shows an ad chosen by game mode.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Ludo.GamePlay;
using Com.Peltaria.Networking;
using Com.PritaRix.MessageBox;

namespace Com.Peltaria.Common
{
    public class Utility
    {
        public static bool isRematchAd = false;
        public static bool isFakePlayerAdded = false;
        #region Game Mode
        public static bool isShowMenuAd = false;

        #endregion

        #region Network

        public static NetworkType networkType;

        public static void SetNetworkType(NetworkType type)
        {
            networkType = type;
        }

        public static INetwork GetNetworkManager()
        {
            // Returns null if no NakamaNetworkManager is loaded.
            return MonoBehaviour.FindObjectOfType<NakamaNetworkManager>();
        }

        public static string ConvertToString(NetworkData networkData)
        {
            // JsonUtility writes only public and [SerializeField] fields, not properties.
            return JsonUtility.ToJson(networkData);
        }

        public static NetworkData ConvertToNetworkData(string stringData)
        {
            return JsonUtility.FromJson<NetworkData>(stringData);
        }

        /// <summary>
        /// Packs one event into the JSON string; the skipperTurns argument fills SkippedTurns.
        /// </summary>
        public static string CreateNetworkData(EventTypes eventTypes,int diceNumber,int tokenIndex = 0, int skipperTurns = 0, string chatMessage = "", bool isAppInBackground = false)
        {
            return ConvertToString(new NetworkData
            {
                EventTypes = eventTypes,
                DiceNumber = diceNumber,
                TokenIndex = tokenIndex,
                SkippedTurns = skipperTurns,
                chatMessage = chatMessage,
                isAppInBackground = isAppInBackground
            });

        }

        #endregion

        public static SceneData GetSceneData()
        {
            return MonoBehaviour.FindObjectOfType<SceneData>();
        }

        public static string GenerateRandomString()
        {
            string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
            StringBuilder randomString = new StringBuilder();
            // The result is six characters: one digit from 0 to 9 (the integer Range excludes its
            // max), then five characters from chars, as in "7k3a9z".
            randomString.Append(UnityEngine.Random.Range(0, 10));
            for (int i = 0; i < 5; i++)
            {
                char c = chars[UnityEngine.Random.Range(0, chars.Length)];
                randomString.Append(c);
            }
            return randomString.ToString();
        }

        public static string generateName(int length)
        {
            // "sh" and "zh" are two letters each, so a name can be longer than length.
            string[] consonants = { "b", "c", "d", "f", "g", "h", "j", "k", "l", "m", "n", "p", "q", "r", "s", "sh", "z", "zh", "t", "v", "w", "x", "y" };
            string[] vocals = { "a", "e", "i", "o", "u" };

            string Name = null;
            string[] word = new string[length];
            bool isVocal;

            // Coin flip for the starting kind. When isVocal is true a consonant is taken, and the
            // flag flips after each pick, so the parts alternate. Starting false with length 3
            // gives vowel, consonant, vowel, such as "aro", which becomes "Aro".
            int num = UnityEngine.Random.Range(0, 2);
            if (num == 1)
            {
                isVocal = true;
            }
            else
            {
                isVocal = false;
            }


            for (int i = 0; i < length; i++)
            {
                if (isVocal)
                {
                    word[i] = consonants[UnityEngine.Random.Range(0, consonants.Length)];
                    isVocal = false;
                }
                else
                {
                    word[i] = vocals[UnityEngine.Random.Range(0, vocals.Length)];
                    isVocal = true;
                }
            }

            Name = string.Join(string.Empty, word);
            // Throws when length is 0 or less, because the joined name is then empty.
            Name = char.ToUpper(Name[0]) + Name.Substring(1);

            return Name;

        }

        public static void ShowQuitMessageBox(GameMode gameMode,string modeAbandoned= "", int count = 0)
        {
            MessageBoxController messageController = MonoBehaviour.FindObjectOfType<MessageBoxController>();
            if (messageController)
            {
                // Destroys the parent of any open message box first, so the quit box is shown
                // alone.
                MonoBehaviour.Destroy(messageController.transform.parent.gameObject);
            }

            MessageBox.Show(new MessageBoxData
            {
                Title = "Quit Game",
                Message = "Are you sure ?",
                MessageBoxType = MessageBoxType.YES_NO,
                OnMessageBoxClicked = (MessageBoxEvent obj) =>
                {
                    if (obj == MessageBoxEvent.YES)
                    {
                        AnalyticsEvents.SendEvent(gameMode,modeAbandoned,count);

                        // Cleared before GameQuitEvent reads it, so the quit is reported with the
                        // flag false.
                        AnalyticsData.isInternetErrorOccur = false;
                        Utility.GameQuitEvent(gameMode, count);

                        Audio.instance.StopEffect();
                        Audio.instance.PlayEffect(0);
                        Audio.instance.PlayEffect(2);
                        AutoFade.LoadLevel((int)SceneName.Menu, 0.35f, 0.25f, Color.black);
                        // Random and fake multiplayer get an interstitial; other modes get a video
                        // if one is available, else an interstitial.
                        if (gameMode == GameMode.RandomMultiplayer || gameMode == GameMode.FakeMultiplayer)
                        {
                            NSDK.instance.ShowInterstitial(0.35f);
                        }
                        else
                        {
                            if (NSDK.instance.isVideoAvailable())
                            {
                                NSDK.instance.ShowVideo(false);
                            }
                            else
                            {
                                NSDK.instance.ShowInterstitial(0);
                            }
                        }
                        
                    }
                    else
                    {
                        Audio.instance.PlayEffect(0);
                        Audio.instance.PlayEffect(5);
                        return;
                    }
                }
            },true);
        }

        public static void GameQuitEvent(GameMode gameMode,int count)
        {
            if (gameMode == GameMode.RandomMultiplayer || gameMode == GameMode.FakeMultiplayer)
            {
                // Elapsed time is measured from AnalyticsData.sessionStartTime. Game modes not
                // listed here send nothing.
                string PlayerType = gameMode == GameMode.RandomMultiplayer ? "Real User" : "Bot";

                AnalyticsEvents.OnMultiPlayerWonLost(AnalyticsData.isRetry, Time.time - AnalyticsData.sessionStartTime, false, false, AnalyticsData.isInternetErrorOccur, PlayerType);
            }
            else if (gameMode == GameMode.SinglePlayer)
            {

                AnalyticsEvents.OnSinglePlayerWonLost(AnalyticsData.isRetry, Time.time - AnalyticsData.sessionStartTime, false, false);
            }
            else if (gameMode == GameMode.LocalMultiplayer)
            {
                // Only the local mode passes count on.
                AnalyticsEvents.OnLocalPlayerWonLost(AnalyticsData.isRetry, Time.time - AnalyticsData.sessionStartTime, false, false,count);
            }
        }

        public static void ShowOfflinePopUp()
        {
            Audio.instance.PlayEffect(3);
            MessageBox.Show(new MessageBoxData
            {
                Title = "Oops",
                Message = "No Internet Connection!",
                MessageBoxType = MessageBoxType.OK,
                OnMessageBoxClicked = MessageButton =>
                {
                    Audio.instance.PlayEffect(0);
                    Audio.instance.PlayEffect(5);
                    return;
                }
            },true);
        }


    }
}

/*
 * Holds static values that scripts read and write directly: Android permission names, match flags,
 * analytics values, name lists and wait times. These fields keep their values only for as long as
 * the app runs, not on disk.
 */
using System;
using UnityEngine;

public class CMConstants
{
    //Permissions
    public const string PERMISSION_RECORD_AUDIO = "android.permission.RECORD_AUDIO";
    public const string PERMISSION_MEDIA = "android.permission.WRITE_EXTERNAL_STORAGE";
    public const string PERMISSION_LOCATION_FINE = "android.permission.ACCESS_FINE_LOCATION";
    public const string PERMISSION_LOCATION_COARSE = "android.permission.ACCESS_COARSE_LOCATION";
    /// <summary>
    /// Cleared whenever the match-making screen is enabled.
    /// </summary>
    public static bool IS_NETWORK_ERROR;
    /// <summary>
    /// Set when an opponent connects and cleared when the room reports a player leaving.
    /// </summary>
    public static bool isOpponentPlayerAvailable = false;
    public static bool opponnetWantsToPlayAgain = false;
    public static bool currentPlayerConnected = false;
    //types for analytics
    public static string PLAYING_TYPE;
    /// <summary>
    /// Filled by the profile screen from the current language and sent with the profile analytics
    /// event.
    /// </summary>
    public static string SELECTED_LANGUAGE;
    /// <summary>
    /// 1-based copy of the chosen avatar, set by SelectPlayer; avatar 0 is stored here as 1.
    /// </summary>
    public static int SELECTED_AVATAR_INDEX;
    /// <summary>
    /// The PlayerPrefs key name, not the stored value; a value of 0 or a missing key makes the
    /// profile screen show the avatar glow.
    /// </summary>
    public static string GLOW_PREFERENCES = "IsAvatarGlowRequired";

    public static string[] englishMaleNames = new string[] { "Rajan", "Aman", "Chirag", "Mohit", "Gaurav", "Giridharan", "Jaspreet", "Jatinder", "Ankit", "Rakesh", "Naymat", "Naveen", "Prashant", "Pulkit", "Rachit", "Pankaj", "Kamal", "Jagga" };
    public static string[] hindiMaleNames = new string[] { "भरत", "अर्जुन", "शाहिद", "अनमोल", "राजन", "अनिल", "चमन", "अमन", "नीरज", "नितिन", "मोहित", "निखिल", "मयंक", "रवी", "राम", "गैरी", "श्याम", "अंकित", "विवेक", "राघव", "रोहन" };
    public static string[] englishFemaleNames = new string[] { "Akanksha", "Akshita", "Aliya", "Amreen", "Ananya", "Aradhya", "Archana", "Asma", "Ayushi", "Divya", "Geeta", "Heena", "Indu", "Jasmine", "Jaspreet", "Kyra", "Neelam", "Neha", "Payal", "Riya", "Ruhi", "Sangeeta", "Shipra", "Shradha", "Shruti", "Shyna", "Sonam", "Sushmita", "Swati", "Upasana", "Vrinda", "Zaara" };
    public static string[] hindiFemaleNames = new string[] { "प्रीति", "सुनीत", "नीतू", "नैन्सी", "दीपिका", "डिंपल", "प्रियंका", "वर्षा", "सुनीता", "सरला", "सरिता", "सविता", "कविता" };

    /// <summary>
    /// Returns false at the first character that is not a space, otherwise true; "" and "   " give
    /// true, while " a" or a lone tab give false.
    /// </summary>
    public static bool IsEmpty(string value)
    {
        foreach (char c in value)
        {
            if (c.Equals(' '))
            {
                continue;
            }
            return false;
        }

        return true;
    }

    //Time Constants
    public const float MULTIPLAYER_WAIT_TIME = 7f;
    public const float MULTIPLAYER_JOINING_WAIT_TIME_IN_GAMEPLAY = 10f;


}

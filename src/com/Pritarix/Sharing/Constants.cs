/*
 * Holds the game name and per-platform share messages; ShareContent sends the name and the Android
 * message through the Android share intent.
 */
namespace com.Pritarix.Sharing
{
    public class Constants
    {
        public const string GAME_NAME = "Ludo Game";

        public const string SHARE_MSG_ANDROID =
            "Wanna play Ludo! Download 'Ludo Game' trending top in the market and the best one ever. Play for Free! - "
            + "https://play.google.com/store/apps/details?id=com.example.ludo";

        public const string SHARE_MSG_IOS = "Get Ludo/Snake for iOS Free!!! at http://ludo.example";
    }
    
}

/*
 * Enables the leaderboard once per app run from Start, then gates the leaderboard, achievement and
 * logout calls to the static handler, showing an offline popup when the device is offline and no
 * user is signed in.
 */
using UnityEngine;

public class LeaderBoardManager : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance; only the first Start calls EnableLeaderboard.
    /// </summary>
    public static bool isEnable;
    [SerializeField]
    private string leaderboardId = "ADD_LEADERBOARD_ID";

    private void Start()
    {
        if (!isEnable)
        {
            LeaderBoardHandler.EnableLeaderboard();
            isEnable = true;
        }
    }

    public void ShowLeaderboardUI()
    {
        // Being online alone lets the call through, because the handler starts sign-in when no
        // user is authenticated.
        if (NazaraUnityWrapper.NAZARASDK.Util.isOnline() || LeaderBoardHandler.IsUserAuthenticated())
        {
            LeaderBoardHandler.ShowLeaderBoardByID(leaderboardId);
        }
        else
        {
            Com.Peltaria.Common.Utility.ShowOfflinePopUp();
        }
    }

    public void ShowAchievementUI()
    {
        if (NazaraUnityWrapper.NAZARASDK.Util.isOnline() || LeaderBoardHandler.IsUserAuthenticated())
        {
            LeaderBoardHandler.ShowAchievementUI();
        }
        else
        {
            Com.Peltaria.Common.Utility.ShowOfflinePopUp();
        }
    }

    public void Logout()
    {
        LeaderBoardHandler.Logout();
    }
}

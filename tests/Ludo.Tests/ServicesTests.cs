/*
 * Exercises sign-in, score submission and the weekly leaderboard through LeaderBoardHandler,
 * ScoreManager and Rewards. The signed-in user is chosen by the GPG_USER environment variable.
 * Fresh resets the game, sets that user and signs out if still signed in. LaunchMenu loads the
 * menu for one second so it signs in. Tests then read text fields by object path.
 */
using System;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Rewards;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Ludo.Tests
{
    /// <summary>
    /// Sign-in, scores and the weekly board through the game's classes on the Play Games stand-in.
    /// </summary>
    public class ServicesTests
    {
        /// <summary>
        /// Leaderboard ID passed with each submitted score.
        /// </summary>
        private const string Board = "LEADERBOARD_ID_PLACEHOLDER";

        /// <summary>A fresh game with nobody signed in (the platform outlives a test).</summary>
        private static void Fresh()
        {
            TestGame.Reset();
            // The user is chosen before any sign-in happens.
            Environment.SetEnvironmentVariable("GPG_USER", "ann");
            // The sign-in state survives TestGame.Reset, so it is cleared here.
            if (LeaderBoardHandler.IsUserAuthenticated())
            {
                LeaderBoardHandler.Logout();
            }
        }

        /// <summary>The menu as on a launch: LeaderBoardManager signs in.</summary>
        private static void LaunchMenu()
        {
            LeaderBoardManager.isEnable = false;
            SceneManager.LoadScene(0);
            EngineLoop.Run(1);
        }

        private static string TextOf(string name) => Host.Program.FindObject(name).GetComponent<Text>().text;

        [Fact]
        public void TwoWinsReachTheWeeklyBoard()
        {
            Fresh();
            LaunchMenu();
            // Each call records one Ludo win; two show as 200 on the weekly board.
            new ScoreManager(GameType.Ludo).SetScore(true);
            new ScoreManager(GameType.Ludo).SetScore(true);
            Host.Program.Execute("click WeeklyBoardButton");
            Assert.Equal("You", TextOf("WeeklyBoard/Row1/Name"));
            Assert.Equal("200", TextOf("WeeklyBoard/Row1/Score"));
            // The board holds no row but the player's own.
            Assert.False(Host.Program.FindObject("WeeklyBoard/Row2").activeSelf);
            // The week's countdown, 02:07:33:20 when opened, keeps time with the frames.
            EngineLoop.Run(60);
            Assert.Equal("32:19", TextOf("Countdown/Minutes") + ":" + TextOf("Countdown/Seconds"));
        }

        [Fact]
        public void SettingsSignInButtonTogglesSignIn()
        {
            Fresh();
            LaunchMenu();
            Host.Program.Execute("click SettingsButton");
            // The launch signed the user in, so the button offers to sign out.
            Assert.Equal("Sign Out", TextOf("SignInText"));
            Host.Program.Execute("click SignInButton");
            Assert.False(LeaderBoardHandler.IsUserAuthenticated());
            Assert.Equal("Sign In", TextOf("SignInText"));
            Host.Program.Execute("click SignInButton");
            Assert.Equal("Sign Out", TextOf("SignInText"));
        }

        [Fact]
        public void FirstSignInImportsStoredWinsOnceOnlyOwnRowSaysYou()
        {
            Fresh();
            LeaderBoardHandler.EnableLeaderboard();
            LeaderBoardHandler.SubmitScore(1250, Board);
            // A new install: its first sign-in reads the stored score back as wins, once.
            PreferenceManager.IsFetchScore = false;
            LeaderBoardHandler.Logout();
            LeaderBoardHandler.Logout();
            LeaderBoardHandler.Logout();
            LeaderBoardHandler.Logout();
            Assert.Equal(12, PreferenceManager.LudoWin);

            LeaderBoardHandler.Logout();
            // A second user, whose later score of 100 ranks below the first user's 1250.
            Environment.SetEnvironmentVariable("GPG_USER", "bob");
            LeaderBoardHandler.Logout();
            LeaderBoardHandler.SubmitScore(100, Board);
            RewardsData data = null;
            Rewards.Load(d => data = d);
            // Other users appear by name, and the current user's row reads You.
            Assert.Equal(new[] { "ann", "You" }, new[] { data.TopPlayers[0].Name, data.TopPlayers[1].Name });
            Assert.Equal(2, data.CurrentPlayer.Rank);
        }
    }
}

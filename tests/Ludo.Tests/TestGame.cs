using System;
using System.IO;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ludo.Tests
{
    /// <summary>
    /// Starts each test on a fresh engine with preferences of its own and the host's scene builders.
    /// </summary>
    public static class TestGame
    {
        /// <summary>Clears every object and preference; registers the host's scenes.</summary>
        public static void Reset()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ludo-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(folder, "playerprefs.json"));
            Environment.SetEnvironmentVariable("GPG_STORE", Path.Combine(folder, "gpgstore.json"));
            Environment.SetEnvironmentVariable("UNITY_RANDOM_SEED", "7");
            EngineLoop.Reset();
            Host.Program.RegisterScenes();
        }

        /// <summary>
        /// The menu for the kept objects, then SceneData as the menu leaves it for a match of Ann
        /// (Red) against the computer; the caller loads the board.
        /// </summary>
        public static void MenuThenVsComputer(GameType gameType, PlayerData computer)
        {
            SceneManager.LoadScene(0);
            EngineLoop.Run(1);
            SceneData data = UnityEngine.Object.FindObjectOfType<SceneData>();
            data.GameMode = GameMode.SinglePlayer;
            data.GameType = gameType;
            data.Players.Clear();
            data.Players.Add(new PlayerData { Name = "Ann", ColorType = ColorType.Red });
            data.Players.Add(computer);
        }
    }
}

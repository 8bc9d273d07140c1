using System;
using System.IO;
using System.Text;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Ludo.GamePlay;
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
        /// <summary>
        /// Standard output that fails the test on the line the engine logs for an exception, as a
        /// job that throws has not done its work.
        /// </summary>
        private sealed class ExceptionsFail : TextWriter
        {
            private readonly TextWriter output;

            public ExceptionsFail(TextWriter output) => this.output = output;

            public override Encoding Encoding => output.Encoding;

            public override void Write(char value) => output.Write(value);

            public override void WriteLine(string value)
            {
                output.WriteLine(value);
                if (value != null && value.StartsWith("Exception: ", StringComparison.Ordinal))
                {
                    throw new Xunit.Sdk.XunitException(value);
                }
            }
        }

        /// <summary>Clears every object and preference; registers the host's scenes.</summary>
        public static void Reset()
        {
            if (!(Console.Out is ExceptionsFail))
            {
                Console.SetOut(new ExceptionsFail(Console.Out));
            }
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

        /// <summary>Seat k of the Ludo scene.</summary>
        public static LudoPlayer Seat(int k) => GameObject.Find("Seat" + k).GetComponent<LudoPlayer>();

        /// <summary>A token of the Ludo scene by name, S{k}T{j}.</summary>
        public static Token T(string name) => Host.Program.FindObject(name).GetComponent<Token>();
    }
}

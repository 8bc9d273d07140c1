/*
 * Runs online matches end to end. Each test starts a Server child process on a free loopback port.
 * StartMatch registers a hand-driven opponent manager first, then walks this game through the menu
 * into a match against it. Pump advances engine frames and calls the opponent's Update, so both
 * sides exchange messages in step with real time. Turn and Seat read GameController's private
 * gameLogic and players fields by reflection so waits can test game state. The tests then inject
 * opponent messages (rolls, token moves, time-ups, replay requests) or drop the opponent or the
 * server, and check the turn, the scene and the game-over result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using Com.Peltaria.Networking;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Ludo.Tests
{
    /// <summary>
    /// Online play through the server stand-in on loopback: this process's game (menu, matchmaking, the
    /// match) against an opponent that is a second NakamaNetworkManager driven by hand (the engine holds
    /// only one kept manager), and the rules the match rests on.
    /// </summary>
    public class OnlineTests
    {
        /// <summary>
        /// Covers public and non-public instance members, so reflection can reach private fields
        /// and the Awake, Start and Update methods the engine would otherwise call.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>stubs/NakamaServer as a child process on a free port; the client stand-in is pointed at it.</summary>
        private sealed class Server : IDisposable
        {
            /// <summary>
            /// Kept so Dispose can stop it; one test disposes the server early to cut the
            /// connection mid-match.
            /// </summary>
            private readonly Process process;

            public Server()
            {
                // Binding to port 0 makes the OS choose a free loopback port; the listener is
                // stopped so the server process can bind that port itself.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                string port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
                probe.Stop();
                // BaseDirectory is the test output folder,
                // <root>/tests/Ludo.Tests/bin/<configuration>/<framework>/; trimming the trailing
                // separator makes tfm the framework folder and tfm.Parent the configuration
                // folder.
                DirectoryInfo tfm = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/', '\\'));
                // Going up five parents from the framework folder (bin/<configuration>, bin,
                // Ludo.Tests, tests, root) reaches the repository root, and the server DLL is
                // taken from its own bin under the same configuration and framework names.
                string root = tfm.Parent.Parent.Parent.Parent.Parent.FullName;
                string dll = Path.Combine(root, "stubs", "NakamaServer", "bin", tfm.Parent.Name, tfm.Name, "NakamaServer.dll");
                Assert.True(File.Exists(dll), dll + " is built with the solution");
                // Output is redirected because the server's first line of output is the sign that
                // it is listening.
                ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
                info.ArgumentList.Add(dll);
                info.Environment["NAKAMA_PORT"] = port;
                ManualResetEventSlim listening = new ManualResetEventSlim();
                process = Process.Start(info);
                // Any output line sets the event; the handler is attached before
                // BeginOutputReadLine, since no lines are raised before reading begins.
                process.OutputDataReceived += (s, e) => listening.Set();
                process.BeginOutputReadLine();
                // Gives the server up to 20 seconds to print; the test fails if it stays silent.
                Assert.True(listening.Wait(20000));
                // The same port was passed to the child through info.Environment; setting it in
                // this process tells the game's client where to connect.
                Environment.SetEnvironmentVariable("NAKAMA_PORT", port);
            }

            public void Dispose()
            {
                // Dispose can run twice, once explicitly and once at the end of the using, so an
                // exited process is left alone.
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit();
                }
            }
        }

        /// <summary>Runs frames (and the opponent's Update) in step with real time until done or the time is up.</summary>
        private static void Pump(NakamaNetworkManager opponent, float seconds, Func<bool> done = null)
        {
            // The frame count is capped at seconds / FrameStep; with a step of 0.02,
            // Pump(opponent, 2) runs at most 100 frames. Done is checked before each frame, so a
            // condition that is already true runs none.
            for (int i = 0; i < seconds / EngineLoop.FrameStep && (done == null || !done()); i++)
            {
                EngineLoop.Step();
                // The opponent was made with new, so nothing else calls its Update; calling it
                // here each frame lets it process its network traffic, and a null opponent is
                // skipped.
                opponent?.GetType().GetMethod("Update", Any).Invoke(opponent, null);
                // The short sleep lets the server and sockets deliver messages between frames, so
                // every frame takes at least 2 ms of real time.
                Thread.Sleep(2);
            }
            // Fails the test if time ran out before done became true; with no condition, Pump only
            // runs frames.
            Assert.True(done == null || done());
        }

        /// <summary>
        /// Looked up on each use because every scene load replaces the controller; it is null until
        /// a game scene is loaded.
        /// </summary>
        private static GameController Game => UnityEngine.Object.FindObjectOfType<GameController>();

        private static int Turn()
        {
            // Whose turn it is, read from the controller's private game logic.
            return ((GameLogic)typeof(GameController).GetField("gameLogic", Any).GetValue(Game)).CurrentPlayerTurn;
        }

        private static Player Seat(int seat)
        {
            // Seat index into the controller's private players array; in Ludo the opponent holds
            // seat 2.
            return ((Player[])typeof(GameController).GetField("players", Any).GetValue(Game))[seat];
        }

        private static bool InScene(string name)
        {
            return SceneManager.GetActiveScene().name == name;
        }

        /// <summary>The menu as the host starts it, then the game, its online button, a colour and play.</summary>
        private static void ChooseOnline(GameType gameType = GameType.Ludo)
        {
            // The flag is static, so it is cleared before the menu loads in case an earlier test
            // left it set.
            Utility.isFakePlayerAdded = false;
            EngineLoop.LoadFirstScene();
            // One frame lets the menu build its objects before the clicks look them up.
            EngineLoop.Step();
            Host.Program.Execute(gameType == GameType.Ludo ? "click LudoButton" : "click SnakeButton");
            Host.Program.Execute("click OnlineButton");
            Host.Program.Execute("click Red");
            Host.Program.Execute("click PlayButton");
        }

        /// <summary>
        /// The opponent (registered first, so the server's first handle: the master client) queues, this game
        /// chooses online, both are matched and the match starts in the game's scene with the opponent's turn.
        /// </summary>
        private static NakamaNetworkManager StartMatch(List<NetworkData> received, GameType gameType = GameType.Ludo)
        {
            TestGame.Reset();
            bool queued = false;
            // The opponent must register under its own device ID during its Awake and Start; the
            // ID is switched back afterwards so this game registers as a different user.
            PlayerPrefs.SetString("ID", "device-b");
            NakamaNetworkManager opponent = new NakamaNetworkManager();
            PlayerOnNetwork bea = new PlayerOnNetwork { Name = "Bea", ColorType = ColorType.Red, AvtaarIndex = 3 };
            // Callbacks are assigned before Awake and Start run. Once its network is up, the
            // opponent queues for a random room and sets queued.
            opponent.OnNetworkInitilization = () => { opponent.CreateOrJoinRandomRoom(bea); queued = true; };
            opponent.OnNetworkPlayerConnected = player => { };
            opponent.OnDataRecieved = data => received.Add(Utility.ConvertToNetworkData(data));
            opponent.ReadyToPlay = opponent.ReadyForGame;
            opponent.OnLeaveRoom = state => { };
            // Awake then Start, in the order the engine would call them.
            typeof(NakamaNetworkManager).GetMethod("Awake", Any).Invoke(opponent, null);
            typeof(NakamaNetworkManager).GetMethod("Start", Any).Invoke(opponent, null);
            PlayerPrefs.SetString("ID", "device-a");
            // Waits until the opponent has queued, so it is registered before this game starts
            // matchmaking.
            Pump(opponent, 30, () => queued);

            ChooseOnline(gameType);
            // The opponent takes seat 2 in Ludo and seat 1 in Snake; the match counts as started
            // once that seat has the turn.
            int opponentSeat = gameType == GameType.Ludo ? 2 : 1;
            // The scene name must match the game type's enum name ("Ludo" or "Snake"), and the
            // controller must have its network link set.
            Pump(opponent, 20, () => InScene(gameType.ToString()) && Game != null && Game.iNetwork != null && Turn() == opponentSeat);
            Assert.Equal("Bea", Utility.GetSceneData().Players[1].Name);
            // The opponent asked for Red, which this game also chose, so the opponent is shown as
            // Blue.
            Assert.Equal(ColorType.Blue, Utility.GetSceneData().Players[1].ColorType);
            return opponent;
        }

        [Fact]
        public void OpponentsRollAndTokenAreReplayed_DiceOutOfRangeAndTokenBeforeRollDropped()
        {
            using Server server = new Server();
            NakamaNetworkManager opponent = StartMatch(new List<NetworkData>());
            Token token = (Token)Seat(2).Tokens[0];

            // A roll of 7 is outside 1 to 6 and must be dropped; the token message that follows
            // then has no roll to act on, so the token stays in its pocket.
            opponent.Send(Utility.CreateNetworkData(EventTypes.DiceClicked, 7));
            opponent.Send(Utility.CreateNetworkData(EventTypes.TokenCliked, 0, 0));
            Pump(opponent, 2);
            Assert.False(token.IsOutOfPocket);

            // A six lets a token leave the pocket; the token message goes only after two seconds,
            // so the roll is applied first.
            opponent.Send(Utility.CreateNetworkData(EventTypes.DiceClicked, 6));
            Pump(opponent, 2);
            opponent.Send(Utility.CreateNetworkData(EventTypes.TokenCliked, 0, 0));
            Pump(opponent, 3, () => token.IsOutOfPocket);
        }

        [Fact]
        public void AloneForSevenSeconds_TheBotJoinsAndPlays()
        {
            using Server server = new Server();
            TestGame.Reset();
            ChooseOnline();
            // 6.5 s is still under the seven-second wait, so the mode must still be random
            // multiplayer.
            Pump(null, 6.5f);
            Assert.Equal(GameMode.RandomMultiplayer, Utility.GetSceneData().GameMode);
            Pump(null, 10, () => InScene("Ludo") && Game != null && Seat(2).IsActive);
            Assert.Equal(GameMode.FakeMultiplayer, Utility.GetSceneData().GameMode);
            Assert.Equal(PlayerType.Computer, Seat(2).PlayerType);
            // Waits for the bot's turn, then for the turn to come back to seat 0, which shows the
            // bot rolls and passes on its own.
            Pump(null, 20, () => Turn() == 2);
            Pump(null, 20, () => Turn() == 0);
        }

        [Theory]
        [InlineData(true, GameType.Ludo)]
        [InlineData(false, GameType.Ludo)]
        [InlineData(false, GameType.Snake)]
        public void ThirdSkippedTurnEndsTheMatch(bool mine, GameType gameType)
        {
            using Server server = new Server();
            List<NetworkData> received = new List<NetworkData>();
            NakamaNetworkManager opponent = StartMatch(received, gameType);
            if (mine)
            {
                for (int skip = 1; skip <= 3; skip++)
                {
                    // The opponent's time-up hands the turn to seat 0.
                    opponent.Send(Utility.CreateNetworkData(EventTypes.TimeUp, 0, 0, 1));
                    Pump(opponent, 2, () => Turn() == 0);
                    // Fourteen seconds without input lets this game's turn time out; the
                    // opponent's Update is not run here, so its resulting message is read by the
                    // Pump that follows.
                    EngineLoop.Run(14);
                    // The opponent records every message, so the count grows by one each round and
                    // the n-th message must report n skips: 1, then 2, then 3.
                    Pump(opponent, 3, () => received.Count == skip);
                    Assert.Equal(skip, received[skip - 1].SkippedTurns);
                }
            }
            else
            {
                // The opponent reports its third skip in a single message.
                opponent.Send(Utility.CreateNetworkData(EventTypes.TimeUp, 0, 0, 3));
            }
            Pump(opponent, 5, () => InScene("GameOver"));
            // The side that skipped three times loses, so this game wins only when the opponent
            // was the one skipping.
            Assert.Equal(!mine, Utility.GetSceneData().GameOverData.IsGameWon);
        }

        /// <summary>
        /// A rematch asked while the match was ending is offered when the result opens, and YES tells
        /// the opponent; a new match asked again after no answer counts down again.
        /// </summary>
        [Theory]
        [InlineData(true, GameType.Ludo)]
        [InlineData(true, GameType.Snake)]
        [InlineData(false, GameType.Ludo)]
        public void RematchOnTheResultScreen(bool askedBeforeTheResult, GameType gameType)
        {
            using Server server = new Server();
            List<NetworkData> received = new List<NetworkData>();
            NakamaNetworkManager opponent = StartMatch(received, gameType);
            // Ends the match at once through the opponent's third skip, so the result screen
            // follows.
            opponent.Send(Utility.CreateNetworkData(EventTypes.TimeUp, 0, 0, 3));
            if (askedBeforeTheResult)
            {
                // The rematch request arrives before the result screen is open; the YES prompt
                // must still appear once it opens.
                opponent.Replay();
                Pump(opponent, 5, () => InScene("GameOver") && Host.Program.FindObject("YES") != null);
                Pump(opponent, 1);
                Host.Program.Execute("click YES");
                // YES must both send Accept to the opponent and reload the game's scene.
                Pump(opponent, 3, () => received.Any(d => d.EventTypes == EventTypes.Accept) && InScene(gameType.ToString()));
                return;
            }
            Pump(opponent, 5, () => InScene("GameOver") && Host.Program.FindObject("NewMatchButton").activeInHierarchy);
            Host.Program.Execute("click NewMatchButton");
            // The opponent never answers, so the no-response box must open within four seconds.
            Pump(opponent, 4, () => Host.Program.FindObject("NoResponseBox").activeSelf);
            Host.Program.Execute("click NoResponseBox/OkButton");
            // Asking again after dismissing the box must restart the rematch countdown, not reopen
            // the box.
            Host.Program.Execute("click NewMatchButton");
            Pump(opponent, 1.5f);
            Assert.True(Host.Program.FindObject("RematchTimer").activeSelf);
            Assert.False(Host.Program.FindObject("NoResponseBox").activeSelf);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OpponentLeavingWins_LosingTheServerLoses(bool opponentLeaves)
        {
            using Server server = new Server();
            NakamaNetworkManager opponent = StartMatch(new List<NetworkData>());
            if (opponentLeaves)
            {
                // The opponent stops on its side and so leaves the match.
                opponent.StopMatchMaking();
            }
            else
            {
                // Stopping the server drops this game's connection; the Dispose at the end of the
                // using then finds the process already exited.
                server.Dispose();
            }
            Pump(opponent, 2, () => Host.Program.FindObject("OK") != null);
            Assert.Contains(opponentLeaves ? "Opponent Left" : "Unable to connect", Host.Program.Show(""));
            Host.Program.Execute("click OK");
            Pump(opponent, 2, () => InScene("GameOver"));
            // Winning when the opponent left, losing when the server went away.
            Assert.Equal(opponentLeaves, Utility.GetSceneData().GameOverData.IsGameWon);
        }
    }
}

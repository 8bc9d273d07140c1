// Stand-in for the Nakama game server (the realtime server the game's NakamaNetworkManager talks to): a console
// program on 127.0.0.1, port from the environment variable NAKAMA_PORT (default 7350; 0 picks a free one),
// speaking the line-delimited JSON protocol described at the top of stubs/Nakama/NClient.cs.
// It does device register and login, matchmaking that pairs tickets two at a time, match join, match data
// relayed to the other members of the match, and presence join and leave (a closed connection leaves).
// Everything is kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace NakamaServer
{
    /// <summary>
    /// Starts the server and serves until the process is stopped.
    /// </summary>
    public static class Program
    {
        /// <summary>Listens on 127.0.0.1:NAKAMA_PORT and serves each connection on its own thread.</summary>
        public static void Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("NAKAMA_PORT");
            TcpListener listener = new TcpListener(IPAddress.Loopback, string.IsNullOrEmpty(port) ? 7350 : int.Parse(port));
            listener.Start();
            Console.WriteLine("Nakama stand-in listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Server server = new Server();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => server.Serve(client)) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>
    /// One connection: after login it carries the user's session.
    /// </summary>
    internal sealed class Connection
    {
        public StreamWriter Writer;
        public string UserId;
        public string Handle;
        public string SessionId;

        /// <summary>The presence of this session: {"userId","sessionId","handle"}.</summary>
        public JsonObject Presence()
        {
            return new JsonObject { ["userId"] = UserId, ["sessionId"] = SessionId, ["handle"] = Handle };
        }
    }

    /// <summary>
    /// A match made by the matchmaker: its members, and those of them who have joined.
    /// </summary>
    internal sealed class Match
    {
        public string Id;
        public List<Connection> Members = new List<Connection>();
        public HashSet<Connection> Joined = new HashSet<Connection>();
    }

    /// <summary>
    /// The server's state and its answers, all under one lock.
    /// </summary>
    internal sealed class Server
    {
        private readonly object sync = new object();
        private readonly Dictionary<string, string[]> devices = new Dictionary<string, string[]>();
        private readonly List<(Connection owner, string ticket, long size)> tickets = new List<(Connection, string, long)>();
        private readonly Dictionary<string, Match> matches = new Dictionary<string, Match>();

        /// <summary>Reads the connection's requests until it closes, then makes it leave.</summary>
        public void Serve(TcpClient client)
        {
            Connection conn = new Connection();
            conn.Writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 0)
                    {
                        lock (sync)
                        {
                            Handle(conn, JsonNode.Parse(line).AsObject());
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is System.Text.Json.JsonException)
            {
            }
            lock (sync)
            {
                Leave(conn);
            }
            client.Close();
        }

        /// <summary>Answers one request.</summary>
        private void Handle(Connection conn, JsonObject req)
        {
            string cid = (string)req["cid"];
            string op = (string)req["op"];
            if (op != "login" && conn.SessionId == null)
            {
                Error(conn, cid, 401, "Not logged in.");
                return;
            }
            switch (op)
            {
                case "login":
                    Login(conn, cid, (string)req["deviceId"], (bool)req["create"]);
                    break;
                case "matchmake_add":
                    MatchmakeAdd(conn, cid, (long)req["size"]);
                    break;
                case "matchmake_remove":
                    tickets.RemoveAll(t => t.owner == conn && t.ticket == (string)req["ticket"]);
                    Send(conn, new JsonObject { ["op"] = "ok", ["cid"] = cid });
                    break;
                case "match_join":
                    Join(conn, cid, (string)req["token"] ?? (string)req["matchId"]);
                    break;
                case "match_data_send":
                    Relay(conn, cid, req);
                    break;
                default:
                    Error(conn, cid, 400, "Unknown op " + op + ".");
                    break;
            }
        }

        /// <summary>Register (create) or log in by device id; the connection gets a new session.</summary>
        private void Login(Connection conn, string cid, string deviceId, bool create)
        {
            string[] user;
            bool known = devices.TryGetValue(deviceId ?? "", out user);
            if (string.IsNullOrEmpty(deviceId) || create == known)
            {
                Error(conn, cid, create ? 409 : 404, create ? "Device already registered." : "Device not registered.");
                return;
            }
            if (create)
            {
                // Handles user0001, user0002, ... sort in registration order.
                user = new[] { Guid.NewGuid().ToString("N"), "user" + (devices.Count + 1).ToString("D4") };
                devices[deviceId] = user;
            }
            conn.UserId = user[0];
            conn.Handle = user[1];
            conn.SessionId = Guid.NewGuid().ToString("N");
            Console.WriteLine((create ? "registered " : "logged in ") + conn.Handle + " (device " + deviceId + ")");
            Send(conn, new JsonObject { ["op"] = "session", ["cid"] = cid, ["token"] = conn.SessionId, ["userId"] = conn.UserId, ["handle"] = conn.Handle });
        }

        /// <summary>
        /// Queues a ticket; once enough tickets of that size from different sessions wait, they make a match
        /// and each owner is told (after the ticket reply).
        /// </summary>
        private void MatchmakeAdd(Connection conn, string cid, long size)
        {
            string ticket = Guid.NewGuid().ToString("N");
            tickets.Add((conn, ticket, size));
            Send(conn, new JsonObject { ["op"] = "matchmake_ticket", ["cid"] = cid, ["ticket"] = ticket });
            Console.WriteLine(conn.Handle + " is matchmaking (size " + size + ")");
            List<(Connection owner, string ticket, long size)> picked = new List<(Connection, string, long)>();
            foreach (var t in tickets)
            {
                if (t.size == size && !picked.Exists(p => p.owner == t.owner))
                {
                    picked.Add(t);
                }
            }
            if (picked.Count < size)
            {
                return;
            }
            picked.RemoveRange((int)size, picked.Count - (int)size);
            Match match = new Match { Id = Guid.NewGuid().ToString("N") };
            JsonArray presences = new JsonArray();
            foreach (var t in picked)
            {
                tickets.Remove(t);
                match.Members.Add(t.owner);
                presences.Add(t.owner.Presence());
            }
            matches[match.Id] = match;
            Console.WriteLine("matched " + presences.ToJsonString() + " in match " + match.Id);
            foreach (Connection member in match.Members)
            {
                Send(member, new JsonObject { ["op"] = "matchmake_matched", ["token"] = match.Id, ["self"] = member.Presence(), ["presences"] = presences.DeepClone() });
            }
        }

        /// <summary>Joins the match the token names; the members who joined before are told.</summary>
        private void Join(Connection conn, string cid, string token)
        {
            Match match;
            if (token == null || !matches.TryGetValue(token, out match))
            {
                Error(conn, cid, 404, "Match not found.");
                return;
            }
            if (!match.Members.Contains(conn))
            {
                match.Members.Add(conn);
            }
            match.Joined.Add(conn);
            JsonArray presences = new JsonArray();
            foreach (Connection member in match.Joined)
            {
                presences.Add(member.Presence());
            }
            Send(conn, new JsonObject { ["op"] = "match", ["cid"] = cid, ["id"] = match.Id, ["self"] = conn.Presence(), ["presences"] = presences });
            Console.WriteLine(conn.Handle + " joined match " + match.Id);
            Tell(match, conn, new JsonObject { ["op"] = "match_presence", ["matchId"] = match.Id, ["joins"] = new JsonArray(conn.Presence()), ["leaves"] = new JsonArray() }, true);
        }

        /// <summary>Relays match data to the other members of the match (joined or about to join).</summary>
        private void Relay(Connection conn, string cid, JsonObject req)
        {
            Match match;
            if (!matches.TryGetValue((string)req["matchId"] ?? "", out match) || !match.Members.Contains(conn))
            {
                Error(conn, cid, 404, "Not in that match.");
                return;
            }
            Console.WriteLine(conn.Handle + " sends op " + (long)req["opCode"] + ": " + Encoding.UTF8.GetString(Convert.FromBase64String((string)req["data"])));
            Tell(match, conn, new JsonObject { ["op"] = "match_data", ["matchId"] = match.Id, ["opCode"] = (long)req["opCode"], ["data"] = (string)req["data"], ["presence"] = conn.Presence() }, false);
            Send(conn, new JsonObject { ["op"] = "ok", ["cid"] = cid });
        }

        /// <summary>A closed connection: its tickets go, and it leaves its matches (the joined members are told).</summary>
        private void Leave(Connection conn)
        {
            tickets.RemoveAll(t => t.owner == conn);
            foreach (Match match in new List<Match>(matches.Values))
            {
                if (match.Members.Remove(conn))
                {
                    match.Joined.Remove(conn);
                    Console.WriteLine(conn.Handle + " left match " + match.Id);
                    Tell(match, conn, new JsonObject { ["op"] = "match_presence", ["matchId"] = match.Id, ["joins"] = new JsonArray(), ["leaves"] = new JsonArray(conn.Presence()) }, true);
                    if (match.Members.Count == 0)
                    {
                        matches.Remove(match.Id);
                    }
                }
            }
        }

        /// <summary>Sends a message to every member but one (only those who joined, if asked).</summary>
        private void Tell(Match match, Connection except, JsonObject msg, bool joinedOnly)
        {
            foreach (Connection member in match.Members)
            {
                if (member != except && (!joinedOnly || match.Joined.Contains(member)))
                {
                    Send(member, msg.DeepClone().AsObject());
                }
            }
        }

        private static void Error(Connection conn, string cid, int code, string message)
        {
            Send(conn, new JsonObject { ["op"] = "error", ["cid"] = cid, ["code"] = code, ["message"] = message });
        }

        /// <summary>Writes one line; a connection that is gone is left to its reader to close.</summary>
        private static void Send(Connection conn, JsonObject msg)
        {
            try
            {
                conn.Writer.WriteLine(msg.ToJsonString());
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
        }
    }
}

// Stand-in for the Nakama Unity client (namespace Nakama): results and realtime events, plain, called members only.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace Nakama
{
    /// <summary>A logged-in user's session.</summary>
    public interface INSession
    {
        /// <summary>The session token the server issued.</summary>
        string Token { get; }
    }

    /// <summary>A failed request.</summary>
    public interface INError
    {
        /// <summary>The server's error code (-1: no connection).</summary>
        int Code { get; }

        /// <summary>What went wrong.</summary>
        string Message { get; }
    }

    /// <summary>A place in the matchmaker queue.</summary>
    public interface INMatchmakeTicket
    {
        /// <summary>The ticket id.</summary>
        string Ticket { get; }
    }

    /// <summary>A user in a match or matchmake result.</summary>
    public interface INUserPresence
    {
        /// <summary>The user's handle (name).</summary>
        string Handle { get; }

        /// <summary>The user's id.</summary>
        string UserId { get; }

        /// <summary>The connection's session id.</summary>
        string SessionId { get; }
    }

    /// <summary>A joined match.</summary>
    public interface INMatch
    {
        /// <summary>The match id.</summary>
        string Id { get; }

        /// <summary>This client's presence in the match.</summary>
        INUserPresence Self { get; }

        /// <summary>The users in the match.</summary>
        IList<INUserPresence> Presence { get; }
    }

    /// <summary>The matchmaker's result for a ticket.</summary>
    public interface INMatchmakeMatched
    {
        /// <summary>The token that joins the match.</summary>
        string Token { get; }

        /// <summary>This client's presence.</summary>
        INUserPresence Self { get; }

        /// <summary>All matched users, this one included.</summary>
        IList<INUserPresence> Presence { get; }
    }

    /// <summary>Data another member sent to the match.</summary>
    public interface INMatchData
    {
        /// <summary>The match id.</summary>
        string Id { get; }

        /// <summary>The sender's op code.</summary>
        long OpCode { get; }

        /// <summary>The bytes sent.</summary>
        byte[] Data { get; }

        /// <summary>The sender.</summary>
        INUserPresence Presence { get; }
    }

    /// <summary>Users joining and leaving a match.</summary>
    public interface INMatchPresence
    {
        /// <summary>The match id.</summary>
        string Id { get; }

        /// <summary>Users who joined.</summary>
        IList<INUserPresence> Join { get; }

        /// <summary>Users who left.</summary>
        IList<INUserPresence> Leave { get; }
    }

    /// <summary>OnMatchmakeMatched's argument.</summary>
    public class NMatchmakeMatchedEventArgs : EventArgs
    {
        /// <summary>The result.</summary>
        public INMatchmakeMatched Matched { get; private set; }

        internal NMatchmakeMatchedEventArgs(INMatchmakeMatched matched)
        {
            Matched = matched;
        }
    }

    /// <summary>OnMatchData's argument.</summary>
    public class NMatchDataEventArgs : EventArgs
    {
        /// <summary>The data.</summary>
        public INMatchData Data { get; private set; }

        internal NMatchDataEventArgs(INMatchData data)
        {
            Data = data;
        }
    }

    /// <summary>OnMatchPresence's argument.</summary>
    public class NMatchPresenceEventArgs : EventArgs
    {
        /// <summary>The joins and leaves.</summary>
        public INMatchPresence MatchPresence { get; private set; }

        internal NMatchPresenceEventArgs(INMatchPresence matchPresence)
        {
            MatchPresence = matchPresence;
        }
    }

    internal sealed class NSession : INSession
    {
        public string Token { get; }

        public NSession(string token)
        {
            Token = token;
        }
    }

    internal sealed class NError : INError
    {
        public int Code { get; }
        public string Message { get; }

        public NError(int code, string message)
        {
            Code = code;
            Message = message;
        }
    }

    internal sealed class NMatchmakeTicket : INMatchmakeTicket
    {
        public string Ticket { get; }

        public NMatchmakeTicket(string ticket)
        {
            Ticket = ticket;
        }
    }

    internal sealed class NUserPresence : INUserPresence
    {
        public string Handle { get; }
        public string UserId { get; }
        public string SessionId { get; }

        public NUserPresence(JsonNode p)
        {
            Handle = (string)p["handle"];
            UserId = (string)p["userId"];
            SessionId = (string)p["sessionId"];
        }

        /// <summary>Reads a JSON array of presences (none when missing).</summary>
        public static IList<INUserPresence> List(JsonNode array)
        {
            List<INUserPresence> list = new List<INUserPresence>();
            if (array != null)
            {
                foreach (JsonNode p in array.AsArray())
                {
                    list.Add(new NUserPresence(p));
                }
            }
            return list;
        }
    }

    internal sealed class NMatch : INMatch
    {
        public string Id { get; }
        public INUserPresence Self { get; }
        public IList<INUserPresence> Presence { get; }

        public NMatch(JsonObject m)
        {
            Id = (string)m["id"];
            Self = new NUserPresence(m["self"]);
            Presence = NUserPresence.List(m["presences"]);
        }
    }

    internal sealed class NMatchmakeMatched : INMatchmakeMatched
    {
        public string Token { get; }
        public INUserPresence Self { get; }
        public IList<INUserPresence> Presence { get; }

        public NMatchmakeMatched(JsonObject m)
        {
            Token = (string)m["token"];
            Self = new NUserPresence(m["self"]);
            Presence = NUserPresence.List(m["presences"]);
        }
    }

    internal sealed class NMatchData : INMatchData
    {
        public string Id { get; }
        public long OpCode { get; }
        public byte[] Data { get; }
        public INUserPresence Presence { get; }

        public NMatchData(JsonObject m)
        {
            Id = (string)m["matchId"];
            OpCode = (long)m["opCode"];
            Data = Convert.FromBase64String((string)m["data"] ?? string.Empty);
            Presence = new NUserPresence(m["presence"]);
        }
    }

    internal sealed class NMatchPresence : INMatchPresence
    {
        public string Id { get; }
        public IList<INUserPresence> Join { get; }
        public IList<INUserPresence> Leave { get; }

        public NMatchPresence(JsonObject m)
        {
            Id = (string)m["matchId"];
            Join = NUserPresence.List(m["joins"]);
            Leave = NUserPresence.List(m["leaves"]);
        }
    }
}

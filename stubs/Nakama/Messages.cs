// Stand-in for the Nakama Unity client (namespace Nakama): the request messages, plain, called members only.
// Their wire form is described at the top of NClient.cs.
using System;
using System.Text.Json.Nodes;

namespace Nakama
{
    /// <summary>
    /// A request whose reply gives a T.
    /// </summary>
    public interface INCollatedMessage<T>
    {
        /// <summary>The request line without its cid.</summary>
        JsonObject Payload();

        /// <summary>Reads the result from the reply line.</summary>
        T Parse(JsonObject reply);
    }

    /// <summary>
    /// Device authentication for Register and Login.
    /// </summary>
    public class NAuthenticateMessage
    {
        /// <summary>The device id sent to the server.</summary>
        internal string DeviceId { get; private set; }

        private NAuthenticateMessage()
        {
        }

        /// <summary>Authenticates by device id.</summary>
        public static NAuthenticateMessage Device(string id)
        {
            return new NAuthenticateMessage { DeviceId = id };
        }
    }

    /// <summary>
    /// Puts this user in the matchmaker for a match of the given size; gives the ticket.
    /// </summary>
    public class NMatchmakeAddMessage : INCollatedMessage<INMatchmakeTicket>
    {
        private long size;

        private NMatchmakeAddMessage()
        {
        }

        /// <summary>Asks for a match of requiredCount users.</summary>
        public static NMatchmakeAddMessage Default(long requiredCount)
        {
            return new NMatchmakeAddMessage { size = requiredCount };
        }

        JsonObject INCollatedMessage<INMatchmakeTicket>.Payload()
        {
            return new JsonObject { ["op"] = "matchmake_add", ["size"] = size };
        }

        INMatchmakeTicket INCollatedMessage<INMatchmakeTicket>.Parse(JsonObject reply)
        {
            return new NMatchmakeTicket((string)reply["ticket"]);
        }
    }

    /// <summary>
    /// Takes a ticket out of the matchmaker; gives true.
    /// </summary>
    public class NMatchmakeRemoveMessage : INCollatedMessage<bool>
    {
        private string ticket;

        private NMatchmakeRemoveMessage()
        {
        }

        /// <summary>Removes the ticket.</summary>
        public static NMatchmakeRemoveMessage Default(INMatchmakeTicket ticket)
        {
            return new NMatchmakeRemoveMessage { ticket = ticket.Ticket };
        }

        JsonObject INCollatedMessage<bool>.Payload()
        {
            return new JsonObject { ["op"] = "matchmake_remove", ["ticket"] = ticket };
        }

        bool INCollatedMessage<bool>.Parse(JsonObject reply)
        {
            return true;
        }
    }

    /// <summary>
    /// Joins the match a matchmaker token names; gives the match.
    /// </summary>
    public class NMatchJoinMessage : INCollatedMessage<INMatch>
    {
        private string token;

        private NMatchJoinMessage()
        {
        }

        /// <summary>Joins by the token of a matchmake result.</summary>
        public static NMatchJoinMessage Default(string token)
        {
            return new NMatchJoinMessage { token = token };
        }

        JsonObject INCollatedMessage<INMatch>.Payload()
        {
            return new JsonObject { ["op"] = "match_join", ["token"] = token };
        }

        INMatch INCollatedMessage<INMatch>.Parse(JsonObject reply)
        {
            return new NMatch(reply);
        }
    }

    /// <summary>
    /// Sends data to the other members of a match; gives true once the server took it.
    /// </summary>
    public class NMatchDataSendMessage : INCollatedMessage<bool>
    {
        private string matchId;
        private long opCode;
        private byte[] data;

        private NMatchDataSendMessage()
        {
        }

        /// <summary>Sends data under an op code to the match.</summary>
        public static NMatchDataSendMessage Default(string matchId, long opCode, byte[] data)
        {
            return new NMatchDataSendMessage { matchId = matchId, opCode = opCode, data = data };
        }

        JsonObject INCollatedMessage<bool>.Payload()
        {
            return new JsonObject
            {
                ["op"] = "match_data_send",
                ["matchId"] = matchId,
                ["opCode"] = opCode,
                ["data"] = Convert.ToBase64String(data)
            };
        }

        bool INCollatedMessage<bool>.Parse(JsonObject reply)
        {
            return true;
        }
    }
}

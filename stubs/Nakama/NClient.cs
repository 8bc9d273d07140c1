// Stand-in for the Nakama Unity client (namespace Nakama, the old 0.x/1.x API): plain, called members only.
//
// Transport: one TCP connection to the server stand-in (stubs/NakamaServer) at the host named by the
// environment variable NAKAMA_HOST (default 127.0.0.1) and the port NAKAMA_PORT (default 7350),
// whatever Host()/Port()/SSL() the builder was given. The connection is opened by the first
// Register/Login and carries the session from then on; Connect sends nothing. Disconnect closes it.
//
// Protocol: UTF-8, one JSON object per line ("\n"), field "op" names the message.
// Every client request carries "cid" (a string) and the server answers it with exactly one line
// carrying the same "cid": the reply named below, or
//   {"op":"error","cid":..,"code":<int>,"message":".."}
// A presence is {"userId":"..","sessionId":"..","handle":".."}.
//
// Client -> server (request -> reply):
//   {"op":"login","cid","deviceId":"..","create":true|false}
//        create=true is Register (error if the device is known), false is Login (error if unknown)
//        -> {"op":"session","cid","token":"..","userId":"..","handle":".."}
//   {"op":"matchmake_add","cid","size":2}            -> {"op":"matchmake_ticket","cid","ticket":".."}
//   {"op":"matchmake_remove","cid","ticket":".."}     -> {"op":"ok","cid"}
//   {"op":"match_join","cid","token":".."}  (or "matchId":"..")
//        -> {"op":"match","cid","id":"<matchId>","self":<presence>,"presences":[<presence>...]}
//   {"op":"match_data_send","cid","matchId":"..","opCode":<long>,"data":"<base64>"} -> {"op":"ok","cid"}
//
// Server -> client, unasked (no "cid"):
//   {"op":"matchmake_matched","token":"..","self":<presence>,"presences":[<presence>...]}
//   {"op":"match_data","matchId":"..","opCode":<long>,"data":"<base64>","presence":<sender presence>}
//   {"op":"match_presence","matchId":"..","joins":[<presence>...],"leaves":[<presence>...]}
// A closed connection is the client leaving: the server tells the other match members by match_presence.
//
// Callbacks and events run on a background thread (the connect task or the reader thread), as the
// real client's do; an exception thrown by one is printed and the reader goes on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace Nakama
{
    /// <summary>
    /// The client the game talks to: authentication, the socket, requests and the realtime events.
    /// </summary>
    public interface INClient
    {
        /// <summary>Raised when the socket closes, from either side.</summary>
        event EventHandler OnDisconnect;

        /// <summary>Raised when users join or leave a match this client is in.</summary>
        event EventHandler<NMatchPresenceEventArgs> OnMatchPresence;

        /// <summary>Raised when the matchmaker has found the players for a ticket.</summary>
        event EventHandler<NMatchmakeMatchedEventArgs> OnMatchmakeMatched;

        /// <summary>Raised when match data from another member arrives.</summary>
        event EventHandler<NMatchDataEventArgs> OnMatchData;

        /// <summary>Creates the user for the device and gives its session.</summary>
        void Register(NAuthenticateMessage message, Action<INSession> callback, Action<INError> errback);

        /// <summary>Logs the device's existing user in and gives its session.</summary>
        void Login(NAuthenticateMessage message, Action<INSession> callback, Action<INError> errback);

        /// <summary>Opens the realtime socket for the session.</summary>
        void Connect(INSession session, Action<bool> callback);

        /// <summary>Closes the socket.</summary>
        void Disconnect();

        /// <summary>Sends a request and gives its result.</summary>
        void Send<T>(INCollatedMessage<T> message, Action<T> callback, Action<INError> errback);
    }

    /// <summary>
    /// The client over the line-delimited JSON protocol described at the top of this file.
    /// </summary>
    public class NClient : INClient
    {
        /// <summary>
        /// Builds a client. Whatever host, port and SSL are given, the stand-in connects to
        /// NAKAMA_HOST:NAKAMA_PORT.
        /// </summary>
        public class Builder
        {
            /// <summary>Starts a builder for the server key (the stand-in server asks for none).</summary>
            public Builder(string serverKey)
            {
            }

            /// <summary>Takes the host named in the code; it is never contacted.</summary>
            public Builder Host(string host)
            {
                return this;
            }

            /// <summary>Takes the port named in the code; NAKAMA_PORT is used instead.</summary>
            public Builder Port(uint port)
            {
                return this;
            }

            /// <summary>Takes the SSL flag named in the code; the loopback connection is plain.</summary>
            public Builder SSL(bool enable)
            {
                return this;
            }

            /// <summary>Builds the client.</summary>
            public NClient Build()
            {
                return new NClient();
            }
        }

        private readonly object sync = new object();
        private readonly Dictionary<string, Action<JsonObject>> pending = new Dictionary<string, Action<JsonObject>>();
        private TcpClient tcp;
        private StreamWriter writer;
        private int nextCid;
        private bool connected;

        /// <inheritdoc/>
        public event EventHandler OnDisconnect;

        /// <inheritdoc/>
        public event EventHandler<NMatchPresenceEventArgs> OnMatchPresence;

        /// <inheritdoc/>
        public event EventHandler<NMatchmakeMatchedEventArgs> OnMatchmakeMatched;

        /// <inheritdoc/>
        public event EventHandler<NMatchDataEventArgs> OnMatchData;

        private NClient()
        {
        }

        /// <inheritdoc/>
        public void Register(NAuthenticateMessage message, Action<INSession> callback, Action<INError> errback)
        {
            Authenticate(message, true, callback, errback);
        }

        /// <inheritdoc/>
        public void Login(NAuthenticateMessage message, Action<INSession> callback, Action<INError> errback)
        {
            Authenticate(message, false, callback, errback);
        }

        /// <summary>
        /// Calls back true when the connection that logged the session in is open.
        /// </summary>
        public void Connect(INSession session, Action<bool> callback)
        {
            bool open;
            lock (sync)
            {
                open = tcp != null && session != null;
                connected = open;
            }
            Task.Run(() => callback(open));
        }

        /// <summary>
        /// Closes the connection; the reader then raises OnDisconnect.
        /// </summary>
        public void Disconnect()
        {
            lock (sync)
            {
                if (tcp != null)
                {
                    tcp.Close();
                }
            }
        }

        /// <inheritdoc/>
        public void Send<T>(INCollatedMessage<T> message, Action<T> callback, Action<INError> errback)
        {
            Request(message.Payload(), reply => callback(message.Parse(reply)), errback);
        }

        /// <summary>
        /// Opens the connection if needed (off the caller's thread), then sends the login request.
        /// </summary>
        private void Authenticate(NAuthenticateMessage message, bool create, Action<INSession> callback, Action<INError> errback)
        {
            Task.Run(() =>
            {
                try
                {
                    Open();
                }
                catch (Exception e)
                {
                    errback(new NError(-1, "Could not reach the server: " + e.Message));
                    return;
                }
                JsonObject request = new JsonObject { ["op"] = "login", ["deviceId"] = message.DeviceId, ["create"] = create };
                Request(request, reply => callback(new NSession((string)reply["token"])), errback);
            });
        }

        /// <summary>
        /// Connects to NAKAMA_HOST:NAKAMA_PORT and starts the reader thread, once per connection.
        /// </summary>
        private void Open()
        {
            lock (sync)
            {
                if (tcp != null)
                {
                    return;
                }
                string host = Environment.GetEnvironmentVariable("NAKAMA_HOST");
                string port = Environment.GetEnvironmentVariable("NAKAMA_PORT");
                TcpClient client = new TcpClient();
                client.Connect(string.IsNullOrEmpty(host) ? "127.0.0.1" : host, string.IsNullOrEmpty(port) ? 7350 : int.Parse(port));
                tcp = client;
                writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                new Thread(() => ReadLoop(client, reader)) { IsBackground = true, Name = "Nakama reader" }.Start();
            }
        }

        /// <summary>
        /// Sends a request with a new cid; the reply goes to onReply, an error reply to errback.
        /// </summary>
        private void Request(JsonObject request, Action<JsonObject> onReply, Action<INError> errback)
        {
            string cid;
            lock (sync)
            {
                if (writer == null)
                {
                    cid = null;
                }
                else
                {
                    cid = (++nextCid).ToString();
                    request["cid"] = cid;
                    pending[cid] = reply =>
                    {
                        if ((string)reply["op"] == "error")
                        {
                            errback(new NError((int)reply["code"], (string)reply["message"]));
                        }
                        else
                        {
                            onReply(reply);
                        }
                    };
                    try
                    {
                        writer.WriteLine(request.ToJsonString());
                    }
                    catch (Exception)
                    {
                        pending.Remove(cid);
                        cid = null;
                    }
                }
            }
            if (cid == null)
            {
                Task.Run(() => errback(new NError(-1, "Not connected to the server.")));
            }
        }

        /// <summary>
        /// Reads server lines until the connection closes: replies go to their requests, the rest
        /// become events. On close, pending requests fail and OnDisconnect is raised if connected.
        /// </summary>
        private void ReadLoop(TcpClient client, StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 0)
                    {
                        try
                        {
                            Dispatch(JsonNode.Parse(line).AsObject());
                        }
                        catch (Exception e) when (!(e is IOException))
                        {
                            // A throwing handler must not end the reader (nor, on this thread, the process).
                            Console.WriteLine("Nakama: a callback threw: " + e);
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
            }
            List<Action<JsonObject>> failed;
            bool wasConnected;
            lock (sync)
            {
                client.Close();
                failed = new List<Action<JsonObject>>(pending.Values);
                pending.Clear();
                wasConnected = connected;
                connected = false;
                tcp = null;
                writer = null;
            }
            JsonObject closed = new JsonObject { ["op"] = "error", ["code"] = -1, ["message"] = "Connection closed." };
            foreach (Action<JsonObject> reply in failed)
            {
                reply(closed);
            }
            if (wasConnected && OnDisconnect != null)
            {
                OnDisconnect(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hands one server message to its request or raises the event it stands for.
        /// </summary>
        private void Dispatch(JsonObject msg)
        {
            string cid = (string)msg["cid"];
            if (cid != null)
            {
                Action<JsonObject> reply;
                lock (sync)
                {
                    if (pending.TryGetValue(cid, out reply))
                    {
                        pending.Remove(cid);
                    }
                }
                if (reply != null)
                {
                    reply(msg);
                }
                return;
            }
            switch ((string)msg["op"])
            {
                case "matchmake_matched":
                    OnMatchmakeMatched?.Invoke(this, new NMatchmakeMatchedEventArgs(new NMatchmakeMatched(msg)));
                    break;
                case "match_data":
                    OnMatchData?.Invoke(this, new NMatchDataEventArgs(new NMatchData(msg)));
                    break;
                case "match_presence":
                    OnMatchPresence?.Invoke(this, new NMatchPresenceEventArgs(new NMatchPresence(msg)));
                    break;
            }
        }
    }
}

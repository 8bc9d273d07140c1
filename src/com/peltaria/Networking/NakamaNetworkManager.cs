using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Com.Peltaria.Common;
using Nakama;
using UnityEngine;
using Utility = Com.Peltaria.Common.Utility;

namespace Com.Peltaria.Networking
{

	/// <summary>   Network manager 1vs1  </summary>
	public class NakamaNetworkManager : MonoBehaviour, INetwork
	{
		/// <summary>   The server's host name.  </summary>
		private string SERVER_HOST = "game-server.example";

		/// <summary>   The server's port.  </summary>
		private uint SERVER_PORT = 443;

		/// <summary>   The server key.  </summary>
		private string SERVER_KEY = "<PRODUCTION_SERVER_KEY>";

		/// <summary>   Whether the server uses SSL.  </summary>
		private bool SERVER_SSL = true;

		/// <summary>   The m custom user identifier  </summary>
		private readonly string customUserId;

		/// <summary>   The client  </summary>
		private INClient client;

		/// <summary>   The match player size  </summary>
		private readonly int matchPlayerSize = 2;

		/// <summary>   The match operations code  </summary>
		private readonly int matchOpsCode = 16;

		/// <summary>   The matchmake ticket  </summary>
		private INMatchmakeTicket matchmakeTicket;

		/// <summary>   The match  </summary>
		private INMatch match;

		/// <summary>   The queue of actions run on the main thread  </summary>
		public ConcurrentQueue<Action> actionQueue;

		/// <summary>   True to use the production server  </summary>
		public bool isProduction;

		/// <summary>   The player on network  </summary>
		public PlayerOnNetwork playerOnNetwork = new PlayerOnNetwork();

		/// <summary>   Gets or sets the handler for network player connected.  </summary>
		/// <value> The on network player connected.  </value>
		public Action<PlayerOnNetwork> OnNetworkPlayerConnected { get; set; }

		/// <summary>   Initializes a new instance of the <see cref="NakamaNetworkManager"/> class.  </summary>
		public NakamaNetworkManager()
		{
			// Client callbacks are queued here, from the client's threads, so that Update runs them
			// on Unity's main thread.
			actionQueue = new ConcurrentQueue<Action>();

			// Ticks are 100 ns units, so dividing by 10000 gives milliseconds: 15,000,000 ticks
			// become 1500. This id appears only in log messages.
			customUserId = "nakama_demo_" + (DateTime.Now.Ticks / 10000);
		}

		/// <summary>   Initializes the server.  </summary>
		private void InitilizeServer()
		{
			if(isProduction)
			{
				SERVER_HOST = "game-server.example";
				SERVER_KEY = "<PRODUCTION_SERVER_KEY>";
			}
			else
			{
				SERVER_HOST = "dev-game-server.example";
				SERVER_KEY = "<DEVELOPMENT_SERVER_KEY>";
			}
			SERVER_PORT = 443;
			SERVER_SSL = true;
		}

		/// <summary>   Updates this object.  </summary>
		private void Update()
		{
			// The count is taken once, so actions that are enqueued while the loop runs wait until
			// the next frame. A handler that enqueues another handler cannot keep this loop
			// running forever.
			for(int i = 0, count = actionQueue.Count; i < count; i++)
			{
				// If an action throws, the loop stops, and the remaining actions stay queued for
				// the next frame.
				actionQueue.TryDequeue(out Action action);
				action.Invoke();
			}
		}

		/// <summary>   Keeps a single instance alive across scenes.  </summary>
		private void Awake()
		{
			// Built here, not in the constructor, so isProduction holds its inspector value. The
			// server must be chosen first, because the builder reads the host, key, port and SSL
			// values it sets.
			InitilizeServer();
			client = new NClient.Builder(SERVER_KEY).Host(SERVER_HOST).Port(SERVER_PORT).SSL(SERVER_SSL).Build();

			DontDestroyOnLoad(gameObject);
			// Every copy has already called DontDestroyOnLoad. A copy that finds another instance
			// already present destroys itself, so only the first one survives.
			if(FindObjectsOfType(GetType()).Length > 1)
			{
				Destroy(gameObject);
			}
		}

		/// <summary>   Executes the 'disable' action.    </summary>
		private void OnDisable()
		{
			Debug.Log("Match Make Stop");
			Utility.isFakePlayerAdded = false;
			StopMatchMaking();

			// Detaches the handlers that Start attached, so the client stops calling into this
			// component.
			client.OnDisconnect -= OnDisconnected;
			client.OnMatchPresence -= OnMatchPresence;
			client.OnMatchmakeMatched -= OnMatchmakeMatched;
			client.OnMatchData -= OnMatchData;
		}

		/// <summary>   Starts this object.    </summary>
		private void Start()
		{
			Debug.Log("Start");
			RegisterAndConnect();

			client.OnMatchPresence += OnMatchPresence;
			client.OnMatchmakeMatched += OnMatchmakeMatched;
			client.OnMatchData += OnMatchData;
			client.OnDisconnect += OnDisconnected;
		}


		/// <summary>   Show log.  </summary>
		/// <param name="log">  The log.    </param>
		public void ShowLog(object log)
		{
			Debug.Log("Player");
			// Throws InvalidCastException when log is not a PlayerOnNetwork.
			PlayerOnNetwork player = (PlayerOnNetwork)log;
			Debug.Log(player.Name);
		}

		/// <summary>
		/// Raises the application quit event.
		/// </summary>
		void OnApplicationQuit()
		{
			StopMatchMaking();
		}

		/// <summary>   Match make remove message.  </summary>
		/// <param name="done"> True if done.   </param>
		void MatchMakeRemoveMessage(bool done)
		{
			Debug.Log("Matchmaking stopped.");
			// Disconnects only after the server confirms the ticket was removed. The flag passed
			// in is ignored.
			client.Disconnect();
		}

		/// <summary>   Match make error.  </summary>
		/// <param name="error">    The error.  </param>
		private void MatchMakeError(INError error)
		{
			// The placeholders are positional: {1} takes the code and {0} the message.
			Debug.LogErrorFormat("Send error: code '{1}' with '{0}'.", error.Message, error.Code);
		}

		/// <summary>   Stops the match making.  </summary>
		public void StopMatchMaking()
		{
			Debug.LogError(matchmakeTicket);

			// A null ticket means nothing is queued: either matchmaking never started or a match
			// already cleared it. In that case disconnect at once; otherwise remove the ticket
			// first.
			if(matchmakeTicket == null)
			{
				client.Disconnect();
			}
			else
			{
				NMatchmakeRemoveMessage message = NMatchmakeRemoveMessage.Default(matchmakeTicket);
				client.Send(message, MatchMakeRemoveMessage, MatchMakeError);
			}
		}

		/// <summary>   Executes the disconnected action.    </summary>
		/// <param name="sender">   Source of the event.    </param>
		/// <param name="e">        Event information.  </param>
		private void OnDisconnected(object sender, EventArgs e)
		{
			Debug.Log("Disconnected from the server.");
			// Losing the socket is reported the same way as this player leaving.
			OnLeftRoom(NetworkState.CurrentPlayerLeft);
		}

		/// <summary>   Executes the socket connected action.    </summary>
		/// <param name="connected">    True if connected.  </param>
		private void OnSocketConnected(bool connected)
		{
			Debug.Log("Socket connected.");

			Debug.Log("Initilization Done");
			// The handler's value is read now, not when it runs. A handler assigned later is not
			// used, and a null value throws when Update invokes it.
			actionQueue.Enqueue(OnNetworkInitilization);
		}

		/// <summary>   Registerclients.  </summary>
		/// <param name="session">  The session.    </param>
		private void Registerclient(INSession session)
		{
			Debug.Log("Registered user '" + customUserId + "'");
			client.Connect(session, OnSocketConnected);
		}

		/// <summary>   Connects this object.  </summary>
		private void Connect()
		{
			// The stored id keeps later runs authenticating as the same device. The first run
			// saves the device identifier under "ID".
			string id = PlayerPrefs.GetString("ID");

			if(string.IsNullOrEmpty(id))
			{
				id = SystemInfo.deviceUniqueIdentifier;
				PlayerPrefs.SetString("ID", id);
			}

			NAuthenticateMessage message = NAuthenticateMessage.Device(id);

			// Any registration error falls back to a login with the same device id. If the login
			// also fails, the failure is only logged and no socket is connected.
			client.Register(message, (INSession newSession) =>
			{
				client.Connect(newSession, OnSocketConnected);
				Debug.Log("Successfully logged in.");
			}, (INError error) =>
			{
				Debug.LogErrorFormat("Could not login user: '{0}'.", error.Message);

				NAuthenticateMessage loginMessage = NAuthenticateMessage.Device(id);
				client.Login(loginMessage, (INSession session) =>
				{
					client.Connect(session, OnSocketConnected);
					Debug.Log("Successfully logged in.");
				}, (INError loginError) =>
				{
					Debug.LogErrorFormat("Could not login user: '{0}'.", loginError.Message);
				});
			});
		}

		/// <summary>   Errors.  </summary>
		/// <param name="error">    The error.  </param>
		private void Error(INError error)
		{
			Debug.LogErrorFormat("ID register '{0}' failed: {1}", customUserId, error.Message);
		}

		/// <summary>   Registers the and connect.  </summary>
		private void RegisterAndConnect()
		{
			Connect();
		}

		/// <summary>   Executes the matchmake matched action.    </summary>
		/// <param name="source">   Source of the event.    </param>
		/// <param name="args">     Matchmake matched event information.    </param>
		private void OnMatchmakeMatched(object source, NMatchmakeMatchedEventArgs args)
		{
			// The ticket is cleared because the player has left the matchmaker queue.
			// StopMatchMaking then disconnects directly instead of sending a remove.
			matchmakeTicket = null;
			Debug.Log("Matchmaking found an opponent.");

			NMatchJoinMessage message = NMatchJoinMessage.Default(args.Matched.Token);
			client.Send(message, (INMatch match) =>
			{
				Debug.Log("Successfully joined match.");
				// match must be set before DecideOwner and SendUserDetail, because both read it.
				this.match = match;

				// Sort according opponents id
				DecideOwner(args);
				SendUserDetail();
			}, (INError error) =>
			{
				Debug.LogErrorFormat("Send error: code '{1}' with '{0}'.", error.Message, error.Code);
			});
		}

		/// <summary>   Decide owner.  </summary>
		/// <param name="args"> The arguments.  </param>
		private void DecideOwner(NMatchmakeMatchedEventArgs args)
		{
			// Both clients sort the same handle list, so they agree on who comes first. For
			// handles "b7" and "a3", the client "a3" becomes master.
			List<INUserPresence> presences = args.Matched.Presence.OrderBy(x => x.Handle).ToList();
			Debug.Log("Self : " + match.Self.Handle);
			foreach (var item in presences)
			{
				Debug.Log(item.Handle);
			}
			// With a single presence no master is chosen, and IsMasterClient keeps whatever value
			// it had before.
			if(match != null && args.Matched.Presence.Count > 1)
			{
				if(presences[0].Handle.Equals(match.Self.Handle))
				{
					IsMasterClient = true;
					Debug.Log("Master Client");

				}
				else
				{
					IsMasterClient = false;
					Debug.Log("Normal Client");
				}
			}
		}

		/// <summary>   Executes the match presence action.    </summary>
		/// <param name="src">  The source.     </param>
		/// <param name="args"> Presence information.   </param>
		private void OnMatchPresence(object src, NMatchPresenceEventArgs args)
		{
			Debug.Log("OnMatchPresence" + args.MatchPresence.Join.Count);
			foreach (var user in args.MatchPresence.Join)
				Debug.LogFormat("User(id: '{0}' joined the match)", user.Handle);

			foreach (var user in args.MatchPresence.Leave)
			{
				Debug.LogFormat("User(id: '{0}' left the match)", user.Handle);
				// Each user who leaves raises one event. Another handle maps to OtherPlayerLeft,
				// and this client's own handle maps to CurrentPlayerLeft.
				if(!user.Handle.Equals(match.Self.Handle))
					OnLeftRoom(NetworkState.OtherPlayerLeft);
				else
					OnLeftRoom(NetworkState.CurrentPlayerLeft);
			}
		}

		/// <summary>   Executes the left room action.    </summary>
		/// <param name="currentState"> State of the current.   </param>
		private void OnLeftRoom(NetworkState currentState)
		{
			Debug.Log("OnPlayerDisconnected");
			NetworkStateData networkStateData = new NetworkStateData();
			networkStateData.NetworkState = currentState;
			
			// The lambda reads OnLeaveRoom when it runs, so a handler assigned before then is
			// used. A null handler throws at that point.
			actionQueue.Enqueue(() => OnLeaveRoom(networkStateData));
		}


		/// <summary>   Handles the recieved data.  </summary>
		/// <param name="args"> The arguments.  </param>
        private void HandleRecievedData(NMatchDataEventArgs args)
        {
            // Decoding happens on the callback thread, and only the handler call moves to the main
            // thread.
            string networkData = Encoding.UTF8.GetString(args.Data.Data);
			actionQueue.Enqueue(() => OnDataRecieved(networkData));
        }

		/// <summary>   Match make ticket.  </summary>
		/// <param name="ticket">   The ticket. </param>
		private void MatchMakeTicket(INMatchmakeTicket ticket)
		{
			Debug.Log("Add to a queue by Matchmaker.");
			matchmakeTicket = ticket;
		}

		/// <summary>   Does the matchmake.  </summary>
		public void DoMatchmake()
		{
			Debug.LogError("Match Click");
			// matchPlayerSize is 2, so the matchmaker pairs exactly two players.
			NMatchmakeAddMessage message = NMatchmakeAddMessage.Default(matchPlayerSize);
			client.Send(message, MatchMakeTicket, Error);
		}

		/// <summary>   Message confirmation.  </summary>
		/// <param name="complete"> True if complete.   </param>
		private void MessageConfirmation(bool complete)
		{
			Debug.Log("Successfully sent data to match.");
		}

		/// <summary>   Message sending error.  </summary>
		/// <param name="error">    The error.  </param>
		private void MessageSendingError(INError error)
		{
			Debug.LogErrorFormat("Could not send data to match: '{0}'.", error.Message);
		}

		/// <summary>   Sends the user detail.  </summary>
		public void SendUserDetail()
		{
			byte[] data = null;
			Debug.Log(playerOnNetwork.Name);
			Debug.Log(JsonUtility.ToJson(playerOnNetwork));
			data = Encoding.UTF8.GetBytes(JsonUtility.ToJson(playerOnNetwork));

			Debug.Log("Data : " + data);

			// Op code 1 is decoded by HandleUserDetail on the other client. Until a join succeeds,
			// match is null and this throws.
			NMatchDataSendMessage message = NMatchDataSendMessage.Default(match.Id, 1, data);
			client.Send(message, MessageConfirmation, MessageSendingError);
		}


		/// <summary>   Executes the match data action.    </summary>
		/// <param name="src">  The source.     </param>
		/// <param name="args"> Match data event information.   </param>
		private void OnMatchData(object src, NMatchDataEventArgs args)
		{
			Debug.Log("Response Code : " + args.Data.OpCode);
			// Op codes must match the senders in this class: 0 game data, 1 player details, 2
			// ready, 3 rematch, 4 chat, 5 decline, 6 accept, 7 background. Codes 0 and 3 to 7 all
			// forward text to OnDataRecieved, so the payload itself has to tell them apart.
			if(args.Data.OpCode == 0)
			{
				Debug.LogFormat("Received match data from {0}: {1}", args.Data.Presence.Handle, System.Text.Encoding.UTF8.GetString(args.Data.Data));

				HandleRecievedData(args);
			}
			else if(args.Data.OpCode == 1)
			{
				Debug.LogFormat("Received match data from {0}: {1}", args.Data.Presence.Handle, System.Text.Encoding.UTF8.GetString(args.Data.Data));

				HandleUserDetail(args);
			}
            else if(args.Data.OpCode == 3)
            {
                Debug.LogFormat("Received match data from {0}: {1}", args.Data.Presence.Handle, Encoding.UTF8.GetString(args.Data.Data));

                HandleRematchResponse(args);
            }
			else if(args.Data.OpCode == 4)
            {
                Debug.LogFormat("Received match Chat data from {0}: {1}", args.Data.Presence.Handle, Encoding.UTF8.GetString(args.Data.Data));

                HandleChatResponse(args);
            }

            else if(args.Data.OpCode == 5)
            {
                Debug.LogFormat("Decline Rematch Request ");
                HandleDeclinedResponse(args);
            }
            else if(args.Data.OpCode == 2)
            {
                Debug.LogFormat("Opponants in game Play ");
                HandleOpponantsInGamePlayResponse(args);
				
            }
			else if(args.Data.OpCode == 6)
			{
				Debug.LogFormat("Opponants in game Play ");
				HandleAcceptResponse(args);
			}
			else if(args.Data.OpCode == 7)
			{
				Debug.LogFormat("Opponants in game Play ");
				HandleBackgroundResponse(args);
			}
			else
			{
				Debug.LogFormat("Received data but didn't match expected OpsCode");
			}
		}

		/// <summary>   Handles the opponants in game play response.  </summary>
		/// <param name="args"> The arguments.  </param>
		private void HandleOpponantsInGamePlayResponse(NMatchDataEventArgs args)
        {
            Debug.Log("HandleUserDetail");
            // Checked when the message arrives. If no handler is set at that moment, the ready
            // signal is dropped.
            if(ReadyToPlay != null)
            {
                actionQueue.Enqueue(() => ReadyToPlay());

            }
        }

		/// <summary>   Handles the user detail.  </summary>
		/// <param name="args"> The arguments.  </param>
		private void HandleUserDetail(NMatchDataEventArgs args)
        {
            Debug.Log("HandleUserDetail");
            PlayerOnNetwork opponent = JsonUtility.FromJson<PlayerOnNetwork>(Encoding.UTF8.GetString(args.Data.Data));
            Debug.Log("Connevted Player : " + opponent.Name);
            actionQueue.Enqueue(() => OnMatchPlayerConnected(opponent));

        }

		/// <summary>   Handles the rematch response.  </summary>
		/// <param name="args"> The arguments.  </param>
		private void HandleRematchResponse(NMatchDataEventArgs args)
        {
            string networkData = Encoding.UTF8.GetString(args.Data.Data);
            actionQueue.Enqueue(() => OnDataRecieved(networkData));
        }

		/// <summary>   Handles the chat response.  </summary>
		/// <param name="args"> The arguments.  </param>
		private void HandleChatResponse(NMatchDataEventArgs args)
        {
            string networkData = Encoding.UTF8.GetString(args.Data.Data);
            actionQueue.Enqueue(() => OnDataRecieved(networkData));
        }

		/// <summary>   Handles the declined response.  </summary>
		/// <param name="args"> The arguments.  </param>
		public void HandleDeclinedResponse(NMatchDataEventArgs args)
        {
            string networkData = Encoding.UTF8.GetString(args.Data.Data);
            actionQueue.Enqueue(() => OnDataRecieved(networkData));
        }

		/// <summary>   Handles the accept response.  </summary>
		/// <param name="args"> The arguments.  </param>
		public void HandleAcceptResponse(NMatchDataEventArgs args)
        {
            string networkData = Encoding.UTF8.GetString(args.Data.Data);
            actionQueue.Enqueue(() => OnDataRecieved(networkData));
        }

		/// <summary>   The handle background response.  </summary>
		/// <param name="args"> The arguments.  </param>
		public void HandleBackgroundResponse(NMatchDataEventArgs args)
        {
            string networkData = Encoding.UTF8.GetString(args.Data.Data);
            actionQueue.Enqueue(() => OnDataRecieved(networkData));

		}

		/// <summary>   Executes the player connected action.    </summary>
		/// <param name="playerOnNetwork">  The player on network.  </param>
		public void OnMatchPlayerConnected(PlayerOnNetwork playerOnNetwork)
        {
            Debug.Log("OnPlayerConnected");
            // This is already on the main thread but queues again. Because Update captures its
            // count, OnNetworkPlayerConnected runs one frame after the details arrive.
            actionQueue.Enqueue(() => OnNetworkPlayerConnected(playerOnNetwork));
        }

		/// <summary>   Gets or sets the on ready.  </summary>
		/// <value> The on ready.   </value>
		public Action OnReady { get; set; }
		/// <summary>   The first player.  </summary>
		public bool IsMasterClient { get; set; }

		/// <summary>   Readies for start the game.  </summary>
		public void ReadyForStartTheGame()
        {
            byte[] data = null;
            // Op code 2 reaches the other client's ReadyToPlay handler.
            data = System.Text.Encoding.UTF8.GetBytes(Utility.CreateNetworkData(EventTypes.ReadyForGamePlay, 0, 0, 0, string.Empty, false));
            NMatchDataSendMessage message = NMatchDataSendMessage.Default(match.Id, 2, data);
            client.Send(message, MessageConfirmation, MessageSendingError);
        }

		/// <summary>   Gets or sets the start game.    </summary>
		/// <value> The start game. </value>
		public Action ReadyToPlay { get; set; }


		/// <summary>   Accepts the rematch request.  </summary>
		public void AcceptRematchRequest()
        {
            byte[] data = null;
            Debug.Log("Data : " + data);
            data = System.Text.Encoding.UTF8.GetBytes(Utility.CreateNetworkData(EventTypes.Accept, 0, 0, 0, string.Empty, false));
            // Op code 6 is handled by HandleAcceptResponse on the receiver.
            NMatchDataSendMessage message = NMatchDataSendMessage.Default(match.Id, 6, data);
            client.Send(message, MessageConfirmation, MessageSendingError);
        }

		/// <summary>   Application background status.  </summary>
		/// <param name="isAppInBackground">    True if the application is in background.  </param>
		public void AppBackgroundStatus(bool isAppInBackground)
		{
			byte[] data = null;
			Debug.Log("Data : " + data);
			// The only message that carries a true or false flag, namely whether this app is in
			// the background.
			data = System.Text.Encoding.UTF8.GetBytes(Utility.CreateNetworkData(EventTypes.AppBackgroudStatus, 0, 0, 0, string.Empty, isAppInBackground));
			
			NMatchDataSendMessage message = NMatchDataSendMessage.Default(match.Id, 7, data);
			client.Send(message, MessageConfirmation, MessageSendingError);
		}
		/// <summary>	Ready for game.	</summary>
		public void ReadyForGame()
		{
			ReadyForStartTheGame();
		}

		/// <summary>   Declined rematch request.  </summary>
		public void DeclinedRematchRequest()
		{
			byte[] data = null;
			Debug.Log("Data : " + data);
			data = System.Text.Encoding.UTF8.GetBytes(Utility.CreateNetworkData(EventTypes.Decline, 0, 0, 0, string.Empty, false));
			// Op code 5 is handled by HandleDeclinedResponse on the receiver.
			NMatchDataSendMessage message = NMatchDataSendMessage.Default(match.Id, 5, data);
			client.Send(message, MessageConfirmation, MessageSendingError);
		}
		/// <summary>	Chats the given chat message.	</summary>
		/// <param name="chatMessage">	Message describing the chat.   </param>
		public void Chat(string chatMessage)
		{
			SendChatMessage(chatMessage);
		}

		/// <summary>	Executes the create or join random room action.	</summary>
		/// <param name="playerOnNetwork">	The player on network.  </param>
		public void CreateOrJoinRandomRoom(PlayerOnNetwork playerOnNetwork)
		{
			Debug.Log("CreateOrJoinRandomRoom" + playerOnNetwork.Name);
			// Stored before matchmaking, so SendUserDetail sends these details after the join.
			this.playerOnNetwork = playerOnNetwork;
			Debug.Log("Call Done");
			DoMatchmake();
		}

		/// <summary>	Leaves the room.	</summary>
		public void LeaveRoom()
		{
			NetworkStateData networkStateData = new NetworkStateData();
			networkStateData.NetworkState = NetworkState.OtherPlayerLeft;

			// Reports the leave locally through the queue only; nothing is sent to the server
			// here.
			actionQueue.Enqueue(() => OnLeaveRoom(networkStateData));
		}

		/// <summary>	Sends the given network data.	</summary>
		/// <param name="networkData">	Information describing a network.   </param>
		public void Send(string networkData)
		{
			byte[] data = null;
			data = System.Text.Encoding.UTF8.GetBytes(networkData);

			// Op code 0 carries the caller's string unchanged. match is null until a join
			// succeeds, so calling this earlier throws NullReferenceException.
			NMatchDataSendMessage message = NMatchDataSendMessage.Default(match.Id, 0, data);
			client.Send(message, MessageConfirmation, MessageSendingError);
		}

		/// <summary>	Replays this object.	</summary>
		public void Replay()
		{
			Debug.Log("Replay");
			SendRematchStatus();
		}

		/// <summary>	Sends the chat message.	</summary>
		/// <param name="chatMessage">	Message describing the chat.    </param>
		public void SendChatMessage(string chatMessage)
		{
			byte[] data = null;
			data = System.Text.Encoding.UTF8.GetBytes(Utility.CreateNetworkData(EventTypes.Chat, 0, 0, 0, chatMessage, false));
			Debug.Log("Data : " + data);
			// Op code 4 is handled by HandleChatResponse on the receiver.
			NMatchDataSendMessage message = NMatchDataSendMessage.Default(match.Id, 4, data);
			client.Send(message, MessageConfirmation, MessageSendingError);
		}

		/// <summary>	Sends a rematch status.	</summary>
		public void SendRematchStatus()
		{
			byte[] data = null;
			data = System.Text.Encoding.UTF8.GetBytes(Utility.CreateNetworkData(EventTypes.Rematch, 0, 0, 0, string.Empty, false));
			Debug.Log("Data : " + data);
			NMatchDataSendMessage message = NMatchDataSendMessage.Default(match.Id, 3, data);
			// Op code 3 is handled by HandleRematchResponse on the receiver.
			client.Send(message, MessageConfirmation, MessageSendingError);
		}

		/// <summary>   Gets or sets the handler for state changed.  </summary>
		/// <value> The on state changed.   </value>
		public Action<NetworkStateData> OnStateChanged { get; set; }
		/// <summary>   Gets or sets the handler for room created.  </summary>
		/// <value> The on room created.    </value>
		public Action<NetworkStateData> OnRoomCreated { get; set; }
		/// <summary>   Gets or sets the handler for leave room.  </summary>
		/// <value> The on leave room.  </value>
		public Action<NetworkStateData> OnLeaveRoom { get; set; }
		/// <summary>   Gets or sets the handler for data recieved.    </summary>
		/// <value> The on data recieved.   </value>
		public Action<string> OnDataRecieved { get; set; }
		/// <summary>   Gets or sets the on network initilization.    </summary>
		/// <value> The on network initilization.   </value>
		public Action OnNetworkInitilization { get; set; }
	}
}

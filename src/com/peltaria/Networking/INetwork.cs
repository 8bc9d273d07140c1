using System;
using Com.Peltaria.Common;

namespace Com.Peltaria.Networking
{
	/// <summary>
	/// The online connection as the menus and the board see it: events to subscribe to and
	/// messages to send.
	/// </summary>
	public interface INetwork
	{
		/// <summary>
		/// A game message (NetworkData as JSON) arrived from the opponent.
		/// </summary>
		Action<string> OnDataRecieved { get; set; }

		/// <summary>
		/// The match ended because a player left.
		/// </summary>
		Action<NetworkStateData> OnLeaveRoom { get; set; }

		/// <summary>
		/// Both sides are on the board and play can start.
		/// </summary>
		Action ReadyToPlay { get; set; }

		/// <summary>
		/// A room was created or joined.
		/// </summary>
		Action<NetworkStateData> OnRoomCreated { get; set; }

		/// <summary>
		/// The connection is up and matchmaking can start.
		/// </summary>
		Action OnNetworkInitilization { get; set; }

		/// <summary>
		/// The opponent's details arrived.
		/// </summary>
		Action<PlayerOnNetwork> OnNetworkPlayerConnected { get; set; }

		/// <summary>
		/// The match is ready to load.
		/// </summary>
		Action OnReady { get; set; }

		/// <summary>
		/// True on the side that takes the first turn.
		/// </summary>
		bool IsMasterClient { get; }

		/// <summary>
		/// Sends a game message (NetworkData as JSON) to the opponent.
		/// </summary>
		void Send(string networkData);

		/// <summary>
		/// Sends a chat message to the opponent.
		/// </summary>
		void Chat(string chatMessage);

		/// <summary>
		/// Tells the opponent this side is on the board.
		/// </summary>
		void ReadyForGame();

		/// <summary>
		/// Asks the opponent for a rematch.
		/// </summary>
		void Replay();

		/// <summary>
		/// Agrees to the opponent's rematch request.
		/// </summary>
		void AcceptRematchRequest();

		/// <summary>
		/// Turns down the opponent's rematch request.
		/// </summary>
		void DeclinedRematchRequest();

		/// <summary>
		/// Starts matchmaking for the given local player.
		/// </summary>
		void CreateOrJoinRandomRoom(PlayerOnNetwork playerOnNetwork);
	}
}

/*
 * Holds one game event's values: its event type plus token, dice, turn, chat and background
 * details.
 */
using Com.Peltaria.Common;
using UnityEngine;

namespace Com.Peltaria.Networking
{
	public class NetworkData
	{
		public EventTypes EventTypes;
		public int TokenIndex;
		public int DiceNumber;
		public int SkippedTurns;
		public string chatMessage;
		public bool isAppInBackground;
	}
}

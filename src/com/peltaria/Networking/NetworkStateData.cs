/*
 * Pairs a NetworkState with a PlayerOnNetwork for state-change handlers.
 */
using Com.Peltaria.Common;
using UnityEngine;

namespace Com.Peltaria.Networking
{
	public class NetworkStateData
	{
		public NetworkState NetworkState { get; set; }
		public PlayerOnNetwork PlayerOnNetwork { get; set; }
		
	}
}

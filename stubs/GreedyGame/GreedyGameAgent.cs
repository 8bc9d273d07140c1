// Stand-in for the GreedyGame ad-unit SDK (GreedyGame.Runtime): plain, called members only. No campaign
// is ever loaded, so every unit texture comes back as null (no ad).
using System;
using UnityEngine;

namespace GreedyGame.Runtime
{
    /// <summary>
    /// The SDK's single agent: hands out ad-unit textures and opens engagement windows.
    /// </summary>
    public class GreedyGameAgent
    {
        private static GreedyGameAgent instance;

        /// <summary>
        /// The agent, made on first use.
        /// </summary>
        public static GreedyGameAgent Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GreedyGameAgent();
                }
                return instance;
            }
        }

        /// <summary>
        /// Gives the float unit's texture to the callback: null, as no campaign is loaded (printed).
        /// </summary>
        public void getFloatUnitTexture(string unitId, Action<string, Texture2D> onTextureReceived)
        {
            Debug.Log("GreedyGame: no campaign for float unit " + unitId);
            onTextureReceived(unitId, null);
        }

        /// <summary>
        /// Gives the native unit's texture to the callback: null, as no campaign is loaded (printed).
        /// </summary>
        public void getNativeUnitTexture(string unitId, Action<string, Texture2D> onTextureReceived)
        {
            Debug.Log("GreedyGame: no campaign for native unit " + unitId);
            onTextureReceived(unitId, null);
        }

        /// <summary>
        /// Opens the engagement window of a float unit (printed).
        /// </summary>
        public void showEngagementWindow(string unitId)
        {
            Debug.Log("GreedyGame: engagement window for unit " + unitId);
        }
    }
}

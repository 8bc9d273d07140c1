/*
 * Holds a finished game's result: whether it was won, the players' data and the score manager.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Com.Peltaria.Common.GamePlay
{
    public class GameOverData
    {
        public GameOverData()
        {
            // Created empty here, so callers can add players to it without checking for null.
            this.PlayerData = new List<PlayerData>();
        }

        public bool IsGameWon { get; set; }
        public List<PlayerData> PlayerData { get; set; }
        public ScoreManager ScoreManager { get; set; }
    }
}

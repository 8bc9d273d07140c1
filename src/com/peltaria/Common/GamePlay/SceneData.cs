/*
 * Holds the match setup that must survive scene loads: game type and mode, colour choice, player
 * count and list, game-over and rewards data, and an opponent avatar index. Awake marks the object
 * as persistent and keeps only the first instance, destroying the GameObject of any later copy.
 * That way values set in one scene can be read in the next. Loading the main menu scene resets the
 * colour to Blue.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Peltaria.Common.GamePlay
{
    public class SceneData : MonoBehaviour
    {
        private IList<PlayerData> players;

        public GameType GameType { get; set; }

        public GameMode GameMode { get; set; }

        public ColorType ColorType { get; set; }

        public int NumberOfPlayers { get; set; }

        public GameOverData GameOverData { get; set; }

        public RewardsScreenType RewardsScreenType { get; set; }

        public bool IsPlayButtonClicked { get; set; }

        public IList<PlayerData> Players { get { return players; } set { players = value; } }

        private int opponentAvtarIndex;
        public int OpponentAvtarIndex { get { return opponentAvtarIndex; } set { opponentAvtarIndex = value; } }

        private static SceneData _instance;

        void OnLevelWasLoaded(int level)
        {
            if (level == (int)SceneIndex.MainMenu)
            {
                ColorType = ColorType.Blue;
            }
        }

        void Awake()
        {
            DontDestroyOnLoad(this);

            // Only the instance that is kept gets an empty player list; a duplicate is destroyed
            // without one.
            if (_instance == null)
            {
                players = new List<PlayerData>();
                _instance = this;
            }
            else
            {
                DestroyObject(gameObject);
            }
        }
    }
}

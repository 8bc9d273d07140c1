/*
 * Power-up display that ignores both arguments and only writes a log line.
 */
using UnityEngine;

namespace Com.Peltaria.Ludo.GamePlay.Powerups
{
    public class NullPowerUpUI : IPowerUpUI
    {
        public void UpdateUI(PowerUpType powerUpType, PowerUp powerUp)
        {
            Debug.Log("Null Power Up UI");
        }
    }
}

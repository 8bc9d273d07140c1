/*
 * Keeps one PowerUp record per type, indexed by (int)PowerUpType, and reports each change to the
 * assigned PowerUpUI. EnablePowerUp adds one to the count and ActivatePowerUp arms the power-up.
 * UsePowerUp spends one only if it is armed, and DisablePowerUp disarms without spending.
 * PowerUpUI must be set before any changing call, while the getters never touch it.
 */
namespace Com.Peltaria.Ludo.GamePlay.Powerups
{
    public class PowerUps
    {
        /// <summary>
        /// numberOfPowerUps must be larger than the highest PowerUpType value cast to int. Each
        /// slot gets its own new PowerUp.
        /// </summary>
        public PowerUps(int numberOfPowerUps)
        {
            this.PowerUp = new PowerUp[numberOfPowerUps];
            for (int i = 0; i < this.PowerUp.Length; i++)
            {
                this.PowerUp[i] = new PowerUp();
            }
        }

        public PowerUp[] PowerUp { get; set; }

        public IPowerUpUI PowerUpUI { get; set; }
        
        public void EnablePowerUp(PowerUpType powerUpType)
        {
            int index = (int)powerUpType;
            var powerUp = this.PowerUp[index];
            powerUp.Value++;
            UpdatePowerUpUI(powerUpType, powerUp);
        }

        public int GetPowerUpCount(PowerUpType powerUpType)
        {
            int index = (int)powerUpType;
            var powerUp = this.PowerUp[index];
            return powerUp.Value;
        }

        private void UpdatePowerUpUI(PowerUpType powerUpType, PowerUp powerUp)
        {
            this.PowerUpUI.UpdateUI(powerUpType, powerUp);
        }

        public bool IsPowerUpActive(PowerUpType powerUpType)
        {
            int index = (int)powerUpType;
            var powerUp = this.PowerUp[index];
            return powerUp.IsActive;
        }

        public void DisablePowerUp(PowerUpType powerUpType)
        {
            int index = (int)powerUpType;
            var powerUp = this.PowerUp[index];
            powerUp.IsActive = false;
            UpdatePowerUpUI(powerUpType, powerUp);
        }

        public void ActivatePowerUp(PowerUpType powerupType)
        {
            int index = (int)powerupType;
            var powerup = this.PowerUp[index];
            powerup.IsActive = true;
            UpdatePowerUpUI(powerupType, powerup);
        }

        /// <summary>
        /// Example: an armed power-up with Value 2 becomes Value 1, is disarmed, and the method
        /// returns true. An unarmed one returns false and nothing changes.
        /// </summary>
        public bool UsePowerUp(PowerUpType powerupType)
        {
            PowerUp powerUp = this.PowerUp[(int)powerupType];
            UnityEngine.Debug.Log("IsPowerUpActive : " + powerUp.IsActive);
            if (powerUp.IsActive )
            {

                powerUp.Value--;
                powerUp.IsActive = false;
                UpdatePowerUpUI(powerupType, powerUp);
                return true;
            }

            return false;
        }
    }
}

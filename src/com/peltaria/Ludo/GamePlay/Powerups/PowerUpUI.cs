/*
 * Shows power-up state and routes power-up clicks. Each PowerUpUIData entry is found by
 * (int)PowerUpType, and UpdateUI copies a PowerUp's active flag and count into that entry's glow
 * and counter. Under the glow's parent, the children are used by position: child 2 shows while the
 * count is above zero, child 3 holds the watch-video timer, and child 4 holds the use timer. A
 * click reads the count back from the counter text. It then raises either activatePowerUp or
 * showVideoForPowerUp, so both static delegates must be assigned before any click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Ludo.GamePlay.Powerups
{
    public class PowerUpUI : MonoBehaviour, IPowerUpUI
    {
        /// <summary>
        /// One entry per power-up. The same index serves as the PowerUpType value and as the
        /// button's powerUpIndex.
        /// </summary>
        [SerializeField]
        public PowerUpUIData[] powerUpUIData;
        public static Action<int> showVideoForPowerUp;
        /// <summary>
        /// Arguments are the power-up index and the usage number this click would make.
        /// </summary>
        public static Action<int, int> activatePowerUp;

        public void UpdateUI(PowerUpType powerUpType, PowerUp powerUp)
        {
            int index = (int)powerUpType;
            // The glow is full while the power-up is armed and empty otherwise.
            if (powerUp.IsActive)
            {
                powerUpUIData[index].glow.fillAmount = 1f;
            }
            else
            {
                powerUpUIData[index].glow.fillAmount = 0f;
            }

            powerUpUIData[index].counter.text = powerUp.Value.ToString();
            Debug.LogError("Power Used : " + powerUpUIData[index].powerUpUsed);
            // With no power-ups left, the watch-video object appears and its countdown restarts,
            // and child 2 is hidden.
            if (powerUp.Value == 0)
            {
                powerUpUIData[index].watchVideo.SetActive(true);
                GameObject watcVideo = powerUpUIData[index].glow.transform.parent.GetChild(3).gameObject;
                watcVideo.GetComponentInChildren<PowerUpEnableTimer>().gameObject.SetActive(true);
                powerUpUIData[index].glow.transform.parent.GetChild(2).gameObject.SetActive(false);
                watcVideo.GetComponentInChildren<PowerUpEnableTimer>().Setup();
            }
            else
            {
                powerUpUIData[index].watchVideo.SetActive(false);
                powerUpUIData[index].glow.transform.parent.GetChild(2).gameObject.SetActive(true);
            }
            // Every UI update hides the use timer. Only ActivatePowerUpUseTimer shows it again.
            powerUpUIData[index].glow.transform.parent.GetChild(4).gameObject.SetActive(false);
        }

        public void ActivatePowerUpUseTimer(PowerUpType powerUpType)
        {
            int index = (int)powerUpType;
            // Shows the PowerUpEnableTimer under child 4 and restarts it through Setup.
            var powerUpTimerObj = powerUpUIData[index].glow.transform.parent.GetChild(4).gameObject;
            powerUpTimerObj.GetComponentInChildren<PowerUpEnableTimer>().gameObject.SetActive(true);
            powerUpTimerObj.GetComponentInChildren<PowerUpEnableTimer>().Setup();
        }

        public void HideTimerOnVideo(int index)
        {
            GameObject watcVideo = powerUpUIData[index].glow.transform.parent.GetChild(3).gameObject;
            // Passing true lets the search find the timer even when it is already inactive.
            watcVideo.GetComponentInChildren<PowerUpEnableTimer>(true).gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the tip at most once across sessions, guarded by a stored preference flag.
        /// Pressing OK marks every entry's isTutorialPopupShown.
        /// </summary>
        private void ShowMessageBoxForWatchingVideo()
        {
            if (PreferenceManager.IsPowerUpZeroShown)
            {
                return;
            }
            var messageBoxData = new Com.PritaRix.MessageBox.MessageBoxData()
            {
                Title = "Tip",
                Message = "You can watch video to use powerup instantly.",
                OnMessageBoxClicked = (obj) => {
                    for (int i = 0; i < powerUpUIData.Length; i++)
                    {
                        powerUpUIData[i].isTutorialPopupShown = true;
                    }
                },
                MessageBoxType = Com.PritaRix.MessageBox.MessageBoxType.OK
            };
            Debug.LogError("Call Came Here");
            Com.PritaRix.MessageBox.MessageBox.Show(messageBoxData, true);
            PreferenceManager.IsPowerUpZeroShown = true;
        }
        public void OnPowerUpClicked(int powerUpIndex)
        {
            PlayerPrefs.SetString("OnPowerUpClicked", "Yes");
            Tutorials.Tutorial.StopCurrent();
            PowerUpUIData powerUpClicked = powerUpUIData[powerUpIndex];
            // The count comes from the counter text that UpdateUI wrote. int.Parse throws if that
            // text is not a whole number.
            int powerUpCount = int.Parse(powerUpClicked.counter.text);
            if (powerUpCount > 0)
            {
                powerUpClicked.powerUpScaler.ScaleUp();
                Audio.instance.PlayEffect(6);
                // Passes powerUpUsed + 1, for example 0 becomes 1. powerUpUsed itself is not
                // changed here.
                activatePowerUp(powerUpIndex, (powerUpUIData[powerUpIndex].powerUpUsed + 1));
            }
            else
            {
                showVideoForPowerUp(powerUpIndex);
            }
            powerUpClicked.isClicked = true;
            // After any click, every power-up button stays disabled until other code sets
            // interactable again.
            for (int i = 0; i < powerUpUIData.Length; i++)
            {
                powerUpUIData[i].button.interactable = false;
            }
        }

        /// <summary>
        /// A timer click always asks for a video, whatever the current count.
        /// </summary>
        public void OnTimerClicked(int powerUpIndex)
        {
            Debug.LogError("On Timer Clicked");
            showVideoForPowerUp(powerUpIndex);
        }
    }

    /// <summary>
    /// Scene references and per-entry flags for one power-up button, serialized so they can be set
    /// in the inspector.
    /// </summary>
    [Serializable]
    public class PowerUpUIData
    {
        public Button button;
        public Image glow;
        public Text counter;
        public PowerUpScaler powerUpScaler;
        public bool isClicked;
        public bool isTutorialPopupShown;
        public GameObject watchVideo;
        public GameObject quickLoad;
        public int powerUpUsed;
    }
}

/*
 * Runs a countdown on this object's Image fill: each start sets it to 1 and tweens it to 0 over
 * PreferenceManager.PowerUpTimer seconds. On completion it raises the static
 * onPowerUpLoadingTimeOver with this powerUpType and hides the object. The event is shared by all
 * instances, so listeners tell timers apart by type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Ludo.GamePlay.Powerups
{
    public class PowerUpEnableTimer : MonoBehaviour
    {
        Image image;

        private const float REDUCE_AMOUNT = 0.01f;

        private const float REDUCE_SPEED = 0.1f;

        public PowerUpType powerUpType;

        public static System.Action<PowerUpType> onPowerUpLoadingTimeOver;

        private int leanTweenID;

        void Start()
        {
            image = GetComponent<Image>();
            image.fillAmount = 1;
            ReduceFillAmount();
        }

        private void ReduceFillAmount()
        {
            float waitTime = PreferenceManager.PowerUpTimer;
            Debug.Log("<color=green>WaitTime" + waitTime + "</color>");
            LTDescr lTDescr = LeanTween.value(gameObject, image.fillAmount, 0f, waitTime);
            leanTweenID = lTDescr.id;
            lTDescr.setOnUpdate((float updatedValue) =>
            {
                image.fillAmount = updatedValue;
            });
            lTDescr.setOnComplete((object obj) =>
            {
                Debug.Log("<color=blue>SetOnComplete</color> " + lTDescr.id);
                onPowerUpLoadingTimeOver(powerUpType);
                gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Cancelling here stops an unfinished countdown, so hiding the object early does not raise
        /// the event.
        /// </summary>
        void OnDisable()
        {
            LeanTween.cancel(gameObject);
        }

        public void Setup()
        {
            // Cancels any running tween first, so a restart does not leave two tweens writing the
            // fill.
            LeanTween.cancel(gameObject);
            image = GetComponent<Image>();
            image.fillAmount = 1;
            ReduceFillAmount();
        }
    }
}

/*
 * Drains an Image's radial fill from 1 to 0 over 2 seconds with LeanTween each time the object is
 * enabled or Setup is called. When the drain ends, it disables the Button on the parent's child 1,
 * hides itself, and raises onPowerUseTimeOver with its powerUpType.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Ludo.GamePlay.Powerups
{
    public class PowerUseTimer : MonoBehaviour
    {
        const float REDUCE_AMOUNT = 0.01f;
        const float REDUCE_SPEED = 0.1f;

        private Image image;

        public PowerUpType powerUpType;
        public static Action<PowerUpType> onPowerUseTimeOver;
        /// <summary>
        /// Id of the most recent tween. A completion from an older tween does not raise the event.
        /// </summary>
        private int leanTweenID;

        void OnEnable()
        {
            image = GetComponent<Image>();
            image.fillAmount = 1f;
            ReduceFillAmount();
        }

         void ReduceFillAmount()
        {
            float WaitTime = 2.0f;
            Debug.Log("<color=green>WaitTime" + WaitTime + "</color>");
            LTDescr ltClass = LeanTween.value(gameObject, image.fillAmount, 0f, WaitTime);
            leanTweenID = ltClass.id;
            ltClass.setOnUpdate((float updatedValue) =>
            {
                image.fillAmount = updatedValue;
            });
          
            ltClass.setOnComplete((object obj) =>
            {
                Debug.Log("<color=blue>SetOnComplete</color> " + ltClass.id);
                transform.parent.GetChild(1).GetComponent<Button>().interactable = false;
                gameObject.SetActive(false);
                if (leanTweenID == ltClass.id)
                {
                    onPowerUseTimeOver(powerUpType);
                }
            });
        }
        
        void OnDisable()
        {
            // Stopping the tweens when hidden keeps a hidden timer from finishing later.
            LeanTween.cancel(gameObject);
        }
        /// <summary>
        /// PowerUpUI calls SetActive(true) and then Setup. OnEnable has already started a tween, so
        /// Setup cancels it first, and only one tween drives the image.
        /// </summary>
        public void Setup()
        {
            LeanTween.cancel(gameObject);
            image = GetComponent<Image>();
            image.fillAmount = 1f;
            ReduceFillAmount();
        }
    }
}

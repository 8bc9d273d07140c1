/*
 * Pulses an Image between its starting color and that color at 0.75 alpha while the color effect
 * is on, and separately toggles a "Scale" animator flag together with the object's second child.
 * Awake captures the starting color, so the pulse always uses the Image's own hue. Pulsing needs
 * both the inspector flag enableColorEffect and a call to SetColorEffectActive(true).
 */
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Common.GamePlay
{
    public class EffectController : MonoBehaviour
    {
        [SerializeField] private Color effectColor;
        [SerializeField] private bool enableColorEffect;
        private Animator effectAnimator;
        private Image effectRenderer;
        private Color initialColor;
        private bool isBlendingBack = false;
        private bool isColorEffect = false;
        private float blendFactor = 0.5f;
        private float blendStep = 0.05f;

        private void Awake()
        {
            effectAnimator = GetComponent<Animator>();
            effectRenderer = GetComponent<Image>();
            initialColor = effectRenderer.color;
            // The serialized effectColor is replaced here; only its alpha differs from the
            // starting color.
            effectColor = initialColor;
            effectColor.a = 0.75f;
        }

        public void SetScaleEffectActive(bool isActive)
        {
            if (isActive)
            {
                effectAnimator.SetBool("Scale", true);
                // GetChild(1) is the second child, so the object needs at least two children.
                effectAnimator.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                effectAnimator.SetBool("Scale", false);
                effectAnimator.transform.GetChild(1).gameObject.SetActive(false);
            }
        }

        public void SetColorEffectActive(bool isActive)
        {
            isColorEffect = isActive;
            if(!isColorEffect)
            {
                // The blend factor and direction are kept, so re-enabling resumes the pulse where
                // it stopped.
                effectRenderer.color = initialColor;
            }
        }

        void Update()
        {
            if (isColorEffect && enableColorEffect)
            {
                // The blend factor moves 0.05 per frame, so one
                // sweep from 0 to 1 takes about 20 frames and the speed follows frame rate.
                effectRenderer.color = Color.Lerp(initialColor, effectColor, blendFactor);
                if (!isBlendingBack)
                {
                    blendFactor += blendStep;
                }
                else
                {
                    blendFactor -= blendStep;
                }

                // Starting from 0.5, float steps can land slightly past 1 or 0; Color.Lerp clamps
                // t, so the overshoot only delays the reversal by a frame.
                if (blendFactor >= 1)
                {
                    isBlendingBack = true;
                }
                if (blendFactor <= 0)
                {
                    isBlendingBack = false;
                }
            }
        }
    }
}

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
        private bool change = false;
        private bool isColorEffect = false;
        private float duration = 0.5f;
        private float smoothness = 0.05f;

        private void Awake()
        {
            effectAnimator = GetComponent<Animator>();
            effectRenderer = GetComponent<Image>();
            initialColor = effectRenderer.color;
            // Any inspector colour is replaced: the pulse target is the starting colour at 0.75
            // alpha.
            effectColor = initialColor;
            effectColor.a = 0.75f;
        }

        public void SetScaleEffectActive(bool isActive)
        {
            if (isActive)
            {
                effectAnimator.SetBool("Scale", true);
                // Expects at least two children; the second one is shown only while scaling.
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
                // Turning the effect off restores the original colour at once instead of fading
                // back.
                effectRenderer.color = initialColor;
            }
        }

        void Update()
        {
            if (isColorEffect && enableColorEffect)
            {
                // duration here is the blend factor, not a time; it moves 0.05 per frame, so one
                // sweep from 0 to 1 takes about 20 frames and the speed follows frame rate.
                effectRenderer.color = Color.Lerp(initialColor, effectColor, duration);
                if (!change)
                {
                    duration += smoothness;
                }
                else
                {
                    duration -= smoothness;
                }

                // Direction flips at the ends, so the factor bounces between roughly 0 and 1 while
                // Lerp clamps any overshoot.
                if (duration >= 1)
                {
                    change = true;
                }
                if (duration <= 0)
                {
                    change = false;
                }
            }
        }
    }
}

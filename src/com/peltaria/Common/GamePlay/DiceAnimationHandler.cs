/*
 * Plays a dice roll animation and reports when it ends. StartAnimation stores the callback, fires
 * the trigger chosen by AnimationType, reparents the dice and runs a scale pulse up to 1.4 and
 * back over 0.05 s each way. OnDiceAnimationCompleted leads to Stop, which fires the Stop trigger
 * and runs the callback 0.05 s later.
 */
namespace Com.Peltaria.Common.GamePlay
{
    using UnityEngine;
    using System;

    public class DiceAnimationHandler : MonoBehaviour
    {
        #region SerializedFields

        public Animator animator;
        public Transform parent;
        #endregion

        #region  Private Fields
        private Action _onAnimationOver;
        /// <summary>
        /// Indexed by the int value of AnimationType: 0 is Start, 1 StartDouble, 2 StartSix; any
        /// other value throws.
        /// </summary>
        private string[] animationTriggerNames = new string[]
        {
            "Start",
            "StartDouble",
            "StartSix"
        };
        #endregion

        #region  Public Methods
        public void StartAnimation(AnimationType animationType, Action onAnimationOver)
        {
            animator.enabled = true;
            // Only one callback is kept, so a second StartAnimation before completion replaces the
            // pending one.
            _onAnimationOver = onAnimationOver;
            SelectAnimation(animationType);
            transform.parent = parent;
            LTDescr l = LeanTween.scale(this.gameObject, new Vector3(1.4f, 1.4f, 1.4f), 0.05f);
            l.setOnComplete((object obj) => { LeanTween.scale(this.gameObject, Vector3.one, 0.05f); });
        }
        #endregion

        #region  Private Methods

        private void OnDiceAnimationCompleted()
        {
            Stop();
        }

        private void SelectAnimation(AnimationType animationType)
        {
            Debug.Log("AnimationType : " + animationType);
            animator.SetTrigger(animationTriggerNames[(int)animationType]);
        }

        private void Stop()
        {
            animator.SetTrigger("Stop");
            Invoke("SendCallback", 0.05f);
            
        }

        private void SendCallback()
        {
            _onAnimationOver();
        }
        #endregion
    }
}

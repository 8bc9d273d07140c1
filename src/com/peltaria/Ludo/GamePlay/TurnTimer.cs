/*
 * Counts down one turn. Play drains the bar from full to empty over TURN_TIME seconds with
 * LeanTween. It fires RunningOutOfTime once, with a sound, when the bar drops below 40%. When the
 * bar empties, OnTimeOver receives SkippedTurns + 1 and the caller decides whether to store it.
 * Cancel stops the countdown and clears the bar. Pause and Resume act on the latest tween. Setting
 * SkippedTurns recolours that many pins.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Ludo.GamePlay
{
    public class TurnTimer : MonoBehaviour , ITurnTimer
    {
        public Color barColor, pinColor;
        public Image[] skippedImages;
        public Image bar;

        int skippedTurns;
        /// <summary>
        /// Length of one turn in seconds.
        /// </summary>
        const float TURN_TIME = 15.0f;
        /// <summary>
        /// -1 means Play has not run yet, so Pause and Resume do nothing.
        /// </summary>
        private int leanTweenID;
        /// <summary>
        /// Set by Cancel and cleared by Play, so a completion that arrives after a cancel does
        /// nothing.
        /// </summary>
        private bool isStopped;
        /// <summary>
        /// One-shot latch that lets the low-time warning fire only once per Play.
        /// </summary>
        private bool isAudioStart;
        void Awake()
        {
            isAudioStart = false;
            leanTweenID = -1;
            bar.fillAmount = 0f;
            isStopped = false;
        }
        public Action<int> OnTimeOver { get; set; }
        public Action RunningOutOfTime { get; set; }
        public int SkippedTurns
        {
            get
            {
                return skippedTurns;
            }

            set
            {
                skippedTurns = value;
                OnSkippedTurnsChanged();
            }
        }

        public void Play()
        {
            Debug.LogError("Play Call");
            isStopped = false;
            LTDescr ltClass = LeanTween.value(gameObject, 1f, 0f, TURN_TIME);
            leanTweenID = ltClass.id;
            bar.color = barColor;
            isAudioStart = true;
            ltClass.setOnUpdate((float value) =>
            {
                bar.fillAmount = value;
                // The fill falls linearly from 1 to 0 over 15 s, so it reaches 0.4 after 9 s, with
                // 6 s left.
                if (value <= 0.4f && isAudioStart){
                    // The sound plays only when a RunningOutOfTime handler is set, but the latch
                    // is cleared either way.
                    if (RunningOutOfTime != null)
                    {
                        RunningOutOfTime();
                        Audio.instance.PlayEffect(11);
                    }
                    isAudioStart = false;
                }
            });
            ltClass.setOnComplete((object obj) =>
            {
                Debug.Log("<color=blue>SetOnComplete</color> " + ltClass.id);
                Debug.Log("Condition Not Works");
                // The id check ignores the completion of an older tween that a later Play has
                // replaced.
                if (leanTweenID == ltClass.id && !isStopped)
                {
                    isAudioStart = false;
                    Audio.instance.StopEffect();
                    Debug.Log("Condition  Works");
                    // Example: after the first timeout the handler receives 1. This class never
                    // raises SkippedTurns itself.
                    OnTimeOver(SkippedTurns + 1);
                }

            });

        }

        public void Cancel()
        {
            Debug.Log("Cancelled");
            isAudioStart = false;
            // Cancels every tween on this GameObject, not only the latest one.
            LeanTween.cancel(gameObject);
            isStopped = true;
            bar.fillAmount = 0f;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Pause()
        {
            if(leanTweenID != -1)
            {
                LeanTween.pause(leanTweenID);
            }
        }

        public void Resume()
        {
            if (leanTweenID != -1)
            {
                LeanTween.resume(leanTweenID);
            }
        }

        /// <summary>
        /// Colours pins 0 to SkippedTurns - 1. Lowering the count leaves earlier pins coloured, and
        /// a count above skippedImages.Length throws.
        /// </summary>
        private void OnSkippedTurnsChanged()
        {
            Debug.Log("Skipped Turn Count : " + SkippedTurns);
            for(int i = 0; i < SkippedTurns; i++)
            {
                skippedImages[i].color = pinColor;
            }
        }

    }
}

/*
 * A turn timer with no countdown: every method is empty, and the callbacks and skipped-turn count
 * are plain properties. It can fill an ITurnTimer slot where no time limit should run.
 */
using System;
using UnityEngine;

namespace Com.Peltaria.Ludo.GamePlay
{
    public class NullTurnTimer : ITurnTimer
    {
        public Action<int> OnTimeOver { get; set; }
        public Action RunningOutOfTime { get; set; }

        public int SkippedTurns { get; set; }

        public void Play()
        {

        }

        public void Cancel()
        {

        }

        public void Hide()
        {
            
        }
        public void Pause()
        {

        }

        public void Resume()
        {
           
        }

    }
}

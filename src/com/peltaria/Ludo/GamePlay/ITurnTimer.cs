using System;

namespace Com.Peltaria.Ludo.GamePlay
{
    /// <summary>
    /// A seat's turn timer: the bar shown in online matches, or one that does nothing.
    /// </summary>
    public interface ITurnTimer
    {
        /// <summary>
        /// Raised when the time runs out, with the number of turns skipped including this one.
        /// </summary>
        Action<int> OnTimeOver { get; set; }

        /// <summary>
        /// Raised once per turn when little time is left.
        /// </summary>
        Action RunningOutOfTime { get; set; }

        /// <summary>
        /// Turns the seat has let run out.
        /// </summary>
        int SkippedTurns { get; set; }

        /// <summary>
        /// Starts the turn's countdown.
        /// </summary>
        void Play();

        /// <summary>
        /// Stops the countdown without a time-out.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Hides the timer (modes without a turn limit).
        /// </summary>
        void Hide();

        /// <summary>
        /// Holds the countdown.
        /// </summary>
        void Pause();

        /// <summary>
        /// Continues a held countdown.
        /// </summary>
        void Resume();
    }
}

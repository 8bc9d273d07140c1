/*
 * Static entry point to the tutorial. Each query first checks the persisted completion flag and
 * answers without a handler once the tutorial is done. Otherwise it asks the scene's
 * TutorialHandler. Playing and stopping also do nothing once the snake tutorial is marked
 * complete.
 */
using UnityEngine;

namespace Com.Peltaria.Ludo.Tutorials
{
	public static class Tutorial
	{
        public static bool IsTutorialCompleted
        {
            get
            {
                return PreferenceManager.IsTutorialCompleted;
            }
        }

        /// <summary>
        /// False once the tutorial is completed. Otherwise the handler reports whether the step
        /// index is 1.
        /// </summary>
        public static bool IsTokenTutorial
		{
			get
			{
				if(PreferenceManager.IsTutorialCompleted)
					return false;

				TutorialHandler tutorialHandler = GetTutorialHandler();
				return tutorialHandler.IsTokenTutorial;
			}
		}

        public static bool IsStandardTutorialCompleted
        {
            get
            {
                // Returns true once the tutorial is completed, and otherwise the handler's value.
                if (PreferenceManager.IsTutorialCompleted)
                    return true;

                TutorialHandler tutorialHandler = GetTutorialHandler();
                return tutorialHandler.IsStandardTutorialCompleted;
            }
        }

        /// <summary>
        /// False once the tutorial is completed. Otherwise it is true from step index 1 onward.
        /// </summary>
        public static bool IsPowerUpStarted
        {
            get
            {
                if (PreferenceManager.IsTutorialCompleted)
                    return false;

                TutorialHandler tutorialHandler = GetTutorialHandler();
                return tutorialHandler.IsPowerUpStarted;
            }
        }

		/// <summary>
		/// Advances to the next step and shows it. Either completion flag makes this a no-op, so no
		/// TutorialHandler is looked up.
		/// </summary>
		public static void PlayNext()
		{
            if (PreferenceManager.IsTutorialCompleted)
                return;

            if (PreferenceManager.IsSnakeTutorialCompleted)
                return;

            TutorialHandler tutorialHandler = GetTutorialHandler();
			tutorialHandler.PlayNext();
		}

		/// <summary>
		/// Hides the current step, or the last step once the sequence has run past its end. The
		/// same two flags make it a no-op.
		/// </summary>
		public static void StopCurrent()
		{
            Debug.LogError("Tutorial Completed : " + PreferenceManager.IsTutorialCompleted);
            if (PreferenceManager.IsTutorialCompleted)
                return;

            if (PreferenceManager.IsSnakeTutorialCompleted)
                return;
            
            TutorialHandler tutorialHandler = GetTutorialHandler();
			tutorialHandler.StopCurrent();
        }

		/// <summary>
		/// FindObjectOfType returns null when no active TutorialHandler is loaded, so every caller
		/// needs one in the scene.
		/// </summary>
		private static TutorialHandler GetTutorialHandler()
		{
			return Object.FindObjectOfType<TutorialHandler>();
		}
	}
}

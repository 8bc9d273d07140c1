/*
 * Drives the tutorial steps held in a TutorialList. PlayNext advances the list and shows the new
 * step. StopCurrent hides the current step, or the last one after the sequence ends, and then
 * marks the tutorial complete. Showing moves the step's canvases onto the overlay sorting layer
 * and sets button interactability. Hiding moves the canvases back onto the tutorial layer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Ludo.Tutorials
{
	public class TutorialHandler : MonoBehaviour
	{
		[SerializeField]
		private TutorialList tutorialList;

	    /// <summary>
	    /// Sorting layers: TUTORIAL holds hidden steps and TUTORIAL_OVERLAY holds the shown step.
	    /// </summary>
	    private const string TUTORIAL = "Tutorial";
		private const string TUTORIAL_CANVAS = "TutorialAlpha";
		private const string TUTORIAL_OVERLAY = "TutorialOverlay"; 

		public int counter;
		public bool objectShouldHide = true;

		public bool IsTokenTutorial
		{
			get
			{
				Debug.Log("CurrentIndex " + tutorialList.CurrentIndex);
				// True only while the second step, index 1, is current.
				return tutorialList.CurrentIndex == 1;
			}
		}

         public bool IsStandardTutorialCompleted
        {
            get
            {
                Debug.Log(tutorialList.CurrentIndex);
                // Logs the index and returns true whatever the step.
                return true;
            }
        }

         public bool IsPowerUpStarted
         {
             get
             {
                 Debug.Log(tutorialList.CurrentIndex);
                 // True from the second step onward, and still true after the list runs past its
                 // end, where the index equals the step count.
                 return (tutorialList.CurrentIndex >= 1);
             }
         }

         private void Awake()
		{
		}

		public void PlayNext()
		{
			// MoveNext returns false once the index passes the last step, so nothing new is shown.
			// It has already stored the completion preference at that point.
			if(tutorialList.MoveNext())
			{
				TutorialData currentTutorialData = (TutorialData)tutorialList.Current;
				SetTutorial(currentTutorialData, true);
			}
		}

		public void StopCurrent()
		{
			// When the index has passed the end, the last step is the one hidden.
			if(tutorialList.IsAnyLeft)
			{
			    Debug.LogError("Any Left");
                TutorialData tutorialData = (TutorialData)tutorialList.Current;
				SetTutorial(tutorialData, false);
			}
			else
			{
                Debug.LogError("Any Left Else");
                // The else branch is reached only after the index has passed the end, so the
                // tutorial is marked complete here as well as in MoveNext.
                PreferenceManager.IsTutorialCompleted = true;
				TutorialData tutorialData = (TutorialData)tutorialList.Last;
				SetTutorial(tutorialData, false);
            }   
		}

		private void SetTutorial(TutorialData currentTutorialData, bool isEnabled)
		{
            Debug.LogError("Set tutorial");
            List<GameObject> listOfTutorials = currentTutorialData.listOfTutorials;
			List<GameObject> listOfGameObjects = currentTutorialData.listOfGameObjects;
			List<GameObject> powerButtons = currentTutorialData.powerButtons; 
			List<bool> interactabililty = currentTutorialData.interactibility; 
			bool transparentLayerNeeded = currentTutorialData.transparentLayerNeeded;

			// The transparent layer follows the step's setting when showing and is always turned
			// off when hiding.
			tutorialList.CanvasAlpha.SetActive(transparentLayerNeeded);
            if (!isEnabled)
            {
				tutorialList.CanvasAlpha.SetActive(false);
            }

            // Skippable steps stop here, so their objects, sorting layers, buttons, sound and
            // isCompleted are left unchanged.
            if (currentTutorialData.isSkippable)
                return; 

			for(int i = 0; i < listOfTutorials.Count; i++)
			{
                Debug.LogError("Enabled : " + isEnabled);
                listOfTutorials[i].SetActive(isEnabled);
			}

			if (isEnabled)
			{
				for (int i = 0; i < listOfGameObjects.Count; i++)
				{
					// Every object listed must carry a Canvas; GetComponent returns null
					// otherwise, and setting the layer throws.
					Canvas objectCanvas = listOfGameObjects[i].GetComponent<Canvas>();
					objectCanvas.sortingLayerName = TUTORIAL_OVERLAY;

				}

				for (int i = 0; i < powerButtons.Count; i++)
				{
					// interactibility is read by the same index, so it needs at least as many
					// entries as powerButtons.
					var btn = powerButtons[i].GetComponent<Button>(); 
					btn.interactable = interactabililty[i]; 
				}

				for (int i = 0; i < listOfTutorials.Count; i++)
				{
					Canvas objectCanvas = listOfTutorials[i].GetComponent<Canvas>();
					objectCanvas.sortingLayerName = TUTORIAL_OVERLAY;
				}
			}
			else
			{
				for (int i = 0; i < listOfGameObjects.Count; i++)
				{
					Canvas objectCanvas = listOfGameObjects[i].GetComponent<Canvas>();
					objectCanvas.sortingLayerName = TUTORIAL;
				}

				for (int i = 0; i < listOfTutorials.Count; i++)
				{
					Canvas objectCanvas = listOfTutorials[i].GetComponent<Canvas>();
					objectCanvas.sortingLayerName = TUTORIAL;
				}
			}
			
			if(isEnabled)
				Audio.instance.PlayEffect(3);

			// isCompleted ends up true while the step is shown and false once it is hidden.
			currentTutorialData.isCompleted = isEnabled;
		}
	}
}

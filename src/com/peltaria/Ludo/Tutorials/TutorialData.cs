/*
 * One tutorial step: objects to show, objects raised to the overlay sorting layer, power buttons
 * with index-matched interactability values, and flags for completion, skipping and the
 * transparent layer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Peltaria.Ludo.Tutorials
{
	[Serializable]
	public class TutorialData
	{
		public List<GameObject> listOfTutorials;
		public List<GameObject> listOfGameObjects;
		public List<GameObject> powerButtons;
		public List<bool> interactibility;
		public bool isCompleted;
		public bool isSkippable; 
		public bool transparentLayerNeeded; 
	}
}

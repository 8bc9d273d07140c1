/*
 * Serializable cursor over the tutorial steps, exposing an index, the current and last step, and
 * whether any step remains. It also holds the shared transparent-layer object. Running past the
 * final step stores the tutorial as complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Peltaria.Ludo.Tutorials
{
	[Serializable]
	public class TutorialList : IEnumerator
	{
		[SerializeField]
		private List<TutorialData> _tutorialList;
		[SerializeField]
		private GameObject canvasAlpha;

		/// <summary>
		/// -1 means no step has been reached yet, so the first MoveNext lands on index 0.
		/// </summary>
		private int _currentIndex = -1;

		public GameObject CanvasAlpha
		{
			get
			{
				return canvasAlpha;
			}
		}

		public int CurrentIndex
		{
			get
			{
				return _currentIndex;
			}
		}

		/// <summary>
		/// With 3 steps, calls one to three return true at indices 0, 1 and 2. The fourth call
		/// reaches 3, stores completion and returns false. Later calls keep incrementing and return
		/// false without storing again.
		/// </summary>
		public bool MoveNext()
		{
			_currentIndex++;
            Debug.LogError("Current Index : " + _currentIndex);
			if(_currentIndex == (_tutorialList.Count))
			{
                   PreferenceManager.IsTutorialCompleted = true;
            }

            return _currentIndex < (_tutorialList.Count );
		}

		public void Reset()
		{
			// Only the index is rewound; the stored completion preference stays set.
			_currentIndex = -1;
		}

		public object Current
		{
			get
			{
				try
				{
					// Returns the step at the current index, which callers read after MoveNext
					// returned true.
					return _tutorialList[_currentIndex];
				}
				catch (IndexOutOfRangeException)
				{
					throw new InvalidOperationException();
				}
			}
		}

		public object Last
		{
			get
			{
				try
				{
					// Always the final step, whatever the index. An empty list has no valid index
					// here.
					return _tutorialList[_tutorialList.Count - 1];
				}
				catch (IndexOutOfRangeException)
				{
					throw new InvalidOperationException();
				}
			}
		}

		public bool IsAnyLeft
		{
			get
			{
				// True for any index below the step count, including -1 before the first MoveNext.
				return _currentIndex < _tutorialList.Count;
			}
		}
	}
}

/*
 * Keeps image choices distinct across groups: when one group picks an image, any other group
 * already holding it is switched to the picking group's previous choice.
 */
using UnityEngine;

public class TokenAutoSelectionManager : MonoBehaviour {
	public ImageSelectionHandler[] imageSelectionHandler;

	public void AdjustAllToken(int groupIndex, int selectedImageIndex)
	{
		for (int i = 0; i < imageSelectionHandler.Length; i++)
		{
			// Skipping the picking group itself stops it from being switched away from the image
			// it has just chosen.
			if (selectedImageIndex == imageSelectionHandler[i].selectedIndex && groupIndex != i)
			{
				imageSelectionHandler[i].ChageTokenHighlighting(imageSelectionHandler[groupIndex].previousSelectedIndex);
			}
		}
	}
}

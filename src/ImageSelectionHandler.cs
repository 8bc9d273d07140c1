using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one token image per group and tells the auto selection manager when the choice changes.
/// </summary>
public class ImageSelectionHandler : MonoBehaviour
{
    public Image[] tokenImages;
    public int groupIndex;
    [HideInInspector]
    public int selectedIndex;
    [HideInInspector]
    public int previousSelectedIndex;
    public TokenAutoSelectionManager tokenAutoSelectionManager;

    private void OnEnable()
    {
        // Each enable resets the selection to the group's own index.
        selectedIndex = groupIndex;
        previousSelectedIndex = groupIndex;
        AdjustImages(groupIndex);
    }

    /// <summary>
    /// Change group token to selected one
    /// </summary>
    /// <param name="index">Index where group token needs to be</param>
    public void ChnageToCurrentIndex( int index)
    {
        selectedIndex = index;
        AdjustImages(index);
        // Runs before previousSelectedIndex changes, so other groups are adjusted while the old
        // index is still stored.
        tokenAutoSelectionManager.AdjustAllToken(groupIndex, selectedIndex);
        previousSelectedIndex = index;
    }

    /// <summary>
    /// Change token to the required index
    /// </summary>
    /// <param name="index">Highlights the token at index and hides the others</param>
    public void ChageTokenHighlighting(int index)
    {
        previousSelectedIndex = index;
        selectedIndex= index;
        AdjustImages(index);
    }

    /// <summary>
    /// Show only the token at index
    /// </summary>
    /// <param name="index">Change Token to index</param>
    private void AdjustImages(int index)
    {
        // Exactly one image is active when index is in range; an index out of range hides them
        // all.
        for (int i = 0; i < tokenImages.Length; i++)
        {
            if (i == index)
                tokenImages[i].gameObject.SetActive(true);
            else
                tokenImages[i].gameObject.SetActive(false);
        }
    }

    public void AdjustAllToken(int groupIndex, int selectedImageIndex)
    {
    }
}

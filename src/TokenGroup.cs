/*
 * Manages one group of token buttons, each highlighted by an Image on its parent. A click records
 * the choice and passes it to the mode handler, which may push a new highlight back into other
 * groups through ChageTokenHighlighting.
 */
using Com.Peltaria.Common;
using UnityEngine;
using UnityEngine.UI;

public class TokenGroup : MonoBehaviour {

	public Button[] tokens;
	public int groupId;
	public int previousSelectedToken = -1;
	public int selectedIndex = -1;
    public ModeSelectionHandler modeSelectionHandler;

    void OnEnable()
    {        
    }

	/// <summary>
	/// Hides every highlight, then selects the token whose index equals groupId, so group n starts
	/// on token n. groupId must be a valid index into tokens.
	/// </summary>
	public void ResetingOnStart()
	{
		previousSelectedToken = -1;
		for (int i = 0; i < tokens.Length; ++i)
		{
			tokens[i].transform.parent.GetComponent<Image>().enabled = false;
		}
		selectedIndex = previousSelectedToken = groupId;
		tokens[groupId].transform.parent.GetComponent<Image>().enabled = true;
	}

	//Token selection button OnClick
	public void SelectedToken(int index)
	{
		AnalyticsEvents.SendEvent(GameMode.LocalMultiplayer, "Token_select", 0);
		// selectedIndex is set before ManageAllTokens and previousSelectedToken after it, so
		// during that call previousSelectedToken still holds the group's prior choice.
		selectedIndex = index;
		modeSelectionHandler.ManageAllTokens(index, groupId);
		previousSelectedToken = index;
    }

	//Method invoked when respective token selection image is highlighted
	public void ChageTokenHighlighting(int index)
	{
		// Both indices are set to the same value, so a forced change leaves no earlier choice
		// behind.
		previousSelectedToken = index;
		selectedIndex = index;

		AdjustImages(index);
	}

	//Disabling and enabling all token selection images
	void AdjustImages(int index)
	{
		// Exactly one highlight stays on. An index outside the array, such as -1, turns every
		// highlight off.
		for (int i = 0; i < tokens.Length; ++i)
		{
			if (i == index)
			{
				tokens[i].transform.parent.GetComponent<Image>().enabled = true;
			}
			else
			{
				tokens[i].transform.parent.GetComponent<Image>().enabled = false;
			}
		}
	}
}

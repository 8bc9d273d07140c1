/*
 * Scrolls a UI element upward while moving, wrapping it back to the origin, or pins it at the
 * origin while stopped. It can also copy one of its images' sprites onto its own Image.
 */
using Com.Peltaria.Common;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSearch : MonoBehaviour
{
	RectTransform rect;
	Vector2 position;
	bool inMove;
	Image[] avtaarImages;

	void Start()
	{
		rect = GetComponent<RectTransform>();
		// GetComponentsInChildren also returns this object's own Image, so SetImage indexes over
		// that Image and its children's together.
		avtaarImages = GetComponentsInChildren<Image>();
		Debug.Log(avtaarImages.Length);
		inMove = true;
	}

    public void SetMove(bool status)
	{
		inMove = status;
	}

	public void SetImage(int index)
	{
		GetComponent<Image>().sprite = avtaarImages[index].sprite;
	}

	void Update()
	{
		if (inMove == false)
		{
			rect.anchoredPosition = new Vector2(0, 0);
		}
		else
		{
			// The check uses the position from before this frame's step. At 800 units a second and
			// 60 frames a second the element rises about 13.3 per frame, so it wraps after roughly
			// 0.63 s and can pass 500 by one step.
			position = rect.anchoredPosition;
			rect.anchoredPosition = new Vector2(0, rect.anchoredPosition.y + (800 * Time.deltaTime));
			if (position.y >= 500)
			{
				rect.anchoredPosition = new Vector2(0, 0);
			}
		}
	}
}

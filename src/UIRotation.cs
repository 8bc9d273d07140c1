/*
 * Spins a UI element clockwise about its facing axis at rotationSpeed degrees per second, 50 by
 * default.
 */
using UnityEngine;

public class UIRotation : MonoBehaviour {

	private RectTransform rectTransform;
	[SerializeField] private float rotationSpeed = 50;
	
	void OnEnable()
	{
		rectTransform = GetComponent<RectTransform>();
	}

	void Update()
	{
		rectTransform.Rotate(-Vector3.forward * Time.deltaTime * rotationSpeed);
	}
}

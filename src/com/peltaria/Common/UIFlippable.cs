/*
 * Write-only flag: setting it true turns the object 180 degrees about z and sets its anchored y to
 * -30, while false does nothing. A second true turns it back upright.
 */
using UnityEngine;

namespace Com.Peltaria.Common
{
	public class UIFlippable : MonoBehaviour
	{
		public bool IsFlip
		{
			set {
				if(value)
				{
					transform.Rotate(0f ,0f ,180);
					RectTransform rectTransform = GetComponent<RectTransform>();
					Vector3 vec = rectTransform.anchoredPosition;
					vec.y = -30;
					rectTransform.anchoredPosition = vec;
				} 
			}
		}
	}
}

/*
 * Cycles a token's Image through a sprite sequence while the object is enabled. On disable it
 * restores the sprite captured at enable and calls the grandparent's MultipleTokenHandler.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Common.GamePlay
{
	public class TokenGlowAnimation : MonoBehaviour
	{
		Image image;

		public Sprite[] sprites;
		public Sprite originalSprite;

		int counter = 0;

		float frameDelay = 0.05f;

		private void OnEnable()
		{
			image = GetComponent<Image>();
			// This overwrites any sprite assigned to originalSprite beforehand, so the restore
			// uses whatever was showing at enable time.
			originalSprite = image.sprite;
			counter = 0;
			// Stopping by name first keeps a second enable from running two loops at once.
			StopCoroutine("Glow");
			StartCoroutine("Glow");
		}

		/// <summary>
		/// Shows one frame every 0.05 s and then restarts itself to continue the loop. With 4
		/// sprites the counter runs 0, 1, 2, 3, 0. An empty sprites array throws on the first
		/// frame.
		/// </summary>
		System.Collections.IEnumerator Glow()
		{
			yield return new WaitForSeconds(frameDelay);
			image.sprite = sprites[counter++];
			counter %= sprites.Length;

			StartCoroutine("Glow");
		}

		private void OnDisable()
		{
			// Only the grandparent is searched, and Handle is skipped when no MultipleTokenHandler
			// is found there.
			MultipleTokenHandler handler = transform.parent.parent.GetComponent<MultipleTokenHandler>();
            if (handler)
            {
				handler.Handle();         
            }
			image.sprite = originalSprite;
			StopCoroutine("Glow");
		}
	}
}

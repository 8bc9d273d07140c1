/*
 * Waits 4 seconds after enable, then lowers a CanvasGroup's alpha by 0.05 every 0.1 seconds. At
 * zero it deactivates the object and restores full alpha for the next enable.
 */
using UnityEngine;

public class Fader : MonoBehaviour
{
    private float counter = 1f;

    private CanvasGroup canvasGroup;
    // Use this for initialization

    private void OnEnable()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        // Without a CanvasGroup nothing is scheduled, and the object stays visible.
        if (canvasGroup)
        {
            InvokeRepeating("DecreaseAlpha", 4, 0.1f);
        }
    }

    private void OnDisable()
    {
        CancelInvoke("DecreaseAlpha");
    }

    private void DecreaseAlpha()
    {
        if (counter > 0f)
        {
            // About 20 steps take the alpha from 1 to 0, which is roughly 2 seconds after the 4
            // second delay.
            counter -= 0.05f;
            canvasGroup.alpha = counter;
        }
        else
        {
            CancelInvoke("DecreaseAlpha");
            gameObject.SetActive(false);
            counter = 1;
            canvasGroup.alpha = counter;
        }
    }
}

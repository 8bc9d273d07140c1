/*
 * Shows a float ad unit's texture as the sprite of this object's UI Image each time the object is
 * enabled, and hides the object when no texture comes back. The texture callback is the only place
 * adSprite is set, so ShowEnagagementWindow opens the engagement window only after a texture has
 * arrived.
 */
using UnityEngine;
using GreedyGame.Runtime;
using UnityEngine.UI;

public class ShowFloatUnit : MonoBehaviour
{
    [SerializeField] private string floatUnitId;

    private Image image;
    private Sprite adSprite;
    
    private void OnEnable()
    {
        SetAdImage();
    }

    public void ShowEnagagementWindow()
    {
        // Unity's object test is false both for null and for a destroyed sprite, so the object
        // hides instead of opening an empty window.
        if (adSprite)
        {
            GreedyGameAgent.Instance.showEngagementWindow(floatUnitId);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void SetAdImage()
    {
        GreedyGameAgent.Instance.getFloatUnitTexture(floatUnitId, delegate(string unitID, Texture2D brandedTexture)
        {
            if (brandedTexture)
            {
                image = gameObject.GetComponent<Image>();
                // Frees the sprite built on an earlier enable before replacing it, so re-enabling
                // does not leave old sprites behind.
                Destroy(adSprite);
                adSprite = Sprite.Create(brandedTexture, new Rect(0, 0, 
                    brandedTexture.width, brandedTexture.height), new Vector2(0.5f, 0.5f));
                image.preserveAspect = true;
                image.sprite = adSprite;
            }
            else
            {
                gameObject.SetActive(false);
            }
        });
    }
}

/*
 * Shows a native ad unit's texture as the sprite of this object's UI Image each time the object is
 * enabled, and hides the object when the callback delivers no texture.
 */
using UnityEngine;
using UnityEngine.UI;
using GreedyGame.Runtime;

public class ShowNativeUnit : MonoBehaviour
{
    [SerializeField] private string nativeUnitId;
    
    private Image image;
    private Sprite adSprite;

    private void OnEnable()
    {
        SetAdImage();
    }
    
    private void SetAdImage()
    {
        GreedyGameAgent.Instance.getNativeUnitTexture(nativeUnitId, delegate(string unitID, Texture2D brandedTexture)
        {
            if (brandedTexture)
            {
                image = gameObject.GetComponent<Image>();
                // Frees the sprite from an earlier enable before building a new one, so repeated
                // enables don't pile up sprites.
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

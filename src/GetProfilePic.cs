/*
 * On the first run saves a random avatar index, then shows the saved avatar.
 */
using UnityEngine;
using UnityEngine.UI;
public class GetProfilePic : MonoBehaviour
{
    public Image onScreenPic;

    public void Start()
    {
        if (!PlayerPrefs.HasKey("AvtarIndex"))
        {
            // The int overload's upper bound is exclusive, so the index always fits the sprite
            // array.
            int index = Random.Range(0, AvtaarCollection.instance.avtaars.Length);
            PlayerPrefs.SetInt("AvtarIndex", index);
        }

        onScreenPic.sprite = AvtaarCollection.instance.avtaars[PlayerPrefs.GetInt("AvtarIndex")];
    }
}

/*
 * Links the avatar image and the name text for one match-making player slot.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MutiplayerUI
{
    public Image playerImage;
    public Text playerName;
}

using Com.Peltaria.Common;
using UnityEngine;

/// <summary>
/// Registers the popup with the Android back-button stack while it is shown.
/// </summary>
public class PopUpBackButton : MonoBehaviour
{
    public GameObject popUpWindow;

    void OnEnable()
    {
        AndroidBackButton.Add(new BackButtonObject()
        {
            GameObject = popUpWindow,
            IsDestructionNeeded = false
        });
    }

    public void OnOK()
    {
        // Removes by a newly built object with the same window; AndroidBackButton matches
        // entries by their GameObject.
        AndroidBackButton.Remove(new BackButtonObject()
        {
            GameObject = popUpWindow,
            IsDestructionNeeded = false
        });
    }
}

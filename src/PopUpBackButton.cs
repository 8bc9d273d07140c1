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
        // Removes by a newly built object with the same fields; that only works if
        // AndroidBackButton compares entries by value.
        AndroidBackButton.Remove(new BackButtonObject()
        {
            GameObject = popUpWindow,
            IsDestructionNeeded = false
        });
    }
}

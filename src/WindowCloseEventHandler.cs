/*
 * Sends an analytics event named by eventName whenever this object is disabled. Setting
 * isDisabledFromPlayclick beforehand skips exactly one event, and the flag then resets itself.
 * Nothing is sent when no SceneData exists.
 */
using Com.Peltaria.Common;
using Com.Peltaria.Common.GamePlay;
using UnityEngine;

public class WindowCloseEventHandler : MonoBehaviour
{
    #region Variables
    public bool isDisabledFromPlayclick;
    #endregion
    #region UnityMethods
    private void OnDisable()
    {
        if (!isDisabledFromPlayclick)
        {
            SendEvent();
        }
        else
        {
            isDisabledFromPlayclick = false;
        }
    }
    public string eventName;
    #endregion
    #region Private Methods
    private void SendEvent()
    {
        SceneData sceneData = Utility.GetSceneData();
        if (sceneData != null)
        {
            AnalyticsEvents.SendEvent(sceneData.GameMode, eventName);
        }
    }
    #endregion
}

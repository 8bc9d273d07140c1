/*
 * Lets the Android back button close screens in the reverse of the order they opened. Callers use
 * AndroidBackButton, which looks up the handler in the scene and pushes or removes entries. Each
 * Escape press pops the newest entry and destroys or deactivates its object; when the list is
 * empty it invokes onQuitCommand instead. While the handler is enabled, message boxes that are
 * shown or removed add or remove their own entries.
 */
using System;
using System.Collections.Generic;
using Com.PritaRix.MessageBox;
using UnityEngine;
using Com.Peltaria.Common.Menu;
namespace Com.Peltaria.Common
{
    public class BackButtonHandler : MonoBehaviour
    {
        public static Action onQuitCommand;

        /// <summary>
        /// Used as a stack: the last element is the screen opened most recently.
        /// </summary>
        List<BackButtonObject> listOfOpenScreens;

        private void Awake()
        {
            listOfOpenScreens = new List<BackButtonObject>();
        }

        private void OnEnable()
        {
            MessageBoxController.onMessageBoxRemoved += OnMessageBoxRemoved;
            MessageBoxController.onMessageBoxShown += OnMessageBoxShown;
        }


        void OnMessageBoxRemoved(BackButtonObject backButtonObject)
        {
            AndroidBackButton.Remove(backButtonObject);
        }

        void OnMessageBoxShown(BackButtonObject backButtonObject)
        {
            AndroidBackButton.Add(backButtonObject);
        }
        // Update is called once per frame
        void Update()
        {
            // GetKeyDown is true only on the frame of the press, so each press closes at most one
            // screen.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBackButtonPressed();
            }
        }

        /// <summary>
        /// Unsubscribes in OnDisable to match the OnEnable subscription, so a disabled handler gets
        /// no message box events.
        /// </summary>
        private void OnDisable()
        {
            MessageBoxController.onMessageBoxRemoved -= OnMessageBoxRemoved;
            MessageBoxController.onMessageBoxShown -= OnMessageBoxShown;

        }

        public void OnBackButtonPressed()
        {
            Debug.Log("OnBackButtonPressed" + listOfOpenScreens.Count);
            if (listOfOpenScreens.Count > 0)
            {
                // The newest entry is the last one; with three entries open this is index 2.
                int id = listOfOpenScreens.Count - 1;
                BackButtonObject backButtonObject = listOfOpenScreens[id];
                Debug.LogError(backButtonObject.GameObject.name);
                if (backButtonObject.IsDestructionNeeded)
                {
                    Destroy(backButtonObject.GameObject);
                }
                else
                {
                    backButtonObject.GameObject.SetActive(false);
                }
                // The entry is removed whether its object was destroyed or only hidden.
                listOfOpenScreens.RemoveAt(id);
                return;
            }
            // Reached only when no screen is open.
            onQuitCommand.Invoke();
        }

        public void AddToOpenScreens(BackButtonObject backButtoObject)
        {
            listOfOpenScreens.Add(backButtoObject);
        }

        /// <summary>
        /// Removes the newest entry for the same object; callers pass a new entry, so entries match
        /// by their GameObject.
        /// </summary>
        public void RemoveFromOpenScreens(BackButtonObject backButtonObject)
        {
            // FindLastIndex returns -1 when no entry matches, in which case nothing is removed.
            int id = listOfOpenScreens.FindLastIndex(o => o.GameObject == backButtonObject.GameObject);
            if (id >= 0)
            {
                Debug.LogError(listOfOpenScreens[id].GameObject.name);
                listOfOpenScreens.RemoveAt(id);
            }
        }



    }

    /// <summary>
    /// Each call searches the scene with FindObjectOfType, so a BackButtonHandler must exist when
    /// screens register.
    /// </summary>
    public static class AndroidBackButton
    {
        public static void Add(BackButtonObject backButtonObject)
        {
            BackButtonHandler backButtonHandler = GameObject.FindObjectOfType<BackButtonHandler>();
            backButtonHandler.AddToOpenScreens(backButtonObject);
        }

        public static void Remove(BackButtonObject backButtonObject)
        {
            BackButtonHandler backButtonHandler = GameObject.FindObjectOfType<BackButtonHandler>();
            backButtonHandler.RemoveFromOpenScreens(backButtonObject);
        }
    }
}

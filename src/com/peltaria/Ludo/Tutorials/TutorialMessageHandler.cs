/*
 * Handles a tutorial message panel. OK hides the panel and then asks Tutorial to play the next
 * step. TutorialMessageData holds one message's icon, title and body text and is serialized so it
 * can be filled in the inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Ludo.Tutorials
{
    public class TutorialMessageHandler : MonoBehaviour
    {

        [SerializeField]
        private TutorialMessageUI tutorialMessageUI;
        [SerializeField]
        private List<TutorialMessageData> messageList;

        private int _counter;
        private void Start()
        {
            _counter = -1;
        }

        public void OnNextButtonClicked()
        {
        }

        public void OnOKButtonClicked()
        {
            // The panel is hidden before PlayNext, so a next step that shows this same panel again
            // leaves it visible.
            gameObject.SetActive(false);
            Tutorial.PlayNext();
        }
    }

    [Serializable]
    public class TutorialMessageData
    {
        public Sprite messageIcon;
        public string titleText;
        public string messageText;
    }
}

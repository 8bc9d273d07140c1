/*
 * Serializable group of the scene references a tutorial message panel uses: its icon, title and
 * body texts, and its Next and OK buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Ludo.Tutorials
{
    [Serializable]
    public class TutorialMessageUI
    {
        public Image messageIcon;
        public Text titleText;
        public Text messageText;
        public GameObject nextButton;
        public GameObject okButton;
    }
}

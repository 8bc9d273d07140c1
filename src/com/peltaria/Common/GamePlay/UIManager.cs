/*
 * Drives the in-game HUD of the Ludo board: player names and avatars, the dice that moves to the
 * active seat, turn-timer layout, rank crowns, power-up buttons and popups. Game logic calls its
 * public methods; several of them act only when the active scene is named "Ludo", and SetNames
 * clears the snake-dice labels in any other scene. The per-seat arrays and position tables are
 * indexed by seat number, so their Inspector order must match. SetDice(int) is the turn-change
 * path: it resizes the dice slots, lays out the timers in online modes, reparents and places the
 * dice, then moves the glow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Com.Peltaria.Ludo.GamePlay;
using Com.Peltaria.Ludo.GamePlay.Powerups;

namespace Com.Peltaria.Common.GamePlay
{
    public class UIManager : MonoBehaviour
    { 
        #region Data

        /// <summary>
        /// One slot per seat, in seat order. Child 0 of each slot carries the glow Animator, and
        /// that Animator's own child 0 is the glow object. Slot i reads entry i of both dice
        /// position tables, which have four entries.
        /// </summary>
        [SerializeField] private Transform[] diceParents;
        /// <summary>
        /// This is the single dice that ArrangeDiceParent moves from one slot to the next.
        /// </summary>
        [SerializeField] private Transform diceGameObject;
        [SerializeField] private Image dice;
        [SerializeField] private Button diceClick;
        [SerializeField] private Text[] names;
        [SerializeField] private Text[] snakeDiceText;
        [SerializeField] private Image diceSocketImage;
        /// <summary>
        /// Indexed by the integer value of ColorType in ChangeSocketColor, so the order must follow
        /// that enum.
        /// </summary>
        [SerializeField] private Sprite[] diceSocketSprites;
        [SerializeField] private Image[] profilePictures;
        /// <summary>
        /// Indexed by rank in SetCrown.
        /// </summary>
        [SerializeField] private Sprite[] crownSprites;
        [SerializeField] private Image[] crowns;
        [SerializeField] public GameObject powerUps;
        [SerializeField] private GameObject powerUpReloadPanel;
        /// <summary>
        /// Indexed by SceneData.OpponentAvtarIndex; it is read only in two-player games, where it
        /// sets profilePictures[0].
        /// </summary>
        [SerializeField] private Sprite[] avtaarSprites;
        /// <summary>
        /// Only entries 0 and 1 are used; ArrangeDiceParent decides which of them takes the bigger
        /// position.
        /// </summary>
        [SerializeField] private RectTransform[] profileFrames;
        [SerializeField] private Animator bannerNotification;
        [SerializeField] private GameObject allTurnMisssed;
        /// <summary>
        /// May be empty, in which case OnDiceClickIndicatorForLocalMultiplayer does nothing.
        /// </summary>
        [SerializeField] private GameObject[] diceClickIndicator;
        public GameObject powerUpTutorialIndicator;
        
        private Vector2 profileFrameSmallerPosition = new Vector2(-5,-68);
        private Vector2 profileFrameBiggerPosition = new Vector2(3,-70);
        
        /// <summary>
        /// Anchored positions for each seat's dice slot. The active seat takes its entry from the
        /// large table together with diceSizeLarge; every other seat takes the small table and
        /// diceSizeSmall.
        /// </summary>
        private Vector2[] diceSizeLargePositions = new [] { new Vector2(-46.5f, -233.8f), new Vector2(-46.5f, -20f), new Vector2(-406.1f, -20.5f), new Vector2(-406f, -233f) };
        private Vector2[] diceSizeSmallPositions = new [] { new Vector2(-33.5f, -136f), new Vector2(-33.5f, -3f), new Vector2(-218f, -3f), new Vector2(-221f, -135f) };
        
        
        private Vector2 diceSizeSmall = new Vector2(250,142);
        private Vector2 diceSizeLarge = new Vector2(450,257);
        
        
        /// <summary>
        /// Timer layout is applied only in the two online modes; see ArrangeTimerIfOnline.
        /// </summary>
        private Vector2 timerSmallPosition = new Vector2(20,-25);
        private Vector2 timerLargePosition = new Vector2(42,-50);
        
        /// <summary>
        /// Position and size of the timer's fill, which is child 0 of the TurnTimer. The small
        /// values are used for idle seats and the large values for the active seat.
        /// </summary>
        private Vector2 timerFillSmallPosition = new Vector2(101,-25);
        private Vector2 timerFillLargePosition = new Vector2(116,-28);
        
        private Vector2 timerFillSizeSmall = new Vector2(98, 98);
        private Vector2 timerFillSizeLarge = new Vector2(110, 110);

        /// <summary>
        /// Used only for the active seat's timer; idle timers are reset to Vector3.one.
        /// </summary>
        private Vector3 timerLargeScale = new Vector3(1.6f, 1.6f, 1f);
        #endregion

        #region Methods

        /// <summary>
        /// In the Ludo scene, shows the crown for the player's rank on that player's profile and
        /// starts its Animator. For example, rank 0 shows crownSprites[0] on crowns[playerIndex].
        /// </summary>
        public void SetCrown(int playerIndex, int rank)
        {
            if (playerIndex < 0 && playerIndex > 3)
            {
                throw new UnityException("Invalid arguments : playerIndex is invalid");
            }
            if (rank < 0 && rank > 3)
            {
                throw new UnityException("Invalid arguments : rank is invalid");
            }
            
            if (SceneManager.GetActiveScene().name.Equals("Ludo"))
            {
                crowns[playerIndex].sprite = crownSprites[rank];
                crowns[playerIndex].enabled = true;
                crowns[playerIndex].GetComponent<Animator>().enabled = true;
            }
        }

        public void ActivateBannerNotification()
        {
            bannerNotification.enabled = true;
        }


        /// <summary>
        /// Turns on one seat's tap hint without touching the others; HideAllIndecator is the call
        /// that clears all of them.
        /// </summary>
        public void OnDiceClickIndicatorForLocalMultiplayer(int index)
        {
            if (diceClickIndicator.Length > 0)
            {
                diceClickIndicator[index].SetActive(true);
            }
        }

        public void HideAllIndecator()
        {
            foreach (var obj in diceClickIndicator)
            {
                obj.SetActive(false);
            }
        }
        
        public void AllTurnMissed()
        {
            Debug.LogError("Enable PopUp Here");
            allTurnMisssed.SetActive(true);
        }

        /// <summary>
        /// In the Ludo scene, writes player names into the seat labels and rebinds each label's
        /// LocalizedText key to P1, P2 and so on.
        /// </summary>
        public void SetNames(IList<PlayerData> players)
        {
            Debug.LogError("Set Names");
            if (Application.loadedLevelName.Equals("Ludo"))
            {
                // Outside the two online modes, the seat-2 label's LocalizeMultiplayerName
                // component is turned off.
                if (Utility.GetSceneData().GameMode != GameMode.FakeMultiplayer && Utility.GetSceneData().GameMode != GameMode.RandomMultiplayer)
                {
                    names[2].GetComponent<LocalizeMultiplayerName>().enabled = false;
                }
                LocalizedText localText = null;
                // With two players, seats 0 and 2 are used: players[0] goes to names[0] with key
                // P1, and players[1] goes to names[2] with key P2. Seat 0's picture takes the
                // opponent avatar from the scene data.
                if (players.Count == 2)
                {
                    names[0].text = players[0].Name;
                    names[2].text = players[1].Name;
                    localText = names[0].GetComponent<LocalizedText>();
                    LocalizationManager.instance.UpdateKeyValue(localText, "P1");
                    localText = names[2].GetComponent<LocalizedText>();
                    LocalizationManager.instance.UpdateKeyValue(localText, "P2");
                    profilePictures[0].sprite = avtaarSprites[Utility.GetSceneData().OpponentAvtarIndex];
                }
                else
                {
                    // Otherwise player i fills seat i with key P(i+1), so i = 3 gets P4; names
                    // needs at least players.Count entries.
                    for (int i = 0; i < players.Count; ++i)
                    {
                        names[i].text = players[i].Name;
                        localText = names[i].GetComponent<LocalizedText>();
                        LocalizationManager.instance.UpdateKeyValue(localText, "P" + (i + 1));
                    }
                }
                
            }
            else
            {
                // In scenes other than Ludo, the snake-dice labels are emptied and hidden instead.
                ClearNames();

            }
        }

        public void SetDiceColor(Color color)
        {
            dice.color = color;
        }

        /// <summary>
        /// Both the EventTrigger and the Button's interactable flag are switched, so neither
        /// pointer events nor clicks reach the dice while it is off.
        /// </summary>
        public void SetDice(bool flag)
        {
            diceClick.GetComponent<EventTrigger>().enabled = flag;
            diceClick.interactable = flag;
        }

        /// <summary>
        /// Runs only in the Ludo scene. It resizes the slots and reparents the dice, lays out the
        /// online timers, sets the dice's offset inside its new slot, and then lights the new
        /// slot's glow.
        /// </summary>
        public void SetDice(int index)
        {
            if (SceneManager.GetActiveScene().name.Equals("Ludo"))
            {
                ArrangeDiceParent(index);
                ArrangeTimerIfOnline(index);
                RectTransform rectTransform = this.diceGameObject.gameObject.GetComponent<RectTransform>(); 
                // Each seat uses its own offset inside the new parent; an index outside 0–3 keeps
                // whatever position the reparenting left.
                if (index == 0)
                {
                    rectTransform.anchoredPosition = new Vector2(98.5f, -3);
                }
                if (index == 1)
                {
                    rectTransform.anchoredPosition = new Vector2(98.5f, 7);
                }
                if (index == 2)
                {
                    rectTransform.anchoredPosition = new Vector2(94f, 7);
                }
                if (index == 3)
                {
                    rectTransform.anchoredPosition = new Vector2(94, -3);
                }

                // Every glow is switched off first, so afterwards only the active seat's glow is
                // running.
                for (int i = 0; i < diceParents.Length; i++)
                {
                    diceParents[i].GetChild(0).GetComponent<Animator>().enabled = false;
                    diceParents[i].GetChild(0).GetComponent<Animator>().transform.GetChild(0).gameObject.SetActive(false);
                }

                diceParents[index].GetChild(0).GetComponent<Animator>().enabled = true;
                diceParents[index].GetChild(0).GetComponent<Animator>().transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Timers are resized only in RandomMultiplayer and FakeMultiplayer; in other modes they
        /// keep their scene layout.
        /// </summary>
        private void ArrangeTimerIfOnline(int index)
        {
            SceneData data = Utility.GetSceneData();
            if (data.GameMode == GameMode.RandomMultiplayer || data.GameMode == GameMode.FakeMultiplayer)
            {
                ArrangeTimer(index);
            }
        }

        private void ArrangeTimer(int index)
        {
            for (int i = 0; i < diceParents.Length; ++i)
            {
                // Seats without a TurnTimer are left unchanged.
                TurnTimer tt = diceParents[i].GetComponentInChildren<TurnTimer>();
                RectTransform timerRt = null;
                RectTransform timerfillRt = null;
                if (tt != null)
                {
                    timerRt = tt.GetComponent<RectTransform>();
                    timerfillRt = tt.transform.GetChild(0).GetComponent<RectTransform>();
                }

                Debug.LogError("Index Value : " + index);
                if (i != index)
                {
                    if (timerRt != null)
                    {
                        timerRt.anchoredPosition = timerSmallPosition;
                        timerRt.localScale = Vector3.one;
                        timerfillRt.anchoredPosition = timerFillSmallPosition;
                        timerfillRt.sizeDelta = timerFillSizeSmall;
                    }
                }
                else
                {
                    if (timerRt != null)
                    {
                        timerRt.anchoredPosition = timerLargePosition;
                        timerRt.localScale = timerLargeScale;
                        timerfillRt.anchoredPosition = timerFillLargePosition;
                        timerfillRt.sizeDelta = timerFillSizeLarge;
                    }
                }
            }
        }
        /// <summary>
        /// Enlarges the active seat's slot and shrinks the others, each using its own table entry.
        /// For example, index 1 gets diceSizeLarge at (-46.5, -20), while seat 0 gets diceSizeSmall
        /// at (-33.5, -136). Seat 2 moves profileFrames[1] to the bigger position; any other index
        /// moves profileFrames[0] there instead.
        /// </summary>
        private void ArrangeDiceParent(int index)
        {
            if (index == 2)
            {
                profileFrames[1].anchoredPosition = profileFrameBiggerPosition;
                profileFrames[0].anchoredPosition = profileFrameSmallerPosition;
            }
            else
            {
                profileFrames[0].anchoredPosition = profileFrameBiggerPosition;
                profileFrames[1].anchoredPosition = profileFrameSmallerPosition;
            }
            for (int i = 0; i < diceParents.Length; ++i)
            {
                RectTransform rt = diceParents[i].GetComponent<RectTransform>();
                if (i != index)
                {
                    rt.sizeDelta = diceSizeSmall;
                    rt.anchoredPosition = diceSizeSmallPositions[i];
                }
                else
                {
                    rt.sizeDelta = diceSizeLarge;
                    rt.anchoredPosition = diceSizeLargePositions[i];
                }
            }
            // After the reparent, SetDice overwrites the dice's anchoredPosition inside its new
            // parent.
            diceGameObject.SetParent(diceParents[index]);
        }

        /// <summary>
        /// In the Ludo scene, stops one seat's glow Animator, sets its glow image's alpha to 0 and
        /// hides the glow child.
        /// </summary>
        public void DisableGlow(int index)
        {
            if (Application.loadedLevelName.Equals("Ludo"))
            {
                diceParents[index].GetChild(0).GetComponent<Animator>().enabled = false;
                diceParents[index].GetChild(0).GetComponent<Image>().color = new Color(255f, 255f, 255f, 0f);
                diceParents[index].GetChild(0).GetComponent<Animator>().transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// validTokens holds indices into currentPlayer.Tokens. The TokenGlowAnimation on child 0
        /// of each listed token is switched, and a null list returns without changes. Each listed
        /// token must be a Token, or the cast throws.
        /// </summary>
        public void SetScaleEffectActive(IPlayer currentPlayer, IList<int> validTokens, bool isActive)
        {
            if (validTokens == null)
            {
                return;
            }

            for (int i = 0; i < validTokens.Count; i++)
            {
                Token token = (Token) currentPlayer.Tokens[validTokens[i]];
                token.transform.GetChild(0).GetComponent<TokenGlowAnimation>().enabled = isActive;
            }
        }

        public void PlayAudioEffect(int effectIndex)
        {
            Audio.instance.PlayEffect(effectIndex);
        }
        private void PlayGlowAudio()
        {
            Audio.instance.PlayEffect(6);
        }

        /// <summary>
        /// Turns off the colour effect for every player, then turns it on for
        /// players[currentPlayerIndex].
        /// </summary>
        public void SetColorEffectActive(Player[] players, int currentPlayerIndex, bool isActive)
        {
            for (int i = 0; i < players.Length; ++i)
            {
                players[i].GetComponentInChildren<EffectController>().SetColorEffectActive(false);
            }

            players[currentPlayerIndex].GetComponentInChildren<EffectController>().SetColorEffectActive(true);
        }

        /// <summary>
        /// In the Ludo scene, shows or hides the power-up panel together with its third child.
        /// </summary>
        public void SetPowerUps(bool flag)
        {
            Debug.Log("Set Power Up" + flag);
            if (SceneManager.GetActiveScene().name.Equals("Ludo"))
            {
                powerUps.SetActive(flag);
                powerUps.transform.GetChild(2).gameObject.SetActive(flag);
            }
        }
        /// <summary>
        /// The buttons in powerUpUIData follow the parameter order: 0 double dice, 1 force six, 2
        /// redo.
        /// </summary>
        public void powerUpsInteractibility(bool doubleDiceRequired,bool forceSixRequired,bool isRedoRequired){
            if (SceneManager.GetActiveScene().name.Equals("Ludo"))
            {
                var powerUpUI = powerUps.GetComponent<PowerUpUI>();
                powerUpUI.powerUpUIData[0].button.interactable = doubleDiceRequired;
                powerUpUI.powerUpUIData[1].button.interactable = forceSixRequired;
                powerUpUI.powerUpUIData[2].button.interactable = isRedoRequired;
            }
        }

        /// <summary>
        /// Only entry 2's count is raised, and it is stored under the PlayerPrefs key
        /// PowerUpUsedCounter so it is kept across sessions.
        /// </summary>
        public void UpdatePowerUseCounter()
        {
            var powerUpUI = powerUps.GetComponent<PowerUpUI>();
            powerUpUI.powerUpUIData[2].powerUpUsed++;
            PlayerPrefs.SetInt("PowerUpUsedCounter",powerUpUI.powerUpUIData[2].powerUpUsed);
            Debug.LogError("Power Up Use Counter : " + powerUpUI.powerUpUIData[2].powerUpUsed);
        }
        public void SetPowerUpMenuActive(bool status)
        {
            powerUpReloadPanel.SetActive(status);
        }

        /// <summary>
        /// Returns the same panel that SetPowerUpMenuActive shows and hides.
        /// </summary>
        public GameObject GetPowerUpMenu()
        {
           return powerUpReloadPanel;
        }

        /// <summary>
        /// Empties and hides every snake-dice label; the name labels are not touched.
        /// </summary>
        private void ClearNames()
        {
            for (int i = 0; i < snakeDiceText.Length; i++)
            {
                snakeDiceText[i].text = string.Empty;
                snakeDiceText[i].gameObject.SetActive(false);
            }
        }

        public void AnimateSnakeDiceText(int playerTurn, Player currentPlayer, bool isAnimate)
        {
        }

        /// <summary>
        /// Picks the socket sprite by the integer value of color, so a ColorType with value 2 shows
        /// diceSocketSprites[2].
        /// </summary>
        public void ChangeSocketColor(ColorType color)
        {
            diceSocketImage.sprite = diceSocketSprites[(int)color];
        }

        #endregion
    }
}

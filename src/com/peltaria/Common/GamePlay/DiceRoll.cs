/*
 * Drives the on-screen dice: Start picks a Ludo or Snake rule object by scene name, and Roll asks
 * it for the number, hides every face object and starts a coroutine that runs the animation
 * handler. When the handler reports completion, the sprite is chosen by animation type, the final
 * face is shown, and 0.3 seconds later the stored callback receives the number. The caller gets
 * the number from Roll immediately, before any of this finishes. Start must have run before Roll,
 * since it assigns the animator and the rule object.
 */
using System;
using System.Collections;
using Com.Peltaria.Ludo.GamePlay;
using Com.Peltaria.Snake.GamePlay;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace Com.Peltaria.Common.GamePlay
{
    public class DiceRoll : MonoBehaviour
    {
        [SerializeField] private GameObject[] dices;
        [SerializeField] private DiceAnimationHandler diceAnimationHandler;
        [SerializeField] private Image diceImage;
        [SerializeField] private Sprite whiteDice;
        [SerializeField] private Sprite redDice;
        [SerializeField] private Image[] circles;
        [SerializeField] private Sprite[] doubleSprites;
        [SerializeField] private Animator diceAnimator;
        private Action<int> _onDiceRollOver;
        private int diceRollCount = 0;
        public int diceNumberToSend;
        private IDice dice;

        private Animator animator;
        private void Start()
        {
            animator = GetComponent<Animator>();
            if (SceneManager.GetActiveScene().name == "Ludo")
            {
                // Any scene not named exactly "Ludo" falls through to SnakeDice.
                dice = new LudoDice(new RandomGenerator(), new StartingDice(new RandomGenerator()));
            }
            else
            {
                dice = new SnakeDice(new RandomGenerator(), new StartingDice(new RandomGenerator()));
            }

        }

        private class Constants
        {
            public const float DICE_ROLL_ANIMATION_SPEED = 0.2f;
            public const int DICE_ROLL_COUNT = 6;
        }

        //At first it will set to false all the dice's and will play the dice roll animation after dice roll animation is finished, it will start finding current dice and will set active it. 
        public int Roll(DiceData diceData)
        {
            animator.SetTrigger("Start");
            _onDiceRollOver = diceData.OnDiceRollOver;
            // Only DiceAnimation counts this value down.
            diceRollCount = Constants.DICE_ROLL_COUNT;
            DisableAllDices();
            // The result is fixed here, before animating; everything afterwards only displays
            // diceNumberToSend.
            diceNumberToSend = dice.Roll(diceData);
            StartCoroutine(StartAnimation(diceData.AnimationType));

            return diceNumberToSend;
        }

        public void Reset()
        {
            diceImage.sprite = whiteDice;
            // Redraws the last rolled number as a plain white face with black pips.
            SetFinalDice(AnimationType.Simple);
        }

        public IEnumerator StartAnimation(AnimationType animationType)
        {
            yield return new WaitForSeconds(0.1f);
            diceAnimationHandler.StartAnimation(animationType, () =>
            {
                // Runs when the handler finishes. Simple gets the white sprite and Six the red
                // one; any other type keeps the current sprite until SetDice assigns a double
                // sprite.
                diceAnimator.enabled = false;
                if (animationType == AnimationType.Simple)
                {
                    diceImage.sprite = whiteDice;
                }
                else if (animationType == AnimationType.Six)
                {
                    diceImage.sprite = redDice;
                }
                SetFinalDice(animationType);
                OnDiceAnimationOver();
            });

        }

        public void StartDiceAnimation()
        {

        }

        /// <summary>
        /// Each pass waits 0.2 seconds, hides all faces, decrements the count and restarts itself
        /// as a new coroutine; from 6 that is six passes, about 1.2 seconds.
        /// </summary>
        IEnumerator DiceAnimation(IPlayer[] players, int currentPlayerIndex)
        {
            if (diceRollCount > 0)
            {
                yield return new WaitForSeconds(Constants.DICE_ROLL_ANIMATION_SPEED);
                DisableAllDices();
                diceRollCount--;
                StartCoroutine(DiceAnimation(players, currentPlayerIndex));
            }
        }

        private void DisableAllDices()
        {
            for (int i = 0; i < dices.Length; i++)
            {
                dices[i].SetActive(false);
            }
        }

        private void SetDice(int index, AnimationType animationType)
        {
            if (animationType == AnimationType.Six || animationType == AnimationType.Simple)
            {
                // Faces are 1-based: a roll of 1 activates dices[0], so the array must be in face
                // order and cover the largest number rolled.
                dices[index - 1].SetActive(true);
            }
            else
            {
                Debug.Log("Add Double Sprite");
                // Other animation types show the number through doubleSprites, indexed the same
                // way, and activate no face object.
                diceImage.sprite = doubleSprites[index - 1];
            }
        }

        int GetRandomNumber()
        {
            // The int upper bound of Random.Range is exclusive, so this yields 1 to 6.
            return Random.Range(1, 7);
        }

        void SetFinalDice(AnimationType animationType)
        {
            // Pips are black on the white Simple dice and white on the red or double sprites.
            if (animationType == AnimationType.Simple)
                SetDicesColor(Color.black);
            else SetDicesColor(Color.white);
            DisableAllDices();
            SetDice(diceNumberToSend, animationType);
        }

        private void SetDicesColor(Color color)
        {
            for (int i = 0; i < circles.Length; i++)
            {
                circles[i].color = color;
            }
        }

        private void OnDiceAnimationOver()
        {
            // A second Roll before this fires overwrites _onDiceRollOver and diceNumberToSend, so
            // the pending call reports the newer values.
            Invoke(nameof(SendCallback), 0.3f);
        }

        void SendCallback()
        {
            _onDiceRollOver(diceNumberToSend);
        }

        private void DiceRollModifier()
        {
        }
    }
}

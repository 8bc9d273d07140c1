/*
 * Base component for one seat. It holds the seat's serialized tokens, the path of cell objects
 * they walk, a dice parent and a power-up UI, and passes timer calls to its TurnTimer. Awake
 * creates the coroutine map, reads the seat color from the first child's Image and the name from a
 * child Text, then sets up power-ups. While the component is enabled, either color manager's event
 * re-reads the color. MoveToken and Reset pass the path to a Token, EnableTokens and DisableTokens
 * switch token input on and off, and subclasses supply the dice parent and name animation.
 */
using Com.Peltaria.Ludo.GamePlay;
using Com.Peltaria.Ludo.GamePlay.Powerups;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Com.Peltaria.Common.GamePlay
{
    public abstract class Player : MonoBehaviour, IPlayer
    {
        [SerializeField]
        public TurnTimer turnTimer;

        [SerializeField]
        protected Token[] tokens;

        [SerializeField]
        protected GameObject[] path;

        [SerializeField]
        protected Cell specialCell;

        [SerializeField]
        protected GameObject diceParent;

        [SerializeField]
        protected PowerUpUI powerUpUI;

        /// <summary>
        /// Red is only a default until Awake copies the first child's Image color.
        /// </summary>
        private Color playerColor = Color.red;

        protected IComputer computer;

        /// <summary>
        /// Keyed by token index; each list holds the path-highlight coroutines started for that
        /// token, so ResetPath can stop them.
        /// </summary>
        private Dictionary<int, List<Coroutine>> dictOfCoroutines;

        protected Player()
        {
        }

        /// <summary>
        /// The setter ignores its value; the timer always comes from the serialized field.
        /// </summary>
        public virtual ITurnTimer TurnTimer { get { return turnTimer; } set { } }
        /// <summary>
        /// The setter casts to Token[], so assigning an array whose runtime type is not Token[]
        /// throws InvalidCastException.
        /// </summary>
        public IToken[] Tokens { get { return tokens; } set { tokens = (Token[])value; } }

        public Color PlayerColor { get { return playerColor; } set { playerColor = value; } }

        public string PlayerName { get; set; }

        public bool IsActive { get; set; }

        public int GamePositionValue { get; set; }

        public int PlayerIndex { get; set; }

        public virtual PlayerType PlayerType { get; set; }

        public PowerUps PowerUps { get; set; }

        private void Awake()
        {
            dictOfCoroutines = new Dictionary<int, List<Coroutine>>();
            OnColorChanged();
            // The first Text found among the children supplies the starting name; SetPlayersActive
            // later overwrites it.
            PlayerName = GetComponentInChildren<Text>().text;

            ConfigurePowerUps();
        }

        private void ConfigurePowerUps()
        {
            PowerUps = new PowerUps(3);
            var sceneData = Utility.GetSceneData();
            // The real power-up UI is used only in SinglePlayer or FakeMultiplayer, and only when
            // one is assigned. In every other case PowerUps gets a NullPowerUpUI, so it always
            // holds a UI object.
            if ((sceneData.GameMode == GameMode.SinglePlayer || sceneData.GameMode == GameMode.FakeMultiplayer) && powerUpUI != null)
            {
                PowerUps.PowerUpUI = powerUpUI;
            }
            else
            {
                PowerUps.PowerUpUI = new NullPowerUpUI();
            }
        }

        private void OnEnable()
        {
            LudoColorManager.onColorChanged += OnColorChanged;
            SnakeColorManager.onColorChanged += OnColorChanged;
        }

        /// <summary>
        /// Unsubscribes in OnDisable to match the OnEnable subscription.
        /// </summary>
        private void OnDisable()
        {
            LudoColorManager.onColorChanged -= OnColorChanged;
            SnakeColorManager.onColorChanged -= OnColorChanged;
        }

        private void OnColorChanged()
        {
            Debug.LogError($"Object Name : {transform.GetChild(0).name}");
            PlayerColor = transform.GetChild(0).GetComponent<Image>().color;
        }

        /// <summary>
        /// The default tokenIndex of -1 is not a valid array index, so callers must pass a real
        /// token index.
        /// </summary>
        public virtual void MoveToken(int diceNumber, int tokenIndex = -1)
        {
            tokens[tokenIndex].Move(diceNumber, path);
        }

        public virtual void Reset(int tokenIndex)
        {
            tokens[tokenIndex].Reset(path);
        }

        public virtual void MoveOnLadder(int destinationIndex)
        {
            throw new System.NotImplementedException();
        }

        public virtual void MoveOnSnake(int destinationIndex)
        {
            throw new System.NotImplementedException();
        }


        public void DisableTokens()
        {
            for (int i = 0; i < tokens.Length; i++)
            {
                tokens[i].GetComponent<Button>().interactable = false;
                tokens[i].GetComponent<GraphicRaycaster>().enabled = false;
            }

            // Turning input off also stops any path highlighting and restores the path steps.
            ResetPath();
        }
        public abstract void SetDiceParent(bool flag);
        public abstract void AnimateName(bool flag);

        private void ResetPath()
        {
            // Only the entries for tokens 0 to 3 are stopped; the whole map is cleared afterwards
            // either way.
            for (int i = 0; i < 4; i++)
            {
                if (dictOfCoroutines.ContainsKey(i))
                {
                    for (int j = 0; j < dictOfCoroutines[i].Count; j++)
                    {
                        StopCoroutine(dictOfCoroutines[i][j]);
                    }
                }
            }

            dictOfCoroutines.Clear();

            // Every path step goes back to its idle look: animator on, white colour, zero width.
            for (int i = 0; i < path.Length; i++)
            {
                SetStepObject(i, true);
            }
        }

        public void SetObjectsFalse()
        {
            for (int i = 0; i < tokens.Length; i++)
            {
                tokens[i].transform.gameObject.SetActive(false);
            }
        }

        public void EnableTokens(IList<int> validTokens, int diceNumber)
        {
            // This clears the map without stopping its coroutines; stopping them is done by
            // ResetPath.
            dictOfCoroutines.Clear();
            for (int i = 0; i < validTokens.Count; i++)
            {
                tokens[validTokens[i]].GetComponent<Button>().interactable = true;
                // For a Multiplayer seat other than slot 0, the button is switched back to
                // non-interactable right after being enabled, while its raycaster still gets
                // turned on.
                if(PlayerType == PlayerType.Multiplayer && PlayerIndex != 0)
                {
                    tokens[validTokens[i]].GetComponent<Button>().interactable = false;
                }
                tokens[validTokens[i]].GetComponent<GraphicRaycaster>().enabled = true;
            }
        }


        /// <summary>
        /// Lights the diceNumber steps after startingIndex one at a time, 0.15 s apart, then
        /// restores them. It then stops the coroutines stored for validToken and starts a fresh
        /// copy, so it repeats until ResetPath stops it. For example, start 5 with dice 3 lights
        /// steps 6, 7 and 8. The map must already contain a list for validToken.
        /// </summary>
        private IEnumerator HighLightPath(int startingIndex, int diceNumber, int validToken)
        {
            for (int i = startingIndex + 1; i < startingIndex + diceNumber + 1; i++)
            {
                SetStepObject(i, false);
                yield return new WaitForSeconds(0.15f);
            }

            SetStepsFalse(startingIndex, diceNumber);
            yield return new WaitForSeconds(0.15f);
            for (int i = 0; i < dictOfCoroutines[validToken].Count; i++)
            {
                StopCoroutine(dictOfCoroutines[validToken][i]);
            }
            var coroutine = StartCoroutine(HighLightPath(startingIndex, diceNumber, validToken));
            dictOfCoroutines[validToken].Add(coroutine);
        }

        private void SetStepsFalse(int startingIndex, int diceNumber)
        {
            for (int i = startingIndex + 1; i < startingIndex + diceNumber + 1; i++)
            {
                SetStepObject(i, true);
            }
        }

        /// <summary>
        /// Each path object needs a child named "Step(Clone)" that has an Animator, a RectTransform
        /// and an Image. Enabling gives a white step of size 0x44 with its animator running.
        /// Disabling stops the animator and gives a 44x44 step in the player colour lightened by
        /// 1.4 through ChangeLightness.
        /// </summary>
        private void SetStepObject(int index, bool isEnabled)
        {
            GameObject step = path[index].transform.Find("Step(Clone)").gameObject;
            Animator animator = step.GetComponent<Animator>();
            RectTransform rectTransform = step.GetComponent<RectTransform>();
            Image image = step.GetComponent<Image>();
            animator.enabled = isEnabled;

            if (isEnabled)
            {
                image.color = Color.white;
                rectTransform.sizeDelta = new Vector2(0, 44);
            }
            else
            {
                Debug.LogError("Player Color : " + PlayerColor);
                image.color = PlayerColor.ChangeLightness(1.4f);
                rectTransform.sizeDelta = new Vector2(44, 44);
            }
        }
        /// <summary>
        /// The cells come back in path order, so a token's Moves value indexes the same cell. Path
        /// objects without a Cell leave a null entry.
        /// </summary>
        protected ICell[] GetCellsFromPath()
        {
            ICell[] cells = new ICell[path.Length];
            for (int i = 0; i < path.Length; i++)
            {
                cells[i] = path[i].GetComponent<Cell>();
            }

            return cells;
        }

        public void FlipName()
        {
            // IsFlip is cleared only when a UIFlippable exists among the children; otherwise
            // nothing happens.
            var uiFlippable = GetComponentInChildren<UIFlippable>();
            if (uiFlippable)
            {
                uiFlippable.IsFlip = false;
            }
        }

        public void EnablePowerUp(PowerUpType powerUpType)
        {
            PowerUps.EnablePowerUp(powerUpType);
        }

        public bool IsPowerUpActive(PowerUpType powerUpType)
        {
            return PowerUps.IsPowerUpActive(powerUpType);
        }

        public void DisablePowerUp(PowerUpType powerUpType)
        {
            PowerUps.DisablePowerUp(powerUpType);
        }

        public bool UsePowerUp(PowerUpType powerUpType)
        {
            return PowerUps.UsePowerUp(powerUpType);
        }

        public void ActivatePowerUp(PowerUpType powerUpType)
        {
            PowerUps.ActivatePowerUp(powerUpType);
        }

        /// <summary>
        /// The timer methods forward to TurnTimer; SkipTurn only increases the timer's skipped-turn
        /// count.
        /// </summary>
        public void StartTimer()
        {
            TurnTimer.Play();
        }

        public void StopTimer()
        {
            TurnTimer.Cancel();
        }

        public void HideTimer()
        {
            TurnTimer.Hide();
        }

        public void PauseTimer()
        {
            TurnTimer.Pause();
        }

        public void ResumeTimer()
        {
            TurnTimer.Resume();
        }

        public void SkipTurn()
        {
            TurnTimer.SkippedTurns++;
        }
    }
}

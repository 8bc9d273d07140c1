/*
 * A single game piece that walks a path of cell objects one step at a time. Move and Reset set a
 * direction and timings, then MakeMove runs as a chain of coroutines. Each step waits, shifts
 * Moves by the direction's integer value, reparents the token to the new cell, updates both cells
 * and raises onTokenMovementStarted for the cell it left. Update's SmoothMove then glides the
 * anchored position to the new parent's centre. When the steps run out, MakeMove sets the sort
 * order and raises the static onTokenMovementOver event.
 */
using System.Collections;
using Com.Peltaria.Ludo.GamePlay;
using UnityEngine;

namespace Com.Peltaria.Common.GamePlay
{
    public class Token : MonoBehaviour, IToken
    {
        /// <summary>
        /// The LERP values are multiplied into the Lerp factor, so a larger value glides faster.
        /// Reset uses a near-instant step wait and twice the forward lerp factor.
        /// </summary>
        class Constants
        {
            public const float TIME_BETWEEN_TOKEN_MOVE = 0.3f;
            public const float TIME_BETWEEN_TOKEN_CUT = 0.01f;
            public const float TIME_BETWEEN_LERP_MOVE = 0.4f;
            public const float TIME_BETWEEN_LERP_CUT = 0.8f;
            public const int TOKEN_SORTING_ORDER = 10;
        }

        /// <summary>
        /// This static event is shared by every token and is called directly when a move ends, so
        /// it must have a subscriber by then.
        /// </summary>
        public static System.Action<Token, Common.GamePlay.Direction> onTokenMovementOver;

        public static System.Action<GameObject> onTokenMovementStarted;

        [SerializeField]
        private TokenType tokenType;

        [SerializeField]
        private int tokenIndex;

        [SerializeField]
        private int playerIndex;

        private bool smoothMove;

        private Common.GamePlay.Direction direction;

        private float tokenMoveTime;
        private float tokenLerpTime;

        // The below variables are used for Smooth token Movement
        private Animator animator;
        private bool isScale;
        /// <summary>
        /// Half the distance to the new cell's centre, taken when the token is reparented.
        /// SmoothMove grows the token while it is farther away than this and shrinks it once
        /// closer, which gives the hop.
        /// </summary>
        private float halfDistance;
        private const float SPEED = 40f;

        public bool WillPutSomeoneInDanger { get; set; }
        public bool IsInDanger { get; set; }
        public bool WillReachWinner { get; set; }

        /// <summary>
        /// -1 means the token is still in the pocket (IsOutOfPocket is false), 56 means it has
        /// reached the end, and other values index the path.
        /// </summary>
        public int Moves { get; set; }

        public TokenType TokenType
        {
            get
            {
                return tokenType;
            }
            set
            {
                tokenType = value;
            }
        }

        public int TokenIndex => tokenIndex;

        public int SafetyValue { get; set; }

        public int PlayerIndex => playerIndex;

        public bool IsReachedEnd => Moves == 56;

        public bool IsOutOfPocket => Moves > -1;

        private void Start()
        {
            // Every token starts in the pocket.
            Moves = -1;
            animator = transform.GetChild(0).GetComponent<Animator>();
        }

        private void Update()
        {
            SmoothMove();
        }

        public void Move(int moves, GameObject[] path)
        {
            Debug.Log($"<color=blue>TokenMovement Started {Time.realtimeSinceStartup}</color>");
            ResetToken();
            direction = Common.GamePlay.Direction.Forward;
            StartJumpingAnimation();
            tokenMoveTime = Constants.TIME_BETWEEN_TOKEN_MOVE;
            tokenLerpTime = Constants.TIME_BETWEEN_LERP_MOVE;
            // moves is the number of single steps MakeMove counts down.
            StartCoroutine(MakeMove(moves, path));
        }

        private void StartJumpingAnimation()
        {
            isScale = true;
            animator.SetTrigger("Jumping");
        }

        private void StopJumpingAnimation()
        {
            animator.SetTrigger("StopJumping");
        }

        public void MoveOnLadder(GameObject[] path, int destinationIndex)
        {
            isScale = false;
            StartCoroutine(MakeSpecialMove(destinationIndex, path));
        }

        public void MoveOnSnake(GameObject[] path, int destinationIndex)
        {
            isScale = false;
            // A snake move jumps straight to the destination and reports Backward at once, with no
            // cell RemoveToken or AddToken calls and no animation.
            Moves = destinationIndex;
            transform.SetParent(path[destinationIndex].transform);
            onTokenMovementOver(this, Common.GamePlay.Direction.Backward);
        }

        public void Reset(GameObject[] path)
        {
            ResetToken();
            isScale = false;
            direction = Common.GamePlay.Direction.Backward;
            tokenMoveTime = Constants.TIME_BETWEEN_TOKEN_CUT;
            tokenLerpTime = Constants.TIME_BETWEEN_LERP_CUT;
            // Reset walks back as many steps as Moves holds. The final branch of MakeMove then
            // sets Moves to -1 and plays the return-home animation.
            StartCoroutine(MakeMove(Moves, path));
        }

        private void ResetToken()
        {
            Com.Peltaria.Ludo.GamePlay.Utility.ResetToken(transform, 0.3f);
        }

        private IEnumerator MakeSpecialMove(int destinationIndex, GameObject[] path)
        {
            // tokenMoveTime still holds the value set by the most recent Move or Reset, because
            // ladder moves do not set it.
            yield return new WaitForSeconds(tokenMoveTime);
            smoothMove = true;
            Moves = destinationIndex;
            gameObject.transform.SetParent(path[Moves].transform);
            // The position is snapped to the cell's centre at once, so on the next frame
            // SmoothMove finds it within 0.5, resets the scale and stops.
            gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            onTokenMovementOver(this, direction);
        }

        private IEnumerator MakeMove(int moves, GameObject[] path)
        {
            if (moves > 0)
            {
                yield return new WaitForSeconds(tokenMoveTime);
                // Moves is updated first, so Moves - direction is the previous cell's index. A
                // negative value means the token came from the pocket and has no cell to leave.
                Moves += (int)direction;
                RemoveTokenFromPreviousCell(path, direction);
                AddTokenToCurrentCell(path);
                if (Moves - (int)direction >= 0)
                {
                    onTokenMovementStarted(path[Moves - (int)direction]);
                }
                smoothMove = true;
                moves--;
                // Each step starts a new coroutine instead of looping. The code after this if/else
                // (Snake sorting order and sound) therefore runs once per step and again at the
                // end.
                StartCoroutine(MakeMove(moves, path));
            }
            else
            {
                if (direction == Common.GamePlay.Direction.Backward)
                {
                    Moves = -1;
                    RemoveTokenFromPreviousCell(path, direction);
                    GetComponent<StartCellToHome>().StartAnimation();
                }
                SetSortOrder();
                StopJumpingAnimation();
                onTokenMovementOver(this, direction);
            }

            // In the scene named "Snake" the sorting order is fixed at 10 on every call, which
            // overrides SetSortOrder.
            if (Application.loadedLevelName == "Snake")
            {
                GetComponent<Canvas>().sortingOrder = Constants.TOKEN_SORTING_ORDER;
            }

            if (direction == Common.GamePlay.Direction.Forward)
            {
                Audio.instance.PlayEffect(4);
            }
        }

        private void SetSortOrder()
        {
            Cell cell = transform.parent.GetComponent<Cell>();
            if (cell != null)
            {
                GetComponent<Canvas>().sortingOrder = cell.SortOrder;
            }
        }

        private void RemoveTokenFromPreviousCell(GameObject[] path, Common.GamePlay.Direction direction)
        {
            if (Moves - (int)direction >= 0)
            {
                // Moves + (-(int)direction) is the index of the cell the token just left.
                Cell cell = path[Moves + (-(int)direction)].GetComponent<Cell>();
                cell.RemoveToken(this);
                if (direction == Common.GamePlay.Direction.Forward)
                {
                    Debug.LogError($"Token Type : {(int)TokenType}");
                    Color[] stepColors = GetColors();
                    // stepColors is indexed by TokenType's integer value; values outside 0 to 3
                    // throw.
                    cell.StepEffect(stepColors[(int)TokenType]);
                }
            }
        }

        private void AddTokenToCurrentCell(GameObject[] path)
        {
            if (Moves >= 0)
            {
                transform.SetParent(path[Moves].transform);
                RectTransform rectTransform = GetComponent<RectTransform>();
                // This is computed right after SetParent, so the anchored position is already
                // relative to the new cell.
                halfDistance = Vector2.Distance(rectTransform.anchoredPosition, Vector2.zero) / 2;
                Cell cell = path[Moves].GetComponent<Cell>();
                cell.AddToken(this);
                Debug.Log("AddTokenToCurrentCell" + cell.CellType);
                if (cell.CellType == CellType.Winner)
                {
                    Color[] stepColors = GetColors();
                    cell.PlayParticles(stepColors[(int)TokenType]);
                }
            }
        }

        private void SmoothMove()
        {
            if (smoothMove)
            {
                RectTransform rectTransform = GetComponent<RectTransform>();
                // The Lerp factor is tokenLerpTime x deltaTime x 40. At 60 fps with 0.4 that is
                // about 0.27 of the remaining distance per frame. With 0.8 at 30 fps it is about
                // 1.07, which Lerp clamps to 1, so the token snaps.
                rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, Vector2.zero, tokenLerpTime * Time.deltaTime * SPEED);
                if (isScale)
                {
                    if (Vector2.Distance(rectTransform.anchoredPosition, Vector2.zero) > halfDistance)
                    {
                        rectTransform.localScale += new Vector3(0.1f, 0.1f, 0.1f) * Time.deltaTime * SPEED;
                    }
                    else
                    {
                        rectTransform.localScale -= new Vector3(0.02f, 0.02f, 0.02f) * Time.deltaTime * SPEED;
                    }
                }

                // Within 0.5 units the token snaps to the centre, gets scale 1 back and stops
                // moving.
                if (Mathf.Abs(Vector2.Distance(rectTransform.anchoredPosition, Vector2.zero)) < 0.5f)
                {
                    rectTransform.localScale = Vector3.one;
                    rectTransform.anchoredPosition = Vector2.zero;
                    smoothMove = false;
                }

            }
        }

        private Color[] GetColors()
        {
            // A new array is built on each call; its order matches TokenType's integer values used
            // as indexes.
            Color[] stepColors = new Color[]
                {
                new Color(0, 130.0f / 255.0f, 204.0f / 255.0f),
                new Color(212.0f / 255.0f, 32.0f / 255.0f, 28.0f / 255.0f),
                new Color(120.0f / 255.0f, 187.0f / 255.0f, 34.0f / 255.0f),
                new Color(246.0f / 255.0f, 229.0f / 255.0f, 0),
                };
            return stepColors;
        }
    }
}

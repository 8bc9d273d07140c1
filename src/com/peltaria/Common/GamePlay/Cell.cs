using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Com.Peltaria.Common.GamePlay
{
    /// <summary>
    /// One cell of a path. It keeps the tokens standing on it, the sorting order they draw with,
    /// its type and, for a ladder or snake, the path index it leads to. It owns the "Step(Clone)"
    /// child that Player lights up and that shows a token's trail, and plays the winner cell's
    /// particles.
    /// </summary>
    public class Cell : MonoBehaviour, ICell
    {
        private class Constants
        {
            public const string STEP_NAME = "Step(Clone)";
            public const string PARTICLES_NAME = "Particles";
            public const float STEP_SIZE = 44f;
            public const float STEP_EFFECT_TIME = 0.5f;
            public const float PARTICLES_TIME = 1.5f;
        }

        [SerializeField]
        private CellType cellType;

        [SerializeField]
        private int sortOrder = 1;

        [SerializeField]
        private int destinationCell;

        private readonly List<IToken> listOfTokens = new List<IToken>();

        private Coroutine stepEffect;

        private Coroutine particles;

        /// <summary>
        /// What the cell is (set in the inspector).
        /// </summary>
        public CellType CellType => cellType;

        /// <summary>
        /// The tokens standing on the cell, kept by AddToken and RemoveToken.
        /// </summary>
        public IList<IToken> ListOfTokens => listOfTokens;

        /// <summary>
        /// For a ladder or snake cell, the path index the token ends on.
        /// </summary>
        public int DestinationCell => destinationCell;

        /// <summary>
        /// The canvas sorting order of a token that stops here.
        /// </summary>
        public int SortOrder => sortOrder;

        /// <summary>
        /// The step must exist before any Start runs, because Player hides every step as soon as
        /// the game starts.
        /// </summary>
        private void Awake()
        {
            if (transform.Find(Constants.STEP_NAME) == null)
            {
                GameObject step = new GameObject(Constants.STEP_NAME, typeof(RectTransform), typeof(Image), typeof(Animator));
                step.transform.SetParent(transform, false);
                HideStep(step);
            }
        }

        /// <summary>
        /// Records a token that stepped onto the cell.
        /// </summary>
        public void AddToken(Token token)
        {
            if (!listOfTokens.Contains(token))
            {
                listOfTokens.Add(token);
            }
            Debug.Log(name + " AddToken " + token.name + " : " + listOfTokens.Count);
        }

        /// <summary>
        /// Forgets a token that left the cell.
        /// </summary>
        public void RemoveToken(Token token)
        {
            listOfTokens.Remove(token);
            Debug.Log(name + " RemoveToken " + token.name + " : " + listOfTokens.Count);
        }

        /// <summary>
        /// Leaves a trail in the token's colour on the cell it just left, fading out over half a
        /// second.
        /// </summary>
        public void StepEffect(Color color)
        {
            if (stepEffect != null)
            {
                StopCoroutine(stepEffect);
            }
            stepEffect = StartCoroutine(FadeStep(color));
        }

        private IEnumerator FadeStep(Color color)
        {
            GameObject step = transform.Find(Constants.STEP_NAME).gameObject;
            Image image = step.GetComponent<Image>();
            step.GetComponent<RectTransform>().sizeDelta = new Vector2(Constants.STEP_SIZE, Constants.STEP_SIZE);
            for (float time = 0f; time < Constants.STEP_EFFECT_TIME; time += Time.deltaTime)
            {
                image.color = new Color(color.r, color.g, color.b, 1f - time / Constants.STEP_EFFECT_TIME);
                yield return null;
            }

            HideStep(step);
            stepEffect = null;
        }

        /// <summary>
        /// A hidden step is white and zero wide, as Player leaves it.
        /// </summary>
        private void HideStep(GameObject step)
        {
            step.GetComponent<Image>().color = Color.white;
            step.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, Constants.STEP_SIZE);
        }

        /// <summary>
        /// Shows the particles child in the token's colour for a moment when a token reaches the
        /// winner cell; the child is made on first use.
        /// </summary>
        public void PlayParticles(Color color)
        {
            Debug.Log(name + " PlayParticles " + color);
            Transform particlesTransform = transform.Find(Constants.PARTICLES_NAME);
            if (particlesTransform == null)
            {
                GameObject newParticles = new GameObject(Constants.PARTICLES_NAME, typeof(RectTransform), typeof(Image));
                newParticles.transform.SetParent(transform, false);
                particlesTransform = newParticles.transform;
            }

            if (particles != null)
            {
                StopCoroutine(particles);
            }
            particles = StartCoroutine(ShowParticles(particlesTransform.gameObject, color));
        }

        private IEnumerator ShowParticles(GameObject particlesObject, Color color)
        {
            particlesObject.GetComponent<Image>().color = color;
            particlesObject.SetActive(true);
            yield return new WaitForSeconds(Constants.PARTICLES_TIME);
            particlesObject.SetActive(false);
            particles = null;
        }
    }
}

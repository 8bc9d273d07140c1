using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Loads a scene behind a fade: the screen fades to a colour, the scene loads, and the screen
/// fades back in. The fade is only a full-screen image; the load itself is SceneManager's.
/// </summary>
public class AutoFade : MonoBehaviour
{
    private const int SORTING_ORDER = 1000;

    private static AutoFade instance;

    private Image image;

    private bool isFading;

    /// <summary>
    /// Fades out over fadeOutTime, loads the scene with the given build index and fades in over
    /// fadeInTime. A call while a fade is running is ignored, so one load happens at a time.
    /// </summary>
    public static void LoadLevel(int levelIndex, float fadeOutTime, float fadeInTime, Color color)
    {
        AutoFade autoFade = GetInstance();
        if (autoFade.isFading)
        {
            Debug.Log("AutoFade busy, LoadLevel " + levelIndex + " ignored");
            return;
        }

        Debug.Log("AutoFade LoadLevel " + levelIndex);
        autoFade.StartCoroutine(autoFade.Fade(levelIndex, fadeOutTime, fadeInTime, color));
    }

    /// <summary>
    /// The fader is made on first use and kept across scenes.
    /// </summary>
    private static AutoFade GetInstance()
    {
        if (instance == null)
        {
            GameObject fader = new GameObject("AutoFade", typeof(RectTransform), typeof(Canvas), typeof(Image));
            DontDestroyOnLoad(fader);
            fader.GetComponent<Canvas>().sortingOrder = SORTING_ORDER;
            instance = fader.AddComponent<AutoFade>();
            instance.image = fader.GetComponent<Image>();
            instance.image.raycastTarget = false;
            instance.SetAlpha(Color.clear, 0f);
        }
        return instance;
    }

    private IEnumerator Fade(int levelIndex, float fadeOutTime, float fadeInTime, Color color)
    {
        isFading = true;
        // The image blocks taps while the screen is covered.
        image.raycastTarget = true;
        for (float time = 0f; time < fadeOutTime; time += Time.deltaTime)
        {
            SetAlpha(color, time / fadeOutTime);
            yield return null;
        }
        SetAlpha(color, 1f);

        SceneManager.LoadScene(levelIndex);
        yield return null;

        for (float time = 0f; time < fadeInTime; time += Time.deltaTime)
        {
            SetAlpha(color, 1f - time / fadeInTime);
            yield return null;
        }
        SetAlpha(color, 0f);
        image.raycastTarget = false;
        isFading = false;
        Debug.Log("AutoFade done " + levelIndex);
    }

    private void SetAlpha(Color color, float alpha)
    {
        image.color = new Color(color.r, color.g, color.b, alpha);
    }
}

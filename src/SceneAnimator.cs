using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene between a fade out and a fade in, on unscaled time; isFading is set meanwhile.
/// The fade itself draws nothing here.
/// </summary>
public class SceneAnimator : MonoBehaviour
{
    public static bool isFading;

    private static SceneAnimator instance;

    public static void loadLevel(int buildIndex, float fadeOutSeconds, float fadeInSeconds, Color color)
    {
        if (isFading)
        {
            return;
        }
        if (instance == null)
        {
            instance = new GameObject("SceneAnimator").AddComponent<SceneAnimator>();
            DontDestroyOnLoad(instance.gameObject);
        }
        isFading = true;
        instance.StartCoroutine(instance.fade(buildIndex, fadeOutSeconds, fadeInSeconds));
    }

    private IEnumerator fade(int buildIndex, float fadeOutSeconds, float fadeInSeconds)
    {
        yield return wait(fadeOutSeconds);
        SceneManager.LoadScene(buildIndex);
        yield return null;
        yield return wait(fadeInSeconds);
        isFading = false;
    }

    private IEnumerator wait(float seconds)
    {
        for (float elapsed = 0; elapsed < seconds; elapsed += Time.unscaledDeltaTime)
        {
            yield return null;
        }
    }

    private void OnDestroy()
    {
        isFading = false;
    }
}

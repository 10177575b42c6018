/*
 * Fades a full-screen image's alpha through one static instance. FadeOut goes to opaque and FadeIn
 * to clear, each after its delay and starting from the current alpha.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour
{
    static ScreenFader instance;

    [SerializeField]
    Image fader;

    void Awake()
    {
        instance = this;

        fader.gameObject.SetActive(false);
    }

    public static void FadeOut(float duration, float delay, Action callback = null)
    {
        instance.StartCoroutine(instance.Fade(1, duration, delay, callback));
    }

    public static void FadeIn(float duration, float delay, Action callback = null)
    {
        instance.StartCoroutine(instance.Fade(0, duration, delay, callback));
    }

    IEnumerator Fade(float alpha, float duration, float delay, Action callback)
    {
        yield return new WaitForSeconds(delay);

        fader.gameObject.SetActive(true);

        Color colour = fader.color;
        float startAlpha = colour.a;

        // With zero duration the loop is skipped and the alpha jumps straight to the target.
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            colour.a = Mathf.Lerp(startAlpha, alpha, t / duration);
            fader.color = colour;
            yield return null;
        }

        colour.a = alpha;
        fader.color = colour;
        // A fully clear fader is deactivated so it stops drawing over the screen. It stays active
        // at any alpha above zero.
        fader.gameObject.SetActive(alpha > 0);

        if (callback != null)
            callback();
    }
}

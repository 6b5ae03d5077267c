/*
 * Fades a full-screen black image over fadeTime seconds, driven by Update: fadeIn goes from opaque
 * to clear and fadeOut from clear to opaque. Each start call resets the timer and replaces the
 * callback, so starting a fade mid-fade restarts it and the earlier callback is never called. The
 * callback runs once, when the fade ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarlicScreenFader : MonoBehaviour
{
    enum FadeMode { FadeIn = 0, FadeOut = 1 };
    FadeMode fadeMode;

    bool startFade = false;
    float fadeTime, fadeTimeCount;
    System.Action onFadeFinished;

    public Image faderUIImage;
    
    public void fadeIn(float fadeTime, System.Action onFadeFinished)
    {
        faderUIImage.color = new Color(0, 0, 0, 1f);
        startFade = true;

        this.fadeTime = fadeTime;
        fadeMode = FadeMode.FadeIn;
        fadeTimeCount = 0;
        this.onFadeFinished = onFadeFinished;
    }

    public void fadeOut(float fadeTime, System.Action onFadeFinished)
    {
        faderUIImage.color = new Color(0, 0, 0, 0f);
        startFade = true;

        this.fadeTime = fadeTime;
        fadeMode = FadeMode.FadeOut;
        fadeTimeCount = 0;
        this.onFadeFinished = onFadeFinished;
    }

    void Update()
    {
        if (startFade)
        {
            // The ratio is read before time is added, so the first frame shows the start alpha;
            // with fadeTime 2 and 1 s elapsed, the ratio is 0.5 and the alpha is 0.5 in either
            // mode.
            float ratio = fadeTimeCount / fadeTime;
            float currentAlpha = fadeMode == FadeMode.FadeIn ? (1 - ratio) : ratio;
            currentAlpha = Mathf.Clamp01(currentAlpha);
            faderUIImage.color = new Color(0, 0, 0, currentAlpha);

            fadeTimeCount += Time.deltaTime;

            // With fadeTime 0 this is true on the first Update, so the fade ends in a single
            // frame.
            if (fadeTimeCount >= fadeTime)
            {
                currentAlpha = fadeMode == FadeMode.FadeIn ? 0 : 1;
                faderUIImage.color = new Color(0, 0, 0, currentAlpha);
                startFade = false;
                fadeFinished();
            }
        }
    }

    void fadeFinished()
    {
        if (onFadeFinished != null)
        {
            System.Action finished = onFadeFinished;
            // Cleared before the call so the callback runs at most once per fade, and a fade it
            // starts keeps its own callback.
            onFadeFinished = null;
            finished();
        }
    }
}

/*
 * Fades the alpha of the RawImage on this object while keeping the RGB it had at Awake. Here
 * fadeOut goes from opaque to clear and fadeIn from clear to opaque. Update advances the fade each
 * frame and calls the callback once at the end. A new start call restarts the timer and replaces
 * any pending callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarlicUIImageFader : MonoBehaviour
{
    enum FadeMode { FadeOut = 0, FadeIn = 1 };
    FadeMode fadeMode;

    bool startFade = false;
    float fadeTime, fadeTimeCount;
    System.Action onFadeFinished;

    RawImage uiImage;
    Color baseColor;
    
    void Awake()
    {
        // Awake must run before fadeIn or fadeOut, which use uiImage and baseColor; the image's
        // starting alpha is not kept, because each fade sets its own alpha.
        uiImage = GetComponent<RawImage>();
        baseColor = uiImage.color;
    }

    public void fadeOut(float fadeTime, System.Action onFadeFinished)
    {
        uiImage.color = new Color(baseColor.r, baseColor.g, baseColor.b, 1f);
        startFade = true;

        this.fadeTime = fadeTime;
        fadeMode = FadeMode.FadeOut;
        fadeTimeCount = 0;
        this.onFadeFinished = onFadeFinished;
    }

    public void fadeIn(float fadeTime, System.Action onFadeFinished)
    {
        uiImage.color = new Color(baseColor.r, baseColor.g, baseColor.b, 0f);
        startFade = true;

        this.fadeTime = fadeTime;
        fadeMode = FadeMode.FadeIn;
        fadeTimeCount = 0;
        this.onFadeFinished = onFadeFinished;
    }

    void Update()
    {
        if (startFade)
        {
            float ratio = fadeTimeCount / fadeTime;
            float currentAlpha = fadeMode == FadeMode.FadeOut ? (1 - ratio) : ratio;
            currentAlpha = Mathf.Clamp01(currentAlpha);
            uiImage.color = new Color(baseColor.r, baseColor.g, baseColor.b, currentAlpha);

            fadeTimeCount += Time.deltaTime;

            if (fadeTimeCount >= fadeTime)
            {
                // Snaps to the exact end alpha, since the last sampled ratio can stop short of 1.
                currentAlpha = fadeMode == FadeMode.FadeOut ? 0 : 1;
                uiImage.color = new Color(baseColor.r, baseColor.g, baseColor.b, currentAlpha);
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
            onFadeFinished = null;
            finished();
        }
    }
}

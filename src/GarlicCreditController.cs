/*
 * Runs a credit sequence, started by pressing P or by calling startCreditCutscene: the screen
 * fades in, each credit image is shown in turn with its index as text, then the screen fades out
 * and onCreditFinished is raised. Each screen fade is awaited by polling a shared fadeFinished
 * flag every frame, which the fader's callback sets, so the steps run strictly one after another.
 * A restart stops every coroutine on the component before beginning again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GarlicCreditController : MonoBehaviour {

    public GarlicScreenFader screenFader;
    public RawImage[] creditImages;
    public Text creditText;
    public Action onCreditStarted;
    public Action onCreditFinished;

    private string[] creditTextIDs;
    private Coroutine creditCoroutine;
    private string creditTextIDPrefix = "credit_season_";

    public int creditSeason = 1;

    private bool fadeFinished;

    void Awake() {
        // With creditSeason 1 this gives "credit_season_01_"; Awake runs once, so changing
        // creditSeason afterwards leaves the prefix as it was.
        creditTextIDPrefix = creditTextIDPrefix + creditSeason.ToString("00") + "_";
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.P)) {
            startCreditCutscene();
        }
    }

    public void startCreditCutscene() {
        if (creditCoroutine != null) {
            // This also halts the nested fade and image coroutines this component started, so an
            // older sequence cannot keep running beside the new one.
            StopAllCoroutines();
        }

        if (onCreditStarted != null) {
            onCreditStarted();
        }

        creditCoroutine = StartCoroutine(CreditCoroutine());
    }

    IEnumerator CreditCoroutine() {

        yield return StartCoroutine(waitForFadeIn());
        yield return StartCoroutine(showCreditImages());
        yield return StartCoroutine(waitForFadeOut());


        if (onCreditFinished != null) {
            onCreditFinished();
        }

        yield return null;
    }

    IEnumerator showCreditImages() {
        int i = 0;
        while (i < creditImages.Length) {
            // Every image is deactivated before the current one is shown, so only one is visible
            // at a time.
            hideAllImages();

            RawImage img = creditImages[i];
            img.gameObject.SetActive(true);
            GarlicUIImageFader fader = img.GetComponent<GarlicUIImageFader>();

            fader.fadeIn(1f, null);

            // Shows the zero-based index padded to two digits, e.g. 0 becomes "00" and 12 stays
            // "12".
            creditText.text = i.ToString("00");

            yield return new WaitForSeconds(9f);

            fader.fadeOut(1f, onCreditImageFadeOutFinished);

            yield return new WaitForSeconds(1f);

            i++;
        }
    }

    void onCreditImageFadeOutFinished() {
        foreach (RawImage img in creditImages) {
            if (img.gameObject.activeSelf) {
                img.gameObject.SetActive(false);
            }
        }
    }

    void hideAllImages() {
        foreach (RawImage img in creditImages) {
            img.gameObject.SetActive(false);
        }
    }

    IEnumerator waitForFadeIn() {
        // Cleared before the fade starts, so a flag left true by the earlier fade cannot end this
        // wait at once.
        fadeFinished = false;
        screenFader.fadeIn(2f, onFadeFinished);
        while (!fadeFinished) {
            yield return null;
        }
    }

    IEnumerator waitForFadeOut() {
        fadeFinished = false;
        screenFader.fadeOut(2f, onFadeFinished);
        while (!fadeFinished) {
            yield return null;
        }
    }

    void onFadeFinished() {
        fadeFinished = true;
    }
}

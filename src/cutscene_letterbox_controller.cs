/*
 * Animates a letterbox bar open or shut by scaling its RectTransform's vertical axis between 0 and
 * 1 over a given time, one frame per coroutine step. Show and hide each stop any running animation
 * first, so the latest call wins. Each also activates the object, because a coroutine cannot start
 * on an inactive one. Hiding ends at zero scale but leaves the object active.
 */
using UnityEngine;
using System.Collections;

public class cutscene_letterbox_controller : MonoBehaviour
{
    RectTransform rectTransform;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    Coroutine showCoroutine;
    Coroutine hideCoroutine;

    public void showLetterbox(float spawnTime)
    {
        stopLetterboxCoroutine();

        gameObject.SetActive(true);
        
        showCoroutine = StartCoroutine(showLetterboxCoroutine(spawnTime));
    }

    public void hideLetterbox(float spawnTime)
    {
        stopLetterboxCoroutine();
        
        gameObject.SetActive(true);

        hideCoroutine = StartCoroutine(hideLetterboxCoroutine(spawnTime));
    }

    void stopLetterboxCoroutine()
    {
        if (null != showCoroutine)
            StopCoroutine(showCoroutine);

        if (null != hideCoroutine)
            StopCoroutine(hideCoroutine);
    }

    IEnumerator showLetterboxCoroutine(float spawnTime)
    {
        // Starts fully collapsed on every axis; the first frame then sets (1, 0, 1).
        rectTransform.localScale = Vector3.zero;

        // A spawnTime of zero or less skips the loop and snaps straight to full scale.
        for(float t = 0; t < spawnTime; t += Time.deltaTime)
        {
            // With spawnTime 0.5 and t 0.25, percent is 0.5, so the bar is half height.
            float percent = t / spawnTime;
            rectTransform.localScale = new Vector3(1, percent, 1);
                
            yield return null;
        }

        rectTransform.localScale = Vector3.one;
    }

    IEnumerator hideLetterboxCoroutine(float spawnTime)
    {
        gameObject.SetActive(true);
        rectTransform.localScale = Vector3.one;

        for (float t = 0; t < spawnTime; t += Time.deltaTime)
        {
            float percent = 1 - (t / spawnTime);
            rectTransform.localScale = new Vector3(1, percent, 1);

            yield return null;
        }

        rectTransform.localScale = Vector3.zero;
    }
}

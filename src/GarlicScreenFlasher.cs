/*
 * Shows flashImage in a given color for flashTime seconds, then hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GarlicScreenFlasher : MonoBehaviour {

	public Image flashImage;
	public Color flashColor;

	private Coroutine flashRoutine = null;

	public void Flash(float flashTime)
	{
		Flash (flashTime, flashColor);
	}
	public void Flash(float flashTime, Color targetColor)
	{
		// Stopping the running flash first makes a new call restart the timer, so an earlier flash
		// cannot hide the image early.
		if (flashRoutine != null) {
			StopCoroutine (flashRoutine);
		}
		flashRoutine = StartCoroutine (flashCoroutine (flashTime, targetColor));
	}

	private IEnumerator flashCoroutine(float flashTime, Color targetColor)
	{
		flashImage.gameObject.SetActive (true);
		flashImage.color = targetColor;
		yield return new WaitForSeconds (flashTime);
		flashImage.gameObject.SetActive (false);
	}
}

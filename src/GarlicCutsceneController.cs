/*
 * Runs a scripted cutscene as one chain of coroutines: it fades in, slides the letterbox bars in,
 * types out each cut's localized text letter by letter, then hides the bars and panel, fades audio
 * and screen out, and calls the player's finish callback. An optional Animator on the same object
 * stays frozen at speed 0 until the cutscene starts or a cut asks to resume it. Animation events
 * can call pauseAndPrintNextScript to freeze it again and release a cut waiting for an event. The
 * fadeFinished and printNextScript flags are set by callbacks and polled every frame by the
 * waiting coroutines.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Candlelight.UI;

public class GarlicCutsceneController : MonoBehaviour {

	public GarlicScreenFader screenFader;

	public cutscene_letterbox_controller letterboxBottom;
	public cutscene_letterbox_controller letterboxTop;

	public GarlicCutscene_Cutscene cutscene;

	public GameObject cutsceneEventObject;
	public GameObject scriptPanelObject;

	public Image cutscenePortraitUI;
	public HyperText cutsceneTextUI;

	public GarlicCutsceneAudioPlayer audioPlayer;

	/// <summary>
	/// Used both as the bar slide duration and as the wait before the script panel appears.
	/// </summary>
	public float letterboxSpawnTime = 1.5f;
	/// <summary>
	/// Base typing rate, multiplied by each cut's scriptSpeed.
	/// </summary>
	public float letterToPrintPerSecond = 4f;

	//A cutscene might require animations to be finished first.
	//In this case, cutscene would be the trigger but all of cutscene
	//control logic will be handled in the cutscene's animator. 
	//This cutscene control shall only play the script.
	Animator cutsceneControlAnimator;

	GarlicStringAdapterInterface languageStaringAdapter;
	
	public Action onCutsceneStarted;

	Coroutine cutsceneCoroutine;

	void Awake() {
		cutsceneControlAnimator = GetComponent<Animator>();
		pauseCutsceneAnimator();
		languageStaringAdapter = new StringAdapterMain();
	}

	void showLetterbox() {
		letterboxBottom.showLetterbox(letterboxSpawnTime);
		letterboxTop.showLetterbox(letterboxSpawnTime);
	}

	void hideLetterbox() {
		letterboxBottom.hideLetterbox(letterboxSpawnTime);
		letterboxTop.hideLetterbox(letterboxSpawnTime);
	}

	public void startCutscene() {
		if (cutsceneCoroutine != null) {
			// Stops every coroutine on this component, including nested fade and typing ones, so
			// an earlier run cannot keep writing to the UI.
			StopAllCoroutines();
		}
		if (onCutsceneStarted != null) {
			onCutsceneStarted();
		}
		cutsceneCoroutine = StartCoroutine(CutsceneCoroutine());
	}

	IEnumerator CutsceneCoroutine() {
		resumeCutsceneAnimator();
		yield return StartCoroutine(waitForFadeIn());
		hideScriptPanel();
		showLetterbox();
		// Waits the same time the bars take to slide in, so the panel appears once they are in
		// place.
		yield return new WaitForSeconds(letterboxSpawnTime);
		showScriptPanel();
		yield return StartCoroutine(ScriptPlayCoroutine());
		hideLetterbox();
		hideScriptPanel();
		audioPlayer.fadeOutAll();
		yield return StartCoroutine(waitForFadeOut());
		if (player.ins != null && player.ins.cutscene.onCutsceneFinished != null) {
			player.ins.cutscene.onCutsceneFinished();
		}
	}

	/// <summary>
	/// Shared by both fade waits; the main coroutine awaits them one after the other, so they never
	/// overlap.
	/// </summary>
	bool fadeFinished;

	IEnumerator waitForFadeIn() {
		fadeFinished = false;
		screenFader.fadeIn(2F, onFadeFinished);
		while (!fadeFinished) {
			yield return null;
		}
	}

	IEnumerator waitForFadeOut() {
		fadeFinished = false;
		screenFader.fadeOut(2F, onFadeFinished);
		while (!fadeFinished) {
			yield return null;
		}
	}

	void onFadeFinished() {
		fadeFinished = true;
	}

	void hideScriptPanel() {
		scriptPanelObject.SetActive(false);
	}

	void showScriptPanel() {
		scriptPanelObject.SetActive(true);
	}

	IEnumerator ScriptPlayCoroutine() {

		//First clean the UI before playing the script.
		clearScriptUI();
		activateScriptUIs();

		List<GarlicCutscene_Cut> cuts = cutscene.cuts;

		for(int a = 0; a < cuts.Count; a++) {
			
			GarlicCutscene_Cut currentCut = cuts[a];

			if (currentCut.resume_animator) {
				resumeCutsceneAnimator();
			}

			yield return new WaitForSeconds(0.15f);

			currentCut.eventBeforeScript();
			yield return StartCoroutine(beginCutCoroutine(currentCut));
			currentCut.eventAfterScript();

			yield return null;

			// A condition other than these two cases gets no wait, and the next cut follows after
			// the short delay.
			switch(currentCut.printNextScriptCondition){
				case GarlicNextScriptConditionType.AnyKeyDown: {
					yield return StartCoroutine(WaitForAnyKey());
					break;
				}
				case GarlicNextScriptConditionType.WaitForEvent: {
					yield return StartCoroutine(WaitForEvent());
					break;
				}
			}

			yield return new WaitForSeconds(0.15f);
		}
	}

	IEnumerator beginCutCoroutine(GarlicCutscene_Cut currentCut) {

		if (currentCut.portraitSprite == null) {
			cutscenePortraitUI.gameObject.SetActive(false);
		} else {
			cutscenePortraitUI.gameObject.SetActive(true);
			cutscenePortraitUI.sprite = currentCut.portraitSprite;
		}

		string scriptToPlay = languageStaringAdapter[currentCut.script_code];

		string printedScript = string.Empty;

		// Example: 4 letters per second with scriptSpeed 2 gives 8 per second, so the delay is
		// 0.125 s.
		float letterToPrint = letterToPrintPerSecond * currentCut.scriptSpeed;
		float letterToPrintDelay = 1 / letterToPrint;
		float printTimer = 0;

		int scriptIndex = 0;

		while(!printedScript.Equals(scriptToPlay)) {

			// The timer resets to 0 instead of subtracting the delay, so at most one letter prints
			// per frame and high rates are capped by the frame rate.
			if (printTimer >= letterToPrintDelay) {
				
				printTimer = 0; //reset

				printedScript += scriptToPlay[scriptIndex];

				cutsceneTextUI.text = printedScript;

				scriptIndex += 1;
			}

			printTimer += Time.deltaTime;

			yield return null;
		}
	}

	IEnumerator WaitForAnyKey() {
		while(true) {
			// Only a new first touch or a left mouse press counts; keyboard keys are not checked.
			if (Input.touchCount > 0) {
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began) {
					break;
				}
			}
			if (Input.GetMouseButtonDown(0)) {
				break;
			}
			//Check if any input exist. 
			yield return null;
		}
	}

	public void PrintNextScript() {
		printNextScript = true;
	}
	bool printNextScript = false;
	/// <summary>
	/// The flag is consumed here, so a PrintNextScript call made before this wait starts ends it on
	/// its first frame.
	/// </summary>
	IEnumerator WaitForEvent() {
		while(true) {
			if (printNextScript) {
				printNextScript = false;
				break;
			}
			
			yield return null;
		}
	}

	public void activateScriptUIs() {
		cutsceneTextUI.gameObject.SetActive(true);
	}

	public void clearScriptUI () {
		cutscenePortraitUI.sprite = null;
		cutsceneTextUI.text = string.Empty;
	}

	public void inactivateScriptUIs() {
		cutsceneTextUI.gameObject.SetActive(false);
	}

	public void pauseAndPrintNextScript() {
		pauseCutsceneAnimator();
		PrintNextScript();
	}

	void pauseCutsceneAnimator() {
		// The Animator is optional; without one, pausing and resuming do nothing.
		if (cutsceneControlAnimator != null) {
			cutsceneControlAnimator.speed = 0;
		}
	}

	void resumeCutsceneAnimator() {
		if (cutsceneControlAnimator != null) {
			cutsceneControlAnimator.speed = 1;
		}
	}
}

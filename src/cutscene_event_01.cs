/*
 * Runs the monument cutscene through public hooks named by scene number. After scene 5 the inner
 * monument rises with the camera and starts floating. Before scene 11 it shakes and glows red
 * while the portal particles speed up. After scene 15 it is swapped for its broken version, the
 * boss appears and the octo NPCs are flung away. The coroutine hooks wait for their tweens or
 * timers, then call cutsceneController.PrintNextScript to advance. Scene 11 disables the
 * GarlicSlowFloat that scene 5 adds, so scene 5 must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cutscene_event_01 : MonoBehaviour {

	public GameObject Player;

	public GarlicCutsceneController cutsceneController;
	public GarlicCutsceneAudioPlayer cutsceneAudioPlayer;

	public GameObject monument_outer;
	public GameObject monument_inner_normal;
	public GameObject monument_inner_break;
	public Camera cutsceneMainCamera;
	public GarlicScreenFlasher screenFlasher;
	public GameObject monumentParticleEffect;
	public GameObject campath_ev_03;
	public GameObject becky;
	public GameObject shirinkParticle;
	public GameObject burstParticle;
	public GameObject boss;

	private float monumentInnerYBefore;
	/// <summary>
	/// Replaced in Awake by the break piece's authored height, so the normal piece rises to where
	/// the break piece was placed in the scene.
	/// </summary>
	private float monument_inner_targetY = 5.0f;

	/// <summary>
	/// Set only by the iTween completion callback; moveMonumentInnerCoroutine polls it every frame.
	/// </summary>
	private bool monumentMoveDone = false;
	public GameObject[] octoNPCs;


	void Awake()
	{
		setupMonument ();
	}

	private void setupMonument()
	{
		monument_outer.SetActive (true);
		monument_inner_normal.SetActive (true);
		// Read before the break piece is deactivated; its height becomes the rise target.
		monument_inner_targetY = monument_inner_break.transform.position.y;
		monument_inner_break.SetActive (false);
	}

	//monument should move a little bit to the sky
	public void scene_05_after_script()
	{
		StartCoroutine(scene05_after_coroutine());
	}

	private IEnumerator scene05_after_coroutine()
	{
		cutsceneAudioPlayer.Play ("spell", true, true);

		beckyCloseEye ();
		octoStartPray ();
		// Waits for the full 5 s rise and its completion callback, then pauses 1 s before
		// advancing the script.
		yield return StartCoroutine(moveMonumentInnerCoroutine ());
		yield return new WaitForSeconds (1f);
		cutsceneController.PrintNextScript ();
	}
	private void beckyCloseEye()
	{
		becky.GetComponent<Animator> ().SetTrigger ("CloseEye");
	}
	private void octoStartPray()
	{
		foreach (GameObject octo in octoNPCs) {
			Animator anim = octo.GetComponent<Animator> ();
			if (anim != null) {
				anim.SetTrigger ("Pray");
			}
		}
	}

	private IEnumerator moveMonumentInnerCoroutine()
	{
		// Reset here so a repeated call waits for its own tween rather than a flag left true.
		monumentMoveDone = false;
		iTweenMoveMonumentInner (5f);
		// The camera tweens have no oncomplete, so only the monument tween ends the wait; both
		// last 5 s, so they finish together.
		iTweenMoveCamera (5f);
		while (!monumentMoveDone) {
			yield return null;
		}

		monumentParticleEffect.SetActive (true);
		// GarlicSlowFloat captures its origin in its own Start, after this point, so the float
		// centers on the risen position.
		monument_inner_normal.AddComponent<GarlicSlowFloat> ();
	}

	private void iTweenMoveCamera(float moveTime)
	{
		Vector3 targetPos = campath_ev_03.transform.position;
		Vector3 targetRot = campath_ev_03.transform.eulerAngles;
		Hashtable param = iTween.Hash ("position", targetPos, "time", moveTime, "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad);
		Hashtable param01 = iTween.Hash ("rotation", targetRot, "time", moveTime, "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad);
		iTween.MoveTo (cutsceneMainCamera.gameObject, param);
		iTween.RotateTo (cutsceneMainCamera.gameObject, param01);
	}
	private void iTweenMoveMonumentInner(float moveTime)
	{
		Vector3 currentPos = monument_inner_normal.transform.position;
		Vector3 targetPos = new Vector3 (currentPos.x, monument_inner_targetY, currentPos.z);
		// iTween calls onMonumentInnerMoveComplete on this object by name, so renaming that method
		// would leave the coroutine waiting forever.
		Hashtable param = iTween.Hash ("position", targetPos, "time", moveTime, "oncompletetarget", gameObject, "oncomplete", "onMonumentInnerMoveComplete", "easetype", iTween.EaseType.easeInOutQuad);
		iTween.MoveTo (monument_inner_normal, param);
	}
	private void onMonumentInnerMoveComplete()
	{
		monumentMoveDone = true;
	}
	public void scene_11_before_script()
	{
		activateParticleColorPingpong ();
		shakeMonumentInner ();
		setMonumentInnerEmissiveColor (new Color (0.99609375f, 0.40234375f, 0.40234375f));
		showShirinkParticle ();
		cutsceneAudioPlayer.Play ("high", true, true);
		StartCoroutine (warmupParticleSpeed ());
	}
	private void shakeMonumentInner()
	{
		// GetComponent fails here unless scene_05_after_script added the float. Disabling it stops
		// it overwriting position, so GarlicLoopingShake captures the floated position in its
		// Start and shakes around it.
		monument_inner_normal.GetComponent<GarlicSlowFloat> ().enabled = false;
		monument_inner_normal.AddComponent<GarlicLoopingShake> ();
	}
	private void activateParticleColorPingpong()
	{
		// Visits only direct children of the effect and skips those without the component.
		foreach (Transform portal in monumentParticleEffect.transform) {
			GarlicParticleSystemColorPingpong colorPingpong = portal.gameObject.GetComponent<GarlicParticleSystemColorPingpong> ();
			if (colorPingpong != null) {
				colorPingpong.enabled = true;
			}
		}
	}
	private void setMonumentInnerEmissiveColor(Color targetColor)
	{
		monument_inner_normal.GetComponent<GarlicSlowEmissive> ().baseColor = targetColor;
	}
	private void showShirinkParticle()
	{
		shirinkParticle.SetActive (true);
	}
	private IEnumerator warmupParticleSpeed()
	{
		float warmupTime = 1f;
		float targetT = 3f;
		float startTime = Time.time;
		float t = 0;
		while (t < targetT) {
			t = Mathf.Clamp01 (Time.time - startTime);
			// Speed ramps linearly from warmupTime to targetT as t goes from 0 to 1: 0 s gives 1,
			// 0.5 s gives 2, 1 s gives 3.
			float newSpeed = (targetT - warmupTime) * t + warmupTime;
			setMonumentParticleSpeed (newSpeed);
			yield return null;
		}
	}
	private void setMonumentParticleSpeed(float targetSpeed)
	{
		foreach (Transform portal in monumentParticleEffect.transform) {
			GarlicParticleSpeedSetter particleSpeedSetter = portal.gameObject.GetComponent<GarlicParticleSpeedSetter> ();
			if (particleSpeedSetter != null) {
				particleSpeedSetter.setParticlePlaybackSpeed (targetSpeed);
			}
		}
	}
	public void scene_15_after_script()
	{
		StartCoroutine (scene15_after_script_coroutine ());
	}
	private IEnumerator scene15_after_script_coroutine()
	{
		// Becky's shrink sequence takes 0.6 s in total and ends before the monument breaks.
		yield return StartCoroutine (shirinkBeckyCoroutine ());
		//monument break!
		MyDebug.Log ("Break Monument");
		// The break piece takes the normal piece's current position, including any float and shake
		// offset, before the two are swapped.
		monument_inner_break.transform.position = monument_inner_normal.transform.position;
		monument_inner_normal.SetActive (false);
		monument_inner_break.SetActive (true);
		boss.SetActive (true);
		// Shakes the camera up to 0.5 units per axis for 1 second.
		iTween.ShakePosition (cutsceneMainCamera.gameObject, new Vector3 (0.5f, 0.5f, 0.5f), 1f);

		monument_outer.GetComponent<Animator> ().SetTrigger("Break");
		turnOffOuterMonumentEmissive ();
		octoNPCsExplodeAway ();

		// Uses the flasher's inspector color.
		screenFlasher.Flash (0.1f);
		monumentParticleEffect.SetActive (false);
		cutsceneAudioPlayer.Play ("earthquake", false, false);
		cutsceneAudioPlayer.Play ("explosion", false, false);
		// The howl plays 2 s after the blast, and then the script advances.
		yield return new WaitForSeconds (2f);
		cutsceneAudioPlayer.Play ("howl", false, false);
		cutsceneController.PrintNextScript ();
	}
	private IEnumerator shirinkBeckyCoroutine()
	{
		//shirink becky
		becky.GetComponent<Animator> ().SetTrigger ("Shirink");
		yield return new WaitForSeconds (0.15f);
		burstParticle.SetActive (true);
		// The burst appears 0.15 s into the shrink, and the shrink particles clear 0.15 s later.
		yield return new WaitForSeconds (0.15f);
		shirinkParticle.SetActive (false);
		yield return new WaitForSeconds (0.3f);
	}
	private void octoNPCsExplodeAway()
	{
		foreach (GameObject octo in octoNPCs) {
			Animator anim = octo.GetComponent<Animator> ();
			if (anim != null) {
				// The Animator is disabled so it stops driving the pose. GetComponent still finds
				// the disabled component, so GarlicOctoFlyAway spins these octos about y.
				anim.enabled = false;
			}
			octo.AddComponent<GarlicOctoFlyAway> ();
		}
	}
	private void turnOffOuterMonumentEmissive()
	{
		foreach (Transform portal in monument_outer.transform) {
			GarlicSlowEmissive emissive = portal.GetComponent<GarlicSlowEmissive> ();
			if (emissive != null) {
				// Dims each direct child's pulse to between 0.01 and 0.05 of its base color.
				emissive.emissiveMin = 0.01f;
				emissive.emissiveMax = 0.05f;
			}
		}
	}

	//boss move to here!
	public void scene_17_before_script()
	{
		boss.GetComponent<Animator> ().SetTrigger ("move_cutscene");
	}
}

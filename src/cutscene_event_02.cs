/*
 * Sets up the opening cutscene. Awake closes Becky's eyes and hooks two handlers onto
 * cutsceneController.onCutsceneStarted: one lowers Becky to y = 3 over 6 s, and the other moves
 * and turns the camera to campath_zoomout_to over camZoomoutTime seconds. scene_01_before_script
 * waits 5 s, then calls PrintNextScript.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cutscene_event_02 : MonoBehaviour {

	public GameObject Player;

	public GarlicCutsceneController cutsceneController;
	public GarlicCutsceneAudioPlayer cutsceneAudioPlayer;

	public Camera cutsceneMainCamera;
	public GameObject campath_zoomout_to;
	public GameObject becky;

	private Animator playerAnim;

	private float camZoomoutTime = 5f;

	void Awake()
	{
		playerAnim = Player.GetComponent<Animator> ();
		beckyCloseEye ();
		// This class never removes these handlers, so each time the event fires both tweens start
		// again.
		cutsceneController.onCutsceneStarted += beckyFall;
		cutsceneController.onCutsceneStarted += iTweenMoveCamera;
	}

	public void scene_01_before_script()
	{
		StartCoroutine (scene_01_before_coroutine ());
	}

	private IEnumerator scene_01_before_coroutine()
	{
		// The 5 s wait equals camZoomoutTime, so the script advances when the camera tween ends.
		yield return new WaitForSeconds (5f);
		cutsceneController.PrintNextScript ();
	}
	private void beckyCloseEye()
	{
		becky.GetComponent<Animator> ().SetTrigger ("CloseEye");
	}
	private void beckyFall()
	{
		Vector3 currentPos = becky.transform.position;
		// Only y changes; x and z keep the values Becky has when the event fires. iTween calls
		// onBeckyFallComplete by name when the move finishes.
		Hashtable beckyParam = iTween.Hash ("position", new Vector3(currentPos.x, 3f, currentPos.z), "time", 6f, "oncompletetarget", gameObject, "oncomplete", "onBeckyFallComplete", "easetype", iTween.EaseType.easeInOutQuad);
		iTween.MoveTo (becky, beckyParam);
	}
	private void onBeckyFallComplete()
	{
	}
	private void iTweenMoveCamera()
	{
		Vector3 targetPos = campath_zoomout_to.transform.position;
		Vector3 targetRot = campath_zoomout_to.transform.eulerAngles;
		Hashtable moveCamParam = iTween.Hash ("position", targetPos, "time", camZoomoutTime, "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad);
		Hashtable moveCamRotParam = iTween.Hash ("rotation", targetRot, "time", camZoomoutTime, "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad);
		iTween.MoveTo (cutsceneMainCamera.gameObject, moveCamParam);
		iTween.RotateTo (cutsceneMainCamera.gameObject, moveCamRotParam);
	}
}

/*
 * Jitters the object around the world position it had at Start, with a fresh random offset on each
 * axis every frame. The static helpers add the component only if it is absent, and on removal they
 * restore that stored position before destroying the component.
 */
using UnityEngine;

public class GarlicLoopingShake : MonoBehaviour {

	public float shakeAmount = 0.1f;

	private Vector3 originalPos;
	
	// Use this for initialization
	void Start () {
		originalPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Offsets replace each other rather than adding up, so the object never drifts from
		// originalPos.
		transform.position = originalPos + new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount));
	}

	public static GarlicLoopingShake AttatchScript(GameObject target)
	{
		GarlicLoopingShake shaker = target.GetComponent<GarlicLoopingShake> ();
		if (shaker != null) {
			return shaker;
		}
		return target.AddComponent<GarlicLoopingShake> ();
	}
	public static void DetatchScript(GameObject target)
	{
		GarlicLoopingShake shaker = target.GetComponent<GarlicLoopingShake> ();
		if (shaker == null) {
			return;
		}
		target.transform.position = shaker.originalPos;
		Destroy (shaker);
	}
}

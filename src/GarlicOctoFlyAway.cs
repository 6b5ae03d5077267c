/*
 * Flings the object on Start by making its Rigidbody non-kinematic and giving it a random upward
 * and sideways velocity. It then spins 800 degrees per second about z, or about y when the object
 * has an Animator.
 */
using UnityEngine;

public class GarlicOctoFlyAway : MonoBehaviour {

	private float startTime;
	private Vector3 axisMask;

	// Use this for initialization
	void Start () {
		explode ();
		if (GetComponent<Animator> () == null) {
			axisMask = Vector3.forward;
		} else {
			axisMask = Vector3.up;
		}
	}

	private void explode()
	{
		Rigidbody rb = GetComponent<Rigidbody> ();
		rb.isKinematic = false;
		float xAxis = Random.Range (1f, 3f);
		// A parent yaw of exactly 0 sends it toward negative x; any other yaw sends it toward
		// positive x.
		if (transform.parent.eulerAngles.y == 0f) {
			xAxis *= -1f;
		}
		rb.velocity = new Vector3 (xAxis, Random.Range(8f, 10f));
	}
	// Update is called once per frame
	void Update () {
		Vector3 rotationPerSecond = new Vector3(Time.deltaTime * 800f, Time.deltaTime * 800f, Time.deltaTime * 800f);

		transform.Rotate (Vector3.Scale(rotationPerSecond, axisMask));
	}
}

/*
 * Bobs the object along y around its Start position, one sine cycle per floatCycleTime seconds,
 * reaching floatAmount above and below.
 */
using UnityEngine;

public class GarlicSlowFloat : MonoBehaviour {

	public float floatAmount = 0.2f;
	public float floatCycleTime = 5f;

	private Vector3 originalPos;
	private float startTime;

	// Use this for initialization
	void Start () {
		originalPos = transform.position;
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		float radianCycleTime = Mathf.PI * 2;
		float radianDelta = radianCycleTime / floatCycleTime;

		float deltaY = Mathf.Sin ((Time.time - startTime) * radianDelta) * floatAmount;
		Vector3 targetPos = originalPos;
		targetPos.y += deltaY;

		// z is read back from the current position each frame, while x stays at its Start value.
		transform.position = new Vector3 (targetPos.x, targetPos.y, transform.position.z);
	}
}

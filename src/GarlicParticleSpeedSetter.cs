/*
 * Applies targetSpeed as the ParticleSystem's playback speed at Start, and lets other scripts
 * change it later through setParticlePlaybackSpeed.
 */
using UnityEngine;

public class GarlicParticleSpeedSetter : MonoBehaviour {

	public float targetSpeed;

	private ParticleSystem ps;

	// Use this for initialization
	void Start () {
		ps = GetComponent<ParticleSystem> ();
		if (ps != null) {
			setParticlePlaybackSpeed (targetSpeed);
		}
	}
	
	public void setParticlePlaybackSpeed (float targetSpeed) {
		ps.playbackSpeed = targetSpeed;
	}
}

/*
 * Every frame, copies the live particles into a buffer sized to the system's maximum, blends each
 * particle's start color between from and to, and writes them back.
 */
using UnityEngine;

public class GarlicParticleSystemColorPingpong : MonoBehaviour {

	public Color from;
	public Color to;

	public float pingTime = 1f;

	private ParticleSystem ps;
	private ParticleSystem.Particle[] particles;

	// Use this for initialization
	void Start () {
		ps = GetComponent<ParticleSystem> ();
		particles = new ParticleSystem.Particle[ps.maxParticles];
	}
	
	// Update is called once per frame
	void Update () {
		int actualParticleCount = ps.GetParticles(particles);

		for (int i = 0; i < actualParticleCount; i++) {
			ParticleSystem.Particle p = particles [i];

			// PingPong with length 1 bounces t between 0 and 1, so a lifetime of 1.3 gives 0.7.
			float t = Mathf.PingPong (p.lifetime, 1f);
			p.startColor = from + (to - from) * t;
			particles [i] = p;
		}
		ps.SetParticles(particles, actualParticleCount);
	}
}

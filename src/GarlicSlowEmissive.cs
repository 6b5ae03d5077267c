/*
 * Each frame sets the material's _EmissionColor to baseColor scaled by a sine wave. The wave
 * swings between emissiveMin and emissiveMax once every emissiveCycleTime seconds, timed from
 * Start.
 */
using UnityEngine;

public class GarlicSlowEmissive : MonoBehaviour {

	public Color baseColor;
	public float emissiveMin = 0.7f;
	public float emissiveMax = 1f;
	public float emissiveCycleTime = 1f;

	private Renderer myRenderer;
	private float startTime;

	// Use this for initialization
	void Start () {
		myRenderer = GetComponent<Renderer> ();
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		Material mat = myRenderer.material;
		float emissiveValue = getCurrentEmissiveValue ();
		Color currentEmissiveColor = baseColor * emissiveValue;
		mat.SetColor ("_EmissionColor", currentEmissiveColor);
	}

	private float getCurrentEmissiveValue()
	{
		float emissiveInterval = emissiveMax - emissiveMin;
		float radianCycleTime = Mathf.PI * 2;
		float radianDelta = radianCycleTime / emissiveCycleTime;

		float amplitude = emissiveInterval / 2;
		// Half the range times the sine, plus that half, spans 0 to the full range. With the
		// defaults, 0 s gives 0.85, 0.25 s gives 1.0 and 0.75 s gives 0.7.
		float sinValue = Mathf.Sin ((Time.time - startTime) * radianDelta) * amplitude + amplitude;
		float actualEmissive = emissiveMin + sinValue;
		return actualEmissive;
	}
}

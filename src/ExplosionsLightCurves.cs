/*
 * Drives the light's intensity from LightCurve and restarts the curve's clock each time the object
 * is enabled.
 */
using UnityEngine;

public class ExplosionsLightCurves : MonoBehaviour
{
	private bool canUpdate;
	private float startTime;
	private Light lightSource;

	public AnimationCurve LightCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
	public float GraphTimeMultiplier = 1f;
	public float GraphIntensityMultiplier = 1f;
	
	private void Awake ()
	{
		lightSource = GetComponent<Light>();
		lightSource.intensity = LightCurve.Evaluate(0);
	}

	private void OnEnable ()
	{
		startTime = Time.time;
		canUpdate = true;
	}

	private void Update ()
	{
		float t = Time.time - startTime;
		if(canUpdate)
		{
			// Time is divided by GraphTimeMultiplier: with 2, t = 1 samples the curve at 0.5, and
			// the result is then scaled by GraphIntensityMultiplier.
			float light = LightCurve.Evaluate(t/GraphTimeMultiplier)*GraphIntensityMultiplier;
			lightSource.intensity = light;
			}
	
		// Stops after the first frame at or past the end, which leaves the last sampled intensity
		// in place.
		if(t>=GraphTimeMultiplier)
		{
			canUpdate = false;
		}
	}
}

/*
 * Also runs in edit mode. At Start it only records the starting particlesScale in oldScale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ExplosionsParticleSystemScaler : MonoBehaviour
{
	public float particlesScale = 1f; 
	private float oldScale;

	private void Start ()
	{
		oldScale = particlesScale;
	}

	private void Update()
	{
	}
}

/*
 * Plays the particle system while the object is below y = -7.5 and its parent's V is positive, and
 * stops it otherwise.
 */
using UnityEngine;

public class WaterEffectController : MonoBehaviour {

	bool m_loop;
	float v;
	// Use this for initialization
	void Start () {
	
		GetComponent<ParticleSystem>().Stop();

	}

	void LateUpdate()
	{
		float y = transform.position.y;

		if (transform.parent.gameObject.tag == "Transformer") {
			// v is read only under a Transformer-tagged parent; otherwise it keeps its last value.
			v = transform.parent.GetComponent<Transformer> ().V;
		}

		if (y < -7.5f && !m_loop && v>0f) {
			m_loop = true;
			GetComponent<ParticleSystem>().Play();
		}
		else if (y >= -7.5f || v <= 0f) {
			m_loop = false;
			GetComponent<ParticleSystem>().Stop();
		}

	}
}

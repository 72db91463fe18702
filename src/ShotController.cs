/*
 * Moves a projectile along its direction, and on the first trigger contact spawns an explosion,
 * plays a sound scaled by camera distance and destroys itself.
 */
using UnityEngine;

public class ShotController : MonoBehaviour {
	
	private Vector3 direction = Vector3.forward;

	[SerializeField]
	private GameObject explosion;

	void OnTriggerStay(Collider collider)
	{
		GameObject expl = Instantiate (explosion, transform.position, transform.rotation);
		direction = Vector3.zero;
		float distance = Vector3.Distance (Camera.main.transform.position, gameObject.transform.position);
		float distVol = distance / 300f;

		// At 150 units from the camera distVol is 0.5, giving volume 0.25; at 300 or more the
		// volume is 0.
		GetComponent<AudioSource> ().volume = (1 - Mathf.Clamp (distVol, 0f, 1f))/2f;


		GetComponent<AudioSource> ().Play ();

		Destroy (expl, 3f);

		GetComponent<BoxCollider> ().enabled = false;

		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update () {
		//方塊前進
		transform.position += direction * Time.deltaTime/0.01f;

	}

	public void SetDirection(Vector3 dir)
	{
		direction = dir;
	}
}

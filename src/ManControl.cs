/*
 * Drives a walking figure that, once told to walk, heads toward the player vehicle and is stored
 * under the green marker when it gets close. ParkingControl calls WentOrStay with 1 or 0.
 * LateUpdate moves the figure only while v is above 0.5 and the Animator is in the Went state.
 */
using UnityEngine;

public class ManControl : MonoBehaviour {

	[SerializeField]
	private Texture[] clothes;
	private Animator anim;
	private float v;

	private Transform goTo;
	// Use this for initialization
	void Start () {
		// Random.Range with int bounds excludes 6, so this picks index 0 to 5 and clothes must
		// hold at least six textures.
		transform.Find ("Man").gameObject.GetComponent<SkinnedMeshRenderer> ().material.mainTexture = clothes [Random.Range (0, 6)];
		anim = GetComponent<Animator> ();
	}

	/// <summary>
	/// Prefers an object tagged Transformer and falls back to the Hel tag; the catch covers a null
	/// result from FindGameObjectWithTag, whose .transform access throws.
	/// </summary>
	public void WentOrStay(float mV)
	{
		try {
			goTo = GameObject.FindGameObjectWithTag ("Transformer").transform;
		} catch {
			goTo = null;
		} 

		if (goTo == null) {
			goTo = GameObject.FindGameObjectWithTag ("Hel").transform;
		}
		v = mV;
		anim.SetFloat ("Went", mV);
	}

	void LateUpdate () {
		
		if (v > 0.5) {
			AnimatorStateInfo nowPlay = anim.GetCurrentAnimatorStateInfo (0);
			if (nowPlay.IsName ("Went")) {

				if (transform.parent != null) {
					Vector3 dest = goTo.position;
					dest.y = transform.position.y;
					transform.LookAt (dest);
				}

				Vector3 direction = v * Vector3.forward;
				if (direction.magnitude > 1f)
					direction.Normalize ();
				direction = transform.InverseTransformDirection (direction);
				direction.x = -direction.x;

				transform.position += direction * Time.deltaTime/0.4f;

				float dist = Vector3.Distance (gameObject.transform.position, goTo.position);

				// Within 4 units the figure is parented to the FixedPosControl object, its icon
				// flashes, and deactivating the figure stops LateUpdate, so this runs once.
				if (dist <= 4f && transform.parent != null) {
					
					Transform greenPoint = FindObjectOfType<FixedPosControl> ().gameObject.transform;

					GameObject icon = greenPoint.GetChild (0).gameObject;

					icon.SetActive (true);

					icon.GetComponent<BuildingIcon> ().Flashing ();

					transform.SetParent (greenPoint);
					gameObject.SetActive (false);
					transform.localRotation = Quaternion.identity;
					transform.localPosition = Vector3.zero;
				}
			}
		}

	}
}

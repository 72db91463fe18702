/*
 * Controls an enemy robot that walks toward a shared opponent, punches it on contact and dies
 * after two hits. SetOpponent sets the static opponent and the walk speed V, and FixedUpdate turns
 * toward the opponent and moves by V. A hit from the transformer's left foot or a Rocket-tagged
 * object calls GetShot. The Pause coroutine halts movement for a set time before it resumes.
 */
using UnityEngine;
using System.Collections;

public class Robot : MonoBehaviour {

	[SerializeField]
	private SphereCollider rightHand;

	[SerializeField]
	private float m_GravityMultiplier = 2f;

	/// <summary>
	/// Static, so one SetOpponent call sets the target for every Robot.
	/// </summary>
	private static Transform opponent;

	private Animator anim;
	private Rigidbody m_Rigidbody;
	private bool attackPlay = false;
	private bool hit = false;
	private float health=1f;
	public float V { get; set; }
	// Use this for initialization
	void Start () {
		V = 0;
		anim = GetComponent<Animator> ();

		m_Rigidbody = GetComponent<Rigidbody> ();
		m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
	}

	public void SetOpponent (Transform m_opponent){
		opponent = m_opponent;
		if (m_opponent != null) {
			V = 1f;
		} else {
			V = 0f;
		}

	}

	void FixedUpdate () {
		// Adds gravity times (multiplier − 1) on top of normal physics gravity, so the default
		// multiplier of 2 doubles the fall force.
		Vector3 extraGravityForce = Physics.gravity * m_GravityMultiplier - Physics.gravity;
		m_Rigidbody.AddForce(extraGravityForce);

		if (opponent != null) {
			Vector3 dest = opponent.position;
			dest.y = transform.position.y;
			transform.LookAt (dest);
		}

		AnimatorStateInfo nowPlay = anim.GetCurrentAnimatorStateInfo(0);
		attackPlay = nowPlay.IsName("mile attack1");

		V = Mathf.Clamp(V, -1f, 1f);
		anim.SetFloat ("Forward", V);

		Vector3 direction = V * Vector3.forward;
		if (direction.magnitude > 1f) direction.Normalize();
		direction = transform.InverseTransformDirection(direction);
		direction.x = -direction.x;

		// Dividing by 0.06 gives about 16.7 units per second at V = 1.
		transform.position += direction * Time.deltaTime/0.06f;

	}

	void OnTriggerEnter(Collider collider)
	{	
		//战斗
		if (collider.gameObject.name == "LeftFoot") {
			if (opponent == null) {
				opponent = GameObject.FindGameObjectWithTag ("Transformer").transform;
			}
			opponent.GetComponent<Transformer> ().leftFoot.enabled = false;
			GetShot ();
		}

		if (collider.gameObject.tag == "Rocket") {
			GetShot ();
		}

	}

	void OnTriggerStay(Collider collider)
	{
		if (!hit && collider.gameObject.tag == "Transformer" && !attackPlay ) {
			Debug.Log ("Udar");
			hit = true;
			rightHand.enabled =true;
			anim.SetTrigger ("Attack");
			StopAllCoroutines ();
			// StopAllCoroutines cancels any running Pause, so only the newest delay restores V and
			// clears hit.
			StartCoroutine (Pause (1.5f));
		}
	}

	public void GetShot ()
	{	
		Debug.Log ("Shot");
		hit = true;
		anim.SetTrigger("Hit");
		StopAllCoroutines ();
		StartCoroutine (Pause (1.3f));

		// Health starts at 1, so the second hit leaves 0, which is below 0.1 and triggers death.
		health-=0.5f;
		CheckHelth ();
	}

	IEnumerator Pause(float t)
	{
		V = 0f;
		yield return new WaitForSeconds (t);
		if (opponent != null) {
			V = 1f;
		}
		rightHand.enabled =false;
		hit = false;
	}

	private void CheckHelth()
	{
		if (health < 0.1f) {
			GetComponent<Rigidbody>().isKinematic = true;
			rightHand.enabled =false;
			Destroy (gameObject.GetComponent<CapsuleCollider> ());
			Destroy (gameObject.GetComponent<BoxCollider> ());
			gameObject.tag = "Untagged";
			anim.SetTrigger ("Death");
			gameObject.transform.SetParent (null);
			Destroy (gameObject, 5f);
			gameObject.GetComponent<Robot> ().enabled = false;
		}
	}


}
